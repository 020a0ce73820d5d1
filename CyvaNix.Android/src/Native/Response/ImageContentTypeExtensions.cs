/*
 * Holds the shared mapping between ImageContentType and the Java NativeImage Type enum, with
 * extension methods that convert in each direction.
 */
using CyvaNix.Api.Native.Data.Response;
using UnityEngine;

namespace CyvaNix.Android.Native.Response
{
    internal static class ImageContentTypeExtensions
    {
        public static AndroidJavaObject ToJavaObject(this ImageContentType imageType)
        {
            return JavaImageContentType.ToJavaObject(imageType);
        }

        public static ImageContentType? ToImageContentType(this AndroidJavaObject androidJavaObject)
        {
            return JavaImageContentType.ToManagedValue(androidJavaObject);
        }

        /// <summary>
        /// Only Icon, Main and Custom map to the Java names ICON, MAIN_IMAGE and CUSTOM; any other
        /// value throws in ToJavaObject, and any other Java name converts to null.
        /// </summary>
        public static readonly JavaEnum<ImageContentType> JavaImageContentType =
            new JavaEnum<ImageContentType>("com.dorralix.sdk.api.adunits.nativead.response.NativeImage$Type", (ImageContentType imageType) =>
            {
                return imageType switch
                {
                    ImageContentType.Icon => "ICON",
                    ImageContentType.Main => "MAIN_IMAGE",
                    ImageContentType.Custom => "CUSTOM",
                    _ => null,
                };
            });
    }
}
