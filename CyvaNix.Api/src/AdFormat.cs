namespace CyvaNix.Api
{
    /// <summary>
    /// Which ad format check to use when loading.
    /// </summary>
    public enum AdFormat
    {
        /// <summary>
        /// Values are powers of two, leaving room to combine formats as flags.
        /// </summary>
        None = 0,
        Banner = 1,
        Video = 2,
        Native = 4,
    }
}
