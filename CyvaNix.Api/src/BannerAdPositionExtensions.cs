/*
 * Maps an anchored banner position to the coarser header or footer position, folding the corner
 * anchors into their edge and any other value into Unknown.
 */
namespace CyvaNix.Api
{
    public static class BannerAdPositionExtensions
    {
        public static AdPosition ToAdPosition(this AnchoredAdPosition adPosition) => adPosition switch
        {
            AnchoredAdPosition.Top => AdPosition.Header,
            AnchoredAdPosition.Bottom => AdPosition.Footer,
            AnchoredAdPosition.TopLeft => AdPosition.Header,
            AnchoredAdPosition.TopRight => AdPosition.Header,
            AnchoredAdPosition.BottomLeft => AdPosition.Footer,
            AnchoredAdPosition.BottomRight => AdPosition.Footer,
            _ => AdPosition.Unknown
        };
    }
}
