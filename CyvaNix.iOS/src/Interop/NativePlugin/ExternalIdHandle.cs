/*
 * Wraps a native external-user-ID object in a safe handle and reads its four fields into a managed
 * ExternalUserID. The three string fields come back as ManagedStringRef values that
 * Global.RetrieveString turns into strings, while aType comes back as a NullableInt.
 */
using System.Runtime.InteropServices;
using CyvaNix.Api;
using CyvaNix.iOS.Interop.Data;
using Microsoft.Win32.SafeHandles;
using JetBrains.Annotations;

namespace CyvaNix.iOS.Interop.NativePlugin
{
    [UsedImplicitly]
    internal class ExternalIdHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        [DllImport("__Internal")]
        private static extern ManagedStringRef APSFUGetExternalUserIdSource(ExternalIdHandle handle);

        [DllImport("__Internal")]
        private static extern ManagedStringRef APSFUGetExternalUserIdIdentifier(ExternalIdHandle handle);

        [DllImport("__Internal")]
        private static extern NullableInt APSFUGetExternalUserIdAType(ExternalIdHandle handle);

        [DllImport("__Internal")]
        private static extern ManagedStringRef APSFUGetExternalUserIdExt(ExternalIdHandle handle);

        /// <summary>
        /// Every read of this property makes four native calls and builds a new value, so it must
        /// be read while the handle is still open; TargetingProxy does so inside a using block.
        /// </summary>
        public ExternalUserID ExternalUserID => new ExternalUserID
        {
            source = APSFUGetExternalUserIdSourceText(this),
            identifier = APSFUGetExternalUserIdIdentifierText(this),
            aType = APSFUGetExternalUserIdAType(this),
            ext = APSFUGetExternalUserIdExtText(this)
        };

        public ExternalIdHandle() : base(true)
        {
        }
        
        /// <summary>
        /// Disposal makes no native call; returning true only marks the handle as released.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return true;
        }

        private static string APSFUGetExternalUserIdSourceText(ExternalIdHandle handle)
        {
            return Global.RetrieveString(APSFUGetExternalUserIdSource(handle));
        }

        private static string APSFUGetExternalUserIdIdentifierText(ExternalIdHandle handle)
        {
            return Global.RetrieveString(APSFUGetExternalUserIdIdentifier(handle));
        }

        private static string APSFUGetExternalUserIdExtText(ExternalIdHandle handle)
        {
            return Global.RetrieveString(APSFUGetExternalUserIdExt(handle));
        }
    }
}
