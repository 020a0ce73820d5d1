using System;
namespace CyvaNix.Api
{
    /// <summary>
    /// Indicated ad features automatic refreshing.
    /// </summary>
    public interface IAutoRefreshableAd
    {
        /// <summary>
        /// The minimum time between refreshes in seconds.
        /// </summary>
        TimeSpan AutoRefreshDelay { get; set; }

        /// <summary>
        /// Stop auto refreshing (even if set).
        /// </summary>
        void StopAutoRefresh();
    }
}
