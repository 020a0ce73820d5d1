using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyvaNix.Api.Native.Data.Response
{
    /// <summary>
    /// Interface for native ad.
    /// </summary>
    public interface INativeAd : IDisposable
    {
        /// <summary>
        /// All titles.
        /// </summary>
        IEnumerable<ITitleContent> Titles { get; }

        /// <summary>
        /// All images.
        /// </summary>
        IEnumerable<IImageContent> Images { get; }

        /// <summary>
        /// All data objects, including should be shown to the user.
        /// </summary>
        /// <remarks>
        /// May no to contains all of the user-visible assets, other data 
        /// objects can be found also in the titles and images properties.
        /// </remarks>
        IEnumerable<IDataContent> DataObjects { get; }

        /// <summary>
        /// Native ad title.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Native ad image URL.
        /// </summary>
        string ImageUrl { get; }

        /// <summary>
        /// Native ad icon URL.
        /// </summary>
        string IconUrl { get; }

        /// <summary>
        /// Advertiser name.
        /// </summary>
        string SponsoredBy { get; }

        /// <summary>
        /// Native ad call to action.
        /// </summary>
        /// <remarks>
        /// Click throw button in the native ad.
        /// </remarks>
        string CallToAction { get; }

        /// <summary>
        /// Called when ad has been clicked
        /// </summary>
        event Action OnAdClicked;

        /// <summary>
        /// Called when ad has been impressed
        /// </summary>
        event Action OnAdImpression;

        /// <summary>
        /// Called when ad has been expired
        /// </summary>
        event Action OnAdExpired;

        /// <summary>
        /// Register native ad view
        /// </summary>
        /// <param name="container"> Native ads container. </param>
        /// <param name="clickableObjects"> Clickable object of the native ad container. </param>
        /// <returns> True in case of successful native ad shown. </returns>
        /// <remarks>
        /// Container must have all of the user assets as its child.
        /// </remarks>
        bool RegisterView(GameObject container, IEnumerable<GameObject> clickableObjects);
    }
}
