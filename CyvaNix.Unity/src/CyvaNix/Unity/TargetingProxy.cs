/*
 * Keeps targeting data in plain auto-properties plus a keyword set, with no validation or
 * forwarding. SdkImp creates one instance and returns it as its ITargetingProxy.
 */
using CyvaNix.Api;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CyvaNix.Unity
{
    internal sealed class TargetingProxy : ITargetingProxy
    {
        public Vector2? Coordinate { get; set; }
        public string ItunesID { get; set; }
        public string StoreURL { get; set; }
        public string SourceApp { get; set; }
        public string UserCustomData { get; set; }
        public string UserExtJson { get; set; }
        public string PublisherName { get; set; }
        public string Domain { get; set; }

        /// <summary>
        /// A HashSet, so adding the same keyword twice keeps one copy, and the order of Keywords is
        /// not guaranteed.
        /// </summary>
        private readonly ISet<string> _keywords = new HashSet<string>();
        /// <summary>
        /// Exposes the live set itself, so keywords added later also show up through an enumerable
        /// fetched earlier.
        /// </summary>
        public IEnumerable<string> Keywords { get { return _keywords; } }
        public void AddKeyword(string keyword) { _keywords.Add(keyword); }

        public IEnumerable<ExternalUserID> ExternalUserIds { get; set; } = Enumerable.Empty<ExternalUserID>();

        /// <summary>
        /// Nullable, so it can stay unset (null) as distinct from false.
        /// </summary>
        public bool? IsSubjectToCOPPA { get; set; }
    }
}
