using System;
namespace CyvaNix.Api
{
    /// <summary>
    /// Interface for Modal Ad (Interstitial, Video, Rewarded).
    /// </summary>
    public interface IModalAd : ILoadableAd
    {
        /// <summary>
        /// Whether ad is loaded and ready to display.
        /// </summary>
        bool Loaded { get; }

        /// <summary>
        /// Show this ad now.
        /// </summary>
        void Show(Action actionOnUIThread = null);
    }
}
