/*
 * Builds a new Java size object from an AdSize's width and height; each call creates a Java object
 * that the caller owns and disposes.
 */
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class AdSizeExtensions
    {
        private const string JavaAdSizeClassName = "com.dorralix.sdk.api.adunits.utils.DorralixAdSize";

        public static AndroidJavaObject ToJavaObject(this AdSize adSize) => new(JavaAdSizeClassName, adSize.Width, adSize.Height);
    }
}
