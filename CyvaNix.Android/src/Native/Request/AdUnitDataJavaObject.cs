/*
 * Wraps a native ad unit Java object so that managed ad unit settings can drive a native ad load.
 * LoadAd first copies the stored AdUnitData onto the Java object, then starts the load with a
 * listener proxy. Placement and endpoint IDs are set directly, and the request parameters go
 * through ParametersBuilderJavaObject to build a native config. When Java reports completion, the
 * proxy turns the result into a NativeAd and an optional AdError for the managed callback.
 */
using System;
using UnityEngine;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using CyvaNix.Api.Native.Data.Response;
using CyvaNix.Android.Native.Response;

namespace CyvaNix.Android.Native.Request
{
    internal sealed class AdUnitDataJavaObject : AndroidJavaObject, INativeAdLoader
    {
        private const string JavaClassName =
            "com.dorralix.sdk.api.adunits.DorralixNativeAdUnit";

        /// <summary>
        /// Must be assigned before LoadAd, because ForwardAdUnitData reads it without a check.
        /// </summary>
        public AdUnitData AdUnitData { get; set; }

        public AdUnitDataJavaObject() : base(JavaClassName) { }


        public void LoadAd(Action<INativeAd, AdError?> callback)
        {
            // Settings are forwarded before loadAd so that the request sees the current placement,
            // endpoint and config.
            ForwardAdUnitData();
            Call("loadAd", new LoadCallbackProxy(callback));
        }

        private void ForwardAdUnitData()
        {
            var data = AdUnitData;

            // A null, empty or whitespace ID is skipped, so the Java object keeps whatever ID it
            // already had.
            if (!string.IsNullOrWhiteSpace(data.placementID))
            {
                Call("setPlacementId", data.placementID);
            }

            if (!string.IsNullOrWhiteSpace(data.endpointID))
            {
                Call("setEndpointId", data.endpointID);
            }

            // The builder's managed reference is released when the method returns, after the
            // config has been built and handed over.
            using var paramsBuilder = new ParametersBuilderJavaObject
            {
                Parameters = data.parameters
            };

            using var config = paramsBuilder.Build();

            Call("setNativeAdConfig", config);
        }


        private class LoadCallbackProxy : AndroidJavaProxy
        {
            private const string JavaInterfaceClassName =
                "com.dorralix.sdk.api.adunits.DorralixNativeAdUnitListener";

            private readonly Action<INativeAd, AdError?> _callback;


            public LoadCallbackProxy(Action<INativeAd, AdError?> callback)
                : base(JavaInterfaceClassName)
            {
                _callback = callback;
            }


            /// <summary>
            /// Java finds this method only by name, so Preserve stops code stripping from removing
            /// it.
            /// </summary>
            [UnityEngine.Scripting.Preserve]
            private void onComplete(AndroidJavaObject nativeResult)
            {
                using (nativeResult)
                {
                    // A non-null status string counts as a failure: a status of "timeout" gives an
                    // AdError with Message "timeout". A null status or a null result gives no
                    // error.
                    var adError = nativeResult?.Call<string>("getStatus") is { } status
                        ? new AdError { Message = status }
                        : default;
                    var nativeAd = nativeResult?.Call<AndroidJavaObject>("getNativeAd");
                    // The NativeAd takes ownership of the Java ad reference, so it is not disposed
                    // inside this using block.
                    var nativeAdAndroid = nativeAd != null ? new NativeAd(nativeAd) : default;
                    _callback(nativeAdAndroid, adError);
                }
            }
        }
    }
}
