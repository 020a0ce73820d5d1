using System;
namespace CyvaNix.Api
{
    /// <summary>
    /// Events received during ad's lifetime.
    /// </summary>
    public interface IAdEventSource
    {
        /// <summary>
        /// Invokes to notify on resolved valid ad ready to be displayed.
        /// </summary>
        public event Action<AdInfo?> OnAdLoaded;

        /// <summary>
        /// Invokes to notify on ad failed to load.
        /// </summary>
        public event Action<AdError?> OnAdFailed;

        /// <summary>
        /// Invokes to notify on ad losing focus because of interaction. Required for click event reporting.
        /// </summary>
        public event Action OnAdClicked;

        /// <summary>
        /// Invokes to notify when ad was closed from interacting with it.
        /// </summary>
        public event Action OnAdClosed;
    }
}
