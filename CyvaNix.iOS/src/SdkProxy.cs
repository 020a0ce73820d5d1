/*
 * Exposes settings for the native SDK as a whole, with no per-instance handle. Every property
 * reads or writes through static native plugin calls, so the state lives on the native side. The
 * external user IDs are copied out one by one through short-lived handles, and they are written
 * back as a converted array together with its length. The timeout properties convert between
 * TimeSpan and whole native units: milliseconds for Timeout, seconds for the two ad request
 * timeouts.
 */
using System;
using System.Linq;
using CyvaNix.Api;

#nullable enable

namespace CyvaNix.iOS
{
    // This is a thin wrapper around the bridged interface to singleton-like components.
    // While these have no managed shell, interop itself is rich with the types
    // for ease of use.
    // This class is not frontend to any require locks.
    internal class SdkProxy : ISdkProxy
    {
        public bool DebugRequests
        {
            get => Interop.NativePlugin.Sdk.APSFUGetSdkDebugRequests();
            set => Interop.NativePlugin.Sdk.APSFUSetSdkDebugRequests(value);
        }

        public string EndpointID { set => Interop.NativePlugin.Sdk.APSFUSetSdkEndpointID(value); }
        
        public bool AssignNativeAssetID
        {
            get => Interop.NativePlugin.Sdk.APSFUGetSdkShouldAssignNativeAssetId();
            set => Interop.NativePlugin.Sdk.APSFUSetSdkShouldAssignNativeAssetId(value);
        }

        public LogLevel LogLevel
        {
            get => Interop.NativePlugin.Sdk.APSFUGetSdkLogLevel();
            set => Interop.NativePlugin.Sdk.APSFUSetSdkLogLevel(value);
        }

        public System.Collections.Generic.IEnumerable<ExternalUserID> ExternalUserIds
        {
            get
            {
                // The native count drives the read; values of zero or below give an empty sequence
                // without any further native calls.
                var count = Interop.NativePlugin.Sdk.APSFUGetSdkExternalUserIDsCount();
                if (count <= 0)
                    return System.Linq.Enumerable.Empty<ExternalUserID>();

                // ToList fetches every ID right away, so each native handle is opened and closed
                // during this read. Example: a count of 3 reads indices 0, 1 and 2.
                return System.Linq.Enumerable.Range(0, (int)count)
                    .Select(i =>
                    {
                        // The using declaration releases the native handle as soon as
                        // ExternalUserID has been read from it.
                        using var handle = Interop.NativePlugin.Sdk.APSFUGetSdkExternalUserID(i);
                        return handle.ExternalUserID;
                    })
                    .ToList();
            }
            set
            {
                // Each ID goes through the explicit conversion to the interop type; ToArray fixes
                // the length that is passed alongside the array.
                var idsInSDK = value.Select(x => (Interop.Data.ExternalUserIdInSDK) x).ToArray();
                Interop.NativePlugin.Sdk.APSFUSetSdkExternalUserIDs(idsInSDK, idsInSDK.Length);
            }
        }
        
        public string? SdkVersion => Interop.NativePlugin.Sdk.APSFUGetSdkVersionText();
        public string? OmSdkVersion => Interop.NativePlugin.Sdk.APSFUGetOmSdkVersionText();
        
        public TimeSpan Timeout
        {
            // The native value is in milliseconds.
            get => TimeSpan.FromMilliseconds(Interop.NativePlugin.Sdk.APSFUGetSdkTimeoutMillis());
            // The cast drops the fraction. Example: 1500.7 ms is sent as 1500.
            set => Interop.NativePlugin.Sdk.APSFUSetSdkTimeoutMillis((int)value.TotalMilliseconds);
        }

        public TimeSpan AdRequestTimeout
        {
            get => TimeSpan.FromSeconds(Interop.NativePlugin.Sdk.APSFUGetSdkAdRequestTimeout());
            // Whole seconds only. Example: 2.9 s is sent as 2, so reading it back gives 2 s.
            set => Interop.NativePlugin.Sdk.APSFUSetSdkAdRequestTimeout((int)value.TotalSeconds);
        }

        public TimeSpan AdRequestTimeoutPreRenderContent
        {
            get => TimeSpan.FromSeconds(Interop.NativePlugin.Sdk.APSFUGetSdkAdRequestTimeoutPreRenderContent());
            // Truncated to whole seconds in the same way as AdRequestTimeout.
            set => Interop.NativePlugin.Sdk.APSFUSetSdkAdRequestTimeoutPreRenderContent((int)value.TotalSeconds);
        }
    }
}
