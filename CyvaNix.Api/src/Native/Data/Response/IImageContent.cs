using System;
namespace CyvaNix.Api.Native.Data.Response
{
    /// <summary>
    /// Image content object.
    /// </summary>
    public interface IImageContent : IDisposable
    {
        /// <summary>
        /// Content type.
        /// </summary>
        public ImageContentType? ImageType { get; }

        /// <summary>
        /// Image content URL.
        /// </summary>
        public string URL { get; }
    }
}
