/*
 * Holds the shared mapping between DataContentType and the Java NativeData Type enum, with
 * extension methods that convert in either direction through it.
 */
using CyvaNix.Api.Native.Data.Response;
using UnityEngine;

namespace CyvaNix.Android.Native.Response
{
    internal static class DataContentTypeExtensions
    {
        public static AndroidJavaObject ToJavaObject(this DataContentType dataType)
        {
            return JavaDataContentType.ToJavaObject(dataType);
        }

        /// <summary>
        /// Returns null for any Java constant outside the five mapped names.
        /// </summary>
        public static DataContentType? ToDataContentType(this AndroidJavaObject androidJavaObject)
        {
            return JavaDataContentType.ToManagedValue(androidJavaObject);
        }

        /// <summary>
        /// Only Sponsored, Description, Rating, CallToAction and Custom have Java names, and every
        /// other value maps to null. Because no none value is allowed, ToJavaObject throws
        /// ArgumentException for those values, and reverse conversion recognises only these five
        /// Java names.
        /// </summary>
        public static readonly JavaEnum<DataContentType> JavaDataContentType =
            new JavaEnum<DataContentType>("com.dorralix.sdk.api.adunits.nativead.response.NativeData$Type", (DataContentType dataType) =>
            {
                return dataType switch
                {
                    DataContentType.Sponsored => "SPONSORED_BY",
                    DataContentType.Description => "DESCRIPTION",
                    DataContentType.Rating => "RATING",
                    DataContentType.DisplayURL => null,
                    DataContentType.Likes => null,
                    DataContentType.Downloads => null,
                    DataContentType.Price => null,
                    DataContentType.SalePrice => null,
                    DataContentType.Phone => null,
                    DataContentType.Address => null,
                    DataContentType.Description2 => null,
                    DataContentType.CallToAction => "CALL_TO_ACTION",
                    DataContentType.Custom => "CUSTOM",
                    _ => null,
                };
            });
    }
}
