/*
 * Holds two JavaEnum name tables, one for event tracker event types and one for tracking methods,
 * each with extension methods that convert between managed values and Java enum constants.
 * EventTrackerJavaObject uses them when it builds native trackers.
 */
using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    internal static class EventTrackerExtensions
    {
        /// <summary>
        /// There is no None case here, so only values outside the five listed map to null.
        /// </summary>
        public static readonly JavaEnum<EventTracker.EventType> JavaEventType =
            new("com.dorralix.sdk.api.adunits.nativead.response.NativeEventTracker$EventType",
                eventType => eventType switch
                {
                    EventTracker.EventType.Impression => "IMPRESSION",
                    EventTracker.EventType.ViewableImpression50 => "VIEWABLE_MRC50",
                    EventTracker.EventType.ViewableImpression100 => "VIEWABLE_MRC100",
                    EventTracker.EventType.ViewableVideoImpression50 => "VIEWABLE_VIDEO50",
                    EventTracker.EventType.Custom => "CUSTOM",
                    _ => null
                });


        /// <summary>
        /// Each listed tracking method maps to one Java constant. Any other value gets no Java
        /// name.
        /// </summary>
        public static readonly JavaEnum<EventTracker.TrackingMethod> JavaTrackingMethod =
            new("com.dorralix.sdk.api.adunits.nativead.response.NativeEventTracker$EventTrackingMethod",
                trackingMethod => trackingMethod switch
                {
                    EventTracker.TrackingMethod.Image => "IMAGE",
                    EventTracker.TrackingMethod.Js => "JS",
                    EventTracker.TrackingMethod.Custom => "CUSTOM",
                    _ => null
                });

        #region Convenience methods

        #region EventType

        /// <summary>
        /// Used to build the event argument of the native tracker constructor.
        /// </summary>
        public static AndroidJavaObject ToJavaObject(this EventTracker.EventType eventType) =>
            JavaEventType.ToJavaObject(eventType);

        /// <summary>
        /// Returns null when the Java constant has no managed counterpart.
        /// </summary>
        public static EventTracker.EventType? ToEventType(this AndroidJavaObject androidJavaObject) =>
            JavaEventType.ToManagedValue(androidJavaObject);

        #endregion

        #region TrackingMethod

        /// <summary>
        /// Called once per method when the tracking method list is filled for a native tracker.
        /// </summary>
        public static AndroidJavaObject ToJavaObject(this EventTracker.TrackingMethod trackingMethod) =>
            JavaTrackingMethod.ToJavaObject(trackingMethod);

        /// <summary>
        /// The nullable result lets an unmatched Java value come back without throwing.
        /// </summary>
        public static EventTracker.TrackingMethod? ToTrackingMethod(this AndroidJavaObject androidJavaObject) =>
            JavaTrackingMethod.ToManagedValue(androidJavaObject);

        #endregion

        #endregion
    }
}
