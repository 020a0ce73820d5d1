/*
 * Wraps a java.util.HashMap, new or existing, for putting string-keyed Java values; Dispose
 * releases the wrapped object even when it was passed in.
 */
using System;
using UnityEngine;

namespace CyvaNix.Android
{
    internal sealed class JavaMap : IDisposable
    {
        private const string JavaClassName = "java.util.HashMap";

        public readonly AndroidJavaObject JavaMapObject;

        private bool _disposedValue;

        public JavaMap() : this(new AndroidJavaObject(JavaClassName))
        {
        }

        public JavaMap(AndroidJavaObject androidJavaObject)
        {
            JavaMapObject = androidJavaObject;
        }

        /// <summary>
        /// Returns the value previously stored under the key, or null if there was none, as
        /// java.util.Map.put does; the caller owns that reference.
        /// </summary>
        public AndroidJavaObject Put(string key, AndroidJavaObject value)
        {
            return JavaMapObject.Call<AndroidJavaObject>("put", key, value);
        }

        public void Dispose()
        {
            if (!_disposedValue)
            {
                JavaMapObject.Dispose();
                _disposedValue = true;
            }
        }
    }

}
