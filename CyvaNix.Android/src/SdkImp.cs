/*
 * Acts as the Android factory behind ISdkImp, handing out a new proxy or ad object on every call.
 */
using CyvaNix.Android.Native.Request;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using CyvaNix.Common;

namespace CyvaNix.Android
{
    public sealed class SdkImp : ISdkImp
    {
        /// <summary>
        /// This property and SdkProxy each return a fresh SdkProxy per read. Those instances share
        /// state only through the static Java class handle.
        /// </summary>
        public ISdkInitializer SdkInitializer => new SdkProxy();

        public ISdkProxy SdkProxy => new SdkProxy();

        public ITargetingProxy TargetingProxy => new TargetingProxy();

        /// <summary>
        /// Wraps the one requested size in a single-element array.
        /// </summary>
        public IBannerAd CreateBanner(AdSize adSize) => new BannerAd { AdSizes = new []{ adSize } };
        public IInterstitialAd CreateInterstitial() => new InterstitialAd();
        public IRewardedAd CreateRewarded() => new RewardedAd();

        public INativeAdLoader CreateNativeAdLoader(AdUnitData adUnitData) => new AdUnitDataJavaObject
        {
            AdUnitData = adUnitData
        };
    }
}
