/*
 * One object implements the banner, interstitial, rewarded and native loader interfaces and never
 * loads an ad. Setters record each assigned setting as text in _assignedValues, keyed by property
 * name. LoadAd and Show(Action) report failure with a message that lists those recorded values and
 * the interface name given to the constructor. Only AnchoredPosition, AdPosition and
 * AutoRefreshDelay also keep a typed copy, because they have getters.
 */
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using CyvaNix.Api.Native.Data.Response;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CyvaNix.Unity
{
    internal sealed class UniversalDummyAd : IBannerAd, IInterstitialAd, IRewardedAd, INativeAdLoader
    {
        private readonly string _adType;
        /// <summary>
        /// Assigning the same property again overwrites its entry, so each name appears at most
        /// once and holds the latest value.
        /// </summary>
        private readonly IDictionary<string, string> _assignedValues = new Dictionary<string, string>();
        private AnchoredAdPosition _anchoredPosition;
        private AdPosition _adPosition;
        private TimeSpan _autoRefreshDelay;

        public UniversalDummyAd(Type adType)
        {
            // Only the simple type name is kept; for example, typeof(IBannerAd) gives "IBannerAd",
            // which then appears in FailMessage and ToString.
            _adType = adType.Name;
        }

        public string PlacementID { set { _assignedValues["PlacementID"] = value; } }
        public string EndpointID { set { _assignedValues["EndpointID"] = value; } }
        public AdFormat AdUnitFormat { set { _assignedValues["AdUnitFormat"] = value.ToString(); } }
        public IEnumerable<AdFormat> AdUnitFormats { set { _assignedValues["AdUnitFormats"] = string.Join(", ", value.Select(x => x.ToString())); } }

        public IEnumerable<AdSize> AdSizes
        {
            // A null value is recorded as the text "(null)" instead of being enumerated; otherwise
            // each size's ToString text is joined with ", ".
            set { _assignedValues["AdSizes"] = value != null ? string.Join(", ", value.Select(x => x.ToString())) : "(null)"; }
        }

        /// <summary>
        /// Keeps a typed backing field so the getter can return it, and also records its text like
        /// the write-only settings.
        /// </summary>
        public AnchoredAdPosition AnchoredPosition
        {
            get { return _anchoredPosition; }
            set
            {
                _anchoredPosition = value;
                _assignedValues["AnchoredPosition"] = value.ToString();
            }
        }
        public AdPosition AdPosition
        {
            get { return _adPosition; }
            set
            {
                _adPosition = value;
                _assignedValues["AdPosition"] = value.ToString();
            }
        }

        public TimeSpan AutoRefreshDelay
        {
            get { return _autoRefreshDelay; }
            set
            {
                _autoRefreshDelay = value;
                _assignedValues["AutoRefreshDelay"] = value.ToString();
            }
        }

        /// <summary>
        /// InvariantCulture keeps the decimal point fixed, so 0.5 is recorded as "0.5" whatever the
        /// current culture is.
        /// </summary>
        public double SkipButtonArea { set { _assignedValues["SkipButtonArea"] = value.ToString(CultureInfo.InvariantCulture); } }
        public AdElementPosition SkipButtonPosition { set { _assignedValues["SkipButtonPosition"] = value.ToString(); } }
        public int SkipDelay { set { _assignedValues["SkipDelay"] = value.ToString(); } }
        public bool Muted { set { _assignedValues["Muted"] = value.ToString(); } }
        public bool SoundButtonVisible { set { _assignedValues["SoundButtonVisible"] = value.ToString(); } }
        public double CloseButtonArea { set { _assignedValues["CloseButtonArea"] = value.ToString(CultureInfo.InvariantCulture); } }
        public AdElementPosition CloseButtonPosition { set { _assignedValues["CloseButtonPosition"] = value.ToString(); } }

        /// <summary>
        /// Always false, since loading never succeeds here.
        /// </summary>
        public bool Loaded { get { return false; } }

        public event Action<AdInfo?> OnAdLoaded;
        /// <summary>
        /// Of these events, only OnAdFailed is raised by the public methods, from LoadAd() and
        /// Show(Action).
        /// </summary>
        public event Action<AdError?> OnAdFailed;
        public event Action OnAdClicked;
        public event Action OnAdClosed;
        public event Action OnAdDisplayed;

        public event Action<AdReward?> OnReward;

        /// <summary>
        /// Raises nothing: no ad ever loaded or showed, so no handler hears of one.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Reports the failure synchronously through OnAdFailed; if nothing is subscribed, the call
        /// has no effect.
        /// </summary>
        public void LoadAd() { OnAdFailed?.Invoke(new AdError { Message = FailMessage }); }
        /// <summary>
        /// The callback is invoked immediately on the calling thread, with a null ad and the
        /// failure error.
        /// </summary>
        public void LoadAd(Action<INativeAd, AdError?> callback) { callback(null, new AdError { Message = FailMessage }); }

        /// <summary>
        /// This overload never runs the supplied action and only raises OnAdFailed, the same way
        /// LoadAd() does.
        /// </summary>
        public void Show(Action actionOnUIThread) { OnAdFailed?.Invoke(new AdError { Message = FailMessage }); }

        public void StopAutoRefresh() { }

        /// <summary>
        /// Show(), Hide() and StopAutoRefresh do nothing and raise no events.
        /// </summary>
        public void Show() { }
        public void Hide() { }

        private void FireUnusedEvents()
        {
            OnAdLoaded?.Invoke(null);
            OnAdClicked?.Invoke();
            OnAdClosed?.Invoke();
            OnAdDisplayed?.Invoke();
            OnReward?.Invoke(new AdReward("Dummy", 1, null));
        }

        /// <summary>
        /// Entries appear as Key = Value joined by ", ", for example "PlacementID = p1, Muted =
        /// True". Dictionary enumeration order is not guaranteed to match the order of assignment.
        /// </summary>
        private string CustomizedValues { get { return string.Join(", ", _assignedValues.Select(kvp => kvp.Key + " = " + kvp.Value)); } }
        /// <summary>
        /// For an interstitial with only PlacementID set to p1, this gives NotSupportedMessage, a
        /// newline, then "Customized values (1) for IInterstitialAd: PlacementID = p1."
        /// </summary>
        private string FailMessage { get { return SdkImp.NotSupportedMessage + "\n" + string.Format("Customized values ({0}) for {1}: {2}.", _assignedValues.Count, _adType, CustomizedValues); } }

        /// <summary>
        /// Uses the same value list as FailMessage, but without the count or the not-supported
        /// text.
        /// </summary>
        public override string ToString() { return "[UniversalDummyAd (" + _adType + ") " + CustomizedValues + "]"; }
    }
}
