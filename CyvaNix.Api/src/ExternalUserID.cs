/*
 * Serializable external user identifier edited in the Unity inspector, with a normalized copy in
 * which blank strings become null, value equality over all four fields, and JSON text for display.
 */
using System;
using UnityEngine;

namespace CyvaNix.Api
{
    /// <summary>
    /// ORTB: https://github.com/InteractiveAdvertisingBureau/openrtb/blob/main/extensions/2.x_official_extensions/eids.md
    /// </summary>
    [Serializable]
    public struct ExternalUserID: IEquatable<ExternalUserID>
    {
        [Tooltip("Source or technology provider responsible for the set of included IDs.\nExpressed as a top-level domain.")]
        public string source;
        [Tooltip("Cookie or platform-native identifier.")]
        public string identifier;
        [Tooltip("Type of user agent the match is from.\nIt is highly recommended to set this, as many DSPs separate app-native IDs from browser-based IDs and require a type value for ID resolution.\nSee https://github.com/InteractiveAdvertisingBureau/openrtb/blob/main/extensions/2.x_official_extensions/eids.md#list_agenttypes")]
        public SerializableOptional<int> aType;
        [Tooltip("Optional vendor-specific extensions."), TextArea]
        public string ext;

        /// <summary>
        /// Inspector fields hold empty strings where nothing was typed; turning null, empty and
        /// whitespace into null lets such an entry equal one never set, while aType passes through
        /// unchanged.
        /// </summary>
        public ExternalUserID WithoutDefaults => new ExternalUserID
        {
            source = string.IsNullOrWhiteSpace(source) ? null : source,
            identifier = string.IsNullOrWhiteSpace(identifier) ? null : identifier,
            aType = aType,
            ext = string.IsNullOrWhiteSpace(ext) ? null : ext,
        };
        
        /// <summary>
        /// Strings compare ordinally and exactly, so whitespace against null differs here unless
        /// both sides went through WithoutDefaults first.
        /// </summary>
        public bool Equals(ExternalUserID other) => source == other.source && identifier == other.identifier && aType.Equals(other.aType) && ext == other.ext;
        public override bool Equals(object obj) => obj is ExternalUserID other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(source, identifier, aType, ext);
        public override string ToString() => JsonUtility.ToJson(this);
    }
}
