/*
 * Maps AdPosition values to and from a Java banner-position enum through one JavaEnum table that
 * both extension methods use. Four values have Java constant names, the name lambda returns null
 * for anything else, and the default AdPosition is the allowed none value. BannerAd uses both
 * directions for its AdPosition property.
 */
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class AdPositionExtensions
    {
        public static AndroidJavaObject ToJavaObject(this AdPosition adPosition) => JavaAdPosition.ToJavaObject(adPosition);
        public static AdPosition? ToAdPosition(this AndroidJavaObject androidJavaObject) => JavaAdPosition.ToManagedValue(androidJavaObject);

        public static readonly JavaEnum<AdPosition> JavaAdPosition = new(
            javaEnumClassName: "com.dorralix.sdk.api.adunits.utils.DorralixBannerAdPosition",
            toJavaName: adPosition => adPosition switch
            {
                AdPosition.Unknown => "UNKNOWN",
                AdPosition.Header => "HEADER",
                AdPosition.Footer => "FOOTER",
                AdPosition.Sidebar => "SIDEBAR",
                _ => null,
            },
            allowedNoneValue: default
        );
    }
}
