// Stand-in for the Dorralix Java SDK on an Android device: the SDK settings, targeting, external
// user IDs and the enums that CyvaNix.Android maps by constant name. Values set are stored and
// read back.
using System.Linq;
using java.lang;
using java.util;

namespace com.dorralix.sdk.api
{
    public static class Dorralix
    {
        public enum LogLevel { NONE, ERROR, WARN, DEBUG }

        public static string SDK_VERSION = "android-standin-1.0";
        public static string OMSDK_VERSION = "om-standin-1.0";

        private static bool _debugRequests;
        private static bool _assignNativeAssetId;
        private static LogLevel _logLevel = LogLevel.NONE;
        private static ArrayList _externalUserIds;
        private static int _timeoutMillis = 10000;
        private static int _creativeFactoryTimeout = 6000;
        private static int _creativeFactoryTimeoutPreRenderContent = 30000;

        public static string PartnerKey { get; private set; }
        public static string EndpointId { get; private set; }

        public static void initializeSdk(android.app.Activity activity, string partnerKey) => PartnerKey = partnerKey;

        public static bool getDebugRequests() => _debugRequests;
        public static void setDebugRequests(bool value) => _debugRequests = value;
        public static void setEndpointId(string value) => EndpointId = value;
        public static bool getAssignNativeAssetId() => _assignNativeAssetId;
        public static void setAssignNativeAssetId(bool value) => _assignNativeAssetId = value;
        public static LogLevel getLogLevel() => _logLevel;
        public static void setLogLevel(LogLevel value) => _logLevel = value;
        public static ArrayList getExternalUserIds() => _externalUserIds;
        public static void setExternalUserIds(ArrayList value) => _externalUserIds = value;
        public static int getTimeoutMillis() => _timeoutMillis;
        public static void setTimeoutMillis(int value) => _timeoutMillis = value;
        public static int getCreativeFactoryTimeout() => _creativeFactoryTimeout;
        public static void setCreativeFactoryTimeout(int value) => _creativeFactoryTimeout = value;
        public static int getCreativeFactoryTimeoutPreRenderContent() => _creativeFactoryTimeoutPreRenderContent;
        public static void setCreativeFactoryTimeoutPreRenderContent(int value) => _creativeFactoryTimeoutPreRenderContent = value;
    }

    public static class DorralixTargeting
    {
        /// <summary>Android's Pair: a latitude and longitude read through its fields.</summary>
        public sealed class LatLong
        {
            public readonly Float first;
            public readonly Float second;

            public LatLong(Float first, Float second)
            {
                this.first = first;
                this.second = second;
            }
        }

        private static string _userCustomData;
        private static string _publisherName;
        private static string _storeUrl;
        private static string _domain;
        private static LatLong _latLong;
        private static Boolean _subjectToCOPPA;
        private static HashSet _keywords = new HashSet();
        private static readonly ArrayList StoredExternalUserIds = new ArrayList();

        public static string getUserCustomData() => _userCustomData;
        public static void setUserCustomData(string value) => _userCustomData = value;
        public static string getPublisherName() => _publisherName;
        public static void setPublisherName(string value) => _publisherName = value;
        public static string getStoreUrl() => _storeUrl;
        public static void setStoreUrl(string value) => _storeUrl = value;
        public static string getDomain() => _domain;
        public static void setDomain(string value) => _domain = value;

        public static LatLong getUserLatLong() => _latLong;
        public static void setUserLatLong(Float latitude, Float longitude) =>
            _latLong = latitude == null && longitude == null ? null : new LatLong(latitude, longitude);

        public static Boolean isSubjectToCOPPA() => _subjectToCOPPA;
        public static void setSubjectToCOPPA(Boolean value) => _subjectToCOPPA = value;

        /// <summary>A copy, so a caller changing it does not change the stored keywords.</summary>
        public static HashSet getUserKeywordsSet() => new HashSet(_keywords.Items);
        public static void setUserKeywords(HashSet keywords) => _keywords = new HashSet(keywords.Items);

        public static ArrayList getStoredExternalUserIds() => StoredExternalUserIds;
        public static void clearStoredExternalUserIds() => StoredExternalUserIds.clear();

        /// <summary>One stored ID per source: a new ID replaces the one from its source.</summary>
        public static void setExternalUserId(original.ExternalUserId externalUserId)
        {
            var index = StoredExternalUserIds.Items.FindIndex(x => ((original.ExternalUserId)x).getSource() == externalUserId.getSource());
            if (index >= 0)
                StoredExternalUserIds.Items[index] = externalUserId;
            else
                StoredExternalUserIds.add(externalUserId);
        }
    }
}

namespace com.dorralix.sdk.original
{
    public sealed class ExternalUserId
    {
        private readonly string _source;
        private readonly string _identifier;
        private readonly Integer _atype;
        private readonly HashMap _ext;

        public ExternalUserId(string source, string identifier, Integer atype, HashMap ext)
        {
            _source = source;
            _identifier = identifier;
            _atype = atype;
            _ext = ext;
        }

        public string getSource() => _source;
        public string getIdentifier() => _identifier;
        public Integer getAtype() => _atype;
        public HashMap getExt() => _ext;
    }
}

namespace com.dorralix.sdk.api.adunits.utils
{
    public sealed class DorralixAdSize
    {
        public readonly int Width;
        public readonly int Height;

        public DorralixAdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public enum DorralixPosition { TOP_LEFT, TOP, TOP_RIGHT, BOTTOM_LEFT, BOTTOM, BOTTOM_RIGHT }

    public enum DorralixAdUnitFormat { BANNER, VIDEO }

    public enum DorralixBannerAdPosition { UNKNOWN, HEADER, FOOTER, SIDEBAR }
}

namespace com.dorralix.sdk.unity.bridge.api
{
    public enum AnchoredAdPosition { TOP, BOTTOM, TOP_LEFT, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_RIGHT }
}
