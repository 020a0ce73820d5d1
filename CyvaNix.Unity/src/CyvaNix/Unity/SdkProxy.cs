/*
 * Holds SDK-wide settings in memory, and most of them can be read back, but nothing here acts on
 * them.
 */
using CyvaNix.Api;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyvaNix.Unity
{
    internal sealed class SdkProxy : ISdkProxy
    {
        public bool DebugRequests { get; set; }
        /// <summary>
        /// Starts empty rather than null, so callers can enumerate it before assigning anything.
        /// </summary>
        public IEnumerable<ExternalUserID> ExternalUserIds { get; set; } = Enumerable.Empty<ExternalUserID>();
        /// <summary>
        /// Write-only, and the value is discarded.
        /// </summary>
        public string EndpointID { set { /* no effect */ } }
        public bool AssignNativeAssetID { get; set; }
        public LogLevel LogLevel { get; set; }
        /// <summary>
        /// Both version properties always return null.
        /// </summary>
        public string SdkVersion { get { return null; } }
        public string OmSdkVersion { get { return null; } }
        public TimeSpan Timeout { get; set; }
        public TimeSpan AdRequestTimeout { get; set; }
        public TimeSpan AdRequestTimeoutPreRenderContent { get; set; }
    }
}
