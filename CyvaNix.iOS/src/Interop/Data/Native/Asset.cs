/*
 * Turns the request-side title, image and data asset descriptions into one Asset struct for native
 * interop. Each implicit conversion sets assetType and fills only the matching nested struct. The
 * title, image and data members it skips keep their default values. For images, the list of mime
 * strings is wrapped into StringBox elements, and its length is passed on separately.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace CyvaNix.iOS.Interop.Data.Native
{
    [Serializable]
    enum AssetType
    {
        Title = 0,
        Image = 1,
        Data = 2,
    }

    [Serializable]
    struct Asset
    {
        /// <summary>
        /// Marshalled as a single byte, not the default four-byte bool.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool required;

        /// <summary>
        /// Also marshalled as one byte, which holds the enum's values 0 to 2.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public AssetType assetType;

        /// <summary>
        /// Which of title, image and data is meaningful depends on assetType.
        /// </summary>
        public Asset.Title title;
        public Asset.Image image;
        public Asset.Data data;

        [Serializable]
        public struct Title
        {
            public int length;
        }

        [Serializable]
        public struct StringBox
        {
            public string data;
        }

        [Serializable]
        public struct Image
        {
            [MarshalAs(UnmanagedType.I4)]
            public Api.Native.Data.Request.AssetImage.ImageType imageType;

            public AdSizeInSDK minSize;
            public NullableInt width;
            public NullableInt height;
            public StringBox[] mimes;

            /// <summary>
            /// Holds the mimes length, since the array alone carries no count across the boundary;
            /// it is 0 when no mime list was given.
            /// </summary>
            public int mimesCount;
            public string ext;
        }

        [Serializable]
        public struct Data
        {
            [MarshalAs(UnmanagedType.I4)]
            public Api.Native.Data.Request.AssetData.DataType dataType;

            public NullableInt length;
            public string ext;
        }

        public static implicit operator Asset(
            Api.Native.Data.Request.AssetTitle assetTitle)
            => new Asset
            {
                required = assetTitle.required,
                assetType = AssetType.Title,
                title = new Asset.Title
                {
                    length = assetTitle.length
                }
            };

        public static implicit operator Asset(
            Api.Native.Data.Request.AssetImage assetImage)
        {
            return new Asset
            {
                required = assetImage.required,
                assetType = AssetType.Image,
                image = new Asset.Image
                {
                    imageType = assetImage.imageType,
                    minSize = assetImage.minSize,
                    width = assetImage.width,
                    height = assetImage.height,
                    mimes = assetImage.mimeTypes?.Select(x => new Asset.StringBox { data = x }).ToArray(),
                    mimesCount = assetImage.mimeTypes?.Length ?? 0,
                    ext = assetImage.ext.JsonString

                }
            };
        }

        public static implicit operator Asset(
            Api.Native.Data.Request.AssetData assetData)
            => new Asset
            {
                required = assetData.required,
                assetType = AssetType.Data,
                data = new Asset.Data
                {
                    dataType = assetData.dataType,
                    length = assetData.length,
                    ext = assetData.ext.JsonString
                }
            };
    }
}
