/*
 * Immutable ad description holding an optional price; equality and hashing go by that price alone,
 * so two instances without a price are equal and hash to zero.
 */
using System;
using UnityEngine;

namespace CyvaNix.Api
{
    public readonly struct AdInfo: IEquatable<AdInfo>
    {
        public readonly double? Price;

        public AdInfo(double? price)
        {
            Price = price;
        }

        public bool Equals(AdInfo other) => Nullable.Equals(Price, other.Price);
        public override bool Equals(object obj) => obj is AdInfo other && Equals(other);
        public override int GetHashCode() => Price?.GetHashCode() ?? 0;

        public override string ToString() => $"({nameof(AdInfo)}, {nameof(Price)}: {Price})";
    }
}
