/*
 * Exposes a Java native-ad data item to managed code as IDataContent, reading its type and text
 * from the Java object on each access.
 */
using CyvaNix.Api.Native.Data.Response;
using UnityEngine;

namespace CyvaNix.Android.Native.Response
{
    internal sealed class DataContent : IDataContent
    {
        private readonly AndroidJavaObject _javaObject;

        public DataContent(AndroidJavaObject javaObject)
        {
            _javaObject = javaObject;
        }

        public DataContentType? DataType
        {
            get
            {
                using var javaType = _javaObject.Call<AndroidJavaObject>("getType");
                DataContentType? contentType = javaType?.ToDataContentType();
                // An unrecognised type or CUSTOM falls back to the raw type number cast to
                // DataContentType; for example, a Java constant outside the five mapped names
                // returns its number cast directly to the enum.
                bool shouldUseInt = contentType is null || contentType == DataContentType.Custom;
                return shouldUseInt
                    ? (DataContentType?)_javaObject.Call<int>("getTypeNumber")
                    : contentType;
            }
        }

        public string Value => _javaObject.Call<string>("getValue");

        public void Dispose() => _javaObject.Dispose();
    }
}
