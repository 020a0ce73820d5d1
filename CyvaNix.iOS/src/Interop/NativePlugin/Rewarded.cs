using CyvaNix.Api;
using CyvaNix.iOS.Interop.Data;
using JetBrains.Annotations;
using Microsoft.Win32.SafeHandles;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace CyvaNix.iOS.Interop.NativePlugin
{
    /// <summary>
    /// Thin bindings for a native rewarded ad unit, mirroring Interstitial but without the
    /// skip-button and skip-delay settings. Every call takes the SafeAdHandle so the handle stays
    /// alive during the native call.
    /// </summary>
    internal static class Rewarded
    {
        /// <summary>
        /// Provides a handle to native instances of <c>Dorralix.RewardedAdUnit</c>. Generally CSharp should follow
        /// <seealso href="https://learn.microsoft.com/en-us/dotnet/standard/native-interop/best-practices#avoid-exposing-safehandle-instances">the guideline for using
        /// native resources safely</seealso>. In CSharp, the correct way to release the native resource is via
        /// <see cref="SafeAdHandle.Dispose()">Dispose</see>, which calls <see cref="SafeAdHandle.ReleaseHandle">ReleaseHandle</see>
        /// eventually to release native resources.
        /// </summary>
        /// <remarks>Part of INTERNAL API.</remarks>
        [UsedImplicitly]
        public class SafeAdHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// <para>Destroys the native resource of an rewarded ad unit <see cref="SafeAdHandle"/>.</para>
            /// <para>Do NOT directly call this DllImport on any <see cref="SafeAdHandle"/> that has not been
            /// <see cref="SafeHandle.SetHandleAsInvalid">closed</see>, or your application will crash immediately.
            /// Using <see cref="SafeAdHandle.Dispose()">Dispose</see> is the safe way to guard against double-free
            /// of a handle, plus <see cref="SafeAdHandle.ReleaseHandle">ReleaseHandle</see> does the said job internally.</para>
            /// </summary>
            /// <param name="adHandle">The native resource to release.</param>
            [DllImport("__Internal", EntryPoint = "APSFUReleaseRewardedAdUnit")]
            private static extern void APSFUReleaseRewardedAdUnit(nint adHandle);

            /// <summary>
            /// Owns the handle, so Dispose or the finalizer releases the native unit once. The
            /// marshaller needs this constructor to wrap the result of APSFUNewRewardedAdUnit.
            /// </summary>
            public SafeAdHandle() : base(true) { }

            /// <inheritdoc/>
            protected override bool ReleaseHandle()
            {
                // Called only for handles other than 0 and -1, and at most once, because
                // SafeHandle guards against double release.
                APSFUReleaseRewardedAdUnit(handle);
                // Returning true reports success unconditionally; the native release gives no
                // status to check.
                return true;
            }
        }

        /// <summary>
        /// Creates a new instance of <c>Dorralix.RewardedAdUnit</c> via iOS native bridge.
        /// </summary>
        /// <param name="idForCallbacks">A unique ID to all ad unit event callbacks to-be-registered.</param>
        /// <returns>A pointer to a native <c>Dorralix.RewardedAdUnit</c> instance.</returns>
        [DllImport("__Internal", EntryPoint = "APSFUNewRewardedAdUnit")]
        public static extern SafeAdHandle APSFUNewRewardedAdUnit(IDForCallbacks idForCallbacks);

        /// <summary>Sets a given placement ID belonging to your Dorralix organization at the Dorralix Dashboard [mandatory].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="placementID">Your placement ID.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetRewardedAdUnitPlacementID")]
        public static extern void APSFUSetRewardedAdUnitPlacementID(SafeAdHandle handle, string placementID);

        /// <summary>Sets a given endpoint ID belonging to your Dorralix organization at the Dorralix Dashboard [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="endpointID">Your endpoint ID.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetRewardedAdUnitEndpointID")]
        public static extern void APSFUSetRewardedAdUnitEndpointID(SafeAdHandle handle, string endpointID);

        /// <summary>DllImport for <see cref="APSFUSetRewardedAdUnitAdFormats(SafeAdHandle, IEnumerable{AdFormat})"/>.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetRewardedAdUnitAdFormats")]
        private static extern void APSFUSetRewardedAdUnitAdFormats(SafeAdHandle handle, sbyte[] adFormats, sbyte count);

        /// <summary>Sets your supported ad formats [mandatory].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="adFormats">Your <see cref="AdFormat"/>.</param>
        public static void APSFUSetRewardedAdUnitAdFormats(SafeAdHandle handle, IEnumerable<AdFormat> adFormats)
        {
            // The formats are converted into the array and count pair the native call expects; the
            // count travels as an sbyte, so it must stay within 127 entries.
            var formatsInSDK = new AdFormats(adFormats);
            // Array and count are taken from the same AdFormats instance so they describe the same
            // data.
            APSFUSetRewardedAdUnitAdFormats(handle, formatsInSDK.Formats, formatsInSDK.Count);
        }

        /// <summary>DllImport for <see cref="APSFUSetRewardedAdUnitAdSizes(SafeAdHandle, IEnumerable{AdSize})"/>.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetRewardedAdUnitAdSizes")]
        private static extern void APSFUSetRewardedAdUnitAdSizes(SafeAdHandle handle, AdSizeInSDK[] sizes, int count);

        /// <summary>DllImport for <see cref="APSFUSetRewardedAdUnitAdSizes(SafeAdHandle, IEnumerable{AdSize})"/>.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUClearRewardedAdUnitAdSizes")]
        private static extern void APSFUClearRewardedAdUnitAdSizes(SafeAdHandle handle);

        /// <summary>Sets your supported ad sizes, <c>null</c> for clearing sizes [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="adSizes">Your set of <see cref="AdSize"/>s. Passing <c>null</c> clears the sizes in native.</param>
        public static void APSFUSetRewardedAdUnitAdSizes(SafeAdHandle handle, IEnumerable<AdSize> adSizes)
        {
            // Null is the signal to clear the sizes in native, which is distinct from passing an
            // empty collection.
            if (adSizes == null)
            {
                // Clearing goes through its own entry point rather than passing a null array with
                // a zero count.
                APSFUClearRewardedAdUnitAdSizes(handle);
                return;
            }

            // The sizes are converted to the native struct layout, with a count of matching
            // length.
            var sizesInSDK = new AdSizes(adSizes);
            // The count is an int here, unlike the sbyte count used for ad formats.
            APSFUSetRewardedAdUnitAdSizes(handle, sizesInSDK.Sizes, sizesInSDK.Count);
        }

        /// <summary>Sets the boolean value for whether this ad should be initially muted [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="muted">Boolean value.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetRewardedAdUnitMuted")]
        public static extern void APSFUSetRewardedAdUnitMuted(SafeAdHandle handle, [MarshalAs(UnmanagedType.I1)] bool muted);

        /// <summary>Sets the boolean value for whether the sound button should be visible [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="soundButtonVisible">Boolean value.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetRewardedAdUnitSoundButtonVisible")]
        public static extern void APSFUSetRewardedAdUnitSoundButtonVisible(SafeAdHandle handle, [MarshalAs(UnmanagedType.I1)] bool soundButtonVisible);

        /// <summary>Sets the relative button-size of close button elements [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="closeButtonArea">Your close-button-area <c>double</c> value, e.g, <c>0.7</c>.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetRewardedAdUnitCloseButtonArea")]
        public static extern void APSFUSetRewardedAdUnitCloseButtonArea(SafeAdHandle handle, double closeButtonArea);

        /// <summary>DllImport for <see cref="APSFUSetRewardedAdUnitCloseButtonPosition(SafeAdHandle, AdElementPosition)"/>.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetRewardedAdUnitCloseButtonPosition")]
        public static extern void APSFUSetRewardedAdUnitCloseButtonPosition(SafeAdHandle handle, int closeButtonPosition);

        /// <summary>Sets the relative close-button-position of close button elements [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="closeButtonPosition">Your close-button-position ad element position, e.g, <see cref="AdElementPosition.TopRight"/>.</param>
        public static void APSFUSetRewardedAdUnitCloseButtonPosition(
                SafeAdHandle handle, AdElementPosition closeButtonPosition) =>
            APSFUSetRewardedAdUnitCloseButtonPosition(handle, (int) closeButtonPosition.ToValueInSDK());

        /// <summary>Gets whether this ad has been loaded.</summary>
        /// <param name="handle">The ad object handle.</param>
        [DllImport("__Internal", EntryPoint = "APSFUGetRewardedAdUnitIsLoaded")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool APSFUGetRewardedAdUnitIsLoaded(SafeAdHandle handle);

        /// <summary>
        /// To load the rewarded ad asynchronously. Expected to be called after
        /// <c>SafeAdHandle.APSFUSetRewardedAdUnitPlacementID()</c> and
        /// <c>SafeAdHandle.APSFUSetRewardedAdUnitAdFormats()</c>.
        /// </summary>
        /// <param name="handle">The ad object handle.</param>
        [DllImport("__Internal", EntryPoint = "APSFULoadRewardedAdUnit")]
        public static extern void APSFULoadRewardedAdUnit(SafeAdHandle handle);

        /// <summary>
        /// To display the rewarded ad after it has been loaded.
        /// </summary>
        /// <param name="handle">The ad object handle.</param>
        [DllImport("__Internal", EntryPoint = "APSFUShowRewardedAdUnit")]
        public static extern void APSFUShowRewardedAdUnit(SafeAdHandle handle);
    }
}
