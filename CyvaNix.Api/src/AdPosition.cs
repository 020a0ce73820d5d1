namespace CyvaNix.Api
{
    /// <summary>
    /// Specifies where ad was/is displayed on screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The values skip 1 to 3; keep them as they are when adding members.
        /// </summary>
        Unknown = 0,
        Header = 4,
        Footer = 5,
        Sidebar = 6,
    }
}
