/*
 * Builds a managed AdReward from a Java reward object's type, count and extra data, turning the
 * extra data into its toString text.
 */
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class JavaReward
    {
        public static AdReward FromJavaObject(AndroidJavaObject adReward)
        {
            using (AndroidJavaObject extObject = adReward.Call<AndroidJavaObject>("getExt"))
            {
                return new AdReward(
                    adReward.Call<string>("getType"),
                    adReward.Call<int>("getCount"),
                    extObject?.Call<string>("toString"));
            }
        }
    }
}
