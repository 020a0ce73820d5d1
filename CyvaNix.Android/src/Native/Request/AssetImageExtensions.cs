/*
 * Converts AssetImage.ImageType values to and from a Java enum through a JavaEnum name table. None
 * and unlisted values map to no Java name.
 */
using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    internal static class AssetImageExtensions
    {
        public static readonly JavaEnum<AssetImage.ImageType> JavaImageType =
            new("com.dorralix.sdk.api.adunits.nativead.request.NativeImageAsset$ImageType",
                imageType => imageType switch
                {
                    AssetImage.ImageType.None => null,
                    AssetImage.ImageType.Icon => "ICON",
                    AssetImage.ImageType.Main => "MAIN",
                    AssetImage.ImageType.Custom => "CUSTOM",
                    _ => null
                });

        /// <summary>
        /// AssetImageJavaObject disposes the result and only calls setImageType when it is
        /// non-null.
        /// </summary>
        public static AndroidJavaObject ToJavaObject(this AssetImage.ImageType imageType) =>
            JavaImageType.ToJavaObject(imageType);

        public static AssetImage.ImageType? ToImageType(this AndroidJavaObject androidJavaObject) =>
            JavaImageType.ToManagedValue(androidJavaObject);
    }
}
