/*
 * Converts AdSize values, or Unity Vector2Int values by way of AdSize, into plain width and height
 * pairs; AdSizes collects a sequence of them into an array together with its count.
 */
using System.Collections.Generic;
using System.Linq;
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.iOS.Interop.Data
{
    internal struct AdSizeInSDK
    {
        public int Width;
        public int Height;

        public static implicit operator AdSizeInSDK(AdSize adSize)
        {
            return new AdSizeInSDK
            {
                Width = adSize.Width,
                Height = adSize.Height,
            };
        }
        /// <summary>
        /// Goes through the explicit AdSize cast first, so a Vector2Int reaches AdSizeInSDK in two
        /// steps.
        /// </summary>
        public static implicit operator AdSizeInSDK(Vector2Int adSize) =>
            (AdSize)adSize;
    }
    
    internal struct AdSizes
    {
        public AdSizeInSDK[] Sizes;
        public int Count;
        
        public AdSizes(IEnumerable<AdSize> adSizes)
        {
            Sizes = adSizes.
                    Select(s => (AdSizeInSDK) s).
                    ToArray();
            // Count always equals the array length at construction.
            Count = Sizes.Length;
        }
    }
}
