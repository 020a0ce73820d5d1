/*
 * Maps the public AdElementPosition enum onto the iOS-side AdElementPositionInSDK enum, with one
 * case for each of the six corner and edge-center positions and None mapped to Undefined.
 */
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.iOS.Interop.Data
{
    internal static class AdElementPositionExtensions
    {
        public static AdElementPositionInSDK ToValueInSDK(this AdElementPosition adElementPosition)
        {
            switch (adElementPosition)
            {
                case AdElementPosition.None: return AdElementPositionInSDK.Undefined;
                case AdElementPosition.TopLeft: return AdElementPositionInSDK.TopLeft;
                case AdElementPosition.TopCenter: return AdElementPositionInSDK.TopCenter;
                case AdElementPosition.TopRight: return AdElementPositionInSDK.TopRight;
                case AdElementPosition.BottomLeft: return AdElementPositionInSDK.BottomLeft;
                case AdElementPosition.BottomCenter: return AdElementPositionInSDK.BottomCenter;
                case AdElementPosition.BottomRight: return AdElementPositionInSDK.BottomRight;

                // Any value outside the named cases, such as an integer cast to the enum, falls
                // back to Undefined, the same result as None.
                default: return AdElementPositionInSDK.Undefined;
            }
        }
    }
}
