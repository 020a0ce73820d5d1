/*
 * Binds entry points linked into the app binary for creating and loading a native ad unit.
 * Creating returns a SafeAdUnitHandle that owns the native unit. Loading takes that handle plus a
 * callback id. When the handle is disposed or finalized, the unit is released.
 */
using System;
using System.Runtime.InteropServices;
using CyvaNix.iOS.Interop.Data;
using Microsoft.Win32.SafeHandles;
using JetBrains.Annotations;

namespace CyvaNix.iOS.Interop.NativePlugin.Native
{
	static class AdUnit
	{
        [DllImport("__Internal")]
		public static extern SafeAdUnitHandle APSFUNewNativeAdUnit(Interop.Data.Native.AdUnitDataInSDK adUnitData);

        [DllImport("__Internal")]
		public static extern void APSFULoadNativeAd(SafeAdUnitHandle handle, IDForCallbacks idForCallbacks);

        [UsedImplicitly]
		public class SafeAdUnitHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            [DllImport("__Internal")]
            private static extern void APSFUReleaseNativeAdUnit(IntPtr adUnitHandle);

            /// <summary>
            /// Passing true marks the handle as owned, so the runtime calls ReleaseHandle for it.
            /// </summary>
            public SafeAdUnitHandle() : base(true)
            {}
            
            /// <summary>
            /// Runs only for a handle that is neither 0 nor -1.
            /// </summary>
            override protected bool ReleaseHandle()
            {
                APSFUReleaseNativeAdUnit(this.handle);
                return true;
            }
        }
	}
}
