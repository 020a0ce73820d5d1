/*
 * Serializable title-asset request settings, with a check on the requested length.
 */
using System;
using UnityEngine;
namespace CyvaNix.Api.Native.Data.Request
{
    [Serializable]
    public struct AssetTitle
    {
        [Tooltip("If checked, exchange will not accept a bid without this asset.\nORTB: assets[i].required")]
        public bool required;

        [Tooltip("Maximum length of the text in the title element.\nORTB: assets[i].title.len")]
        public int length;

        /// <summary>
        /// Returns a message when length is zero or negative and null otherwise; e.g. length 0
        /// gives "length -- Positive number expected. Got (0).".
        /// </summary>
        internal readonly string Warning
            => length <= 0 ? $"{nameof(length)} -- Positive number expected. Got ({length})." : null;
    }
}
