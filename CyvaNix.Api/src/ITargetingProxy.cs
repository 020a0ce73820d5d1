using System.Collections.Generic;
using UnityEngine;
namespace CyvaNix.Api
{
    /// <summary>
    /// Interface to access targeting parameters used by server for matching best ad.
    /// </summary>
    public interface ITargetingProxy
    {
        /// <summary>
        /// Proxy to <see cref="AdConfiguration.UserCustomData"/>.
        /// </summary>
        string UserCustomData { get; set; }

        /// <summary>
        /// Proxy to list of <see cref="CyvaNix.Api.Native.Data.Request.User.Ext.UserExternalUserID"/> registrations.
        /// </summary>
        IEnumerable<ExternalUserID> ExternalUserIds { get; set; }

        /// <summary>
        /// Proxy to <see cref="AdConfiguration.UserExtString"/>.
        /// </summary>
        string UserExtJson { get; set; }

        /// <summary>
        /// Publisher application name.
        /// </summary>
        string PublisherName { get; set; }

        /// <summary>
        /// Application bundle/package name.
        /// </summary>
        string SourceApp { get; set; }

        /// <summary>
        /// Application store URL.
        /// </summary>
        string StoreURL { get; set; }

        /// <summary>
        /// Publisher's site domain name.
        /// </summary>
        string Domain { get; set; }

        /// <summary>
        /// ITunes identifier.
        /// </summary>
        string ItunesID { get; set; }

        /// <summary>
        /// Device coordinate latitude and longitude.
        /// </summary>
        Vector2? Coordinate { get; set; }

        /// <summary>
        /// Whether application is considered to be subject for Children's Online Privacy Protection Act.
        /// </summary>
        bool? IsSubjectToCOPPA { get; set; }

        /// <summary>
        /// List of targeting tags describing the publisher's application.
        /// </summary>
        IEnumerable<string> Keywords { get; }

        /// <summary>
        /// Add targeting tag describing the publisher's application.
        /// </summary>
        /// <param name="keyword">The tag.</param>
        void AddKeyword(string keyword);
    }
}
