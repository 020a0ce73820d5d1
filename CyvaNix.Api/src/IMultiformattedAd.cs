using System.Collections.Generic;
namespace CyvaNix.Api
{
    /// <summary>
    /// Ad with multi-formatted capabilities.
    /// </summary>
    public interface IMultiformattedAd
    {
        /// <summary>
        /// List of ad formats supported for display.
        /// </summary>
        IEnumerable<AdFormat> AdUnitFormats { set; }
    }
}
