/*
 * Wraps the tracker array with an allowEmpty flag and collects the warnings of each tracker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyvaNix.Api.Native.Data.Request
{
    [Serializable]
    public struct EventTrackers
    {
        [Tooltip("Whether collection should be forwarded to native library even when empty.")]
        public bool allowEmpty;

        public EventTracker[] elements;

        /// <summary>
        /// Lets a plain EventTracker array be assigned directly, which leaves allowEmpty false.
        /// </summary>
        public static implicit operator EventTrackers(EventTracker[] elements)
        {
            return new EventTrackers
            {
                elements = elements
            };
        }

        internal IEnumerable<string> Warnings
        {
            get
            {
                // A null array yields no warnings at all, unlike an empty one, which is flagged
                // unless allowEmpty is set.
                if (elements == null)
                {
                    yield break;
                }

                if (elements.Length == 0 && !allowEmpty)
                {
                    yield return $"allowEmpty -- empty trackers array will not be sent.";
                }

                for (var i = 0; i < elements.Length; ++i)
                {
                    foreach (var warning in elements[i].Warnings)
                    {
                        // Child messages get an index prefix, e.g. "[0].eventType -- None is not a
                        // valid value.".
                        yield return $"[{i}].{warning}";
                    }
                }
            }
        }
    }
}
