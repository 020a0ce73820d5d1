namespace CyvaNix.Api
{
    /// <summary>
    /// Write-only: a single format is set, in contrast to the multi-format list.
    /// </summary>
    public interface IMonoformattedAd
    {
        /// <summary>
        /// The single format of ad supported for display.
        /// </summary>
        AdFormat AdUnitFormat { set; }
    }
}
