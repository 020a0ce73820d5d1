/*
 * Builds a java.util.EnumSet from managed enum values by converting each one through a JavaEnum
 * mapping. The collected Java objects stay inside a disposer scope that closes once the set has
 * been made.
 */
using System.Collections.Generic;
using System.Linq;
using CyvaNix.Android.Utils;
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class EnumerableToEnumSetExtensions
    {
        private const string JavaEnumSetClassName = "java.util.EnumSet";

        public static AndroidJavaObject ToEnumSet<T>(this IEnumerable<T> enumValues, JavaEnum<T> javaEnum) where T : struct, System.Enum
        {
            var enums = new List<AndroidJavaObject>();
            using (new DisposerForEnumerable(enums))
            {
                foreach (var enumValue in enumValues)
                {
                    var javaEnumValue = javaEnum.ToJavaObject(enumValue);
                    // Values that map to no Java object are skipped, so unmapped values never
                    // reach the set.
                    if (javaEnumValue != null)
                    {
                        enums.Add(javaEnumValue);
                    }
                }
                using var enumSetClass = new AndroidJavaClass(JavaEnumSetClassName);
                // EnumSet.of needs at least one element. An empty or fully unmapped input
                // therefore falls back to noneOf with the Java enum class, which gives an empty
                // set of the right element type.
                return enums.Count > 0
                    ? enumSetClass.CallStatic<AndroidJavaObject>("of", enums.ToArray<object>())
                    : enumSetClass.CallStatic<AndroidJavaObject>("noneOf", javaEnum.JavaClass);
            }
        }
    }
}
