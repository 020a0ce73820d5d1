/*
 * Hands out placeholder SDK parts for unsupported platforms. Every Create method returns a
 * UniversalDummyAd labelled with the requested interface's name, so any load attempt fails with a
 * message that begins with NotSupportedMessage.
 */
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using CyvaNix.Common;

namespace CyvaNix.Unity
{
    public sealed class SdkImp : ISdkImp
    {
        internal const string NotSupportedMessage = "CyvaNix does not work on this platform.";

        /// <summary>
        /// A new initializer is built on each read, unlike the two proxies below, which are each
        /// created once per SdkImp.
        /// </summary>
        public ISdkInitializer SdkInitializer => new DummySdkInitializer();
        public ISdkProxy SdkProxy { get; } = new SdkProxy();
        public ITargetingProxy TargetingProxy { get; } = new TargetingProxy();

        public IBannerAd CreateBanner(AdSize adSize) => new UniversalDummyAd(typeof(IBannerAd));
        public IInterstitialAd CreateInterstitial() => new UniversalDummyAd(typeof(IInterstitialAd));
        public IRewardedAd CreateRewarded() => new UniversalDummyAd(typeof(IRewardedAd));
        public INativeAdLoader CreateNativeAdLoader(AdUnitData adUnitData) => new UniversalDummyAd(typeof(INativeAdLoader));
    }
}
