/*
 * Declares P/Invoke bindings into the statically linked native plugin ("__Internal") for reading a
 * native ad. AdListener creates a listener handle from a callback ID and a native ad pointer,
 * reports counts of titles, images and data objects, and returns per-index content handles whose
 * accessors live in Title, Image and Data. Each handle type is a SafeHandle that calls its
 * matching native release function once, when disposed or finalized. String getters return a
 * ManagedStringRef that Global.RetrieveString resolves into text.
 */
using System.Runtime.InteropServices;
using CyvaNix.Api.Native.Data.Response;
using CyvaNix.iOS.Interop.Data;
using JetBrains.Annotations;
using Microsoft.Win32.SafeHandles;
using UnityEngine;

namespace CyvaNix.iOS.Interop.NativePlugin.Native
{
    using NativeAdHandle = AdListener.SafeRefHandle;
    
	internal static class AdListener
    {
        /// <summary>
        /// The interop marshaller creates instances through the parameterless constructor when an
        /// extern returns this type.
        /// </summary>
        [UsedImplicitly]
        public class SafeRefHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// Passing true marks the handle as owned, so disposal or finalization releases it.
            /// </summary>
            public SafeRefHandle() : base(true)
            {
            }
            
            /// <summary>
            /// Always reports success, because the native release call returns no status.
            /// </summary>
            protected override bool ReleaseHandle()
            {
                APSFUReleaseNativeAd(handle);
                return true;
            }
            
            [DllImport("__Internal", EntryPoint = "APSFUReleaseNativeAd")]
            private static extern void APSFUReleaseNativeAd(System.IntPtr listenerHandle);
        }
        
    	[DllImport("__Internal", EntryPoint = "APSFUNewNativeAdListener")]
        public static extern NativeAdHandle APSFUNewNativeAdListener(IDForCallbacks idForCallbacks, System.IntPtr nativeAd);


        /// <summary>
        /// Each content getter returns its own owned handle, which is released separately from the
        /// ad handle; indexes are long, matching the long counts below.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdTitleAt")]
        public static extern Title.SafeContentHandle APSFUGetNativeAdTitleAt(NativeAdHandle handle, long titleIndex);
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdDataAt")]
        public static extern Data.SafeContentHandle APSFUGetNativeAdDataAt(NativeAdHandle handle, long dataIndex);
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdImageAt")]
        public static extern Image.SafeContentHandle APSFUGetNativeAdImageAt(NativeAdHandle handle, long imageIndex);

        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdTitlesCount")]
        public static extern long APSFUGetNativeAdTitlesCount(NativeAdHandle handle);
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdImagesCount")]
        public static extern long APSFUGetNativeAdImagesCount(NativeAdHandle handle);
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdDataObjectsCount")]
        public static extern long APSFUGetNativeAdDataObjectsCount(NativeAdHandle handle);
        
