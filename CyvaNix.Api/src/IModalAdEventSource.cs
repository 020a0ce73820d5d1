using System;
namespace CyvaNix.Api
{
    /// <summary>
    /// Additional events for modal ad.
    /// </summary>
    public interface IModalAdEventSource
    {
        /// <summary>
        /// Occurs when loaded ad of current format type is displayed.
        /// </summary>
        public event Action OnAdDisplayed;
    }
}
