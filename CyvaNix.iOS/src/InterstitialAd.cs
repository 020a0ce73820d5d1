/*
 * Wraps one native interstitial ad unit behind a SafeAdHandle. Formats, sizes, skip, sound and
 * close-button settings, loading, showing and the Loaded check all map one-to-one onto native
 * plugin calls on that handle. Events come from static events on the plugin's Global class, which
 * every ad instance shares. Each handler keeps only callbacks whose ID matches the one given at
 * construction and skips them after disposal. A simple event code becomes a click, close or
 * displayed notification. Dispose removes the handlers, then releases the handle, and it runs only
 * once.
 */
using System;
using CyvaNix.Api;
using static CyvaNix.iOS.Interop.NativePlugin.Interstitial;

namespace CyvaNix.iOS
{
    // This is a thin wrapper around the bridged interface to ad unit.
    // Any additional logic and runtime data shall be stored on the C# core layer.
    // This class is not frontend to any require locks.
    internal sealed class InterstitialAd : IInterstitialAd
    {
        /// <summary>
        /// Filter key: global callbacks for other ad units carry a different value and are ignored.
        /// </summary>
        private readonly Interop.Data.IDForCallbacks _idForCallbacks;
        /// <summary>
        /// Released by Dispose; after that, the native calls on this wrapper have no valid target.
        /// </summary>
        private readonly SafeAdHandle _handle;

        /// <summary>
        /// Becomes true only in Dispose and blocks any later callback from reaching subscribers.
        /// </summary>
        private bool _disposedValue;

        public InterstitialAd(Interop.Data.IDForCallbacks idForCallbacks, SafeAdHandle handle)
        {
            _idForCallbacks = idForCallbacks;
            _handle = handle;

            // Handlers are attached here, so this instance can receive callbacks before the caller
            // subscribes to its public events.
            SubscribeToEvents();
        }

        public event Action<AdInfo?>? OnAdLoaded;
        public event Action<AdError?>? OnAdFailed;

        public event Action? OnAdClicked;
        public event Action? OnAdClosed;

        public event Action? OnAdDisplayed;

        /// <summary>
        /// Write-only pass-through, like the other setters below; none of the values are checked or
        /// stored here.
        /// </summary>
        public string? PlacementID { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitPlacementID(_handle, value); }
        public string EndpointID { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitEndpointID(_handle, value); }
        
        public void LoadAd() => Interop.NativePlugin.Interstitial.APSFULoadInterstitialAdUnit(_handle);

        public System.Collections.Generic.IEnumerable<AdFormat> AdUnitFormats { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitAdFormats(_handle, value); }
        public System.Collections.Generic.IEnumerable<AdSize> AdSizes { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitAdSizes(_handle, value); }
        
        public double SkipButtonArea { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitSkipButtonArea(_handle, value); }
        public AdElementPosition SkipButtonPosition { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitSkipButtonPosition(_handle, value); }
        /// <summary>
        /// The integer goes to native code unchanged; this wrapper puts no limit on its range or
        /// sign.
        /// </summary>
        public int SkipDelay { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitSkipDelay(_handle, value); }
        
        public bool Muted { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitMuted(_handle, value); }
        public bool SoundButtonVisible { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitSoundButtonVisible(_handle, value); }
        
        public double CloseButtonArea { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitCloseButtonArea(_handle, value); }
        public AdElementPosition CloseButtonPosition { set => Interop.NativePlugin.Interstitial.APSFUSetInterstitialAdUnitCloseButtonPosition(_handle, value); }

        /// <summary>
        /// Queried from native code on every read, so it reflects the unit's current state rather
        /// than a remembered load result.
        /// </summary>
        public bool Loaded => Interop.NativePlugin.Interstitial.APSFUGetInterstitialAdUnitIsLoaded(_handle);
        /// <summary>
        /// Only the handle is passed to the native show call.
        /// </summary>
        public void Show(Action? actionOnUIThread = null) => Interop.NativePlugin.Interstitial.APSFUShowInterstitialAdUnit(_handle);

        private void SubscribeToEvents()
        {
            // Shared static events: each interstitial and each other ad instance adds its own
            // handlers to the same lists.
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
            // Example: if native reports Closed for another unit's ID, this check returns and
            // OnAdClosed here does not fire.
            if (_disposedValue || idForCallbacks != _idForCallbacks)
                return;

            // Displayed is handled here, unlike in the banner; any unlisted code yields null and
            // nothing is raised.
            var action = eventCode switch
            {
                Interop.Data.SimpleAdEventCode.Clicked => OnAdClicked,
                Interop.Data.SimpleAdEventCode.Closed => OnAdClosed,
                Interop.Data.SimpleAdEventCode.Displayed => OnAdDisplayed,
                _ => null
            };
            
            action?.Invoke();
        }

        private void HandleAdLoaded(Interop.Data.IDForCallbacks idForCallbacks, AdInfo? adInfo)
        {
            if (_disposedValue || idForCallbacks != _idForCallbacks)
                return;

            // The AdInfo can be null and is passed on exactly as received.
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
            // Later calls exit early, so the handle is disposed at most once.
            if (_disposedValue)
                return;
            
            if (disposing)
            {
                // Unsubscribing first means the static events stop holding a reference to this
                // instance.
                UnsubscribeFromEvents();
                _handle.Dispose();
            }
            _disposedValue = true;
        }

        /// <summary>
        /// Always takes the disposing path, which detaches the handlers and releases the handle.
        /// </summary>
        public void Dispose() => Dispose(disposing: true);
    }
}