        /// <summary>
        /// Raw getters stay private; the public Text wrappers at the end resolve their references
        /// into strings.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdTitle")]
        private static extern ManagedStringRef APSFUGetNativeAdTitle(NativeAdHandle handle);
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdImageUrl")]
        private static extern ManagedStringRef APSFUGetNativeAdImageUrl(NativeAdHandle handle);
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdIconUrl")]
        private static extern ManagedStringRef APSFUGetNativeAdIconUrl(NativeAdHandle handle);
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdSponsoredBy")]
        private static extern ManagedStringRef APSFUGetNativeAdSponsoredBy(NativeAdHandle handle);
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeAdCallToAction")]
        private static extern ManagedStringRef APSFUGetNativeAdCallToAction(NativeAdHandle handle);
        
        
        /// <summary>
        /// The return value is marshalled as a one-byte bool.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFURegisterNativeAd")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool APSFURegisterNativeAd(NativeAdHandle handle);

        
        /// <summary>
        /// Each wrapper resolves the ManagedStringRef immediately, so callers never hold the raw
        /// reference.
        /// </summary>
        public static string APSFUGetNativeAdTitleText (NativeAdHandle handle) => Global.RetrieveString(APSFUGetNativeAdTitle(handle));
        public static string APSFUGetNativeAdImageUrlText (NativeAdHandle handle) => Global.RetrieveString(APSFUGetNativeAdImageUrl(handle));
        public static string APSFUGetNativeAdIconUrlText (NativeAdHandle handle) => Global.RetrieveString(APSFUGetNativeAdIconUrl(handle));
        public static string APSFUGetNativeAdSponsoredByText (NativeAdHandle handle) => Global.RetrieveString(APSFUGetNativeAdSponsoredBy(handle));
        public static string APSFUGetNativeAdCallToActionText (NativeAdHandle handle) => Global.RetrieveString(APSFUGetNativeAdCallToAction(handle));
    }

    /// <summary>
    /// Handle type and accessors for a native data asset fetched through APSFUGetNativeAdDataAt.
    /// </summary>
    internal static class Data
    {
        [UsedImplicitly]
        public class SafeContentHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// Owned handle; APSFUReleaseNativeData runs once it is disposed or finalized.
            /// </summary>
            public SafeContentHandle() : base(true)
            {
            }

            protected override bool ReleaseHandle()
            {
                APSFUReleaseNativeData(handle);
                return true;
            }

            [DllImport("__Internal", EntryPoint = "APSFUReleaseNativeData")]
            private static extern void APSFUReleaseNativeData(System.IntPtr contentHandle);
        }

        [DllImport("__Internal", EntryPoint = "APSFUGetNativeDataTypeCode")]
        private static extern NullableInt APSFUGetNativeDataTypeCode(SafeContentHandle handle);

        [DllImport("__Internal", EntryPoint = "APSFUGetNativeDataValue")]
        private static extern ManagedStringRef APSFUGetNativeDataValue(SafeContentHandle handle);

        /// <summary>
        /// The type code comes back as a NullableInt: with the flag off the result is null, and
        /// otherwise the long is cast to DataContentType, so an enabled value of 2 gives
        /// (DataContentType)2.
        /// </summary>
        public static DataContentType? APSFUGetNativeDataType(SafeContentHandle handle)
        {
            var code = APSFUGetNativeDataTypeCode(handle);
            if (code.enabled == false)
                return null;
            return (DataContentType)code.value;
        }

        
        public static string APSFUGetNativeDataValueString (SafeContentHandle handle) => Global.RetrieveString(APSFUGetNativeDataValue(handle));
    }
	
    /// <summary>
    /// Handle type and accessors for a native image asset fetched through APSFUGetNativeAdImageAt.
    /// </summary>
    internal static class Image
    {
        [UsedImplicitly]
        public class SafeContentHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// Owned handle; APSFUReleaseNativeImage runs once it is disposed or finalized.
            /// </summary>
            public SafeContentHandle() : base(true)
            {
            }

            protected override bool ReleaseHandle()
            {
                APSFUReleaseNativeImage(handle);
                return true;
            }

            [DllImport("__Internal", EntryPoint = "APSFUReleaseNativeImage")]
            private static extern void APSFUReleaseNativeImage(System.IntPtr contentHandle);
        }

        [DllImport("__Internal", EntryPoint = "APSFUGetNativeImageTypeCode")]
        private static extern NullableInt APSFUGetNativeImageTypeCode(SafeContentHandle handle);

        [DllImport("__Internal", EntryPoint = "APSFUGetNativeImageURL")]
        private static extern ManagedStringRef APSFUGetNativeImageURL(SafeContentHandle handle);

        /// <summary>
        /// Same scheme as the data type: a disabled code gives null, and otherwise the long is cast
        /// to ImageContentType.
        /// </summary>
        public static ImageContentType? APSFUGetNativeImageType(SafeContentHandle handle)
        {
            var code = APSFUGetNativeImageTypeCode(handle);
            if (code.enabled == false)
                return null;
            return (ImageContentType)code.value;
        }

        
        public static string APSFUGetNativeImageURLString (SafeContentHandle handle) => Global.RetrieveString(APSFUGetNativeImageURL(handle));
    }
	
	/// <summary>
	/// Handle type and text accessor for a native title asset fetched through
	/// APSFUGetNativeAdTitleAt.
	/// </summary>
	internal static class Title
	{
	    [UsedImplicitly]
	    public class SafeContentHandle : SafeHandleZeroOrMinusOneIsInvalid
	    {
	        /// <summary>
	        /// Owned handle; APSFUReleaseNativeTitle runs once it is disposed or finalized.
	        /// </summary>
	        public SafeContentHandle() : base(true)
	        {
	        }
            
	        protected override bool ReleaseHandle()
	        {
	            APSFUReleaseNativeTitle(handle);
	            return true;
	        }
            
	        [DllImport("__Internal", EntryPoint = "APSFUReleaseNativeTitle")]
	        private static extern void APSFUReleaseNativeTitle(System.IntPtr contentHandle);
	    }
		
        [DllImport("__Internal", EntryPoint = "APSFUGetNativeTitleText")]
        private static extern ManagedStringRef APSFUGetNativeTitleText(SafeContentHandle handle);
        
        /// <summary>
        /// Resolves the title's text reference into a string in one call.
        /// </summary>
        public static string APSFUGetNativeTitleTextString (SafeContentHandle handle) => Global.RetrieveString(APSFUGetNativeTitleText(handle));
	}
}
