/*
 * Packs a sequence of AdFormat values into an sbyte array plus its length; each format's
 * underlying value must fit in an sbyte.
 */
using System.Collections.Generic;
using System.Linq;
using CyvaNix.Api;

namespace CyvaNix.iOS.Interop.Data
{
    internal readonly struct AdFormats
    {
        public readonly sbyte[] Formats;
        public readonly sbyte Count;
        
        public AdFormats(IEnumerable<AdFormat> adFormats)
        {
            Formats = adFormats.Select(v => (sbyte)v).ToArray();
            Count = (sbyte)Formats.Length;
        }
    }
}
