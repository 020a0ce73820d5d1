/*
 * Wraps a Java external user ID object and converts it to and from the managed ExternalUserID. One
 * constructor builds the Java object from managed fields, and the other adopts an existing Java
 * object. In both cases the wrapper owns that object and Dispose releases it once. The
 * ExternalUserId getter reads the fields back, turning the boxed aType into its managed value and
 * the ext map into a JSON string.
 */
using System;
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android
{
    internal sealed class ExternalUserIdJavaObject : IDisposable
    {
        private const string JavaClassName = "com.dorralix.sdk.original.ExternalUserId";

        public readonly AndroidJavaObject JavaExternalID;

        /// <summary>
        /// Each read makes fresh Java calls, so it reflects the Java object's current state. The
        /// temporary aType and ext objects are released before the getter returns.
        /// </summary>
        public ExternalUserID ExternalUserId
        {
            get
            {
                using (var javaAType = JavaExternalID.Call<AndroidJavaObject>("getAtype"))
                {
                    using (var javaExtMap = JavaExternalID.Call<AndroidJavaObject>("getExt"))
                    {
                        // A null ext map gives a null ext string, not an empty JSON object.
                        return new ExternalUserID
                        {
                            source = JavaExternalID.Call<string>("getSource"),
                            identifier = JavaExternalID.Call<string>("getIdentifier"),
                            aType = JavaBoxedPrimitives.GetIntValue(javaAType),
                            ext = javaExtMap != null ? JavaJsonUtils.JavaMapToJsonString(javaExtMap) : null
                        };
                    }
                }
            }
        }

        public ExternalUserIdJavaObject(ExternalUserID externalUserID)
        {
            // aType is passed as a boxed Java Integer only when enabled; otherwise the Java
            // constructor receives null.
            using var javaAType = externalUserID.aType.enabled ? JavaBoxedPrimitives.ToJavaInteger(externalUserID.aType) : null;
            // Empty or whitespace-only ext text counts as absent, so no JSON is parsed and the map
            // stays null.
            using var javaJsonObject = !string.IsNullOrWhiteSpace(externalUserID.ext)
                ? JavaJsonUtils.ToJavaJsonObject(externalUserID.ext)
                : null;
            using var javaMap = javaJsonObject != null ? new JavaMap() : null;
            if (javaJsonObject != null && javaMap != null)
            {
                // Copies each top-level JSON entry into the map. Each value wrapper is released
                // right after it is put.
                JavaJsonUtils.ForEachInJsonObject(javaJsonObject, (key, value) =>
                {
                    using (value)
                    {
                        javaMap.Put(key, value);
                    }
                });
            }
            // A null source or identifier becomes an empty string. The using temporaries are
            // released only when the constructor ends, so they are still alive when this Java
            // constructor reads them.
            JavaExternalID = new AndroidJavaObject(JavaClassName,
                externalUserID.source ?? string.Empty,
                externalUserID.identifier ?? string.Empty,
                javaAType,
                javaMap?.JavaMapObject);
        }

        /// <summary>
        /// Takes ownership of the given object, so disposing this wrapper also disposes it.
        /// </summary>
        public ExternalUserIdJavaObject(AndroidJavaObject androidJavaObject)
        {
            JavaExternalID = androidJavaObject;
        }

        /// <summary>
        /// Set after the first Dispose so that a second call does not reach the Java object again.
        /// </summary>
        private bool _disposedValue;
        public void Dispose()
        {
            if (!_disposedValue)
            {
                JavaExternalID.Dispose();

                _disposedValue = true;
            }
        }
    }
}
