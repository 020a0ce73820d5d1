/*
 * Wraps a long identifier in its own type. Equality, hashing and ToString all come straight from
 * the wrapped long, so two instances that hold the same number are interchangeable, including as
 * dictionary keys.
 */
using System;

namespace CyvaNix.iOS.Interop.Data
{
    internal readonly struct IDForCallbacks : IEquatable<IDForCallbacks>
    {
        private readonly long _idForCallbacks;

        public IDForCallbacks(long idForCallbacks) => _idForCallbacks = idForCallbacks;
        
        public bool Equals(IDForCallbacks other) =>
            _idForCallbacks == other._idForCallbacks;
        /// <summary>
        /// A boxed comparison matches only another IDForCallbacks with the same value; a boxed raw
        /// long never compares equal.
        /// </summary>
        public override bool Equals(object obj) => obj is IDForCallbacks dfc && Equals(dfc);

        public static bool operator ==(IDForCallbacks lhs, IDForCallbacks rhs) => lhs._idForCallbacks == rhs._idForCallbacks;
        public static bool operator !=(IDForCallbacks lhs, IDForCallbacks rhs) => lhs._idForCallbacks != rhs._idForCallbacks;
        
        public override int GetHashCode() => _idForCallbacks.GetHashCode();
        
        public override string ToString() => _idForCallbacks.ToString();
    }
}
