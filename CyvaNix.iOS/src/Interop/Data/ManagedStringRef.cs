using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CyvaNix.iOS.Interop.Data
{
    /// <summary>
    /// Opaque 64-bit token returned by native getters. Code here turns it into text only through
    /// Global.RetrieveString. Two tokens are equal exactly when their numbers match.
    /// </summary>
    internal readonly struct ManagedStringRef : IEquatable<ManagedStringRef>
    {
        private readonly long _ManagedStringRef;
        
        public ManagedStringRef(long managedStringRef) => _ManagedStringRef = managedStringRef;
        
        public bool Equals(ManagedStringRef other) =>
            _ManagedStringRef == other._ManagedStringRef;
        public override bool Equals(object obj) => obj is ManagedStringRef dfc && Equals(dfc);

        public static bool operator ==(ManagedStringRef lhs, ManagedStringRef rhs) => lhs._ManagedStringRef == rhs._ManagedStringRef;
        public static bool operator !=(ManagedStringRef lhs, ManagedStringRef rhs) => lhs._ManagedStringRef != rhs._ManagedStringRef;
        
        public override int GetHashCode() => _ManagedStringRef.GetHashCode();
        
        public override string ToString() => _ManagedStringRef.ToString();
    }
}
