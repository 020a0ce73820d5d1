/*
 * Mirrors ExternalUserID field for field, with implicit conversions both ways. An ID can therefore
 * be passed to native code as ExternalUserIdInSDK and read back as ExternalUserID without copying
 * code at each call site.
 */
using System;
using System.Runtime.CompilerServices;
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.iOS.Interop.Data
{
    [Serializable]
    internal struct ExternalUserIdInSDK
    {
        public string source;
        public string identifier;
        /// <summary>
        /// Holds the optional integer as a NullableInt, which is a one-byte flag plus a 64-bit
        /// value.
        /// </summary>
        public NullableInt aType;
        public string ext;
        
        public static implicit operator ExternalUserIdInSDK(ExternalUserID externalUserId) => new ExternalUserIdInSDK
        {
            source = externalUserId.source,
            identifier = externalUserId.identifier,
            aType = externalUserId.aType,
            ext = externalUserId.ext,
        };

        public static implicit operator ExternalUserID(ExternalUserIdInSDK externalUserId) => new ExternalUserID
        {
            source = externalUserId.source,
            identifier = externalUserId.identifier,
            aType = externalUserId.aType,
            ext = externalUserId.ext,
        };
    }
}
