/*
 * Wraps a loaded native ad Java object and also acts as a Java listener proxy for that ad's
 * events. The content properties and list enumerations call Java getters on each access.
 * RegisterView passes this instance to Java as the listener, and Java's callbacks raise the
 * managed events. Dispose expires the Java ad and then releases the reference held by this
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CyvaNix.Android.Utils;
using UnityEngine;
using UnityEngine.Scripting;
using CyvaNix.Api.Native.Data.Response;

namespace CyvaNix.Android.Native.Response
{
    internal sealed class NativeAd : AndroidJavaProxy, INativeAd
    {
        private const string ListenerClassName =
            "com.dorralix.sdk.api.adunits.DorralixNativeAdUnitEventListener";

        /// <summary>
        /// Owned by this instance and released in Dispose.
        /// </summary>
        private readonly AndroidJavaObject _javaObject;

        public NativeAd(AndroidJavaObject javaObject) : base(ListenerClassName)
        {
            _javaObject = javaObject;
        }

        /// <summary>
        /// The list is fetched again on every enumeration, so each pass wraps fresh Java items.
        /// </summary>
        public IEnumerable<ITitleContent> Titles =>
            IterateArrayList<TitleContent>("getTitles", javaObject => new TitleContent(javaObject));

        public IEnumerable<IImageContent> Images =>
            IterateArrayList<ImageContent>("getImages", javaObject => new ImageContent(javaObject));

        public IEnumerable<IDataContent> DataObjects =>
            IterateArrayList<DataContent>("getDataList", javaObject => new DataContent(javaObject));


        private IEnumerable<T> IterateArrayList<T>(
            string methodName,
            Func<AndroidJavaObject, T> converter
        ) where T : class
        {
            // As an iterator, this Java call runs only when enumeration starts, not when the
            // property is read.
            var javaList = _javaObject.Call<AndroidJavaObject>(methodName);
            // A null Java list gives an empty sequence instead of an exception.
            if (javaList == null)
            {
                yield break;
            }

            // The list wrapper is disposed when enumeration ends or is abandoned, while each converted
            // item still holds its own Java reference for the caller to dispose.
            using var javaListWrapper = new JavaList(javaList);
            foreach (var javaObject in javaListWrapper)
            {
                // Each item is converted lazily, so abandoning the enumeration early skips
                // wrapping the items that remain.
                yield return converter(javaObject);
            }
        }

        #region Content

        /// <summary>
        /// Each read of these properties is a separate call into Java, with no caching.
        /// </summary>
        public string Title => _javaObject.Call<string>("getTitle");

        public string ImageUrl => _javaObject.Call<string>("getImageUrl");

        public string IconUrl => _javaObject.Call<string>("getIconUrl");

        public string SponsoredBy => _javaObject.Call<string>("getSponsoredBy");

        public string CallToAction => _javaObject.Call<string>("getCallToAction");

        #endregion


        #region Events

        /// <inheritdoc />
        public event Action OnAdClicked;

        /// <inheritdoc />
        public event Action OnAdImpression;

        /// <inheritdoc />
        public event Action OnAdExpired;

        #endregion

        #region Manual methods

        /// <inheritdoc />
        public bool RegisterView(GameObject container, IEnumerable<GameObject> clickableObjects)
        {
            // The root view reference is released once registerView returns.
            using var unityRootView = JavaActivity.UnityRootView;
            // This instance goes to Java as the event listener, which is how onAdClicked,
            // onAdImpression and onAdExpired get called.
            return _javaObject.Call<bool>("registerView", unityRootView, null, this);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // expire has to run before the Dispose call below, because a released reference can no
            // longer be used to call into Java.
            _javaObject.Call("expire");
            _javaObject.Dispose();
        }

        #endregion

        #region Generic Listener Callback implementation

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [Preserve]
        private void onAdClicked()
        {
            OnAdClicked?.Invoke();
        }

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [Preserve]
        private void onAdImpression()
        {
            OnAdImpression?.Invoke();
        }

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [Preserve]
        private void onAdExpired()
        {
            OnAdExpired?.Invoke();
        }

        #endregion
    }
}
