using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    /// <summary>
    /// Proxy class for <see cref="Assets"/>. Can be converted to a native assets collection object.
    /// </summary>
    internal sealed class AssetsJavaObject : JavaList
    {
        #region Properties

        /// <summary>
        /// Create and initialize an assets container based on the given <see cref="Assets"/> collection.<br />
        /// Will synchronize all main properties between the editor collection and native asset container.<br />
        /// Extra data like contextual IDs will remain untouched.
        /// </summary>
        /// <param name="assets">The collection that should be used to fill this proxy.</param>
        public Assets Assets
        {
            set
            {
                // Clearing first makes a repeated set replace the list instead of appending to it.
                Clear(); // Clear list before adding native assets.

                if (value.titles != null)
                {
                    foreach (var assetTitle in value.titles)
                    {
                        // Each native asset is disposed right after Add, so Add must keep its own
                        // reference for the list to stay valid.
                        using var javaObject = new AssetTitleJavaObject();
                        javaObject.AssetTitle = assetTitle;
                        Add(javaObject);
                    }
                }

                if (value.images != null)
                {
                    // Titles, then images, then data are added, and the Java list keeps that
                    // order.
                    foreach (var assetImage in value.images)
                    {
                        using var javaObject = new AssetImageJavaObject(assetImage.minSize);
                        javaObject.AssetImage = assetImage;
                        Add(javaObject);
                    }
                }

                if (value.data != null)
                {
                    foreach (var assetData in value.data)
                    {
                        using var javaObject = new AssetDataJavaObject();
                        javaObject.AssetData = assetData;
                        Add(javaObject);
                    }
                }
            }
        }

        #endregion
    }
}
