/*
 * Wraps one native banner ad unit behind a SafeAdHandle. Every property and method passes its
 * value straight to a native plugin call on that handle and keeps no managed copy. The constructor
 * subscribes three handlers to static events on the plugin's Global class, and every ad instance
 * shares those events. Each handler ignores callbacks that carry a different ID, or that arrive
 * after disposal, and otherwise raises the matching public event. Dispose detaches the handlers
 * and then releases the handle, and it does this only once.
 */
using System;
using CyvaNix.Api;
using static CyvaNix.iOS.Interop.NativePlugin.Banner;

#nullable enable

namespace CyvaNix.iOS
{
    // This is a thin wrapper around the bridged interface to ad unit.
    // Any additional logic and runtime data shall be stored on the C# core layer.
    // This class is not frontend to any require locks.
    internal class BannerAd : IBannerAd
    {
        /// <summary>
        /// Compared with the ID that comes with every global callback, so this instance keeps only
        /// its own events out of the stream that all ad units share.
        /// </summary>
        private readonly Interop.Data.IDForCallbacks _idForCallbacks;
        /// <summary>
        /// Owned by this instance: every native call targets it, and Dispose releases it.
        /// </summary>
        private readonly SafeAdHandle _handle;

        /// <summary>
        /// Set only by Dispose; once true, the handlers discard callbacks that are still delivered.
        /// </summary>
        private bool _disposedValue;

        public BannerAd(Interop.Data.IDForCallbacks idForCallbacks, SafeAdHandle handle)
        {
            _idForCallbacks = idForCallbacks;
            _handle = handle;

            // Subscribing here means callbacks for this ID can be raised as soon as construction
            // returns, even before any caller has attached to the public events.
            SubscribeToEvents();
        }

        public event Action<AdInfo?>? OnAdLoaded;
        public event Action<AdError?>? OnAdFailed;

        public event Action? OnAdClicked;
        public event Action? OnAdClosed;

        /// <summary>
        /// Write-only: no native getter exists on this wrapper, so the placement cannot be read
        /// back through it.
        /// </summary>
        public string? PlacementID { set => Interop.NativePlugin.Banner.APSFUSetBannerAdUnitPlacementID(_handle, value); }
        public string EndpointID { set => Interop.NativePlugin.Banner.APSFUSetBannerAdUnitEndpointID(_handle, value); }
        
        public void LoadAd() => Interop.NativePlugin.Banner.APSFULoadBannerAdUnit(_handle);

        public AdFormat AdUnitFormat { set => Interop.NativePlugin.Banner.APSFUSetBannerAdUnitAdFormat(_handle, value); }
        public System.Collections.Generic.IEnumerable<AdSize> AdSizes { set => Interop.NativePlugin.Banner.APSFUSetBannerAdUnitAdSizes(_handle, value); }
        
        public AnchoredAdPosition AnchoredPosition
        {
            // Each read asks the native side again; nothing is cached, so a value changed natively
            // shows up here at once.
            get => Interop.NativePlugin.Banner.APSFUGetBannerAdUnitUIAdPosition(_handle);
            set => Interop.NativePlugin.Banner.APSFUSetBannerAdUnitUIAdPosition(_handle, value);
        }

        public AdPosition AdPosition
        {
            get => Interop.NativePlugin.Banner.APSFUGetBannerAdUnitORTBAdPosition(_handle);
            set => Interop.NativePlugin.Banner.APSFUSetBannerAdUnitORTBAdPosition(_handle, value);
        }

        public TimeSpan AutoRefreshDelay
        {
            get => Interop.NativePlugin.Banner.APSFUGetBannerAdUnitAutoRefreshDelay(_handle);
            set => Interop.NativePlugin.Banner.APSFUSetBannerAdUnitAutoRefreshDelay(_handle, value);
        }

        /// <summary>
        /// Show and Hide both set one native hidden flag, so calling either one repeatedly has the
        /// same effect as calling it once.
        /// </summary>
        public void Show() => Interop.NativePlugin.Banner.APSFUSetBannerAdUnitHidden(_handle, false);
        public void Hide() => Interop.NativePlugin.Banner.APSFUSetBannerAdUnitHidden(_handle, true);
        
        public void StopAutoRefresh() => Interop.NativePlugin.Banner.APSFUStopBannerAdUnitAutoRefresh(_handle);

        private void SubscribeToEvents()
        {
            // These are static events, so the delegates keep this instance reachable until
            // UnsubscribeFromEvents removes them.
            Interop.NativePlugin.Global.OnSimpleAdEvent += HandleSimpleAdEvent;
            Interop.NativePlugin.Global.OnAdLoaded += HandleAdLoaded;
            Interop.NativePlugin.Global.OnAdError += HandleAdError;
        }
        
        private void UnsubscribeFromEvents()
        {
            Interop.NativePlugin.Global.OnSimpleAdEvent -= HandleSimpleAdEvent;
            Interop.NativePlugin.Global.OnAdLoaded -= HandleAdLoaded;
            Interop.NativePlugin.Global.OnAdError -= HandleAdError;
        }

        private void HandleSimpleAdEvent(Interop.Data.IDForCallbacks idForCallbacks, Interop.Data.SimpleAdEventCode eventCode)
        {
            // Example: with two banners, a Clicked callback with the first banner's ID reaches
            // both handlers, but only the first raises OnAdClicked.
            if (_disposedValue || idForCallbacks != _idForCallbacks)
                return;

            // Any code other than Clicked or Closed maps to null and is dropped, because a banner
            // exposes no displayed event.
            var action = eventCode switch
            {
                Interop.Data.SimpleAdEventCode.Clicked => OnAdClicked,
                Interop.Data.SimpleAdEventCode.Closed => OnAdClosed,
                _ => null
            };
            
            action?.Invoke();
        }

        private void HandleAdLoaded(Interop.Data.IDForCallbacks idForCallbacks, AdInfo? adInfo)
        {
            if (_disposedValue || idForCallbacks != _idForCallbacks)
                return;

            OnAdLoaded?.Invoke(adInfo);
        }
        
        private void HandleAdError(Interop.Data.IDForCallbacks idForCallbacks, AdError? adError)
        {
            if (_disposedValue || idForCallbacks != _idForCallbacks)
                return;

            OnAdFailed?.Invoke(adError);
        }
        
        private void Dispose(bool disposing)
        {
            // Repeat calls return here, so unsubscribing and releasing the handle happen at most
            // once.
            if (_disposedValue)
                return;
            
            // With disposing false, only the flag is set and no other object is touched.
            if (disposing)
            {
                // The handlers are detached before the handle is released.
                UnsubscribeFromEvents();
                _handle.Dispose();
            }
            _disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            System.GC.SuppressFinalize(this);
        }
    }
}
