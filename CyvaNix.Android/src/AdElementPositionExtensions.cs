/*
 * Translates AdElementPosition values to and from constants of a Java enum through one shared
 * JavaEnum table, so Java setters can take corner and edge positions. The name lambda gives the
 * Java constant name for each listed value and returns null for any other value. The enum's
 * default value is passed as the allowed none value. Both extension methods delegate to that
 * single table.
 */
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class AdElementPositionExtensions
    {
        public static AndroidJavaObject ToJavaObject(this AdElementPosition adElementPosition) => JavaAdElementPosition.ToJavaObject(adElementPosition);
        public static AdElementPosition? ToAdElementPosition(this AndroidJavaObject androidJavaObject) => JavaAdElementPosition.ToManagedValue(androidJavaObject);

        public static readonly JavaEnum<AdElementPosition> JavaAdElementPosition = new(
            javaEnumClassName: "com.dorralix.sdk.api.adunits.utils.DorralixPosition",
            toJavaName: adElementPosition => adElementPosition switch
            {
                AdElementPosition.TopLeft => "TOP_LEFT",
                AdElementPosition.TopCenter => "TOP",
                AdElementPosition.TopRight => "TOP_RIGHT",
                AdElementPosition.BottomLeft => "BOTTOM_LEFT",
                AdElementPosition.BottomCenter => "BOTTOM",
                AdElementPosition.BottomRight => "BOTTOM_RIGHT",
                _ => null,
            },
            allowedNoneValue: default(AdElementPosition)
        );
    }
}
