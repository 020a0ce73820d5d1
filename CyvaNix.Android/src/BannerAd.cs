/*
 * Wraps a Java anchored banner ad unit and also acts as its Java event listener. The constructor
 * hands this proxy to the Java constructor, and Java then calls the lowercase callback methods,
 * which convert Java arguments into managed values and raise the C# events. Property setters and
 * the load, show and hide methods forward to the Java object. Enums and sizes are turned into
 * short-lived Java objects that are disposed after each call. Once the banner is disposed,
 * callbacks still arrive but raise no events.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using CyvaNix.Api;
using UnityEngine.Scripting;
using CyvaNix.Android.Utils;

namespace CyvaNix.Android
{
    internal sealed class BannerAd : AndroidJavaProxy, IBannerAd
    {
        private const string JavaAdUnitClassName = "com.dorralix.sdk.unity.bridge.api.AnchoredBanner";
        private const string JavaListenerClassName = "com.dorralix.sdk.unity.bridge.api.BannerEventsListener";

        private readonly AndroidJavaObject _javaAdUnit;
        private bool _disposedValue = false;

        public event Action<AdInfo?>? OnAdLoaded;
        public event Action<AdError?>? OnAdFailed;
        public event Action? OnAdClicked;
        public event Action? OnAdClosed;

        /// <summary>
        /// The Unity activity reference is released as soon as the Java ad unit has been built, and
        /// this proxy is registered as the listener at creation.
        /// </summary>
        public BannerAd() : base(JavaListenerClassName)
        {
            using (var unityActivity = JavaActivity.UnityActivity)
            {
                this._javaAdUnit = new AndroidJavaObject(JavaAdUnitClassName, unityActivity, this);
            }
        }

        public string PlacementID { set => this._javaAdUnit.Call("setPlacementId", value); }
        public string EndpointID { set => this._javaAdUnit.Call("setEndpointId", value); }
        public AdFormat AdUnitFormat { set { using (var adFormat = value.ToJavaObject()) this._javaAdUnit.Call("setAdUnitFormat", adFormat); } }
        public IEnumerable<AdSize> AdSizes
        {
            set
            {
                AndroidJavaObject[]? javaAdSizes = value?.Select(AdSizeExtensions.ToJavaObject).ToArray();
                // The Java size objects stay alive until the native call returns and are released
                // right after it, even when it throws. The array is the one Java varargs argument.
                using (javaAdSizes.AsDisposableEnumerable())
                {
                    this._javaAdUnit.Call("setAdSizes", new object[] { javaAdSizes });
                }
            }
        }

        public AnchoredAdPosition AnchoredPosition
        {
            get
            {
                using var anchoredAdPosition = this._javaAdUnit.Call<AndroidJavaObject>("getAnchoredAdPosition");
                // If Java returns null, or the conversion yields null, the result is
                // default(AnchoredAdPosition); the Java object is released on return.
                return anchoredAdPosition?.ToAnchoredAdPosition() ?? default;
            }
            set
            {
                using var javaAnchoredAdPosition = value.ToJavaObject();
                _javaAdUnit.Call("setAnchoredAdPosition", javaAnchoredAdPosition);
            }

        }

        public AdPosition AdPosition
        {
            get
            {
                using var adPosition = this._javaAdUnit.Call<AndroidJavaObject>("getAdPosition");
                // If Java returns null, or ToAdPosition yields null, the result is the AdPosition
                // enum's default value.
                return adPosition?.ToAdPosition() ?? default;
            }
            set
            {
                using var javaAdPosition = value.ToJavaObject();
                this._javaAdUnit.Call("setAdPosition", javaAdPosition);
            }
        }

        /// <summary>
        /// Java holds whole seconds. The setter uses Math.Round, which rounds halves to even, so
        /// 2.6 s becomes 3 and 2.5 s becomes 2; the getter returns whole seconds.
        /// </summary>
        public TimeSpan AutoRefreshDelay { get => TimeSpan.FromSeconds(_javaAdUnit.Call<int>("getAutoRefreshDelay")); set => _javaAdUnit.Call("setAutoRefreshDelay", (int)Math.Round(value.TotalSeconds)); }


        public void LoadAd() => _javaAdUnit.Call("loadAd");
        public void Show() => _javaAdUnit.Call("setToBeHidden", false);
        public void Hide() => _javaAdUnit.Call("setToBeHidden", true);
        public void StopAutoRefresh() => _javaAdUnit.Call("stopAutoRefresh");

        [Preserve]
        private void onAdLoaded(AndroidJavaObject adInfo)
        {
            // The Java argument is released after the handlers run. No event is raised once
            // disposed, and a null Java info reaches handlers as null.
            using (adInfo)
            {
                (_disposedValue ? null : this.OnAdLoaded)?.Invoke(adInfo == null ? null : JavaAdInfo.FromJavaObject(adInfo));
            }
        }

        [Preserve]
        private void onAdDisplayed() { }

        [Preserve]
        private void onAdFailed(AndroidJavaObject javaException)
        {
            // The Java exception becomes an AdError through JavaExceptions, or null when Java
            // passes none.
            using (javaException)
            {
                (_disposedValue ? null : this.OnAdFailed)?.Invoke(javaException == null ? null : JavaExceptions.ToAdError(javaException));
            }
        }

        [Preserve]
        private void onAdClicked() => (_disposedValue ? null : this.OnAdClicked)?.Invoke();

        [Preserve]
        private void onAdClosed() => (_disposedValue ? null : this.OnAdClosed)?.Invoke();

        /// <summary>
        /// Only the first call does any work. It tells the Java ad unit to destroy itself before
        /// releasing the reference, and the flag then silences every callback.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    this._javaAdUnit.Call("destroy");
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
