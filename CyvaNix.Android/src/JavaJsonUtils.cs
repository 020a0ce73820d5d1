/*
 * Builds org.json objects from JSON text or from a Java map, and walks the entries of a JSONObject
 * through its key iterator.
 */
using System;
using CyvaNix.Android.Dorralix.Platforms.Android.Utils;
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class JavaJsonUtils
    {
        private const string JsonObjectClassName = "org.json.JSONObject";
        private const string JsonArrayClassName = "org.json.JSONArray";

        /// <summary>
        /// The text is parsed in the Java constructor; the caller owns the returned object and must
        /// dispose it.
        /// </summary>
        public static AndroidJavaObject ToJavaJsonObject(string jsonString)
        {
            return new AndroidJavaObject(JsonObjectClassName, jsonString);
        }

        public static AndroidJavaObject ToJavaJsonArray(string jsonString)
        {
            return new AndroidJavaObject(JsonArrayClassName, jsonString);
        }

        public static string JavaMapToJsonString(AndroidJavaObject javaMap)
        {
            // Wrapping the map in a temporary JSONObject produces its JSON text; the temporary is
            // disposed here, but the map is not.
            using (var jsonObject = new AndroidJavaObject(JsonObjectClassName, javaMap))
            {
                return jsonObject.Call<string>("toString");
            }
        }

        public static void ForEachInJsonObject(AndroidJavaObject jsonObject, Action<string, AndroidJavaObject> action)
        {
            using (var keys = new JavaIterator<string>(jsonObject, "keys"))
            {
                foreach (string key in keys)
                {
                    if (key is null)
                    {
                        continue;
                    }

                    // Null keys and null values are skipped. The value reference is passed to the
                    // action and is never disposed here, so the action owns it.
                    AndroidJavaObject valueObject = jsonObject.Call<AndroidJavaObject>("get", key);
                    if (valueObject is null)
                    {
                        continue;
                    }

                    action.Invoke(key, valueObject);
                }
            }
        }
    }
}
