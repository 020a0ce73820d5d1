/*
 * Exposes one image asset of a native ad, its type and URL, through its content handle. Both
 * properties call native on every read, and Dispose releases the handle they use.
 */
using CyvaNix.Api.Native.Data.Response;
using static CyvaNix.iOS.Interop.NativePlugin.Native.Image;
using UnityEngine.Scripting;
using IImageContent = CyvaNix.Api.Native.Data.Response.IImageContent;

namespace CyvaNix.iOS.Native
{
    [Preserve]
    internal sealed class ImageContent : IImageContent
    {
        private readonly SafeContentHandle _handle;

        public ImageContent(SafeContentHandle handle)
        {
            _handle = handle;
        }

        public ImageContentType? ImageType =>
            Interop.NativePlugin.Native.Image.APSFUGetNativeImageType(_handle);

        public string URL =>
            Interop.NativePlugin.Native.Image.APSFUGetNativeImageURLString(_handle);

        public void Dispose()
        {
            _handle.Dispose();
        }
    }
}
