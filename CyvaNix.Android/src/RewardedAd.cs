/*
 * Wraps a Java rewarded ad unit and acts as its listener proxy. The Java object comes from a field
 * initializer, and the constructor body then registers this proxy with it. Setters pass
 * configuration through, converting enums, format sets and sizes into Java objects that are
 * released after the call. Show hands the Java show call to JavaActivity.RunOnMainThread. Java
 * callbacks, including the reward callback, convert their payload, raise the matching C# event
 * unless the object is disposed, and release every Java argument afterwards.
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
    internal sealed class RewardedAd : AndroidJavaProxy, IRewardedAd
    {
        private const string JavaAdUnitClassName = "com.dorralix.sdk.api.adunits.DorralixRewardedAdUnit";
        private const string JavaListenerClassName = "com.dorralix.sdk.api.adunits.DorralixRewardedAdUnitListener";

        /// <summary>
        /// Field initializers run before the AndroidJavaProxy base constructor, so the ad unit
        /// exists before the listener is registered in the constructor.
        /// </summary>
        private readonly AndroidJavaObject _javaAdUnit = BuildAdUnit();
        private bool _disposedValue = false;

        public event Action<AdInfo?>? OnAdLoaded;
        public event Action<AdError?>? OnAdFailed;
        public event Action? OnAdClicked;
        public event Action? OnAdClosed;
        public event Action? OnAdDisplayed;
        public event Action<AdReward?>? OnReward;

        public string PlacementID { set => this._javaAdUnit.Call("setPlacementId", value); }
        public string EndpointID { set => this._javaAdUnit.Call("setEndpointId", value); }
        public IEnumerable<AdFormat> AdUnitFormats
        {
            set
            {
                // A null sequence produces a null set that Java receives unchanged; a built set is
                // disposed after the call.
                using var javaAdFormats = value?.ToEnumSet(AdFormatExtensions.JavaAdFormat);
                this._javaAdUnit.Call("setAdUnitFormats", javaAdFormats);
            }
        }
        public IEnumerable<AdSize> AdSizes
        {
            set
            {
                // Each size becomes its own Java object. A null sequence leaves the array null,
                // and Java then gets a null argument.
                var javaAdSizes = value?.Select(AdSizeExtensions.ToJavaObject).ToArray();
                using (javaAdSizes.AsDisposableEnumerable())
                {
                    // The object[] wrapper passes the whole array as a single argument. The Java
                    // sizes are released after the call, even if it throws.
                    this._javaAdUnit.Call("setAdSizes", new object[] { javaAdSizes });
                }
            }
        }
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
        /// Read from Java on every access, with no C#-side cache.
        /// </summary>
        public bool Loaded => _javaAdUnit.Call<bool>("isLoaded");


        /// <summary>
        /// The Java ad unit already exists here, so the listener can be attached at once.
        /// </summary>
        public RewardedAd() : base(JavaListenerClassName) => this._javaAdUnit.Call("setRewardedAdUnitListener", this);

        public void LoadAd() => this._javaAdUnit.Call("loadAd");
        /// <summary>
        /// The caller's action follows the show call on the main-thread delegate and is skipped if
        /// show throws.
        /// </summary>
        public void Show(Action? actionOnUIThread = null)
        {
            JavaActivity.RunOnMainThread(() =>
            {
                this._javaAdUnit.Call("show");
                actionOnUIThread?.Invoke();
            });
        }


        private static AndroidJavaObject BuildAdUnit()
        {
            using (var unityActivity = JavaActivity.UnityActivity)
            {
                return new AndroidJavaObject(JavaAdUnitClassName, unityActivity);
            }
        }

        [Preserve]
        [Obsolete]
        private void onAdLoaded(AndroidJavaObject rewardedAdUnit) { }

        [Preserve]
        private void onAdLoaded(AndroidJavaObject rewardedAdUnit, AndroidJavaObject adInfo)
        {
            using (rewardedAdUnit)
            using (adInfo)
            {
                (_disposedValue ? null : this.OnAdLoaded)?.Invoke(adInfo == null ? null : JavaAdInfo.FromJavaObject(adInfo));
            }
        }

        [Preserve]
        private void onAdDisplayed(AndroidJavaObject rewardedAdUnit)
        {
            using (rewardedAdUnit)
            {
                (_disposedValue ? null : this.OnAdDisplayed)?.Invoke();
            }
        }

        [Preserve]
        private void onAdFailed(AndroidJavaObject rewardedAdUnit, AndroidJavaObject javaException)
        {
            using (rewardedAdUnit)
            using (javaException)
            {
                (_disposedValue ? null : this.OnAdFailed)?.Invoke(javaException == null ? null : JavaExceptions.ToAdError(javaException));
            }
        }

        [Preserve]
        private void onAdClicked(AndroidJavaObject rewardedAdUnit)
        {
            using (rewardedAdUnit)
            {
                (_disposedValue ? null : this.OnAdClicked)?.Invoke();
            }
        }

        [Preserve]
        private void onAdClosed(AndroidJavaObject rewardedAdUnit)
        {
            using (rewardedAdUnit)
            {
                (_disposedValue ? null : this.OnAdClosed)?.Invoke();
            }
        }

        [Preserve]
        private void onReward(AndroidJavaObject rewardedAdUnit, AndroidJavaObject reward)
        {
            // The Java reward is converted through JavaReward, or passed as null when Java sends
            // none; both references are released afterwards.
            using (rewardedAdUnit)
            using (reward)
            {
                (_disposedValue ? null : this.OnReward)?.Invoke(reward == null ? null : JavaReward.FromJavaObject(reward));
            }
        }

        /// <summary>
        /// Later calls do nothing. The first call releases the Java ad unit reference and sets the
        /// flag that mutes all callbacks.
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
