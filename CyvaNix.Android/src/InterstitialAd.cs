/*
 * Wraps a Java interstitial ad unit and serves as its listener proxy. The Java object is built in
 * a field initializer, which runs before the AndroidJavaProxy base constructor; the constructor
 * body then registers this proxy as its listener. Setters forward configuration to Java and
 * convert enums, format sets and sizes into Java objects that are released after each call. Show
 * runs the Java show call through JavaActivity.RunOnMainThread. Each Java callback passes the ad
 * unit plus an optional payload; both are released after the matching C# event, and no event is
 * raised after disposal.
 */
using CyvaNix.Api;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using CyvaNix.Android.Utils;
using System.Collections.Generic;

namespace CyvaNix.Android
{
    internal sealed class InterstitialAd : AndroidJavaProxy, IInterstitialAd
    {
        private const string JavaAdUnitClassName = "com.dorralix.sdk.api.adunits.DorralixInterstitialAdUnit";
        private const string JavaListenerClassName = "com.dorralix.sdk.api.adunits.DorralixInterstitialAdUnitListener";

        /// <summary>
        /// This runs during field initialization, before the base constructor and before the
        /// listener is registered in the constructor body.
        /// </summary>
        private readonly AndroidJavaObject _javaAdUnit = BuildAdUnit();
        private bool _disposedValue = false;

        public event Action<AdInfo?>? OnAdLoaded;
        public event Action<AdError?>? OnAdFailed;
        public event Action? OnAdClicked;
        public event Action? OnAdClosed;
        public event Action? OnAdDisplayed;

        public string PlacementID { set => _javaAdUnit.Call("setPlacementId", value); }
        public string EndpointID { set => _javaAdUnit.Call("setEndpointId", value); }
        public IEnumerable<AdFormat> AdUnitFormats
        {
            set
            {
                // A null sequence gives a null set, which is passed to Java as it is. Otherwise
                // the set is disposed once the setter returns.
                using var javaAdFormats = value?.ToEnumSet(AdFormatExtensions.JavaAdFormat);
                this._javaAdUnit.Call("setAdUnitFormats", javaAdFormats);
            }
        }
        public IEnumerable<AdSize> AdSizes
        {
            set
            {
                var javaAdSizes = value?.Select(AdSizeExtensions.ToJavaObject).ToArray();
                // The converted sizes are released only after the native setter returns or throws.
                using (javaAdSizes.AsDisposableEnumerable())
                {
                    // Wrapping the array in an object[] makes Java receive it as one argument
                    // rather than as separate arguments.
                    _javaAdUnit.Call("setAdSizes", new object[] { javaAdSizes });
                }
            }
        }
        public double SkipButtonArea { set => _javaAdUnit.Call("setSkipButtonArea", value); }
        public AdElementPosition SkipButtonPosition
        {
            set
            {
                using var javaSkipButtonPosition = value.ToJavaObject();
                this._javaAdUnit.Call("setSkipButtonPosition", javaSkipButtonPosition);
            }
        }
        public int SkipDelay { set => _javaAdUnit.Call("setSkipDelay", value); }
        public bool Muted { set => _javaAdUnit.Call("setIsMuted", value); }
        public bool SoundButtonVisible { set => _javaAdUnit.Call("setIsSoundButtonVisible", value); }
        public double CloseButtonArea { set => _javaAdUnit.Call("setCloseButtonArea", value); }
        public AdElementPosition CloseButtonPosition
        {
            set
            {
                using var javaCloseButtonPosition = value.ToJavaObject();
                this._javaAdUnit.Call("setCloseButtonPosition", javaCloseButtonPosition);
            }
        }

        /// <summary>
        /// Queries the Java ad unit on every read; nothing is cached on the C# side.
        /// </summary>
        public bool Loaded => _javaAdUnit.Call<bool>("isLoaded");


        /// <summary>
        /// Registers this proxy with the Java ad unit, which already exists from the field
        /// initializer.
        /// </summary>
        public InterstitialAd() : base(JavaListenerClassName) => _javaAdUnit.Call("setInterstitialAdUnitListener", this);

        public void LoadAd() => _javaAdUnit.Call("loadAd");
        /// <summary>
        /// The optional action runs inside the same main-thread delegate, right after the Java show
        /// call, so it runs only if that call does not throw.
        /// </summary>
        public void Show(Action? actionOnUIThread = null)
        {
            JavaActivity.RunOnMainThread(() =>
            {
                this._javaAdUnit.Call("show");
                actionOnUIThread?.Invoke();
            });
        }


        /// <summary>
        /// The activity reference is released once the Java constructor has taken it.
        /// </summary>
        private static AndroidJavaObject BuildAdUnit()
        {
            using (var unityActivity = JavaActivity.UnityActivity)
            {
                return new AndroidJavaObject(JavaAdUnitClassName, unityActivity);
            }
        }

        [Preserve]
        [Obsolete]
        private void onAdLoaded(AndroidJavaObject interstitialAdUnit) { }

        [Preserve]
        private void onAdLoaded(AndroidJavaObject interstitialAdUnit, AndroidJavaObject adInfo)
        {
            // Both Java references are released after the handlers run, and a null adInfo reaches
            // handlers as null.
            using (interstitialAdUnit)
            using (adInfo)
            {
                (_disposedValue ? null : this.OnAdLoaded)?.Invoke(adInfo == null ? null : JavaAdInfo.FromJavaObject(adInfo));
            }
        }

        [Preserve]
        private void onAdDisplayed(AndroidJavaObject interstitialAdUnit)
        {
            using (interstitialAdUnit)
            {
                (_disposedValue ? null : this.OnAdDisplayed)?.Invoke();
            }
        }

        [Preserve]
        private void onAdFailed(AndroidJavaObject interstitialAdUnit, AndroidJavaObject javaException)
        {
            using (interstitialAdUnit)
            using (javaException)
            {
                (_disposedValue ? null : this.OnAdFailed)?.Invoke(javaException == null ? null : JavaExceptions.ToAdError(javaException));
            }
        }

        [Preserve]
        private void onAdClicked(AndroidJavaObject interstitialAdUnit)
        {
            using (interstitialAdUnit)
            {
                (_disposedValue ? null : this.OnAdClicked)?.Invoke();
            }
        }

        [Preserve]
        private void onAdClosed(AndroidJavaObject interstitialAdUnit)
        {
            using (interstitialAdUnit)
            {
                (_disposedValue ? null : this.OnAdClosed)?.Invoke();
            }
        }

        /// <summary>
        /// Only the first call acts. It releases the Java ad unit reference and sets
        /// _disposedValue, which stops every callback from raising events.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    this._javaAdUnit.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Не изменяйте этот код. Разместите код очистки в методе "Dispose(bool disposing)".
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
