/*
 * Links three native-ad request enums to Java enum classes, each named by its fully qualified
 * class name, through per-value constant names. Each mapping is a static JavaEnum field built from
 * a class name, a lookup from managed value to constant name, and a None value. Each enum gets a
 * pair of extension methods, one on the enum and one on AndroidJavaObject, and both delegate to
 * that field to convert in either direction. Because the fields are static readonly, they are
 * initialized before any extension method can use them.
 */
using System.Collections.Generic;
using static CyvaNix.Api.Native.Data.Request.Parameters;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    static class ParametersExtensions
    {
        /// <summary>
        /// Maps each managed value to the name of a Java enum constant; values absent from the
        /// dictionary, and None, yield null, and None is passed as the allowed none value.
        /// </summary>
        public static readonly JavaEnum<ContextType> JavaContextType = new JavaEnum<ContextType>(
            "com.dorralix.sdk.api.adunits.nativead.request.NativeContextType",
            c => new Dictionary<ContextType, string>()
        {
            [ContextType.None] = null,
            [ContextType.Content] = "CONTENT_CENTRIC",
            [ContextType.Social] = "SOCIAL_CENTRIC",
            [ContextType.Product] = "PRODUCT",
            [ContextType.Custom] = "CUSTOM"
        }.TryGetValue(c, out var name) ? name : null,
            ContextType.None
        );

        /// <summary>
        /// Delegates to JavaContextType; for example, ContextType.Content resolves to the constant
        /// name CONTENT_CENTRIC within that field's conversion.
        /// </summary>
        public static AndroidJavaObject ToJavaObject(this ContextType contextType)
        {
            return JavaContextType.ToJavaObject(contextType);
        }

        /// <summary>
        /// This is the reverse of ToJavaObject, and the nullable result is passed through unchanged
        /// from ToManagedValue.
        /// </summary>
        public static ContextType? ToContextType(this AndroidJavaObject androidJavaObject)
        {
            return JavaContextType.ToManagedValue(androidJavaObject);
        }

        /// <summary>
        /// The name lookup builds a new dictionary on every call, so each conversion allocates. A
        /// value missing from it, such as a cast integer outside the listed members, falls through
        /// TryGetValue to null, just like None.
        /// </summary>
        public static readonly JavaEnum<ContextSubType> JavaContextSubType = new JavaEnum<ContextSubType>(
           "com.dorralix.sdk.api.adunits.nativead.request.NativeContextSubtype",
           c => new Dictionary<ContextSubType, string>()
           {
               [ContextSubType.None] = null,
               [ContextSubType.General] = "GENERAL",
               [ContextSubType.Article] = "ARTICAL",
               [ContextSubType.Video] = "VIDEO",
               [ContextSubType.Audio] = "AUDIO",
               [ContextSubType.Image] = "IMAGE",
               [ContextSubType.UserGenerated] = "USER_GENERATED",
               [ContextSubType.Social] = "GENERAL_SOCIAL",
               [ContextSubType.Email] = "EMAIL",
               [ContextSubType.ChatInstantMessage] = "CHAT_IM",
               [ContextSubType.SellingProduct] = "SELLING",
               [ContextSubType.AppStore] = "APPLICATION_STORE",
               [ContextSubType.ReviewSite] = "PRODUCT_REVIEW_SITES",
               [ContextSubType.Custom] = "CUSTOM"
           }.TryGetValue(c, out var name) ? name : null,
            ContextSubType.None
       );

        /// <summary>
        /// For example, ContextSubType.ChatInstantMessage resolves to CHAT_IM and ReviewSite to
        /// PRODUCT_REVIEW_SITES.
        /// </summary>
        public static AndroidJavaObject ToJavaObject(this ContextSubType contextSubType)
        {
            return JavaContextSubType.ToJavaObject(contextSubType);
        }

        /// <summary>
        /// Reads a Java object back through the same JavaContextSubType field, so both directions
        /// share one mapping.
        /// </summary>
        public static ContextSubType? ToContextSubType(this AndroidJavaObject androidJavaObject)
        {
            return JavaContextSubType.ToManagedValue(androidJavaObject);
        }

        /// <summary>
        /// As with the other mappings, None and unlisted values map to no Java constant.
        /// </summary>
        public static readonly JavaEnum<PlacementType> JavaPlacementType = new JavaEnum<PlacementType>(
          "com.dorralix.sdk.api.adunits.nativead.request.NativePlacementType",
          p => new Dictionary<PlacementType, string>()
          {
              [PlacementType.None] = null,
              [PlacementType.FeedContent] = "CONTENT_FEED",
              [PlacementType.AtomicContent] = "CONTENT_ATOMIC_UNIT",
              [PlacementType.OutsideContent] = "OUTSIDE_CORE_CONTENT",
              [PlacementType.RecommendationWidget] = "RECOMMENDATION_WIDGET",
              [PlacementType.Custom] = "CUSTOM"
          }.TryGetValue(p, out var name) ? name : null,
           PlacementType.None
         );

        /// <summary>
        /// For example, PlacementType.OutsideContent resolves to OUTSIDE_CORE_CONTENT and
        /// FeedContent to CONTENT_FEED.
        /// </summary>
        public static AndroidJavaObject ToJavaObject(this PlacementType placementType)
        {
            return JavaPlacementType.ToJavaObject(placementType);
        }

        /// <summary>
        /// Returns the nullable PlacementType produced by JavaPlacementType.ToManagedValue, using
        /// the same table as ToJavaObject.
        /// </summary>
        public static PlacementType? ToPlacementType(this AndroidJavaObject androidJavaObject)
        {
            return JavaPlacementType.ToManagedValue(androidJavaObject);
        }
    }
}
