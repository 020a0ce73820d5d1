/*
 * Converts AdFormat values to Java enum objects through the shared JavaAdFormat table, which the
 * ad classes also pass to ToEnumSet. Banner and Video have Java names; any other value yields a
 * null name.
 */
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class AdFormatExtensions
    {
        public static AndroidJavaObject ToJavaObject(this AdFormat adFormat) => JavaAdFormat.ToJavaObject(adFormat);
        public static readonly JavaEnum<AdFormat> JavaAdFormat = new(
            javaEnumClassName: "com.dorralix.sdk.api.adunits.utils.DorralixAdUnitFormat",
            toJavaName: adFormat => adFormat switch
            {
                AdFormat.Banner => "BANNER",
                AdFormat.Video => "VIDEO",
                _ => null,
            },
            allowedNoneValue: default(AdFormat)
        );
    }
}
