namespace CyvaNix.Api
{
    /// <summary>
    /// Specifies location for an elements of ad that are displayed independently from content (e.g. skip button).
    /// </summary>
    public enum AdElementPosition
    {
        /// <summary>
        /// None means no explicit position was given; the corners and centers follow top row then
        /// bottom row.
        /// </summary>
        None = 0,
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomCenter = 5,
        BottomRight = 6,
    }
}
