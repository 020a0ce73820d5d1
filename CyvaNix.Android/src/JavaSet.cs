/*
 * Wraps a java.util.HashSet, new or existing, with add, contains, size and iteration; Dispose
 * releases the wrapped Java object even when it was passed in.
 */
using System;
using CyvaNix.Android.Dorralix.Platforms.Android.Utils;
using UnityEngine;

namespace CyvaNix.Android
{
    internal sealed class JavaSet<T> : IDisposable
    {
        private const string JavaClassName = "java.util.HashSet";

        public readonly AndroidJavaObject JavaSetObject;

        private bool _disposedValue;

        /// <summary>
        /// Each read creates a new JavaIterator over the current set, which the caller must
        /// dispose.
        /// </summary>
        public JavaIterator<T> Iterator => new JavaIterator<T>(JavaSetObject, "iterator");

        public int Count => JavaSetObject.Call<int>("size");

        public JavaSet() : this(new AndroidJavaObject(JavaClassName))
        {
        }

        public JavaSet(AndroidJavaObject androidJavaObject)
        {
            JavaSetObject = androidJavaObject;
        }

        /// <summary>
        /// Returns false when an equal element was already present, following java.util.Set.add.
        /// </summary>
        public bool Add(T value)
        {
            return JavaSetObject.Call<bool>("add", value);
        }

        /// <summary>
        /// Returns true only if the set changed.
        /// </summary>
        public bool AddAll(AndroidJavaObject otherSet)
        {
            return JavaSetObject.Call<bool>("addAll", otherSet);
        }

        public bool Contains(T value)
        {
            return JavaSetObject.Call<bool>("contains", value);
        }

        public void Dispose()
        {
            if (!_disposedValue)
            {
                JavaSetObject.Dispose();
                _disposedValue = true;
            }
        }
    }
}
