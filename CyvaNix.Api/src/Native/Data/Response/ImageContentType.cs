/*
 * Names the image kinds of a native ad, each with a fixed, non-contiguous numeric value.
 */
using System;

namespace CyvaNix.Api.Native.Data.Response
{
    [Serializable]
    public enum ImageContentType
    {
        /// <summary>
        /// Values are explicit, so reordering members never changes stored or exchanged numbers.
        /// </summary>
        Icon = 1,
        Main = 3,
        Custom = 500
    }
}
