using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    /// <summary>
    /// Proxy class for <see cref="Parameters"/>. Can be converted to a native request parameters object.
    /// </summary>
    internal sealed class ParametersBuilderJavaObject : AndroidJavaObject
    {
        private const string JavaClassName =
            "com.dorralix.sdk.api.adunits.nativead.request.DorralixNativeAdConfig$Builder";

        public ParametersBuilderJavaObject()
            : base(JavaClassName) { }

        #region Properties

        /// <summary>
        /// Set the specified values/parameters on this builder instance part by part.<br/>
        /// Note: <b>Each value have to be set at least once</b>, to guarantee that all the previously set values/parameters
        /// will be reset.
        /// </summary>
        /// <param name="adsUnitData">Values to be applied.</param>
        public Parameters Parameters
        {
            set
            {
                // An empty list is sent only when allowEmpty is set, to clear native assets;
                // otherwise an empty collection leaves them unchanged.
                if (value.assets.allowEmpty || value.assets.Count > 0) //Only set assets if we have entries or if it can be empty (= Overwrite the native asset list).
                {
                    using var javaNativeAssetList = new AssetsJavaObject();
                    javaNativeAssetList.Assets = value.assets;

                    // Builder setters return the builder; the returned reference is disposed at
                    // once to avoid leaking it.
                    Call<AndroidJavaObject>("setNativeAssets", javaNativeAssetList.JavaListObject).Dispose();
                }
            
                // A null array skips trackers entirely, even when allowEmpty is set.
                if (value.eventTrackers.elements != null)
                {
                    // Only set event trackers if we have entries or if it can be empty (= Overwrite the native event trackers list).
                    if ((value.eventTrackers.elements.Length != 0) || value.eventTrackers.allowEmpty)
                    {
                        using var javaNativeEventList = new JavaList();
                        foreach (var eventTracker in value.eventTrackers.elements)
                        {
                            using var nativeEventTracker = EventTrackerJavaObject.BuildContainer(eventTracker);
                            nativeEventTracker.EventTracker = eventTracker;
                            javaNativeEventList.Add(nativeEventTracker);
                        }

                        Call<AndroidJavaObject>("setNativeEventTrackers", javaNativeEventList.JavaListObject).Dispose();
                    }
                }

                using var contextType = value.contextType.ToJavaObject();
                if (contextType != null)
                {
                    Call<AndroidJavaObject>("setContextType", contextType).Dispose();
                }

                using var contextSubType = value.contextSubType.ToJavaObject();
                if (contextSubType != null)
                {
                    Call<AndroidJavaObject>("setContextSubType", contextSubType).Dispose();
                }

                using var placementType = value.placementType.ToJavaObject();
                if (placementType != null)
                {
                    Call<AndroidJavaObject>("setPlacementType", placementType).Dispose();
                }

                if (value.placementCount.enabled)
                {
                    Call<AndroidJavaObject>("setPlacementCount", value.placementCount.value).Dispose();
                }

                if (value.sequence.enabled)
                {
                    Call<AndroidJavaObject>("setSequence", value.sequence.value).Dispose();
                }

                // A None value leaves the flag untouched; only explicit true or false is sent.
                if (value.assetUrlSupport != OptionalBool.NotAssigned)
                {
                    Call<AndroidJavaObject>("setAUrlSupport", value.assetUrlSupport.IsTrue()).Dispose();
                }

                if (value.dUrlSupport != OptionalBool.NotAssigned)
                {
                    Call<AndroidJavaObject>("setDUrlSupport", value.dUrlSupport.IsTrue()).Dispose();
                }

                if (value.privacy != OptionalBool.NotAssigned)
                {
                    Call<AndroidJavaObject>("setPrivacy", value.privacy.IsTrue()).Dispose();
                }

                using var parameterExt = value.ext.ToJavaObject();
                if (parameterExt != null)
                {
                    Call<AndroidJavaObject>("setExt", parameterExt).Dispose();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The caller owns the returned config and must dispose it.
        /// </summary>
        public AndroidJavaObject Build() => Call<AndroidJavaObject>("build");

        #endregion
    }
}
