/*
 * Maps AssetData.DataType values to constant names of a Java enum through a shared JavaEnum table,
 * and converts in both directions through extension methods.
 */
using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

namespace CyvaNix.Android.Native.Request
{
    internal static class AssetDataExtensions
    {
        /// <summary>
        /// None and any value not listed have no Java name (null), so callers can skip setting a
        /// data type for them.
        /// </summary>
        public static readonly JavaEnum<AssetData.DataType> JavaDataType =
            new("com.dorralix.sdk.api.adunits.nativead.request.NativeDataAsset$DataType",
                dataType => dataType switch
                {
                    AssetData.DataType.None => null,
                    AssetData.DataType.Sponsored => "SPONSORED",
                    AssetData.DataType.Description => "DESC",
                    AssetData.DataType.Rating => "RATING",
                    AssetData.DataType.Likes => "LIKES",
                    AssetData.DataType.Downloads => "DOWNLOADS",
                    AssetData.DataType.Price => "PRICE",
                    AssetData.DataType.SalePrice => "SALEPRICE",
                    AssetData.DataType.Phone => "PHONE",
                    AssetData.DataType.Address => "ADDRESS",
                    AssetData.DataType.Description2 => "DESC2",
                    AssetData.DataType.DisplayURL => "DESPLAYURL",
                    AssetData.DataType.CallToAction => "CTATEXT",
                    AssetData.DataType.Custom => "CUSTOM",
                    _ => null
                });

        /// <summary>
        /// Looks up the Java enum constant that the table names for this value.
        /// </summary>
        public static AndroidJavaObject ToJavaObject(this AssetData.DataType dataType) =>
            JavaDataType.ToJavaObject(dataType);

        /// <summary>
        /// Reverse lookup, which returns a nullable value so that a Java constant with no managed
        /// match can be represented.
        /// </summary>
        public static AssetData.DataType? ToDataType(this AndroidJavaObject androidJavaObject) =>
            JavaDataType.ToManagedValue(androidJavaObject);
    }
}
