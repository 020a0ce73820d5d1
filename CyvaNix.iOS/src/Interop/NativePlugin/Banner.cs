/*
 * Declares the native banner ad-unit functions linked into the app binary ("__Internal") and adds
 * public overloads that convert the public API types. A unit is created with APSFUNewBannerAdUnit,
 * which returns a SafeAdHandle; every other call takes that handle, and disposing or finalizing
 * the handle releases the native unit. Sizes, refresh delay and both kinds of position are
 * converted between managed and native forms on the way through.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using CyvaNix.Api;
using CyvaNix.iOS.Interop.Data;
using Microsoft.Win32.SafeHandles;
using JetBrains.Annotations;

namespace CyvaNix.iOS.Interop.NativePlugin
{
    internal static class Banner
    {
        /// <summary>
        /// Raw constructor taking the native size struct; callers use the public overload below,
        /// which converts an AdSize first.
        /// </summary>
        [DllImport("__Internal")]
        private static extern SafeAdHandle APSFUNewBannerAdUnit(IDForCallbacks idForCallbacks, AdSizeInSDK adSize);

        [DllImport("__Internal")]
        public static extern void APSFUSetBannerAdUnitPlacementID(SafeAdHandle handle, string placementId);

        [DllImport("__Internal")]
        public static extern void APSFUSetBannerAdUnitEndpointID(SafeAdHandle handle, string endpointId);

        [DllImport("__Internal")]
        private static extern void APSFUSetBannerAdUnitAdSizes(SafeAdHandle handle, AdSizeInSDK[] sizes, int count);

        [DllImport("__Internal")]
        private static extern void APSFUClearBannerAdUnitAdSizes(SafeAdHandle handle);

        [DllImport("__Internal")]
        private static extern void APSFUSetBannerAdUnitRefreshInterval(SafeAdHandle handle, double autoRefreshDelay);

        [DllImport("__Internal")]
        private static extern double APSFUGetBannerAdUnitRefreshInterval(SafeAdHandle handle);

        /// <summary>
        /// The enum crosses as a single byte (I1), so every AdFormat value must fit in one byte.
        /// </summary>
        [DllImport("__Internal")]
        public static extern void APSFUSetBannerAdUnitAdFormat(SafeAdHandle handle, [MarshalAs(UnmanagedType.I1)] AdFormat adFormat);

        /// <summary>
        /// Sent as a four-byte int; the matching getter returns a plain int that the wrapper below
        /// casts back.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void APSFUSetBannerAdUnitAdPosition(SafeAdHandle handle, [MarshalAs(UnmanagedType.I4)] AdPosition adPosition);

        [DllImport("__Internal")]
        private static extern int APSFUGetBannerAdUnitAdPosition(SafeAdHandle handle);

        [DllImport("__Internal")]
        private static extern void APSFUSetBannerAdUnitAnchoredAdPosition(SafeAdHandle handle, [MarshalAs(UnmanagedType.I4)] AnchoredAdPosition anchoredAdPosition);

        [DllImport("__Internal")]
        private static extern int APSFUGetBannerAdUnitAnchoredAdPosition(SafeAdHandle handle);

        /// <summary>
        /// I1 makes the bool cross as one byte instead of the default four-byte form.
        /// </summary>
        [DllImport("__Internal")]
        public static extern void APSFUSetBannerAdUnitHidden(SafeAdHandle handle, [MarshalAs(UnmanagedType.I1)] bool hidden);

        [DllImport("__Internal")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool APSFUGetBannerAdUnitHidden(SafeAdHandle handle);

        [DllImport("__Internal")]
        public static extern void APSFULoadBannerAdUnit(SafeAdHandle handle);

        [DllImport("__Internal")]
        public static extern void APSFUStopBannerAdUnitAutoRefresh(SafeAdHandle handle);
        
        // Overloads
        public static SafeAdHandle APSFUNewBannerAdUnit(IDForCallbacks idForCallbacks, AdSize adSize)
        {
            return APSFUNewBannerAdUnit(idForCallbacks, (AdSizeInSDK)adSize);
        }
        
        public static void APSFUSetBannerAdUnitAdSizes(SafeAdHandle handle, IEnumerable<AdSize> adSizes)
        {
            // A null sequence clears the unit's sizes instead of sending an empty array.
            if (adSizes == null)
            {
                APSFUClearBannerAdUnitAdSizes(handle);
                return;
            }

            // AdSizes builds the array and its count, which the native call receives together.
            AdSizes sizes = new AdSizes(adSizes);
            APSFUSetBannerAdUnitAdSizes(handle, sizes.Sizes, sizes.Count);
        }

        public static void APSFUSetBannerAdUnitAutoRefreshDelay(SafeAdHandle handle, TimeSpan autoRefreshDelay)
        {
            // The delay crosses as seconds in a double, e.g. 1500 ms becomes 1.5.
            APSFUSetBannerAdUnitRefreshInterval(handle, autoRefreshDelay.TotalSeconds);
        }

        public static TimeSpan APSFUGetBannerAdUnitAutoRefreshDelay(SafeAdHandle handle)
        {
            return TimeSpan.FromSeconds(APSFUGetBannerAdUnitRefreshInterval(handle));
        }
        
        public static void APSFUSetBannerAdUnitORTBAdPosition(SafeAdHandle handle, AdPosition adPosition)
        {
            APSFUSetBannerAdUnitAdPosition(handle, adPosition);
        }

        public static AdPosition APSFUGetBannerAdUnitORTBAdPosition(SafeAdHandle handle)
        {
            // The raw int is cast with no range check, so an unknown native value yields an
            // AdPosition with no named member.
            return (AdPosition) APSFUGetBannerAdUnitAdPosition(handle);
        }

        public static void APSFUSetBannerAdUnitUIAdPosition(SafeAdHandle handle, AnchoredAdPosition anchoredAdPosition)
        {
            APSFUSetBannerAdUnitAnchoredAdPosition(handle, anchoredAdPosition);
        }

        public static AnchoredAdPosition APSFUGetBannerAdUnitUIAdPosition(SafeAdHandle handle)
        {
            return (AnchoredAdPosition) APSFUGetBannerAdUnitAnchoredAdPosition(handle);
        }

        /// <summary>
        /// Owns a native banner unit; zero and -1 count as invalid, and with ownsHandle true
        /// ReleaseHandle runs once when the handle is disposed or finalized.
        /// </summary>
        [UsedImplicitly]
        public class SafeAdHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            [DllImport("__Internal")]
            private static extern void APSFUReleaseBannerAdUnit(IntPtr adHandle);

            /// <summary>
            /// The marshaller uses this parameterless constructor to create the handle returned by
            /// APSFUNewBannerAdUnit.
            /// </summary>
            public SafeAdHandle() : base(true)
            {
            }

            protected override bool ReleaseHandle()
            {
                APSFUReleaseBannerAdUnit(handle);
                return true;
            }
        }
    }
}
