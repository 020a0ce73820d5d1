/*
 * Maps the managed anchored ad position enum to and from its Java counterpart through one shared
 * JavaEnum instance. Each managed value is paired with a Java constant name, and the two extension
 * methods hand both directions of the conversion to that instance.
 */
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class AnchoredAdPositionExtensions
    {
        /// <summary>
        /// The strings are Java constant names. Any value not listed, such as an integer cast to
        /// the enum, gets no name.
        /// </summary>
        public static readonly JavaEnum<AnchoredAdPosition> JavaAnchoredAdPosition =
            new JavaEnum<AnchoredAdPosition>(
                "com.dorralix.sdk.unity.bridge.api.AnchoredAdPosition",
                anchoredAdPosition =>
                    anchoredAdPosition switch
                    {
                        AnchoredAdPosition.BottomLeft => "BOTTOM_LEFT",
                        AnchoredAdPosition.Bottom => "BOTTOM",
                        AnchoredAdPosition.BottomRight => "BOTTOM_RIGHT",
                        AnchoredAdPosition.TopLeft => "TOP_LEFT",
                        AnchoredAdPosition.Top => "TOP",
                        AnchoredAdPosition.TopRight => "TOP_RIGHT",
                        _ => null
                    });

        public static AndroidJavaObject ToJavaObject(this AnchoredAdPosition anchoredAdPosition)
        {
            return JavaAnchoredAdPosition.ToJavaObject(anchoredAdPosition);
        }

        /// <summary>
        /// The result is nullable, so a Java object that the mapping cannot resolve can come back
        /// as null.
        /// </summary>
        public static AnchoredAdPosition? ToAnchoredAdPosition(this AndroidJavaObject androidJavaObject)
        {
            return JavaAnchoredAdPosition.ToManagedValue(androidJavaObject);
        }
    }
}
