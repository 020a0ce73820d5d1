/*
 * Groups the title, image and data asset requests and gathers their validation messages. Warnings
 * walks each array in turn and prefixes each child message with the array name and index, giving
 * paths such as titles[2].length -- ...; a null array counts as empty. Being an iterator, it
 * checks nothing until enumerated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyvaNix.Api.Native.Data.Request
{
    [Serializable]
    public struct Assets
    {
        [Tooltip("Whether collection should be forwarded to native library even when empty.")]
        public bool allowEmpty;

        [Tooltip("Title assets to request.")]
        public AssetTitle[] titles;

        [Tooltip("Image assets to request.")]
        public AssetImage[] images;

        [Tooltip("Data assets to request.")]
        public AssetData[] data;

        /// <summary>
        /// Null arrays count as zero, so 2 titles, null images and 3 data give 5.
        /// </summary>
        public readonly int Count
            => (titles?.Length ?? 0) + (images?.Length ?? 0) + (data?.Length ?? 0);

        internal readonly IEnumerable<string> Warnings
        {
            get
            {
                // Only an empty total with allowEmpty unset is flagged here; a non-empty
                // collection or allowEmpty true adds nothing.
                if (!allowEmpty && Count <= 0)
                {
                    yield return "allowEmpty -- empty assets array will not be sent.";
                }

                // Titles whose Warning is null are skipped, and the rest get an index prefix.
                for (var i = 0; i < (titles?.Length ?? 0); ++i)
                {
                    var warning = titles[i].Warning;
                    if (warning == null)
                    {
                        continue;
                    }
                    yield return $"titles[{i}].{warning}";
                }

                for (var i = 0; i < (images?.Length ?? 0); ++i)
                {
                    foreach (var warning in images[i].Warnings)
                    {
                        yield return $"images[{i}].{warning}";
                    }
                }

                for (var i = 0; i < (data?.Length ?? 0); ++i)
                {
                    foreach (var warning in data[i].Warnings)
                    {
                        yield return $"data[{i}].{warning}";
                    }
                }
            }
        }
    }
}
