using System;
namespace CyvaNix.Api
{
    /// <summary>
    /// Banner ad unit: anchored on screen, shown or hidden in place, refreshed automatically.
    /// </summary>
    public interface IBannerAd : IAdEventSource, IAdUnit, IMonoformattedAd, IResizableAd, IAnchoredAd,
        IAutoRefreshableAd, ILoadableAd, IConcealableAd, IDisposable
    {
    }
}
