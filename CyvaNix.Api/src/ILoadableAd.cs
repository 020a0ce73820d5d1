namespace CyvaNix.Api
{
    /// <summary>
    /// Concept of loadable ad. I.e. can be loaded via <see cref="LoadAd"/>.
    /// </summary>
    public interface ILoadableAd
    {
        /// <summary>
        /// Load ad based on current configuration.
        /// </summary>
        void LoadAd();
    }
}
