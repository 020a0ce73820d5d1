using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    /// <summary>
    /// Java title asset; both fields are always sent, with no enabled flag.
    /// </summary>
    internal sealed class AssetTitleJavaObject : AndroidJavaObject
    {
        private const string JavaClassName =
            "com.dorralix.sdk.api.adunits.nativead.request.NativeTitleAsset";


        public AssetTitleJavaObject() : base(JavaClassName) { }


        /// <summary>
        /// Create and initialize a title asset object based on the given <see cref="AssetTitle"/> model.<br/>
        /// Will synchronize all main properties between the editor model and native title asset.<br/>
        /// Contextual ID will remain untouched.
        /// </summary>
        /// <param name="assetData">Title that should be used to fill this title asset.</param>
        public AssetTitle AssetTitle
        {
            set
            {
                Call("setRequired", value.required);
                // Length is sent as is; no range is checked here.
                Call("setLength", value.length);
            }
        }
    }
}
