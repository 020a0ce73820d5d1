using System;
namespace CyvaNix.Api
{
    /// <summary>
    /// Additional events for rewarded ad.
    /// </summary>
    public interface IRewardingAdEventSource
    {
        /// <summary>
        /// Occurs when ad viewer reached reward selection.
        /// </summary>
        public event Action<AdReward?> OnReward;
    }
}
