using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    /// <summary>
    /// Minimum size is fixed at construction; the setter never changes it.
    /// </summary>
    internal sealed class AssetImageJavaObject : AndroidJavaObject
    {
        private const string JavaClassName =
            "com.dorralix.sdk.api.adunits.nativead.request.NativeImageAsset";


        public AssetImageJavaObject(Vector2Int minSize) : base(JavaClassName, minSize.x, minSize.y) { }


        /// <summary>
        /// Create and initialize a image asset object based on the given <see cref="AssetImage"/> model.<br/>
        /// Will synchronize all main properties between the editor model and native image asset.<br/>
        /// Contextual ID will remain untouched.
        /// </summary>
        /// <param name="assetData">Image that should be used to fill this image asset.</param>
        public AssetImage AssetImage
        {
            set
            {
                Call("setRequired", value.required);

                using var imageType = value.imageType.ToJavaObject();
                if (imageType != null)
                {
                    Call("setImageType", imageType);
                }

                // Width and height are independent; either may be sent alone.
                if (value.width.enabled)
                {
                    Call("setW", value.width.value);
                }

                if (value.height.enabled)
                {
                    Call("setH", value.height.value);
                }

                // Mime types are appended, so setting this twice on one object would duplicate
                // entries.
                if (value.mimeTypes != null)
                {
                    foreach (var mime in value.mimeTypes)
                    {
                        Call("addMime", mime);
                    }
                }

                using var assetExt = value.ext.ToJavaObject();
                if (assetExt != null)
                {
                    Call("setAssetExt", assetExt);
                }

                using var imageExt = value.imageExt.ToJavaObject();
                if (imageExt != null)
                {
                    Call("setImageExt", imageExt);
                }
            }
        }
    }
}
