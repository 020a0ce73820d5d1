/*
 * Exposes an interstitial ad by forwarding settings, Loaded and commands to a platform unit that
 * the constructor creates through Dorralix.SdkImp, and by re-raising the unit's five events. Each
 * relay hands its invocation to Dorralix.SyncContextWrapper as it stands at that moment. The same
 * object therefore delivers inline before InitializeSdk and through the captured context after it.
 * Dispose disposes the unit and then detaches the relays, while the finalizer path only marks the
 * object disposed.
 */
using System;

namespace CyvaNix.Api
{
    /// <summary>
    /// Wraps the platform interstitial; each unit event is re-raised through
    /// Dorralix.SyncContextWrapper, so after InitializeSdk it reaches handlers on the thread that
    /// called it.
    /// </summary>
    public class InterstitialAd : IInterstitialAd
    {
        /// <summary>
        /// Owned here: created in the constructor and disposed only through Dispose(true).
        /// </summary>
        private readonly IInterstitialAd _adUnit;
        private bool _disposedValue;

        public event Action<AdInfo?> OnAdLoaded;
        public event Action<AdError?> OnAdFailed;
        public event Action OnAdClicked;
        public event Action OnAdClosed;
        public event Action OnAdDisplayed;

        public string PlacementID { set => _adUnit.PlacementID = value; }
        public string EndpointID { set => _adUnit.EndpointID = value; }
        public System.Collections.Generic.IEnumerable<AdFormat> AdUnitFormats { set => _adUnit.AdUnitFormats = value; }
        public System.Collections.Generic.IEnumerable<AdSize> AdSizes { set => _adUnit.AdSizes = value; }
        public double SkipButtonArea { set => _adUnit.SkipButtonArea = value; }
        public AdElementPosition SkipButtonPosition { set => _adUnit.SkipButtonPosition = value; }
        public int SkipDelay { set => _adUnit.SkipDelay = value; }
        public bool Muted { set => _adUnit.Muted = value; }
        public bool SoundButtonVisible { set => _adUnit.SoundButtonVisible = value; }
        public double CloseButtonArea { set => _adUnit.CloseButtonArea = value; }
        public AdElementPosition CloseButtonPosition { set => _adUnit.CloseButtonPosition = value; }

        /// <summary>
        /// Read live from the unit on each access; nothing is cached in this wrapper.
        /// </summary>
        public bool Loaded => _adUnit.Loaded;

        public InterstitialAd()
        {
            _adUnit = Dorralix.SdkImp.CreateInterstitial();
            SubscribeToEvents();
        }

        public void LoadAd()
        {
            _adUnit.LoadAd();
        }

        /// <summary>
        /// actionOnUIThread is passed unchanged to the unit and may be null, which is its default.
        /// </summary>
        public void Show(Action actionOnUIThread = null)
        {
            _adUnit.Show(actionOnUIThread);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call acts; later calls, whether from Dispose or the finalizer, return
            // at once.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _adUnit.Dispose();
                    UnsubscribeFromEvents();
                }

                _disposedValue = true;
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization. It
        /// passes false, so the finalizer thread neither disposes the unit nor unsubscribes from
        /// it.
        /// </summary>
        ~InterstitialAd()
        {
            Dispose(disposing: false);
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The event is read when the wrapped action runs, so a handler removed before a posted
        /// call executes is not invoked.
        /// </summary>
        private void OnAdUnitLoaded(AdInfo? adInfo) => Dorralix.SyncContextWrapper.Execute(() => OnAdLoaded?.Invoke(adInfo));
        private void OnAdUnitDisplayed() => Dorralix.SyncContextWrapper.Execute(() => OnAdDisplayed?.Invoke());
        private void OnAdUnitFailed(AdError? adError) => Dorralix.SyncContextWrapper.Execute(() => OnAdFailed?.Invoke(adError));
        private void OnAdUnitClicked() => Dorralix.SyncContextWrapper.Execute(() => OnAdClicked?.Invoke());
        private void OnAdUnitClosed() => Dorralix.SyncContextWrapper.Execute(() => OnAdClosed?.Invoke());

        private void SubscribeToEvents()
        {
            _adUnit.OnAdLoaded += OnAdUnitLoaded;
            _adUnit.OnAdDisplayed += OnAdUnitDisplayed;
            _adUnit.OnAdFailed += OnAdUnitFailed;
            _adUnit.OnAdClicked += OnAdUnitClicked;
            _adUnit.OnAdClosed += OnAdUnitClosed;
        }

        private void UnsubscribeFromEvents()
        {
            _adUnit.OnAdLoaded -= OnAdUnitLoaded;
            _adUnit.OnAdDisplayed -= OnAdUnitDisplayed;
            _adUnit.OnAdFailed -= OnAdUnitFailed;
            _adUnit.OnAdClicked -= OnAdUnitClicked;
            _adUnit.OnAdClosed -= OnAdUnitClosed;
        }
    }
}
