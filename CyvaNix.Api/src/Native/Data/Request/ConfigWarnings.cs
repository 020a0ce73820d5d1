/*
 * Serializable wrapper holding a list of warning strings.
 */
using System;
using System.Collections.Generic;
namespace CyvaNix.Api.Native.Data.Request
{
    [Serializable]
    public struct ConfigWarnings
    {
        public List<string> warnings;
    }
}
