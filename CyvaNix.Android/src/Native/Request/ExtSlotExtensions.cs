/*
 * Converts an ExtSlot into a Java JSON value chosen by its mode, or into null when there is
 * nothing to send.
 */
using CyvaNix.Api;
using System;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    internal static class ExtSlotExtensions
    {
        public static AndroidJavaObject ToJavaObject(this ExtSlot extSlot)
        {
            AndroidJavaObject obj;

            switch (extSlot.mode)
            {
                // None produces null, and the callers use null as the signal to skip their setExt
                // call.
                case ExtSlot.Mode.None:
                    obj = null;
                    break;

                case ExtSlot.Mode.Single:
                    var jsonString = extSlot.JsonString;
                    // Single mode parses the JSON text as a JSON object. Null text gives null
                    // rather than an empty object.
                    obj = jsonString != null ? JavaJsonUtils.ToJavaJsonObject(jsonString) : null;
                    break;

                case ExtSlot.Mode.Multiple:
                    var arrJsonString = extSlot.JsonString;
                    // Multiple mode parses the same JsonString property as a JSON array instead.
                    obj = arrJsonString != null ? JavaJsonUtils.ToJavaJsonArray(arrJsonString) : null;
                    break;

                default: obj = null; break;
            }

            return obj;
        }
    }
}
