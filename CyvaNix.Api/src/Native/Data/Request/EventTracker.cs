/*
 * Describes one event tracker request, made of an event type plus its tracking methods, and lists
 * validation messages for it. Warnings is a lazy iterator. It checks the event type first, then
 * the methods array, and last reports each duplicated method along with every index where it
 * appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace CyvaNix.Api.Native.Data.Request
{
    [Serializable]
    public struct EventTracker
    {
        [Serializable]
        public enum EventType
        {
            None = 0,
            Impression = 1,
            ViewableImpression50 = 2,
            ViewableImpression100 = 3,
            ViewableVideoImpression50 = 4,
            Custom = 500,
        }

        [Tooltip("Type of event available for tracking.\nORTB: eventtrackers[i].event")]
        public EventType eventType;

        [Serializable]
        public enum TrackingMethod
        {
            None = 0,
            Image = 1,
            Js = 2,
            Custom = 500,
        }

        [Tooltip("Types of tracking available for the given event.\nORTB: eventtrackers[i].methods")]
        public TrackingMethod[] methods;

        internal readonly IEnumerable<string> Warnings
        {
            get
            {
                // Any value outside the five named types is reported, including None or an
                // undefined cast, and checking then continues.
                switch (eventType)
                {
                    case EventType.Impression:
                    case EventType.ViewableImpression50:
                    case EventType.ViewableImpression100:
                    case EventType.ViewableVideoImpression50:
                    case EventType.Custom:
                        break;
                    default:
                        yield return $"{nameof(eventType)} -- {eventType} is not a valid value.";
                        break;
                }

                // A null or empty methods array ends checking here, so no per-method or duplicate
                // messages follow.
                if (methods == null || methods.Length == 0)
                {
                    yield return $"{nameof(methods)} -- Empty array is not a valid value.";
                    yield break;
                }

                // Maps each method to the indexes where it occurs, so duplicates can be found
                // after the loop.
                var methodIndex = new Dictionary<TrackingMethod, List<int>>();

                for (var i = 0; i < methods.Length; ++i)
                {
                    var method = methods[i];
                    if (methodIndex.TryGetValue(method, out var index))
                    {
                        index.Add(i);
                    }
                    else
                    {
                        methodIndex[method] = new List<int> {i};
                    }

                    // None or any unnamed value is reported per index; it is still indexed, so a
                    // repeated None is also reported as a duplicate.
                    switch (method)
                    {
                        case TrackingMethod.Image:
                        case TrackingMethod.Js:
                        case TrackingMethod.Custom:
                            break;
                        default:
                            yield return $"{nameof(methods)}[{i}] -- {method} is not a valid value.";
                            break;
                    }
                }

                // Each method seen more than once yields one message; e.g. methods {Image, Js,
                // Image} gives "methods[0,2] -- duplicate entries for Image".
                foreach (var kvp in methodIndex.Where(x => x.Value.Count > 1))
                {
                    yield return
                        $"{nameof(methods)}[{string.Join(",", kvp.Value.Select(x => x.ToString()))}] -- duplicate entries for {kvp.Key}.";
                }
            }
        }
    }
}
