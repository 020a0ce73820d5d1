/*
 * Wraps one Java title object: Text calls the Java getter on each read, and Dispose releases the
 * owned reference.
 */
using CyvaNix.Api.Native.Data.Response;
using UnityEngine;

namespace CyvaNix.Android.Native.Response
{
    internal sealed class TitleContent : ITitleContent
    {
        private readonly AndroidJavaObject _javaObject;

        public TitleContent(AndroidJavaObject javaObject)
        {
            _javaObject = javaObject;
        }

        public string Text => _javaObject.Call<string>("getText");

        public void Dispose()
        {
            _javaObject.Dispose();
        }
    }
}
