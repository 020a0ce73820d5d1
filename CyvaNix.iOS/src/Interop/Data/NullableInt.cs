/*
 * Optional integer laid out as a one-byte flag and a 64-bit value, with conversions to and from
 * SerializableOptional<int>.
 */
using System;
using System.Runtime.InteropServices;
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.iOS.Interop.Data
{
    [Serializable]
    // ReSharper disable once InconsistentNaming
    internal struct NullableInt
    {
        /// <summary>
        /// The flag is marshalled as one byte rather than as the default four-byte bool.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)] public bool enabled;
        // ReSharper disable once InconsistentNaming
        public long value;
        
        public static implicit operator NullableInt(SerializableOptional<int> optional) => new NullableInt
        {
            enabled = optional.enabled,
            value = optional.value
        };

        /// <summary>
        /// Narrowing to int keeps only the low 32 bits, so only values within int range convert
        /// back unchanged.
        /// </summary>
        public static implicit operator SerializableOptional<int>(NullableInt nullableInt) => new SerializableOptional<int>
        {
            enabled = nullableInt.enabled,
            value = (int)nullableInt.value,
        };
    }
}
