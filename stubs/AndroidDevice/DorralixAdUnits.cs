// Stand-in for the Dorralix Java SDK's banner, interstitial and rewarded ad units on an Android
// device, with the ad info and reward they report. Listeners are the C# proxies CyvaNix hands in,
// called back by method name as Java would.
using System.Linq;
using AndroidDevice;
using UnityEngine;

namespace com.dorralix.sdk.api.adunits
{
    public sealed class DorralixAdInfo
    {
        private readonly java.lang.Double _price;
        public DorralixAdInfo(double? price) => _price = price.HasValue ? new java.lang.Double(price.Value) : null;
        public java.lang.Double getPrice() => _price;
    }

    public sealed class DorralixReward
    {
        private readonly string _type;
        private readonly int _count;
        private readonly org.json.JSONObject _ext;

        public DorralixReward(string type, int count, org.json.JSONObject ext)
        {
            _type = type;
            _count = count;
            _ext = ext;
        }

        public string getType() => _type;
        public int getCount() => _count;
        public org.json.JSONObject getExt() => _ext;
    }

    public interface DorralixInterstitialAdUnitListener
    {
    }

    public interface DorralixRewardedAdUnitListener
    {
    }

    /// <summary>What the interstitial and rewarded units share; their listeners get the unit first.</summary>
    public abstract class ModalAdUnit : AdUnit
    {
        public void setAdUnitFormats(java.util.HashSet formats) => Settings["adUnitFormats"] = formats;
        public void setIsMuted(bool muted) => Settings["muted"] = muted;
        public void setIsSoundButtonVisible(bool visible) => Settings["soundButtonVisible"] = visible;
        public void setCloseButtonArea(double area) => Settings["closeButtonArea"] = area;
        public void setCloseButtonPosition(utils.DorralixPosition? position) => Settings["closeButtonPosition"] = position;

        protected override void Raise(string callback, params object[] args) =>
            Listener?.Invoke(callback, new object[] { this }.Concat(args).ToArray());
    }

    public sealed class DorralixInterstitialAdUnit : ModalAdUnit
    {
        public DorralixInterstitialAdUnit(android.app.Activity activity)
        {
        }

        public void setInterstitialAdUnitListener(AndroidJavaProxy listener) => Listener = listener;
        public void setSkipButtonArea(double area) => Settings["skipButtonArea"] = area;
        public void setSkipButtonPosition(utils.DorralixPosition? position) => Settings["skipButtonPosition"] = position;
        public void setSkipDelay(int delay) => Settings["skipDelay"] = delay;
    }

    public sealed class DorralixRewardedAdUnit : ModalAdUnit
    {
        public DorralixRewardedAdUnit(android.app.Activity activity)
        {
        }

        public void setRewardedAdUnitListener(AndroidJavaProxy listener) => Listener = listener;

        /// <summary>The viewer earns one reward per view, named after the placement that served it.</summary>
        protected override void OnDisplayed() =>
            Raise("onReward", new DorralixReward(PlacementOrEndpoint, ShowCount, new org.json.JSONObject($"{{\"views\":{ShowCount}}}")));
    }
}

namespace com.dorralix.sdk.unity.bridge.api
{
    public interface BannerEventsListener
    {
    }

    public sealed class AnchoredBanner : AdUnit
    {
        private AnchoredAdPosition _anchoredAdPosition;
        private com.dorralix.sdk.api.adunits.utils.DorralixBannerAdPosition _adPosition;
        private int _autoRefreshDelay;

        public AnchoredBanner(android.app.Activity activity, AndroidJavaProxy listener) => Listener = listener;

        public bool Hidden { get; private set; } = true;
        public bool Destroyed { get; private set; }

        public void setAdUnitFormat(com.dorralix.sdk.api.adunits.utils.DorralixAdUnitFormat? format) => Settings["adUnitFormat"] = format;
        public AnchoredAdPosition getAnchoredAdPosition() => _anchoredAdPosition;
        public void setAnchoredAdPosition(AnchoredAdPosition position) => _anchoredAdPosition = position;
        public com.dorralix.sdk.api.adunits.utils.DorralixBannerAdPosition getAdPosition() => _adPosition;
        public void setAdPosition(com.dorralix.sdk.api.adunits.utils.DorralixBannerAdPosition position) => _adPosition = position;
        public int getAutoRefreshDelay() => _autoRefreshDelay;
        public void setAutoRefreshDelay(int seconds) => _autoRefreshDelay = seconds;
        public void stopAutoRefresh() => _autoRefreshDelay = 0;
        public void destroy() => Destroyed = true;

        /// <summary>Unhiding a loaded banner displays it.</summary>
        public void setToBeHidden(bool hidden)
        {
            Hidden = hidden;
            if (!hidden && isLoaded())
            {
                show();
            }
        }

        protected override void Raise(string callback, params object[] args) => Listener?.Invoke(callback, args);
    }
}
