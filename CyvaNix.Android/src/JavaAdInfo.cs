/*
 * Converts a Java ad info object into the managed AdInfo by reading its boxed price as a double,
 * then releases the price object.
 */
using CyvaNix.Api;
using CyvaNix.Common;
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class JavaAdInfo
    {
        public static AdInfo FromJavaObject(AndroidJavaObject adInfo)
        {
            using var priceJavaObject = adInfo.Call<AndroidJavaObject>("getPrice");
            return new AdInfo(JavaBoxedPrimitives.GetDoubleValue(priceJavaObject));
        }
    }
}
