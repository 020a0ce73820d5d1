/*
 * Forwards SDK-wide settings from managed code to static methods and fields of the Java SDK class.
 * A single AndroidJavaClass handle is created with the type and shared by every instance, so
 * separate proxy objects read and write the same Java state. Values are converted on the way:
 * enums through JavaEnum mappings, external user IDs through wrapper objects and a Java list, and
 * timeouts as integer milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CyvaNix.Android.Utils;
using CyvaNix.Api;
using CyvaNix.Common;
using UnityEngine;

namespace CyvaNix.Android
{
    internal sealed class SdkProxy : ISdkInitializer, ISdkProxy
    {
        private const string JavaSdkClassName = "com.dorralix.sdk.api.Dorralix";

        /// <summary>
        /// Created once when the type is first used and never disposed, since every member relies
        /// on it.
        /// </summary>
        private static readonly AndroidJavaClass NativeSdkClass = new AndroidJavaClass(JavaSdkClassName);

        void ISdkInitializer.InitializeSdk(string partnerKey)
        {
            // The initialize call is handed to JavaActivity.RunOnMainThread, which supplies the
            // activity passed along with the partner key.
            JavaActivity.RunOnMainThread(activity => NativeSdkClass.CallStatic("initializeSdk", activity, partnerKey));
        }

        public bool DebugRequests
        {
            get => NativeSdkClass.CallStatic<bool>("getDebugRequests");
            set => NativeSdkClass.CallStatic("setDebugRequests", value);
        }

        /// <summary>
        /// Write-only; nothing here reads the endpoint back.
        /// </summary>
        public string EndpointID
        {
            set => NativeSdkClass.CallStatic("setEndpointId", value);
        }

        public bool AssignNativeAssetID
        {
            get => NativeSdkClass.CallStatic<bool>("getAssignNativeAssetId");
            set => NativeSdkClass.CallStatic("setAssignNativeAssetId", value);
        }

        public LogLevel LogLevel
        {
            get
            {
                using var androidJavaObject = NativeSdkClass.CallStatic<AndroidJavaObject>("getLogLevel");
                // A null Java result and an unmapped value both fall back to the enum's default
                // value.
                return androidJavaObject?.ToLogLevel() ?? default;
            }
            set
            {
                using var javaObject = value.ToJavaObject();
                NativeSdkClass.CallStatic("setLogLevel", javaObject);
            }
        }

        [SuppressMessage("ReSharper", "ReturnValueOfPureMethodIsNotUsed")]
        public IEnumerable<ExternalUserID> ExternalUserIds
        {
            get
            {
                var androidJavaObject = NativeSdkClass.CallStatic<AndroidJavaObject>("getExternalUserIds");
                if (androidJavaObject == null)
                {
                    return Enumerable.Empty<ExternalUserID>();
                }
                using var externalUserIds = new JavaList(androidJavaObject);
                // ToList runs the projection before the using scope disposes the list; a lazy
                // Select would read a disposed list. Each element's wrapper disposes that element
                // after its fields are copied.
                return externalUserIds.Select(x =>
                {
                    using (var externalUserIdJavaObject = new ExternalUserIdJavaObject(x))
                    {
                        return externalUserIdJavaObject.ExternalUserId;
                    }
                }).ToList();
            }
            [param: AllowNull]
            set
            {
                if (value == null)
                {
                    // Wrapping null in an array sends one null argument. Passing null alone would
                    // be taken as a null params array.
                    NativeSdkClass.CallStatic("setExternalUserIds", new object[] { null });
                    return;
                }
                using var externalUserIds = new JavaList();
                foreach (var externalUserId in value)
                {
                    // Each wrapper is disposed at the end of its iteration, after its Java object
                    // has been added to the list.
                    using var externalUserIdJavaObject = new ExternalUserIdJavaObject(externalUserId);
                    externalUserIds.Add(externalUserIdJavaObject.JavaExternalID);
                }
                NativeSdkClass.CallStatic("setExternalUserIds", externalUserIds.JavaListObject);
            }
        }

        public string SdkVersion => NativeSdkClass.GetStatic<string>("SDK_VERSION");

        public string OmSdkVersion => NativeSdkClass.GetStatic<string>("OMSDK_VERSION");

        public TimeSpan Timeout
        {
            get => TimeSpan.FromMilliseconds(NativeSdkClass.CallStatic<int>("getTimeoutMillis"));
            // Sub-millisecond parts are truncated, so 1.9 ms is sent as 1. Spans above
            // int.MaxValue milliseconds, about 24.8 days, do not fit the int.
            set => NativeSdkClass.CallStatic("setTimeoutMillis", (int)value.TotalMilliseconds);
        }

        public TimeSpan AdRequestTimeout
        {
            get => TimeSpan.FromMilliseconds(NativeSdkClass.CallStatic<int>("getCreativeFactoryTimeout"));
            // Uses the same millisecond conversion and truncation as Timeout.
            set => NativeSdkClass.CallStatic("setCreativeFactoryTimeout", (int)value.TotalMilliseconds);
        }

        public TimeSpan AdRequestTimeoutPreRenderContent
        {
            get => TimeSpan.FromMilliseconds(NativeSdkClass.CallStatic<int>("getCreativeFactoryTimeoutPreRenderContent"));
            set => NativeSdkClass.CallStatic("setCreativeFactoryTimeoutPreRenderContent", (int)value.TotalMilliseconds);
        }
    }
}
