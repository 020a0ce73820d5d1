using CyvaNix.Api.Native.Data.Response;
using System;

namespace CyvaNix.Api.Native.Data.Request
{
    public static class AdUnitDataExtensions
    {
        public static INativeAdLoader BuildAdLoader(this AdUnitData adUnitData)
        {
            var loader = Dorralix.SdkImp.CreateNativeAdLoader(adUnitData);
            return new LoaderWrapper(loader);
        }

        /// <summary>
        /// Wraps the platform loader so its result reaches the callback through
        /// Dorralix.SyncContextWrapper; Dispose forwards unchanged.
        /// </summary>
        private sealed class LoaderWrapper : INativeAdLoader
        {
            private readonly INativeAdLoader _loader;

            public LoaderWrapper(INativeAdLoader loader)
            {
                _loader = loader;
            }

            public void LoadAd(Action<INativeAd, AdError?> callback)
            {
                _loader.LoadAd((nativeAd, adError) =>
                {
                    // Dorralix.SyncContextWrapper is read when the result arrives, not when the
                    // load starts.
                    Dorralix.SyncContextWrapper.Execute(() =>
                    {
                        callback(nativeAd, adError);
                    });
                });
            }

            public void Dispose()
            {
                _loader.Dispose();
            }
        }
    }
}
