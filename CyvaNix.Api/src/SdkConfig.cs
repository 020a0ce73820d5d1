/*
 * Inspector-editable SDK settings in which every field may be left unset, and an extension that
 * copies only the set fields onto an ISdkProxy. Unset means NotAssigned for the tri-state flags, a
 * disabled optional for log level and timeouts, a blank endpoint ID, or a null or empty ID list;
 * such fields keep the proxy's existing value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CyvaNix.Api
{
    [Serializable]
    public class SdkConfig
    {
        [Tooltip("Enables or disables debug mode for requests.")]
        public OptionalBool debugRequests;
        [Tooltip("A unique identifier generated on the platform’s UI.")]
        public string endpointID;
        [Tooltip("Determines whether the asset ID for native ads should be manually assigned.")]
        public OptionalBool assignNativeAssetID;
        [Tooltip("Sets the desired verbosity of the logs.")]
        public SerializableOptional<LogLevel> logLevel;
        [Tooltip("External IDs of the user that could be used for ad targeting.")]
        public List<ExternalUserID> externalUserIds;
        
        [Header("Timeouts in seconds"), Tooltip("The timeout for ad requests.")]
        public SerializableOptional<float> timeout;
        [Tooltip("The time interval allowed for a creative to load before it is considered a failure.")]
        public SerializableOptional<float> adRequestTimeout;
        [Tooltip("The time interval allowed for video and interstitial creatives to load.")]
        public SerializableOptional<float> adRequestTimeoutPreRenderContent;
    }

    public static class SdkProxyExtensions
    {
        /// <summary>
        /// Each field is checked and written independently; timeouts are given in seconds and
        /// converted to TimeSpan, e.g. 2.5 becomes 2.5 seconds.
        /// </summary>
        public static void Apply(this ISdkProxy sdkProxy, SdkConfig sdkConfig)
        {
            if (sdkConfig.debugRequests != OptionalBool.NotAssigned)
            {
                sdkProxy.DebugRequests = sdkConfig.debugRequests.IsTrue();
            }

            if (!string.IsNullOrWhiteSpace(sdkConfig.endpointID))
            {
                sdkProxy.EndpointID = sdkConfig.endpointID;
            }

            if (sdkConfig.assignNativeAssetID != OptionalBool.NotAssigned)
            {
                sdkProxy.AssignNativeAssetID = sdkConfig.assignNativeAssetID.IsTrue();
            }

            if (sdkConfig.logLevel.enabled)
            {
                sdkProxy.LogLevel = sdkConfig.logLevel.value;
            }

            var externalUserIds = sdkConfig.externalUserIds;
            // An empty list is skipped like null, so Apply can add IDs but never clear ones the
            // proxy already has.
            if (externalUserIds is {Count: > 0})
            {
                // Select is deferred: the proxy receives a query that normalizes each entry with
                // WithoutDefaults when enumerated, reading the list as it is at that time.
                sdkProxy.ExternalUserIds = externalUserIds.Select(x => x.WithoutDefaults);
            }
            
            if (sdkConfig.timeout.enabled)
            {
                sdkProxy.Timeout = TimeSpan.FromSeconds(sdkConfig.timeout.value);
            }

            if (sdkConfig.adRequestTimeout.enabled)
            {
                sdkProxy.AdRequestTimeout = TimeSpan.FromSeconds(sdkConfig.adRequestTimeout.value);
            }

            if (sdkConfig.adRequestTimeoutPreRenderContent.enabled)
            {
                sdkProxy.AdRequestTimeoutPreRenderContent = TimeSpan.FromSeconds(sdkConfig.adRequestTimeoutPreRenderContent.value);
            }
        }
    }
}
