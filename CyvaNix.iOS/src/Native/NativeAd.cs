/*
 * Represents one loaded native ad backed by a native listener handle. Assets are read lazily: the
 * three collections ask native for a count and yield a new content wrapper per index, and the text
 * properties call native on each read. Click, impression and expiry events come through the shared
 * Global.OnSimpleAdEvent, to which every NativeAd subscribes and which it filters by its own
 * callback ID. Dispose releases the handle and unsubscribes.
 */
using System;
using System.Collections.Generic;
using CyvaNix.Common;
using CyvaNix.iOS.Interop;
using CyvaNix.iOS.Interop.Data;
using CyvaNix.iOS.Interop.NativePlugin;
using CyvaNix.iOS.Interop.NativePlugin.Native;
using UnityEngine;
using UnityEngine.Scripting;
using INativeAd = CyvaNix.Api.Native.Data.Response.INativeAd;
using ITitleContent = CyvaNix.Api.Native.Data.Response.ITitleContent;
using IImageContent = CyvaNix.Api.Native.Data.Response.IImageContent;
using IDataContent = CyvaNix.Api.Native.Data.Response.IDataContent;
using NativeAdListener = CyvaNix.iOS.Interop.NativePlugin.Native.AdListener;

namespace CyvaNix.iOS.Native
{
    [Preserve]
    internal sealed class NativeAd : INativeAd
    {
        /// <summary>
        /// The ID this ad was registered with natively; events carrying any other ID belong to
        /// other ads and are ignored.
        /// </summary>
        private readonly IDForCallbacks _idForCallbacks;
        private readonly NativeAdListener.SafeRefHandle _handle;
        private bool _disposedValue;

        public NativeAd(IDForCallbacks idForCallbacks, NativeAdListener.SafeRefHandle handle)
        {
            this._idForCallbacks = idForCallbacks;
            // Subscribing before _handle is set is harmless because the event handler never uses
            // the handle.
            this.SubscribeToEvents();
            this._handle = handle;
        }

        public event System.Action OnAdClicked;

        public event System.Action OnAdImpression;

        public event System.Action OnAdExpired;

        public IEnumerable<ITitleContent> Titles
        {
            get
            {
                // The iterator runs only when enumerated, and each enumeration reads the count
                // again and creates new wrappers, each owning a content handle it releases on
                // Dispose.
                long i = 0;
                long n  = NativeAdListener.APSFUGetNativeAdTitlesCount(_handle);
                // E.g. a count of 3 yields indices 0, 1 and 2; a count of 0 or below yields
                // nothing.
                while (i < n)
                {
                    yield return new TitleContent(NativeAdListener.APSFUGetNativeAdTitleAt(_handle, i));
                    ++i;
                }
            }
        }

        public IEnumerable<IImageContent> Images
        {
            get
            {
                long i = 0;
                long n = NativeAdListener.APSFUGetNativeAdImagesCount(_handle);
                while (i < n)
                {
                    yield return new ImageContent(NativeAdListener.APSFUGetNativeAdImageAt(_handle, i));
                    ++i;
                }
            }
        }

        public IEnumerable<IDataContent> DataObjects
        {
            get
            {
                long i = 0;
                long n = NativeAdListener.APSFUGetNativeAdDataObjectsCount(_handle);
                while (i < n)
                {
                    yield return new DataContent(NativeAdListener.APSFUGetNativeAdDataAt(_handle, i));
                    ++i;
                }
            }
        }

        public string Title
        {
            get { return NativeAdListener.APSFUGetNativeAdTitleText(_handle); }
        }

        public string ImageUrl
        {
            get { return NativeAdListener.APSFUGetNativeAdImageUrlText(_handle); }
        }

        public string IconUrl
        {
            get { return NativeAdListener.APSFUGetNativeAdIconUrlText(_handle); }
        }

        public string SponsoredBy
        {
            get { return NativeAdListener.APSFUGetNativeAdSponsoredByText(_handle); }
        }

        public string CallToAction
        {
            get { return NativeAdListener.APSFUGetNativeAdCallToActionText(_handle); }
        }

        public bool RegisterView(GameObject container, IEnumerable<GameObject> clickableObjects)
        {
            return NativeAdListener.APSFURegisterNativeAd(_handle);
        }

        private void SubscribeToEvents()
        {
            Global.OnSimpleAdEvent += HandleSimpleAdEvent;
        }

        private void UnsubscribeFromEvents()
        {
            Global.OnSimpleAdEvent -= HandleSimpleAdEvent;
        }

        private void HandleSimpleAdEvent(IDForCallbacks idForCallbacks, SimpleAdEventCode eventCode)
        {
            // A handler is chosen only for a matching ID on an undisposed ad; unknown event codes
            // map to null. E.g. Clicked for this ID invokes OnAdClicked, while Clicked for another
            // ad's ID does nothing.
            System.Action handler = (!_disposedValue && idForCallbacks == _idForCallbacks)
                ? eventCode switch
                {
                    SimpleAdEventCode.Clicked => OnAdClicked,
                    SimpleAdEventCode.Impression => OnAdImpression,
                    SimpleAdEventCode.Expired => OnAdExpired,
                    _ => null
                }
                : null;
            // The null-conditional call covers both events with no subscribers and unmatched
            // events.
            handler?.Invoke();
        }

        private void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls do nothing.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _handle.Dispose();
                    UnsubscribeFromEvents();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
