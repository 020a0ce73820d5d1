using CyvaNix.Api;
using CyvaNix.iOS.Interop.Data;
using System.Runtime.InteropServices;

namespace CyvaNix.iOS.Interop.NativePlugin
{
    /// <summary>
    /// Global SDK settings and queries. The boolean and LogLevel values are marshalled as a single
    /// unsigned byte, so the native signatures must also use one-byte types. The version queries
    /// return a ManagedStringRef created through Global's string factory, and the Text wrappers
    /// retrieve it exactly once, which also removes the cached string.
    /// </summary>
    internal static class Sdk
    {
        /// <summary>Enables request debugging mode in native SDK [optional].</summary>
        /// <param name="debugRequests">Boolean value.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetSdkDebugRequests")]
        public static extern void APSFUSetSdkDebugRequests([MarshalAs(UnmanagedType.U1)] bool debugRequests);
        /// <summary>Check if request debugging mode is enabled in native SDK.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetSdkDebugRequests")]
        [return: MarshalAs(UnmanagedType.U1)] public static extern bool APSFUGetSdkDebugRequests();

        /// <summary>Sets a given endpoint ID belonging to your Dorralix organization at the Dorralix Dashboard [optional].</summary>
        /// <param name="endpointID">Your endpoint ID.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetSdkEndpointID")]
        public static extern void APSFUSetSdkEndpointID(string endpointID);

        /// <summary>Enables native asset ID module in native SDK [optional].</summary>
        /// <param name="shouldAssignNativeAssetID">Boolean value.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetSdkShouldAssignNativeAssetId")]
        public static extern void APSFUSetSdkShouldAssignNativeAssetId([MarshalAs(UnmanagedType.U1)] bool shouldAssignNativeAssetID);
        /// <summary>Check if native asset ID module is enabled in native SDK.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetSdkShouldAssignNativeAssetId")]
        [return: MarshalAs(UnmanagedType.U1)] public static extern bool APSFUGetSdkShouldAssignNativeAssetId();

        /// <summary>Sets log level for native SDK [optional].</summary>
        /// <param name="logLevel">Specify log level using <see cref="LogLevel"/>.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetSdkLogLevel")]
        public static extern void APSFUSetSdkLogLevel([MarshalAs(UnmanagedType.U1)] LogLevel logLevel);
        /// <summary>Returns current log level for native SDK.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetSdkLogLevel")]
        [return: MarshalAs(UnmanagedType.U1)] public static extern LogLevel APSFUGetSdkLogLevel();

        /// <summary>Sets any publisher-registered external user ID accepted to be stored in native SDK [optional].</summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetSdkExternalUserIDs")]
        public static extern void APSFUSetSdkExternalUserIDs(ExternalUserIdInSDK[] externalUserIDs, long count);
        /// <summary>May check size of external user IDs contained in native SDK.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetSdkExternalUserIDsCount")]
        public static extern long APSFUGetSdkExternalUserIDsCount();
        /// <summary>May pull one external user ID contained in native SDK.</summary>
        /// <param name="idIndex">The index of the external user ID to get.</param>
        /// <returns>A handle to the reference to the external user ID blob.</returns>
        [DllImport("__Internal", EntryPoint = "APSFUGetSdkExternalUserID")]
        public static extern ExternalIdHandle APSFUGetSdkExternalUserID(long idIndex);

        /// <summary>Gets SDK version number from native SDK.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetSdkVersion")]
        private static extern ManagedStringRef APSFUGetSdkVersion();
        /// <summary>
        /// Gets OM-SDK version number from native SDK.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetOmSdkVersion")]
        private static extern ManagedStringRef APSFUGetOmSdkVersion();

        /// <summary>Sets timeout for HTTP requests made by native SDK [optional].</summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetSdkTimeoutMillis")]
        public static extern void APSFUSetSdkTimeoutMillis(long timeoutMillis);
        /// <summary>Check timeout for HTTP requests in native SDK.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetSdkTimeoutMillis")]
        public static extern long APSFUGetSdkTimeoutMillis();

        /// <summary>Sets request timeout (in seconds) for handling an ad request in native SDK [optional].</summary>
        /// <param name="adRequestTimeout">The absolute HTTP request time limit (in seconds).</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetSdkAdRequestTimeout")]
        public static extern void APSFUSetSdkAdRequestTimeout(double adRequestTimeout);
        /// <summary>Check request timeout (in seconds) for handling an ad request in native SDK.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetSdkAdRequestTimeout")]
        public static extern double APSFUGetSdkAdRequestTimeout();

        /// <summary>
        /// <para>Sets request timeout (in seconds) for preRenderContent requests in native SDK [optional].</para>
        /// </summary>
        /// <param name="adRequestTimeoutPreRenderContent">The absolute HTTP request time limit (in seconds).</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetSdkAdRequestTimeoutPreRenderContent")]
        public static extern void APSFUSetSdkAdRequestTimeoutPreRenderContent(double adRequestTimeoutPreRenderContent);
        /// <summary>Check request timeout (in seconds) for preRenderContent requests in native SDK.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetSdkAdRequestTimeoutPreRenderContent")]
        public static extern double APSFUGetSdkAdRequestTimeoutPreRenderContent();

        /// <summary>
        /// Encapsulates <see cref="APSFUGetSdkVersion"/> in a C#-compliant approach.
        /// </summary>
        /// <returns>The C# string of SDK version number being queried.</returns>
        public static string APSFUGetSdkVersionText() => Global.RetrieveString(APSFUGetSdkVersion());
        /// <summary>
        /// Encapsulates <see cref="APSFUGetOmSdkVersion"/> in a C#-compliant approach.
        /// </summary>
        /// <returns>The C# string of OM-SDK version number being queried.</returns>
        public static string APSFUGetOmSdkVersionText() => Global.RetrieveString(APSFUGetOmSdkVersion());
    }
}
