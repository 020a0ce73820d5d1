/*
 * Disposable loader handing the loaded native ad and any error to a callback.
 */
using System;
using CyvaNix.Api.Native.Data.Response;
namespace CyvaNix.Api
{
    public interface INativeAdLoader : IDisposable
    {
        void LoadAd(Action<INativeAd, AdError?> callback);
    }
}
