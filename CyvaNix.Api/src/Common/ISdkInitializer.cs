namespace CyvaNix.Common
{
    /// <summary>
    /// Starts the platform SDK with the publisher's partner key.
    /// </summary>
    public interface ISdkInitializer
    {
        void InitializeSdk(string partnerKey);
    }
}
