namespace CyvaNix.Api
{
    /// <summary>
    /// Anchored ad distinct feature and required for rendering.
    /// </summary>
    public interface IAnchoredAd
    {
        /// <summary>
        /// Anchored position on screen to render ad.
        /// </summary>
        AnchoredAdPosition AnchoredPosition { get; set; }

        /// <summary>
        /// Logical ad position.
        /// Anchored ad may be using <see cref="ImpressionAssetLayout"/> to determine position based on visible ad area.
        /// </summary>
        AdPosition AdPosition { get; set; }
    }
}
