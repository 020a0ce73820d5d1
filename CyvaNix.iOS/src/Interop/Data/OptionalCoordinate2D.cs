/*
 * Optional latitude and longitude pair with a one-byte enabled flag, converted to and from a
 * nullable Vector2 in which x carries latitude and y carries longitude.
 */
using System;
using System.Runtime.InteropServices;
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.iOS.Interop.Data
{
    [Serializable]
    // ReSharper disable once InconsistentNaming
    internal struct OptionalCoordinate2D
    {
        [MarshalAs(UnmanagedType.I1)] public bool enabled;
        // ReSharper disable once InconsistentNaming
        public double latitude;
        public double longitude;
        
        
        /// <summary>
        /// A null Vector2 gives enabled false with both coordinates set to zero.
        /// </summary>
        public static implicit operator OptionalCoordinate2D(Vector2? optional) => new OptionalCoordinate2D
        {
            enabled = optional != null,
            latitude = optional != null ? optional.Value.x : 0,
            longitude = optional != null ? optional.Value.y : 0,
        };

        public static implicit operator Vector2?(OptionalCoordinate2D optional)
        {
            if (optional.enabled == false) return null;
            // The doubles are narrowed to float, so any precision beyond float is lost on the way
            // back.
            return new Vector2((float)optional.latitude, (float)optional.longitude);
        }
    }
}
