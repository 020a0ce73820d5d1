using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    /// <summary>
    /// Java data asset for requests; the setter only writes fields that the model actually sets.
    /// </summary>
    internal sealed class AssetDataJavaObject : AndroidJavaObject
    {
        private const string JavaClassName =
            "com.dorralix.sdk.api.adunits.nativead.request.NativeDataAsset";


        public AssetDataJavaObject() : base(JavaClassName) { }


        /// <summary>
        /// Create and initialize a data asset object based on the given <see cref="AssetData"/> model.<br/>
        /// Will synchronize all main properties between the editor model and native data asset.<br/>
        /// Contextual ID will remain untouched.
        /// </summary>
        /// <param name="assetData">Data that should be used to fill this data asset.</param>
        public AssetData AssetData
        {
            set
            {
                // Required is always sent, unlike the optional fields below.
                Call("setRequired", value.required);

                using var dataType = value.dataType.ToJavaObject();
                if (dataType != null)
                {
                    Call("setDataType", dataType);
                }

                // Length is sent only when enabled, so a disabled length keeps the Java default.
                if (value.length.enabled)
                {
                    Call("setLen", value.length.value);
                }

                // Extensions in None mode or with null JSON produce no Java object and are
                // skipped.
                using var assetExt = value.ext.ToJavaObject();
                if (assetExt != null)
                {
                    Call("setAssetExt", assetExt);
                }

                using var dataExt = value.dataExt.ToJavaObject();
                if (dataExt != null)
                {
                    Call("setDataExt", dataExt);
                }
            }
        }
    }
}
