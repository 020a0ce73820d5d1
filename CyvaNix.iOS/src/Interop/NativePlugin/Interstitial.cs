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
    /// Thin bindings for a native interstitial ad unit. Every setter takes the SafeAdHandle so the
    /// marshaller keeps the handle alive and unreleased for the duration of each native call.
    /// </summary>
    internal static class Interstitial
    {
        /// <summary>
        /// Provides a handle to native instances of <c>Dorralix.InterstitialAdUnit</c>. Generally CSharp should follow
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
            /// <para>Destroys the native resource of an interstitial ad unit <see cref="SafeAdHandle"/>.</para>
            /// <para>Do NOT directly call this DllImport on any <see cref="SafeAdHandle"/> that has not been
            /// <see cref="SafeHandle.SetHandleAsInvalid">closed</see>, or your application will crash immediately.
            /// Using <see cref="SafeAdHandle.Dispose()">Dispose</see> is the safe way to guard against double-free
            /// of a handle, plus <see cref="SafeAdHandle.ReleaseHandle">ReleaseHandle</see> does the said job internally.</para>
            /// </summary>
            /// <param name="adHandle">The native resource to release.</param>
            [DllImport("__Internal", EntryPoint = "APSFUReleaseInterstitialAdUnit")]
            private static extern void APSFUReleaseInterstitialAdUnit(nint adHandle);

            /// <summary>
            /// Owns the handle (ownsHandle true), so disposal or finalization calls ReleaseHandle
            /// exactly once. The marshaller needs this parameterless constructor to build the
            /// handle returned from APSFUNewInterstitialAdUnit.
            /// </summary>
            public SafeAdHandle() : base(true) { }

            /// <inheritdoc/>
            protected override bool ReleaseHandle()
            {
                // Runs only for a valid handle, since SafeHandleZeroOrMinusOneIsInvalid treats 0
                // and -1 as invalid and skips release for them.
                APSFUReleaseInterstitialAdUnit(handle);
                // Returning true reports success unconditionally; the native release gives no
                // status to check.
                return true;
            }
        }

        /// <summary>
        /// Creates a new instance of <c>Dorralix.InterstitialAdUnit</c> via iOS native bridge.
        /// </summary>
        /// <param name="idForCallbacks">A unique ID to all ad unit event callbacks to-be-registered.</param>
        /// <returns>A pointer to a native <c>Dorralix.InterstitialAdUnit</c> instance.</returns>
        [DllImport("__Internal", EntryPoint = "APSFUNewInterstitialAdUnit")]
        public static extern SafeAdHandle APSFUNewInterstitialAdUnit(IDForCallbacks idForCallbacks);

        /// <summary>Sets a given placement ID belonging to your Dorralix organization at the Dorralix Dashboard [mandatory].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="placementID">Your placement ID.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitPlacementID")]
        public static extern void APSFUSetInterstitialAdUnitPlacementID(SafeAdHandle handle, string placementID);

        /// <summary>Sets a given endpoint ID belonging to your Dorralix organization at the Dorralix Dashboard [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="endpointID">Your endpoint ID.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitEndpointID")]
        public static extern void APSFUSetInterstitialAdUnitEndpointID(SafeAdHandle handle, string endpointID);

        /// <summary>DllImport for <see cref="APSFUSetInterstitialAdUnitAdFormats(SafeAdHandle, IEnumerable{AdFormat})"/>.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitAdFormats")]
        private static extern void APSFUSetInterstitialAdUnitAdFormats(SafeAdHandle handle, sbyte[] adFormats, sbyte count);

        /// <summary>Sets your supported ad formats [mandatory].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="adFormats">Your <see cref="AdFormat"/>.</param>
        public static void APSFUSetInterstitialAdUnitAdFormats(SafeAdHandle handle, IEnumerable<AdFormat> adFormats)
        {
            // The formats are converted into the array and count pair the native call expects; the
            // count travels as an sbyte, so it must stay within 127 entries.
            var formatsInSDK = new AdFormats(adFormats);
            // Array and count are taken from the same AdFormats instance so they describe the same
            // data.
            APSFUSetInterstitialAdUnitAdFormats(handle, formatsInSDK.Formats, formatsInSDK.Count);
        }

        /// <summary>DllImport for <see cref="APSFUSetInterstitialAdUnitAdSizes(SafeAdHandle, IEnumerable{AdSize})"/>.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitAdSizes")]
        private static extern void APSFUSetInterstitialAdUnitAdSizes(SafeAdHandle handle, AdSizeInSDK[] sizes, int count);

        /// <summary>DllImport for <see cref="APSFUSetInterstitialAdUnitAdSizes(SafeAdHandle, IEnumerable{AdSize})"/>.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUClearInterstitialAdUnitAdSizes")]
        private static extern void APSFUClearInterstitialAdUnitAdSizes(SafeAdHandle handle);


        /// <summary>Sets your supported ad sizes, <c>null</c> for clearing sizes [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="adSizes">Your set of <see cref="AdSize"/>s. Passing <c>null</c> clears the sizes in native.</param>
        public static void APSFUSetInterstitialAdUnitAdSizes(SafeAdHandle handle, IEnumerable<AdSize> adSizes)
        {
            // Null is the signal to clear the sizes in native, which is distinct from passing an
            // empty collection.
            if (adSizes == null)
            {
                // Clearing goes through its own entry point rather than passing a null array with
                // a zero count.
                APSFUClearInterstitialAdUnitAdSizes(handle);
                return;
            }

            // The sizes are converted to the native struct layout, with a count of matching
            // length.
            var sizesInSDK = new AdSizes(adSizes);
            // The count is an int here, unlike the sbyte count used for ad formats, so the two
            // signatures must match their native counterparts separately.
            APSFUSetInterstitialAdUnitAdSizes(handle, sizesInSDK.Sizes, sizesInSDK.Count);
        }

        /// <summary>Sets the relative skip-button-area [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="skipButtonArea">Your skip-button-area <c>double</c> value, e.g, <c>0.7</c>.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitSkipButtonArea")]
        public static extern void APSFUSetInterstitialAdUnitSkipButtonArea(SafeAdHandle handle, double skipButtonArea);

        /// <summary>DllImport for <see cref="APSFUSetInterstitialAdUnitSkipButtonPosition(SafeAdHandle, AdElementPosition)"/>.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitSkipButtonPosition")]
        private static extern void APSFUSetInterstitialAdUnitSkipButtonPosition(SafeAdHandle handle, int skipButtonPosition);

        /// <summary>Sets the relative skip-button-position [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="skipButtonPosition">Your skip-button-position ad element position, e.g, <see cref="AdElementPosition.TopRight"/>.</param>
        public static void APSFUSetInterstitialAdUnitSkipButtonPosition(
            SafeAdHandle handle, AdElementPosition skipButtonPosition) =>
            APSFUSetInterstitialAdUnitSkipButtonPosition(handle, (int) skipButtonPosition.ToValueInSDK());

        /// <summary>Sets the skip-delay in percentage value [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="skipDelay">Your skip-delay <c>double</c> value, e.g, <c>0.5</c>.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitSkipDelay")]
        public static extern void APSFUSetInterstitialAdUnitSkipDelay(SafeAdHandle handle, double skipDelay);

        /// <summary>Sets the boolean value for whether this ad should be initially muted [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="muted">Boolean value.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitMuted")]
        public static extern void APSFUSetInterstitialAdUnitMuted(SafeAdHandle handle, [MarshalAs(UnmanagedType.I1)] bool muted);

        /// <summary>Sets the boolean value for whether the sound button should be visible [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="soundButtonVisible">Boolean value.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitSoundButtonVisible")]
        public static extern void APSFUSetInterstitialAdUnitSoundButtonVisible(SafeAdHandle handle, [MarshalAs(UnmanagedType.I1)] bool soundButtonVisible);

        /// <summary>Sets the relative button-size of close button elements [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="closeButtonArea">Your close-button-area <c>double</c> value, e.g, <c>0.7</c>.</param>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitCloseButtonArea")]
        public static extern void APSFUSetInterstitialAdUnitCloseButtonArea(SafeAdHandle handle, double closeButtonArea);

        /// <summary>DllImport for <see cref="APSFUSetInterstitialAdUnitCloseButtonPosition(SafeAdHandle, AdElementPosition)"/>.</summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetInterstitialAdUnitCloseButtonPosition")]
        public static extern void APSFUSetInterstitialAdUnitCloseButtonPosition(SafeAdHandle handle, int closeButtonPosition);

        /// <summary>Sets the relative close-button-position of close button elements [optional].</summary>
        /// <param name="handle">The ad object handle.</param>
        /// <param name="closeButtonPosition">Your close-button-position ad element position, e.g, <see cref="AdElementPosition.TopRight"/>.</param>
        public static void APSFUSetInterstitialAdUnitCloseButtonPosition(
            SafeAdHandle handle, AdElementPosition closeButtonPosition) =>
            APSFUSetInterstitialAdUnitCloseButtonPosition(handle, (int) closeButtonPosition.ToValueInSDK());

        /// <summary>Gets whether this ad has been loaded.</summary>
        /// <param name="handle">The ad object handle.</param>
        [DllImport("__Internal", EntryPoint = "APSFUGetInterstitialAdUnitIsLoaded")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool APSFUGetInterstitialAdUnitIsLoaded(SafeAdHandle handle);

        /// <summary>
        /// To load the interstitial ad asynchronously. Expected to be called after
        /// <c>SafeAdHandle.APSFUSetInterstitialAdUnitPlacementID()</c> and
        /// <c>SafeAdHandle.APSFUSetInterstitialAdUnitAdFormats()</c>.
        /// </summary>
        /// <param name="handle">The ad object handle.</param>
        [DllImport("__Internal", EntryPoint = "APSFULoadInterstitialAdUnit")]
        public static extern void APSFULoadInterstitialAdUnit(SafeAdHandle handle);

        /// <summary>
        /// To display the interstitial ad after it has been loaded.
        /// </summary>
        /// <param name="handle">The ad object handle.</param>
        [DllImport("__Internal", EntryPoint = "APSFUShowInterstitialAdUnit")]
        public static extern void APSFUShowInterstitialAdUnit(SafeAdHandle handle);
    }
}
