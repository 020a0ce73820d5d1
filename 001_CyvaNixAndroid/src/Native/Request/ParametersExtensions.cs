using System.Collections.Generic;
using CyvaNix.Api.Native.Data.Request.Parameters;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    static class ParametersExtensions
    {
        /// <summary>
        /// Maps each managed value to the name of a Java enum constant; values absent from the
        /// dictionary, and Unknown, yield null, and Unknown is passed as the default value of the
        /// enum.
        /// </summary>
        public static readonly JavaEnum<ContextType> JavaContextType = new JavaEnum<ContextType>(
            "com.dorralix.sdk.api.adunits.nativead.request.NativeContextType",
            c => new Dictionary<ContextType, string>()
        {
            [ContextType.Unknown] = null,
            [ContextType.ContentCentric] = "CONTENT_CENTRIC",
            [ContextType.SocialCentric] = "SOCIAL_CENTRIC",
            [ContextType.Product] = "PRODUCT",
            [ContextType.Custom] = "CUSTOM"
        }.TryGetValue(c, out var name) ? name : null,
            ContextType.Unknown
        );

        /// <summary>
        /// Converts to the Java enum object for this context type through the shared
        /// JavaContextType mapping.
        /// </summary>
        public static AndroidJavaObject ToJavaObject(this ContextType contextType)
        {
            return JavaContextType.ToJavaObject(contextType);
        }

        /// <summary>
        /// Returns null when the Java object has no matching managed value.
        /// </summary>
        public static ContextType? ToContextType(this AndroidJavaObject androidJavaObject)
        {
            return JavaContextType.ToManagedValue(androidJavaObject);
        }

        /// <summary>
        /// The Java constant for Article is spelled "ARTICAL"; lookups by name need this exact
        /// string, so it must stay as the Java side spells it.
        /// </summary>
        public static readonly JavaEnum<ContextSubType> JavaContextSubType = new JavaEnum<ContextSubType>(
           "com.dorralix.sdk.api.adunits.nativead.request.NativeContextSubtype",
           c => new Dictionary<ContextSubType, string>()
           {
               [ContextSubType.Unknown] = null,
               [ContextSubType.General] = "GENERAL",
               [ContextSubType.Article] = "ARTICAL",
               [ContextSubType.Video] = "VIDEO",
               [ContextSubType.Audio] = "AUDIO",
               [ContextSubType.Image] = "IMAGE",
               [ContextSubType.UserGenerated] = "USER_GENERATED",
               [ContextSubType.GeneralSocial] = "GENERAL_SOCIAL",
               [ContextSubType.Email] = "EMAIL",
               [ContextSubType.ChatIm] = "CHAT_IM",
               [ContextSubType.Selling] = "SELLING",
               [ContextSubType.ApplicationStore] = "APPLICATION_STORE",
               [ContextSubType.ProductReviewSites] = "PRODUCT_REVIEW_SITES",
               [ContextSubType.Custom] = "CUSTOM"
           }.TryGetValue(c, out var name) ? name : null,
            ContextSubType.Unknown
       );

        public static AndroidJavaObject ToJavaObject(this ContextSubType contextSubType)
        {
            return JavaContextSubType.ToJavaObject(contextSubType);
        }

        public static ContextSubType? ToContextSubType(this AndroidJavaObject androidJavaObject)
        {
            return JavaContextSubType.ToManagedValue(androidJavaObject);
        }

        /// <summary>
        /// As with the other mappings, Unknown and unlisted values map to no Java constant.
        /// </summary>
        public static readonly JavaEnum<PlacementType> JavaPlacementType = new JavaEnum<PlacementType>(
          "com.dorralix.sdk.api.adunits.nativead.request.NativePlacementType",
          p => new Dictionary<PlacementType, string>()
          {
              [PlacementType.Unknown] = null,
              [PlacementType.ContentFeed] = "CONTENT_FEED",
              [PlacementType.ContentAtomicUnit] = "CONTENT_ATOMIC_UNIT",
              [PlacementType.OutsideCoreContent] = "OUTSIDE_CORE_CONTENT",
              [PlacementType.RecommendationWidget] = "RECOMMENDATION_WIDGET",
              [PlacementType.Custom] = "CUSTOM"
          }.TryGetValue(p, out var name) ? name : null,
           PlacementType.Unknown
         );

        public static AndroidJavaObject ToJavaObject(this PlacementType placementType)
        {
            return JavaPlacementType.ToJavaObject(placementType);
        }

        /// <summary>
        /// Returns null when no placement type matches the Java object.
        /// </summary>
        public static PlacementType? ToPlacementType(this AndroidJavaObject androidJavaObject)
        {
            return JavaPlacementType.ToManagedValue(androidJavaObject);
        }
    }
}
