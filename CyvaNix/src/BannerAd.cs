/*
 * Exposes a banner ad by forwarding settings and commands to a platform banner that the
 * constructor gets from Dorralix.SdkImp, and by re-raising that unit's four events as its own.
 * Each relay hands its invocation to the current Dorralix.SyncContextWrapper, which decides
 * whether handlers run inline or are posted. Dispose detaches the relays before disposing the
 * unit, and only the first call does any work.
 */
using System;

namespace CyvaNix.Api
{
    /// <summary>
    /// Wraps the platform banner and re-raises its events through Dorralix.SyncContextWrapper, so
    /// after InitializeSdk handlers run on the thread that called it.
    /// </summary>
    public class BannerAd : IBannerAd
    {
        /// <summary>
        /// Owned by this wrapper: created in the constructor and disposed only in Dispose(true).
        /// </summary>
        private readonly IBannerAd _adUnit;
        private bool _disposedValue;

        public event Action<AdInfo?> OnAdLoaded;
        public event Action<AdError?> OnAdFailed;
        public event Action OnAdClicked;
        public event Action OnAdClosed;

        /// <summary>
        /// Write-only: the value goes straight to the unit and cannot be read back through this
        /// wrapper.
        /// </summary>
        public string PlacementID { set => _adUnit.PlacementID = value; }
        public string EndpointID { set => _adUnit.EndpointID = value; }
        public AdFormat AdUnitFormat { set => _adUnit.AdUnitFormat = value; }
        public System.Collections.Generic.IEnumerable<AdSize> AdSizes { set => _adUnit.AdSizes = value; }
        public AnchoredAdPosition AnchoredPosition { get => _adUnit.AnchoredPosition; set => _adUnit.AnchoredPosition = value; }
        public AdPosition AdPosition { get => _adUnit.AdPosition; set => _adUnit.AdPosition = value; }
        public TimeSpan AutoRefreshDelay { get => _adUnit.AutoRefreshDelay; set => _adUnit.AutoRefreshDelay = value; }

        public BannerAd(AdSize adSize)
        {
            _adUnit = Dorralix.SdkImp.CreateBanner(adSize);
            // Runs after _adUnit is assigned, because the relays attach to that instance's events.
            SubscribeToEvents();
        }

        public void Hide()
        {
            _adUnit.Hide();
        }

        public void LoadAd()
        {
            _adUnit.LoadAd();
        }

        public void Show()
        {
            _adUnit.Show();
        }

        public void StopAutoRefresh()
        {
            _adUnit.StopAutoRefresh();
        }

        protected virtual void Dispose(bool disposing)
        {
            // Guards against repeat calls, so a second Dispose returns without touching the unit
            // again.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // Because the relays are detached first, events the unit raises while it is
                    // being disposed are no longer passed on.
                    UnsubscribeFromEvents();
                    _adUnit.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void OnAdUnitLoaded(AdInfo? adInfo)
        {
            // The event is read inside the lambda, so a posted call invokes the handlers attached
            // when it runs, not those attached when the unit raised it.
            Dorralix.SyncContextWrapper.Execute(() => OnAdLoaded?.Invoke(adInfo));
        }

        private void OnAdUnitFailed(AdError? adError)
        {
            Dorralix.SyncContextWrapper.Execute(() => OnAdFailed?.Invoke(adError));
        }

        private void OnAdUnitClicked() => Dorralix.SyncContextWrapper.Execute(() => OnAdClicked?.Invoke());
        private void OnAdUnitClosed() => Dorralix.SyncContextWrapper.Execute(() => OnAdClosed?.Invoke());

        private void SubscribeToEvents()
        {
            _adUnit.OnAdLoaded += OnAdUnitLoaded;
            _adUnit.OnAdFailed += OnAdUnitFailed;
            _adUnit.OnAdClicked += OnAdUnitClicked;
            _adUnit.OnAdClosed += OnAdUnitClosed;
        }

        private void UnsubscribeFromEvents()
        {
            _adUnit.OnAdLoaded -= OnAdUnitLoaded;
            _adUnit.OnAdFailed -= OnAdUnitFailed;
            _adUnit.OnAdClicked -= OnAdUnitClicked;
            _adUnit.OnAdClosed -= OnAdUnitClosed;
        }
    }
}
