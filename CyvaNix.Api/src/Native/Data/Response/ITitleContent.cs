using System;

namespace CyvaNix.Api.Native.Data.Response
{
    /// <summary>
    /// Descriptor of the native ad title.
    /// </summary>
    public interface ITitleContent : IDisposable
    {
        /// <summary>
        /// Title text.
        /// </summary>
        string Text { get; }
    }
}
