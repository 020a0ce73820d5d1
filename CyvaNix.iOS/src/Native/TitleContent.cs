/*
 * Exposes the text of one title asset of a native ad; the text is fetched from native on every
 * read, and Dispose releases the content handle.
 */
using static CyvaNix.iOS.Interop.NativePlugin.Native.Title;
using UnityEngine.Scripting;
using ITitleContent = CyvaNix.Api.Native.Data.Response.ITitleContent;

namespace CyvaNix.iOS.Native
{
    [Preserve]
    internal sealed class TitleContent : ITitleContent
    {
        private readonly SafeContentHandle _handle;

        public TitleContent(SafeContentHandle handle)
        {
            _handle = handle;
        }

        public string Text =>
            Interop.NativePlugin.Native.Title.APSFUGetNativeTitleTextString(_handle);

        public void Dispose()
        {
            _handle.Dispose();
        }
    }
}
