/*
 * Exposes one data asset of a native ad through its content handle. Each property read calls
 * native again rather than caching, and Dispose releases the handle, so the properties need the
 * object undisposed.
 */
using CyvaNix.Api.Native.Data.Response;
using static CyvaNix.iOS.Interop.NativePlugin.Native.Data;
using UnityEngine.Scripting;
using IDataContent = CyvaNix.Api.Native.Data.Response.IDataContent;

namespace CyvaNix.iOS.Native
{
    [Preserve]
    internal sealed class DataContent : IDataContent
    {
        private readonly SafeContentHandle _handle;

        public DataContent(SafeContentHandle handle)
        {
            _handle = handle;
        }

        public DataContentType? DataType =>
            Interop.NativePlugin.Native.Data.APSFUGetNativeDataType(_handle);

        public string Value =>
            Interop.NativePlugin.Native.Data.APSFUGetNativeDataValueString(_handle);

        public void Dispose()
        {
            _handle.Dispose();
        }
    }
}
