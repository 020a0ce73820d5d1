namespace CyvaNix.Api
{
    /// <summary>
    /// Specifies where ad is displayed on screen.
    /// </summary>
    public enum AnchoredAdPosition
    {
        /// <summary>
        /// Top is zero, so an unset field defaults to the top anchor.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
    }
}
