// Stand-in for the Android device's user and ad server: it keeps every ad unit and native ad that
// the Dorralix SDK stand-in made, so a test or the example can play the user (a click, a close).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AndroidDevice
{
    public static class Device
    {
        private static readonly List<object> Made = new List<object>();

        /// <summary>The price the ad server bids with; null when it sends none.</summary>
        public static double? BidPrice { get; set; }

        internal static void Add(object made)
        {
            lock (Made) Made.Add(made);
        }

        /// <summary>The last ad unit or native ad of this Java type that the SDK made.</summary>
        public static T Last<T>() where T : class
        {
            lock (Made) return Made.OfType<T>().LastOrDefault();
        }
    }

    /// <summary>
    /// What the banner, interstitial and rewarded units share: the settings, the load and the
    /// show, answered through the listener proxy that CyvaNix handed in.
    /// </summary>
    public abstract class AdUnit
    {
        protected AndroidJavaProxy Listener;
        private string _placementId;
        private string _endpointId;
        private bool _loaded;
        public int ShowCount { get; private set; }
        public com.dorralix.sdk.api.adunits.utils.DorralixAdSize[] AdSizes { get; private set; }
        public readonly Dictionary<string, object> Settings = new Dictionary<string, object>();

        protected AdUnit() => Device.Add(this);

        /// <summary>Banners call their listener without the unit; the modal units pass themselves first.</summary>
        protected abstract void Raise(string callback, params object[] args);

        public void setPlacementId(string placementId) => _placementId = placementId;
        public void setEndpointId(string endpointId) => _endpointId = endpointId;
        public void setAdSizes(com.dorralix.sdk.api.adunits.utils.DorralixAdSize[] adSizes) => AdSizes = adSizes;
        public bool isLoaded() => _loaded;
        protected string PlacementOrEndpoint => string.IsNullOrEmpty(_placementId) ? _endpointId : _placementId;

        public void loadAd()
        {
            if (string.IsNullOrEmpty(PlacementOrEndpoint))
            {
                _loaded = false;
                Raise("onAdFailed", new java.lang.Throwable("Ad request failed.", new java.lang.Throwable("Neither placement ID nor endpoint ID is set.")));
                return;
            }
            _loaded = true;
            Raise("onAdLoaded", new com.dorralix.sdk.api.adunits.DorralixAdInfo(Device.BidPrice));
        }

        public void show()
        {
            if (!_loaded)
            {
                Raise("onAdFailed", new java.lang.Throwable("Failed to show: no ad is loaded."));
                return;
            }
            ShowCount++;
            Raise("onAdDisplayed");
            OnDisplayed();
        }

        protected virtual void OnDisplayed()
        {
        }

        /// <summary>The user taps the ad.</summary>
        public void performClick() => Raise("onAdClicked");

        /// <summary>The user closes the ad; a shown modal ad has to be loaded again.</summary>
        public void performClose()
        {
            _loaded = false;
            Raise("onAdClosed");
        }
    }
}
