namespace CyvaNix.Api
{
    /// <summary>
    /// Allows to tune delayed skip button for ad unit.
    /// </summary>
    public interface ISkippableAd
    {
        /// <summary>
        /// Same meaning as the close button area, applied to the skip button.
        /// </summary>
        double SkipButtonArea { set; }
        AdElementPosition SkipButtonPosition { set; }
        int SkipDelay { set; }
    }
}
