/*
 * Wraps a Java iterator fetched from a container so managed code can foreach over it, converting
 * each element to T.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CyvaNix.Android.Dorralix.Platforms.Android.Utils
{
    internal sealed class JavaIterator<T> : IDisposable, IEnumerable<T>
    {
        private readonly AndroidJavaObject _javaIterator;

        private bool _disposedValue;

        /// <summary>
        /// Calls the named no-argument method, such as "keys", once; if it returns null,
        /// enumeration yields nothing.
        /// </summary>
        public JavaIterator(AndroidJavaObject container, string iteratorMethodName)
        {
            _javaIterator = container.Call<AndroidJavaObject>(iteratorMethodName);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            if (_javaIterator is null)
            {
                yield break;
            }

            // The Java iterator is never reset, so a second enumeration resumes where the first
            // stopped.
            while (_javaIterator.Call<bool>("hasNext"))
            {
                yield return _javaIterator.Call<T>("next");
            }
        }

        public void Dispose()
        {
            if (!_disposedValue)
            {
                _javaIterator?.Dispose();
                _disposedValue = true;
            }
        }
    }
}
