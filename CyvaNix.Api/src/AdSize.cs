/*
 * Immutable width and height pair for ad slots, with common preset sizes, two-way implicit
 * conversion to Unity's Vector2Int, and culture-independent text by default.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace CyvaNix.Api
{
    public readonly struct AdSize: IEquatable<AdSize>, IFormattable
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);
        public static readonly AdSize IABBanner = new AdSize(468, 60);
        public static readonly AdSize Leaderboard = new AdSize(728, 90);

        public readonly int Width;
        public readonly int Height;
        
        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public static implicit operator AdSize(Vector2Int size) => new AdSize(size.x, size.y);
        public static implicit operator Vector2Int(AdSize size) => new Vector2Int(size.Width, size.Height);

        public bool Equals(AdSize other) => Width == other.Width && Height == other.Height;
        public override bool Equals(object obj) => obj is AdSize other && Equals(other);
        /// <summary>
        /// XOR is symmetric, so 320x50 and 50x320 share a hash; Equals still tells them apart.
        /// </summary>
        public override int GetHashCode() => Width ^ Height;

        public override string ToString() => ToString(null, null);
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Without a provider the invariant culture formats both numbers, so the output does
            // not change with the device's locale.
            if (formatProvider is null)
            {
                formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            }
            
            // Banner with no format prints (320x50); the same format string applies to both
            // numbers.
            return $"({Width.ToString(format, formatProvider)}x{Height.ToString(format, formatProvider)})";
        }
    }
}
