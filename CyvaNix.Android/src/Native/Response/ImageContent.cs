/*
 * Exposes a Java native-ad image as IImageContent, reading its type and URL from the Java object
 * on each access.
 */
using CyvaNix.Api.Native.Data.Response;
using UnityEngine;

namespace CyvaNix.Android.Native.Response
{
    internal sealed class ImageContent : IImageContent
    {
        private readonly AndroidJavaObject _javaObject;

        public ImageContent(AndroidJavaObject javaObject)
        {
            _javaObject = javaObject;
        }

        /// <summary>
        /// An unrecognised Java type reads as null.
        /// </summary>
        public ImageContentType? ImageType
        {
            get
            {
                // The Java type reference is disposed after conversion; a null type gives null
                // without a lookup.
                using var javaType = _javaObject.Call<AndroidJavaObject>("getType");
                return javaType?.ToImageContentType();
            }
        }
        public string URL => _javaObject.Call<string>("getUrl");

        public void Dispose() => _javaObject.Dispose();
    }
}
