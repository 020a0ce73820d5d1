namespace CyvaNix.Api
{
    /// <summary>
    /// Contains error message descriping the type of error that occurred when loading or displaying an ad.
    /// </summary>
    public struct AdError
    {
        /// <summary>
        /// Can be null inside the nullable callbacks, so handlers must check before reading.
        /// </summary>
        public string Message;
    }
}
