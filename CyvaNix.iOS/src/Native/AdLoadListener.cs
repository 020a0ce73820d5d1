using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Response;
using CyvaNix.iOS.Interop;
using CyvaNix.iOS.Interop.Data;
using CyvaNix.iOS.Interop.NativePlugin;
using CyvaNix.iOS.Interop.NativePlugin.Native;
using System;
using UnityEngine.Scripting;
using NativeAdListener = CyvaNix.iOS.Interop.NativePlugin.Native.AdListener;

namespace CyvaNix.iOS.Native
{
    /// <summary>
    /// Waits for the global native load event with its own ID and turns the raw result into an
    /// NativeAd for the caller.
    /// </summary>
    [Preserve]
    internal sealed class AdLoadListener : IDisposable
    {
        private readonly IDForCallbacks _idForCallbacks;
        private readonly Action<INativeAd, AdError?> _callback;
        private readonly IDProvider _idProvider;
        private bool _disposed;

        public AdLoadListener(IDForCallbacks idForCallbacks,
            Action<INativeAd, AdError?> callback,
            IDProvider idProvider)
        {
            _idForCallbacks = idForCallbacks;
            _callback = callback;
            _idProvider = idProvider;
            Global.OnNativeAdLoad += OnNativeAdLoad;
        }

        private void OnNativeAdLoad(
            IDForCallbacks idForCallbacks, IntPtr nativeAd, AdError? error)
        {
            if (_disposed || _idForCallbacks != idForCallbacks) return;

            // A zero pointer means no ad, and the callback gets null together with the error.
            if (nativeAd == IntPtr.Zero)
            {
                _callback(null, error);
                return;
            }
            // The loaded ad gets a separate ID from the load request, so its click, impression and
            // expiry events do not collide with this listener.
            IDForCallbacks adCallbacksID = new IDForCallbacks(_idProvider.NextID);
            NativeAdListener.SafeRefHandle adHandle = NativeAdListener.APSFUNewNativeAdListener(
                adCallbacksID, nativeAd);
            // Ownership of the new NativeAd passes to the callback, which must dispose it.
            _callback(new NativeAd(adCallbacksID, adHandle), error);
        }

        public void Dispose()
        {
            if (_disposed) return;
            // The listener stays subscribed after a load completes; only Dispose removes it from
            // the static event.
            Global.OnNativeAdLoad -= OnNativeAdLoad;
            _disposed = true;
        }
    }
}
