/*
 * Wraps a java.util.ArrayList, either a new one or an existing list handed in, and exposes add,
 * clear, size and indexed enumeration. Dispose releases the wrapped Java object, including one
 * that was passed in from outside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyvaNix.Android
{
    internal class JavaList : IDisposable, IEnumerable<AndroidJavaObject>
    {
        private const string JavaClassName = "java.util.ArrayList";

        public readonly AndroidJavaObject JavaListObject;

        private bool _disposedValue;

        /// <summary>
        /// Queries the Java list on each read, so the value reflects changes made from either side.
        /// </summary>
        public int Count => JavaListObject.Call<int>("size");

        public JavaList() : this(new AndroidJavaObject(JavaClassName))
        {
        }

        public JavaList(AndroidJavaObject javaList)
        {
            JavaListObject = javaList;
        }

        public void Add(AndroidJavaObject androidJavaObject)
        {
            JavaListObject.Call<bool>("add", androidJavaObject);
        }

        public void Clear()
        {
            JavaListObject.Call("clear");
        }

        public IEnumerator<AndroidJavaObject> GetEnumerator()
        {
            // Count is read again on every iteration. Each yielded element is a fresh reference
            // that this enumerator does not dispose.
            for (int i = 0; i < Count; i++)
            {
                yield return JavaListObject.Call<AndroidJavaObject>("get", i);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            if (!_disposedValue)
            {
                JavaListObject.Dispose();
                _disposedValue = true;
            }
        }
    }
}
