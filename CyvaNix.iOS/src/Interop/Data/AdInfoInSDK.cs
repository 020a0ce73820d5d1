/*
 * Flat record filled on the native side; ToAdInfo turns it into a nullable AdInfo using sbyte
 * flags for absence.
 */
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.iOS.Interop.Data
{
    internal struct AdInfoInSDK
    {
        public sbyte isNull;
        public sbyte isPriceNull;
        public double price;

        public AdInfo? ToAdInfo()
        {
            // An isNull of zero yields no AdInfo; any nonzero value goes on.
            if (isNull == 0)
                return null;

            // A nonzero isPriceNull keeps the stored price; zero gives a null price.
            var price = isPriceNull != 0
                ? this.price
                : (double?)null;
            return new AdInfo(price);
        }
    }
}
