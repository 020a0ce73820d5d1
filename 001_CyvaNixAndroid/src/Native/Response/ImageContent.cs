using CyvaNix.Api.Native.Data.Response;
using UnityEngine;

namespace CyvaNix.Android.Native.Response
{
    /// <summary>
    /// Native image asset; it owns the Java object and disposes it.
    /// </summary>
    internal sealed class ImageContent : IImageContent
    {
        private readonly AndroidJavaObject _javaObject;

        public ImageContent(AndroidJavaObject javaObject)
        {
            _javaObject = javaObject;
        }

        /// <summary>
        /// The getType reference returned here is not disposed, and an unrecognised Java type reads
        /// as null.
        /// </summary>
        public ImageContentType? ImageType => _javaObject.Call<AndroidJavaObject>("getType")?.ToImageContentType();
        public string URL => _javaObject.Call<string>("getUrl");

        public void Dispose() => _javaObject.Dispose();
    }
}
