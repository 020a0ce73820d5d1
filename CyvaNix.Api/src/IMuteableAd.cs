namespace CyvaNix.Api
{
    /// <summary>
    /// Allows to tune sound toggling button functionality and manage its initial state.
    /// </summary>
    public interface IMuteableAd
    {
        /// <summary>
        /// Toggle sound on-off manually.
        /// </summary>
        bool Muted { set; }

        /// <summary>
        /// Sound button on screen visibility.
        /// </summary>
        bool SoundButtonVisible { set; }
    }
}
