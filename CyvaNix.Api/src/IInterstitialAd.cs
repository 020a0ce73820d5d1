using System;
namespace CyvaNix.Api
{
    /// <summary>
    /// Full-screen interstitial ad unit with skip, sound and close buttons.
    /// </summary>
    public interface IInterstitialAd : IAdEventSource, IModalAdEventSource, IAdUnit, IMultiformattedAd,
        IResizableAd, ISkippableAd, IMuteableAd, ICloseableAd, IModalAd, IDisposable
    {
    }
}
