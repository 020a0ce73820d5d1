/*
 * Collects the Java enum mappings of the Android layer into a single sequence typed as IJavaEnum:
 * the general ones, then the native request and native response ones.
 */
using System.Collections.Generic;
using CyvaNix.Android.Native.Request;
using CyvaNix.Android.Native.Response;

namespace CyvaNix.Android
{
    public static class SdkEnums
    {
        /// <summary>
        /// Each read builds a new array, but its entries are the same static mapping instances, so
        /// no mapping is created again. A mapping left out of this list does not appear in the
        /// sequence.
        /// </summary>
        public static IEnumerable<IJavaEnum> JavaEnums => new IJavaEnum[]
        {
            AdFormatExtensions.JavaAdFormat,
            AdElementPositionExtensions.JavaAdElementPosition,
            AdPositionExtensions.JavaAdPosition,
            AnchoredAdPositionExtensions.JavaAnchoredAdPosition,
            LogLevelExtensions.JavaLogLevel,
            // Native Request
            AssetDataExtensions.JavaDataType,
            AssetImageExtensions.JavaImageType,
            EventTrackerExtensions.JavaEventType,
            EventTrackerExtensions.JavaTrackingMethod,
            ParametersExtensions.JavaContextType,
            ParametersExtensions.JavaContextSubType,
            ParametersExtensions.JavaPlacementType,
            // Native Response
            DataContentTypeExtensions.JavaDataContentType,
            ImageContentTypeExtensions.JavaImageContentType
        };
    }
}
