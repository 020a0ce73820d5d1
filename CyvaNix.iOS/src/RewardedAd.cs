/*
 * Wraps one native rewarded ad unit behind a SafeAdHandle. Settings, loading, showing and the
 * Loaded check all forward directly to native plugin calls on that handle. The unit attaches four
 * handlers to static events on the plugin's Global class: simple events, load, error and reward.
 * Each handler compares the callback's ID with the one given at construction and ignores
 * mismatches and anything after disposal. Matching callbacks surface as click, close, displayed,
 * loaded, failed or reward events. Dispose detaches all four handlers and releases the handle,
 * only on its first call.
 */
using System;
using CyvaNix.Api;
using static CyvaNix.iOS.Interop.NativePlugin.Rewarded;

namespace CyvaNix.iOS
{
    // This is a thin wrapper around the bridged interface to ad unit.
    // Any additional logic and runtime data shall be stored on the C# core layer.
    // This class is not frontend to any require locks.
    internal sealed class RewardedAd : IRewardedAd
    {
        /// <summary>
        /// The only link between the shared global callbacks and this unit; two units with equal
        /// IDs would both receive each other's events.
        /// </summary>
        private readonly Interop.Data.IDForCallbacks _idForCallbacks;
        /// <summary>
        /// Owned here and disposed in Dispose; every native call below uses it as the target unit.
        /// </summary>
        private readonly SafeAdHandle _handle;

        /// <summary>
        /// Checked first in every handler, so subscribers hear nothing once Dispose has run.
        /// </summary>
        private bool _disposedValue;

        public RewardedAd(Interop.Data.IDForCallbacks idForCallbacks, SafeAdHandle handle)
        {
            _idForCallbacks = idForCallbacks;
            _handle = handle;

            // Events can be raised from the moment construction ends.
            SubscribeToEvents();
        }

        public event Action<AdInfo?>? OnAdLoaded;
        public event Action<AdError?>? OnAdFailed;

        public event Action? OnAdClicked;
        public event Action? OnAdClosed;

        public event Action? OnAdDisplayed;

        public event Action<AdReward?>? OnReward;

        public string? PlacementID { set => Interop.NativePlugin.Rewarded.APSFUSetRewardedAdUnitPlacementID(_handle, value); }
        public string EndpointID { set => Interop.NativePlugin.Rewarded.APSFUSetRewardedAdUnitEndpointID(_handle, value); }

        /// <summary>
        /// The format and size collections are handed to the native setters as given, with nothing
        /// stored in managed fields.
        /// </summary>
        public System.Collections.Generic.IEnumerable<AdFormat> AdUnitFormats { set => Interop.NativePlugin.Rewarded.APSFUSetRewardedAdUnitAdFormats(_handle, value); }
        public System.Collections.Generic.IEnumerable<AdSize> AdSizes { set => Interop.NativePlugin.Rewarded.APSFUSetRewardedAdUnitAdSizes(_handle, value); }

        public bool Muted { set => Interop.NativePlugin.Rewarded.APSFUSetRewardedAdUnitMuted(_handle, value); }
        public bool SoundButtonVisible { set => Interop.NativePlugin.Rewarded.APSFUSetRewardedAdUnitSoundButtonVisible(_handle, value); }

        public double CloseButtonArea { set => Interop.NativePlugin.Rewarded.APSFUSetRewardedAdUnitCloseButtonArea(_handle, value); }
        public AdElementPosition CloseButtonPosition { set => Interop.NativePlugin.Rewarded.APSFUSetRewardedAdUnitCloseButtonPosition(_handle, value); }

        /// <summary>
        /// Read from native code each time, so it is not a cached copy of the last OnAdLoaded.
        /// </summary>
        public bool Loaded => Interop.NativePlugin.Rewarded.APSFUGetRewardedAdUnitIsLoaded(_handle);

        public void LoadAd() => Interop.NativePlugin.Rewarded.APSFULoadRewardedAdUnit(_handle);
        /// <summary>
        /// Only the handle is passed to the native show call.
        /// </summary>
        public void Show(Action? actionOnUIThread = null) => Interop.NativePlugin.Rewarded.APSFUShowRewardedAdUnit(_handle);

        private void SubscribeToEvents()
        {
            Interop.NativePlugin.Global.OnSimpleAdEvent += HandleSimpleAdEvent;
            Interop.NativePlugin.Global.OnAdLoaded += HandleAdLoaded;
            Interop.NativePlugin.Global.OnAdError += HandleAdError;
            // The reward event is what sets this unit apart from the interstitial; its matching
            // removal is in UnsubscribeFromEvents.
            Interop.NativePlugin.Global.OnAdReward += HandleAdReward;
        }
        
        private void UnsubscribeFromEvents()
        {
            Interop.NativePlugin.Global.OnSimpleAdEvent -= HandleSimpleAdEvent;
            Interop.NativePlugin.Global.OnAdLoaded -= HandleAdLoaded;
            Interop.NativePlugin.Global.OnAdError -= HandleAdError;
            Interop.NativePlugin.Global.OnAdReward -= HandleAdReward;
        }

        private void HandleSimpleAdEvent(Interop.Data.IDForCallbacks idForCallbacks, Interop.Data.SimpleAdEventCode eventCode)
        {
            // Example: with two rewarded units, a Clicked callback that carries the second unit's
            // ID reaches both, but only the second raises OnAdClicked.
            if (_disposedValue || idForCallbacks != _idForCallbacks)
                return;

            // Only Clicked, Closed and Displayed map to events; any other code is ignored.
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

            OnAdLoaded?.Invoke(adInfo);
        }
        
        private void HandleAdError(Interop.Data.IDForCallbacks idForCallbacks, AdError? adError)
        {
            if (_disposedValue || idForCallbacks != _idForCallbacks)
                return;

            OnAdFailed?.Invoke(adError);
        }
        
        private void HandleAdReward(Interop.Data.IDForCallbacks idForCallbacks, AdReward? adReward)
        {
            // The same ID and disposal filter applies, so one unit's reward is never raised on
            // another.
            if (_disposedValue || idForCallbacks != _idForCallbacks)
                return;

            // The reward can be null and is forwarded without any check.
            OnReward?.Invoke(adReward);
        }

        private void Dispose(bool disposing)
        {
            // Makes Dispose idempotent: a second call neither unsubscribes again nor disposes the
            // handle twice.
            if (_disposedValue)
                return;
            
            if (disposing)
            {
                // All four handlers, including the reward handler, are removed before the handle
                // is released.
                UnsubscribeFromEvents();
                _handle.Dispose();
            }
            _disposedValue = true;
        }

        public void Dispose() => Dispose(disposing: true);
    }
}
