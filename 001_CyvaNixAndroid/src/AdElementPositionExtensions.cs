using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android
{
    /// <summary>
    /// Maps the placement of buttons on screen to the Java enum by constant name.
    /// </summary>
    internal static class AdElementPositionExtensions
    {
        public static AndroidJavaObject ToJavaObject(this AdElementPosition adElementPosition) => JavaAdElementPosition.ToJavaObject(adElementPosition);
        public static AdElementPosition? ToAdElementPosition(this AndroidJavaObject androidJavaObject) => JavaAdElementPosition.ToManagedValue(androidJavaObject);

        /// <summary>
        /// The strings must equal the Java constant names; values not listed map to null, and Java
        /// values are read back through the default.
        /// </summary>
        public static readonly JavaEnum<AdElementPosition> JavaAdElementPosition = new(
            javaClassName: "com.dorralix.sdk.api.adunits.utils.DorralixPosition",
            toJava: adElementPosition => adElementPosition switch
            {
                AdElementPosition.TOP_LEFT => "TOP_LEFT",
                AdElementPosition.TOP => "TOP",
                AdElementPosition.TOP_RIGHT => "TOP_RIGHT",
                AdElementPosition.BOTTOM_LEFT => "BOTTOM_LEFT",
                AdElementPosition.BOTTOM => "BOTTOM",
                AdElementPosition.BOTTOM_RIGHT => "BOTTOM_RIGHT",
                _ => null,
            },
            defaultValue: default(AdElementPosition)
        );
    }
}
