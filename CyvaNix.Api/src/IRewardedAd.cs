using System;
namespace CyvaNix.Api
{
    /// <summary>
    /// Full-screen rewarded ad unit; raises a reward when the viewer earns it.
    /// </summary>
    public interface IRewardedAd : IAdEventSource, IModalAdEventSource, IRewardingAdEventSource, IAdUnit,
        IMultiformattedAd, IResizableAd, IMuteableAd, ICloseableAd, IModalAd, IDisposable
    {
    }
}
