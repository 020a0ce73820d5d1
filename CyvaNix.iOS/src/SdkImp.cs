/*
 * Platform entry point that supplies the iOS implementations of the SDK interfaces. Every ad
 * object it creates takes its callback ID from one IDProvider, so IDs do not collide among the
 * banners, interstitials, rewarded ads and native ads of one instance. The initializer and proxies
 * are new objects on each property read.
 */
using CyvaNix.Api;
using CyvaNix.Common;
using CyvaNix.iOS.Interop;
using CyvaNix.iOS.Interop.Data;
using CyvaNix.iOS.Interop.NativePlugin;
using IBannerAd = CyvaNix.Api.IBannerAd;
using AdLoader = CyvaNix.iOS.Native.AdLoader;

namespace CyvaNix.iOS
{
    public sealed class SdkImp : ISdkImp
    {
        private readonly IDProvider _idProvider = new IDProvider();
        
        public ISdkInitializer SdkInitializer
        {
            get { return new SdkInitializer(); }
        }

        public ISdkProxy SdkProxy
        {
            get { return new SdkProxy(); }
        }

        public ITargetingProxy TargetingProxy
        {
            get { return new TargetingProxy(); }
        }

        public IBannerAd CreateBanner(AdSize adSize)
        {
            // The same ID goes to the native unit and to the managed wrapper, tying native
            // callbacks to this wrapper.
            IDForCallbacks idForCallbacks = new IDForCallbacks(_idProvider.NextID);
            return new BannerAd(idForCallbacks, Banner.APSFUNewBannerAdUnit(idForCallbacks, adSize));
        }

        public IInterstitialAd CreateInterstitial()
        {
            IDForCallbacks idForCallbacks = new IDForCallbacks(_idProvider.NextID);
            return new InterstitialAd(idForCallbacks, Interstitial.APSFUNewInterstitialAdUnit(idForCallbacks));
        }

        public IRewardedAd CreateRewarded()
        {
            IDForCallbacks idForCallbacks = new IDForCallbacks(_idProvider.NextID);
            return new RewardedAd(idForCallbacks, Rewarded.APSFUNewRewardedAdUnit(idForCallbacks));
        }

        public Api.INativeAdLoader CreateNativeAdLoader(Api.Native.Data.Request.AdUnitData adUnitData)
        {
            // No ID is drawn here; the loader draws one per load from the shared provider.
            return new AdLoader(Interop.NativePlugin.Native.AdUnit.APSFUNewNativeAdUnit(adUnitData), _idProvider);
        }
    }
}
