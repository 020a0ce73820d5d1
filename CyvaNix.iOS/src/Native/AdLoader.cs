/*
 * Starts loads on one native ad unit. Each LoadAd draws a fresh callback ID, registers an
 * AdLoadListener for that ID and only then asks the native unit to load, so the listener is in
 * place before the result can arrive. Dispose releases the unit handle and every listener.
 */
using CyvaNix.iOS.Interop;
using CyvaNix.iOS.Interop.Data;
using CyvaNix.iOS.Interop.NativePlugin.Native;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Response;
using CyvaNix.Api.Native.Data.Request;
using System;
using System.Collections.Generic;
using UnityEngine.Scripting;
using INativeAdLoader = CyvaNix.Api.INativeAdLoader;

namespace CyvaNix.iOS.Native
{
    [Preserve]
    internal sealed class AdLoader : INativeAdLoader
    {
        private readonly AdUnit.SafeAdUnitHandle _handle;
        private readonly IDProvider _idProvider;
        private bool _disposedValue;
        /// <summary>
        /// One listener is added per LoadAd; they are only removed by Dispose.
        /// </summary>
        private readonly List<IDisposable> _loaders = new List<IDisposable>();

        public AdLoader(AdUnit.SafeAdUnitHandle handle, IDProvider idProvider)
        {
            _handle = handle;
            _idProvider = idProvider;
        }

        public void LoadAd(Action<INativeAd, AdError?> callback)
        {
            IDForCallbacks idForCallbacks = new IDForCallbacks(_idProvider.NextID);
            _loaders.Add(new AdLoadListener(idForCallbacks, callback, _idProvider));
            AdUnit.APSFULoadNativeAd(_handle, idForCallbacks);
        }

        private void Dispose(bool disposing)
        {
            // A second Dispose does nothing.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _handle.Dispose();
                    // Each listener's Dispose unsubscribes it from Global.OnNativeAdLoad, so
                    // pending loads no longer reach their callbacks.
                    _loaders.ForEach(x => x.Dispose());
                    _loaders.Clear();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
