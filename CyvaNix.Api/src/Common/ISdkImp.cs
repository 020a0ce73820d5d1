using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;

namespace CyvaNix.Common
{
    /// <summary>
    /// One platform's implementation, picked by Dorralix for the running platform.
    /// </summary>
    public interface ISdkImp
    {
        ISdkInitializer SdkInitializer { get; }
        ISdkProxy SdkProxy { get; }
        ITargetingProxy TargetingProxy { get; }

        IBannerAd CreateBanner(AdSize adSize);
        IInterstitialAd CreateInterstitial();
        IRewardedAd CreateRewarded();
        INativeAdLoader CreateNativeAdLoader(AdUnitData adUnitData);
    }
}
