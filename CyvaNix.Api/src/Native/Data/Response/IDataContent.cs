using System;
namespace CyvaNix.Api.Native.Data.Response
{
    /// <summary>
    /// Text content object.
    /// </summary>
    public interface IDataContent : IDisposable
    {
        /// <summary>
        /// Content type.
        /// </summary>
        public DataContentType? DataType { get; }

        /// <summary>
        /// Text content.
        /// </summary>
        public string Value { get; }
    }
}
