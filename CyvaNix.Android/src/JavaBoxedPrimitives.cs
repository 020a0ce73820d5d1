/*
 * Converts between nullable C# numbers and booleans and Java boxed wrapper objects, mapping a null
 * reference to null in both directions. The Get methods read values through java.lang.Number or
 * Boolean accessors. The To methods create new Java wrapper objects, except for booleans, which
 * reuse the shared Boolean constants.
 */
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class JavaBoxedPrimitives
    {
        /// <summary>
        /// Works on any java.lang.Number, not only Byte, because it calls the Number accessor; Java
        /// narrows wider types.
        /// </summary>
        public static byte? GetByteValue(AndroidJavaObject javaNumber)
        {
            return javaNumber?.Call<byte>("byteValue");
        }

        public static double? GetDoubleValue(AndroidJavaObject javaNumber)
        {
            return javaNumber?.Call<double>("doubleValue");
        }

        public static float? GetFloatValue(AndroidJavaObject javaNumber)
        {
            return javaNumber?.Call<float>("floatValue");
        }

        /// <summary>
        /// A Java Double of 2.9 read here gives 2, because Java's intValue truncates toward zero.
        /// </summary>
        public static int? GetIntValue(AndroidJavaObject javaNumber)
        {
            return javaNumber?.Call<int>("intValue");
        }

        public static long? GetLongValue(AndroidJavaObject javaNumber)
        {
            return javaNumber?.Call<long>("longValue");
        }

        public static short? GetShortValue(AndroidJavaObject javaNumber)
        {
            return javaNumber?.Call<short>("shortValue");
        }

        /// <summary>
        /// Returns a new Java reference on each call, which the caller must dispose; a null input
        /// gives null rather than a Java object.
        /// </summary>
        public static AndroidJavaObject ToJavaByte(byte? value)
        {
            if (value is null)
            {
                return null;
            }
            return new AndroidJavaObject("java.lang.Byte", value.Value);
        }

        public static AndroidJavaObject ToJavaDouble(double? value)
        {
            if (value is null)
            {
                return null;
            }
            return new AndroidJavaObject("java.lang.Double", value.Value);
        }

        public static AndroidJavaObject ToJavaFloat(float? value)
        {
            if (value is null)
            {
                return null;
            }
            return new AndroidJavaObject("java.lang.Float", value.Value);
        }

        public static AndroidJavaObject ToJavaInteger(int? value)
        {
            if (value is null)
            {
                return null;
            }
            return new AndroidJavaObject("java.lang.Integer", value.Value);
        }

        public static AndroidJavaObject ToJavaLong(long? value)
        {
            if (value is null)
            {
                return null;
            }
            return new AndroidJavaObject("java.lang.Long", value.Value);
        }

        public static AndroidJavaObject ToJavaShort(short? value)
        {
            if (value is null)
            {
                return null;
            }
            return new AndroidJavaObject("java.lang.Short", value.Value);
        }

        public static bool? GetBoolValue(AndroidJavaObject javaBoolean)
        {
            return javaBoolean?.Call<bool>("booleanValue");
        }

        /// <summary>
        /// Returns Boolean.TRUE or Boolean.FALSE instead of constructing a new Boolean.
        /// </summary>
        public static AndroidJavaObject ToJavaBoolean(bool? value)
        {
            if (value is null)
            {
                return null;
            }

            // The class handle is needed only to read the static field and is disposed before
            // returning; the returned field reference is separate and stays valid.
            using (AndroidJavaClass javaBooleanClass = new AndroidJavaClass("java.lang.Boolean"))
            {
                return javaBooleanClass.GetStatic<AndroidJavaObject>(value.Value ? "TRUE" : "FALSE");
            }
        }
    }
}
