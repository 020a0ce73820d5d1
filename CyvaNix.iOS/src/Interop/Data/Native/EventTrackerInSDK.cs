/*
 * Mirrors a request event tracker for native code. It holds the event type as a four-byte int and
 * the tracking methods as an int array, with the array's length alongside. It is built by implicit
 * conversion from the request tracker.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CyvaNix.iOS.Interop.Data.Native
{
    [Serializable]
    struct EventTrackerInSDK
    {
        [MarshalAs(UnmanagedType.I4)]
        public Api.Native.Data.Request.EventTracker.EventType eventType;

        [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)]
        public Api.Native.Data.Request.EventTracker.TrackingMethod[] methods;

        /// <summary>
        /// Set to 0 when methods is null, so native code reads no entries.
        /// </summary>
        public int methodsCount;

        public static implicit operator EventTrackerInSDK(
            Api.Native.Data.Request.EventTracker eventTracker)
            => new EventTrackerInSDK()
            {
                eventType = eventTracker.eventType,
                methods = eventTracker.methods,
                methodsCount = eventTracker.methods?.Length ?? 0
            };
    }
}
