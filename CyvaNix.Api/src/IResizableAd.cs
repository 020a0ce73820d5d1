using System.Collections.Generic;
namespace CyvaNix.Api
{
    /// <summary>
    /// Allows to define any ad size choices.
    /// Used if auto-fit behaviour is not suitable.
    /// </summary>
    public interface IResizableAd
    {
        /// <summary>
        /// Write-only; the assigned list replaces the auto-fit sizing.
        /// </summary>
        IEnumerable<AdSize> AdSizes { set; }
    }
}
