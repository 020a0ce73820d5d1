using System;
using System.Collections.Generic;
namespace CyvaNix.Api
{
    /// <summary>
    /// Interface of the SDK setup and tuning.
    /// </summary>
    public interface ISdkProxy
    {
        /// <summary>
        /// Flag to include test ad placements in request.
        /// </summary>
        bool DebugRequests { get; set; }

        /// <summary>
        /// Proxy to <see cref="AdConfiguration.EndpointID"/>.
        /// </summary>
        string EndpointID { set; }

        /// <summary>
        /// Proxy to <see cref="AdConfiguration.NativeAssignAssetID"/>.
        /// </summary>
        bool AssignNativeAssetID { get; set; }

        /// <summary>
        /// Current log level.
        /// </summary>
        LogLevel LogLevel { get; set; }

        /// <summary>
        /// Proxy to list of <see cref="CyvaNix.Api.Native.Data.Request.User.Ext.UserExternalUserID"/> registrations.
        /// </summary>
        IEnumerable<ExternalUserID> ExternalUserIds { get; set; }

        /// <summary>
        /// SDK version.
        /// </summary>
        string SdkVersion { get; }

        /// <summary>
        /// OpenMeasurement version used by SDK.
        /// </summary>
        string OmSdkVersion { get; }

        /// <summary>
        /// <see cref="ISdkProxy.Timeout"/>.
        /// </summary>
        TimeSpan Timeout { get; set; }

        /// <summary>
        /// <see cref="AdConfiguration.AdRequestTimeout"/>.
        /// </summary>
        TimeSpan AdRequestTimeout { get; set; }

        /// <summary>
        /// <see cref="AdConfiguration.AdRequestTimeoutPreRenderContent"/>.
        /// </summary>
        TimeSpan AdRequestTimeoutPreRenderContent { get; set; }
    }
}
