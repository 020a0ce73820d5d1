using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    internal sealed class EventTrackerJavaObject : AndroidJavaObject
    {
        private const string JavaClassName =
            "com.dorralix.sdk.api.adunits.nativead.response.NativeEventTracker";


        private EventTrackerJavaObject(AndroidJavaObject javaEvent, AndroidJavaObject javaTrackingMethods)
            : base(JavaClassName, javaEvent, javaTrackingMethods) { }


        /// <summary>
        /// Builds the Java tracker through its constructor, because event type and methods are set
        /// only there.
        /// </summary>
        public static EventTrackerJavaObject BuildContainer(EventTracker eventTracker)
        {
            using var javaEventTypeObj = eventTracker.eventType.ToJavaObject();
            using var javaTrackingMethodList = new JavaList();
            if (eventTracker.methods != null)
            {
                foreach (var trackingMethod in eventTracker.methods)
                {
                    using var nativeTrackingMethod = trackingMethod.ToJavaObject();
                    // A method that maps to null is still added, as a null entry in the list.
                    javaTrackingMethodList.Add(nativeTrackingMethod);
                }
            }

            // The temporary list and type object are disposed after construction, so the Java
            // constructor must keep its own references.
            return new EventTrackerJavaObject(javaEventTypeObj, javaTrackingMethodList.JavaListObject);
        }

        /// <summary>
        /// Create and initialize an event tracker-container object based on the given <see cref="EventTracker"/> model.<br/>
        /// Invoking <see cref="EventTracker"/> on this container/proxy will do nothing.
        /// </summary>
        /// <param name="eventTracker">The event that should be used to fill this proxy.</param>
        public EventTracker EventTracker { set { } }
    }
}
