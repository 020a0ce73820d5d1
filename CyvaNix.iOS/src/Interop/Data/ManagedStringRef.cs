/*
 * Wraps a long reference number returned by native string getters, which Global.RetrieveString
 * turns into a string. Equality, hashing and ToString follow the wrapped long, so refs holding the
 * same number compare equal.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CyvaNix.iOS.Interop.Data
{
    internal readonly struct ManagedStringRef : IEquatable<ManagedStringRef>
    {
        private readonly long _managedStringRef;
        
        public ManagedStringRef(long managedStringRef) => _managedStringRef = managedStringRef;
        
        public bool Equals(ManagedStringRef other) =>
            _managedStringRef == other._managedStringRef;
        /// <summary>
        /// Matches only another ManagedStringRef; a boxed long with the same number compares
        /// unequal.
        /// </summary>
        public override bool Equals(object obj) => obj is ManagedStringRef dfc && Equals(dfc);

        public static bool operator ==(ManagedStringRef lhs, ManagedStringRef rhs) => lhs._managedStringRef == rhs._managedStringRef;
        public static bool operator !=(ManagedStringRef lhs, ManagedStringRef rhs) => lhs._managedStringRef != rhs._managedStringRef;
        
        public override int GetHashCode() => _managedStringRef.GetHashCode();
        
        public override string ToString() => _managedStringRef.ToString();
    }
}
