namespace CyvaNix.Api
{
    /// <summary>
    /// Allows to tune button displayed to allow manual ad close.
    /// </summary>
    public interface ICloseableAd
    {
        /// <summary>
        /// Close button sensitive area on-screen area vs. ad view.
        /// </summary>
        double CloseButtonArea { set; }

        /// <summary>
        /// Button position on screen.
        /// </summary>
        AdElementPosition CloseButtonPosition { set; }
    }
}
