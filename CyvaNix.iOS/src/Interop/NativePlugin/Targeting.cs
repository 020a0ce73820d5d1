/*
 * Binds the native plugin's targeting settings. Setters take strings or marshalled structs
 * directly, while each string getter pairs a private extern that returns a ManagedStringRef with a
 * public Text wrapper that resolves it through Global.RetrieveString. External user IDs are set as
 * one array with an explicit count and read back one at a time by index. App keywords are added
 * one per call and read back by index.
 */
using System.Runtime.InteropServices;
using CyvaNix.Api;
using CyvaNix.iOS.Interop.Data;
using UnityEngine;

namespace CyvaNix.iOS.Interop.NativePlugin
{
    internal static class Targeting
    {
        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingCustomUserData")]
        public static extern void APSFUSetTargetingCustomUserData(string userCustomData);
        /// <summary>
        /// Private raw getter; callers go through the Text wrapper below, which returns a managed
        /// string.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingCustomUserData")]
        private static extern ManagedStringRef APSFUGetTargetingCustomUserData();
        public static string APSFUGetTargetingCustomUserDataText() =>
            Global.RetrieveString(APSFUGetTargetingCustomUserData());


        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingExternalUserIDs")]
        public static extern void APSFUSetTargetingExternalUserIDs(ExternalUserIdInSDK[] externalUserIDs, long count);

        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingExternalUserIDsCount")]
        public static extern long APSFUGetTargetingExternalUserIDsCount();

        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingExternalUserID")]
        public static extern ExternalIdHandle APSFUGetTargetingExternalUserID(long idIndex);

        /// <summary>
        /// Takes the extension data as a single string.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingUserExt")]
        public static extern void APSFUSetTargetingUserExt(string userExtJson);
        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingUserExt")]
        private static extern ManagedStringRef APSFUGetTargetingUserExt();
        public static string APSFUGetTargetingUserExtText() =>
            Global.RetrieveString(APSFUGetTargetingUserExt());


        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingPublisherName")]
        public static extern void APSFUSetTargetingPublisherName(string publisherName);
        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingPublisherName")]
        private static extern ManagedStringRef APSFUGetTargetingPublisherName();
        public static string APSFUGetTargetingPublisherNameText() =>
            Global.RetrieveString(APSFUGetTargetingPublisherName());


        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingSourceApp")]
        public static extern void APSFUSetTargetingSourceApp(string sourceapp);
        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingSourceApp")]
        private static extern ManagedStringRef APSFUGetTargetingSourceApp();
        public static string APSFUGetTargetingSourceAppText() =>
            Global.RetrieveString(APSFUGetTargetingSourceApp());


        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingStoreURL")]
        public static extern void APSFUSetTargetingStoreURL(string storeURL);
        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingStoreURL")]
        private static extern ManagedStringRef APSFUGetTargetingStoreURL();
        public static string APSFUGetTargetingStoreURLText() =>
            Global.RetrieveString(APSFUGetTargetingStoreURL());


        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingDomain")]
        public static extern void APSFUSetTargetingDomain(string domain);
        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingDomain")]
        private static extern ManagedStringRef APSFUGetTargetingDomain();
        public static string APSFUGetTargetingDomainText() =>
            Global.RetrieveString(APSFUGetTargetingDomain());


        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingITunesID")]
        public static extern void APSFUSetTargetingITunesID(string itunesID);
        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingITunesID")]
        private static extern ManagedStringRef APSFUGetTargetingITunesID();
        public static string APSFUGetTargetingITunesIDText() =>
            Global.RetrieveString(APSFUGetTargetingITunesID());


        /// <summary>
        /// The coordinate is passed by value as OptionalCoordinate2D; a null Vector2 converts to
        /// enabled false with zero coordinates.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingCoordinate")]
        public static extern void APSFUSetTargetingCoordinate(OptionalCoordinate2D coordinate);

        /// <summary>
        /// Returns the struct itself, which converts implicitly to a nullable Vector2 for callers.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingCoordinate")]
        public static extern OptionalCoordinate2D APSFUGetTargetingCoordinate();


        [DllImport("__Internal", EntryPoint = "APSFUSetTargetingSubjectToCOPPA")]
        public static extern void APSFUSetTargetingSubjectToCOPPA([MarshalAs(UnmanagedType.U1)] OptionalBool subjectToCOPPA);

        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingSubjectToCOPPA")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern OptionalBool APSFUGetTargetingSubjectToCOPPA();


        /// <summary>
        /// Keywords are passed one per call and read back by index through the count and keyword
        /// getters below.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFUAddTargetingAppKeyword")]
        public static extern void APSFUAddTargetingAppKeyword(string keyword);

        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingAppKeywordsCount")]
        public static extern long APSFUGetTargetingAppKeywordsCount();

        [DllImport("__Internal", EntryPoint = "APSFUGetTargetingAppKeyword")]
        private static extern ManagedStringRef APSFUGetTargetingAppKeyword(long keywordIndex);
        /// <summary>
        /// Resolves the keyword at the given index into a string.
        /// </summary>
        public static string APSFUGetTargetingAppKeywordText(long keywordIndex) =>
            Global.RetrieveString(APSFUGetTargetingAppKeyword(keywordIndex));
    }
}
