// Stand-in for the Dorralix Java SDK's native ads on an Android device: the ad unit, the config
// builder, the request assets and event trackers, and the native ad built from the request.
using System.Collections.Generic;
using System.Linq;
using AndroidDevice;
using com.dorralix.sdk.api.adunits.nativead.request;
using com.dorralix.sdk.api.adunits.nativead.response;
using java.util;
using UnityEngine;

namespace com.dorralix.sdk.api.adunits
{
    public interface DorralixNativeAdUnitListener
    {
    }

    public interface DorralixNativeAdUnitEventListener
    {
    }

    public sealed class DorralixNativeAdUnit
    {
        private string _placementId;
        private string _endpointId;

        public DorralixNativeAdUnit() => Device.Add(this);

        public nativead.request.DorralixNativeAdConfig Config { get; private set; }

        public void setPlacementId(string placementId) => _placementId = placementId;
        public void setEndpointId(string endpointId) => _endpointId = endpointId;
        public void setNativeAdConfig(nativead.request.DorralixNativeAdConfig config) => Config = config;

        /// <summary>Answers once through the listener: an ad built from the request, or a status saying why not.</summary>
        public void loadAd(AndroidJavaProxy listener)
        {
            var source = string.IsNullOrEmpty(_placementId) ? _endpointId : _placementId;
            var result = string.IsNullOrEmpty(source)
                ? new NativeResult("Failed to load: neither placement ID nor endpoint ID is set.", null)
                : new NativeResult(null, new NativeAd(source, Config?.Assets ?? new List<object>()));
            listener.Invoke("onComplete", new object[] { result });
        }
    }

    public sealed class NativeResult
    {
        private readonly string _status;
        private readonly NativeAd _nativeAd;

        public NativeResult(string status, NativeAd nativeAd)
        {
            _status = status;
            _nativeAd = nativeAd;
        }

        public string getStatus() => _status;
        public NativeAd getNativeAd() => _nativeAd;
    }
}

namespace com.dorralix.sdk.api.adunits.nativead.request
{
    public sealed class DorralixNativeAdConfig
    {
        public readonly Dictionary<string, object> Values;
        internal DorralixNativeAdConfig(Dictionary<string, object> values) => Values = values;
        public List<object> Assets => Values.TryGetValue("assets", out var assets) ? ((ArrayList)assets).Items : null;
        public object this[string name] => Values.TryGetValue(name, out var value) ? value : null;

        public sealed class Builder
        {
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

            private Builder Set(string name, object value)
            {
                _values[name] = value;
                return this;
            }

            public Builder setNativeAssets(ArrayList assets) => Set("assets", assets);
            public Builder setNativeEventTrackers(ArrayList trackers) => Set("eventTrackers", trackers);
            public Builder setContextType(NativeContextType value) => Set("contextType", value);
            public Builder setContextSubType(NativeContextSubtype value) => Set("contextSubType", value);
            public Builder setPlacementType(NativePlacementType value) => Set("placementType", value);
            public Builder setPlacementCount(int value) => Set("placementCount", value);
            public Builder setSequence(int value) => Set("sequence", value);
            public Builder setAUrlSupport(bool value) => Set("aUrlSupport", value);
            public Builder setDUrlSupport(bool value) => Set("dUrlSupport", value);
            public Builder setPrivacy(bool value) => Set("privacy", value);
            public Builder setExt(object value) => Set("ext", value);
            public DorralixNativeAdConfig build() => new DorralixNativeAdConfig(new Dictionary<string, object>(_values));
        }
    }

    public enum NativeContextType { CONTENT_CENTRIC = 1, SOCIAL_CENTRIC = 2, PRODUCT = 3, CUSTOM = 500 }

    public enum NativeContextSubtype
    {
        GENERAL = 10, ARTICAL = 11, VIDEO = 12, AUDIO = 13, IMAGE = 14, USER_GENERATED = 15,
        GENERAL_SOCIAL = 20, EMAIL = 21, CHAT_IM = 22, SELLING = 30, APPLICATION_STORE = 31,
        PRODUCT_REVIEW_SITES = 32, CUSTOM = 500,
    }

    public enum NativePlacementType
    {
        CONTENT_FEED = 1, CONTENT_ATOMIC_UNIT = 2, OUTSIDE_CORE_CONTENT = 3, RECOMMENDATION_WIDGET = 4, CUSTOM = 500,
    }

    /// <summary>What every request asset carries besides its own fields.</summary>
    public abstract class NativeAsset
    {
        public bool Required { get; private set; }
        public object AssetExt { get; private set; }
        public void setRequired(bool required) => Required = required;
        public void setAssetExt(object ext) => AssetExt = ext;
    }

    public sealed class NativeTitleAsset : NativeAsset
    {
        public int Length { get; private set; }
        public void setLength(int length) => Length = length;
    }

    public sealed class NativeImageAsset : NativeAsset
    {
        public enum ImageType { ICON = 1, MAIN = 3, CUSTOM = 500 }

        public NativeImageAsset(int widthMin, int heightMin)
        {
            WidthMin = widthMin;
            HeightMin = heightMin;
        }

        public int WidthMin { get; }
        public int HeightMin { get; }
        public ImageType? Type { get; private set; }
        public int? W { get; private set; }
        public int? H { get; private set; }
        public readonly List<string> Mimes = new List<string>();
        public object ImageExt { get; private set; }

        public void setImageType(ImageType type) => Type = type;
        public void setW(int w) => W = w;
        public void setH(int h) => H = h;
        public void addMime(string mime) => Mimes.Add(mime);
        public void setImageExt(object ext) => ImageExt = ext;
    }

    public sealed class NativeDataAsset : NativeAsset
    {
        /// <summary>Numbered as the OpenRTB data asset types.</summary>
        public enum DataType
        {
            SPONSORED = 1, DESC = 2, RATING = 3, LIKES = 4, DOWNLOADS = 5, PRICE = 6, SALEPRICE = 7, PHONE = 8,
            ADDRESS = 9, DESC2 = 10, DESPLAYURL = 11, CTATEXT = 12, CUSTOM = 500,
        }

        public DataType? Type { get; private set; }
        public int? Len { get; private set; }
        public object DataExt { get; private set; }

        public void setDataType(DataType type) => Type = type;
        public void setLen(int len) => Len = len;
        public void setDataExt(object ext) => DataExt = ext;
    }
}

namespace com.dorralix.sdk.api.adunits.nativead.response
{
    public sealed class NativeEventTracker
    {
        public enum EventType { IMPRESSION = 1, VIEWABLE_MRC50 = 2, VIEWABLE_MRC100 = 3, VIEWABLE_VIDEO50 = 4, CUSTOM = 500 }

        public enum EventTrackingMethod { IMAGE = 1, JS = 2, CUSTOM = 500 }

        public NativeEventTracker(EventType eventType, ArrayList methods)
        {
            Event = eventType;
            Methods = methods.Items.ToList();
        }

        public EventType Event { get; }
        public List<object> Methods { get; }
    }

    public sealed class NativeTitle
    {
        private readonly string _text;
        internal NativeTitle(string text) => _text = text;
        public string getText() => _text;
    }

    public sealed class NativeImage
    {
        public enum Type { ICON, MAIN_IMAGE, CUSTOM }

        private readonly Type? _type;
        private readonly string _url;

        internal NativeImage(Type? type, string url)
        {
            _type = type;
            _url = url;
        }

        public object getType() => _type;
        public string getUrl() => _url;
    }

    public sealed class NativeData
    {
        public enum Type { SPONSORED_BY, DESCRIPTION, RATING, CALL_TO_ACTION, CUSTOM }

        private readonly Type? _type;
        private readonly int _typeNumber;
        private readonly string _value;

        internal NativeData(Type? type, int typeNumber, string value)
        {
            _type = type;
            _typeNumber = typeNumber;
            _value = value;
        }

        public object getType() => _type;
        public int getTypeNumber() => _typeNumber;
        public string getValue() => _value;
    }

    /// <summary>
    /// An ad that answers the request asset by asset: a title cut to its length, an image of its
    /// type and size, a data value of its type cut to its length.
    /// </summary>
    public sealed class NativeAd
    {
        private readonly ArrayList _titles = new ArrayList();
        private readonly ArrayList _images = new ArrayList();
        private readonly ArrayList _data = new ArrayList();
        private AndroidJavaProxy _listener;

        public NativeAd(string source, IEnumerable<object> assets)
        {
            Device.Add(this);
            foreach (var asset in assets)
            {
                switch (asset)
                {
                    case NativeTitleAsset title:
                        _titles.add(new NativeTitle(Cut($"Ad from {source}", title.Length)));
                        break;
                    case NativeImageAsset image:
                        var type = image.Type switch
                        {
                            NativeImageAsset.ImageType.ICON => NativeImage.Type.ICON,
                            NativeImageAsset.ImageType.MAIN => NativeImage.Type.MAIN_IMAGE,
                            NativeImageAsset.ImageType.CUSTOM => NativeImage.Type.CUSTOM,
                            _ => (NativeImage.Type?)null,
                        };
                        var size = $"{image.W ?? image.WidthMin}x{image.H ?? image.HeightMin}";
                        _images.add(new NativeImage(type, $"https://ads.invalid/{source}/{type?.ToString().ToLowerInvariant() ?? "image"}/{size}.png"));
                        break;
                    case NativeDataAsset data:
                        var dataType = data.Type switch
                        {
                            NativeDataAsset.DataType.SPONSORED => NativeData.Type.SPONSORED_BY,
                            NativeDataAsset.DataType.DESC => NativeData.Type.DESCRIPTION,
                            NativeDataAsset.DataType.RATING => NativeData.Type.RATING,
                            NativeDataAsset.DataType.CTATEXT => NativeData.Type.CALL_TO_ACTION,
                            NativeDataAsset.DataType.CUSTOM => NativeData.Type.CUSTOM,
                            _ => (NativeData.Type?)null,
                        };
                        _data.add(new NativeData(dataType, (int?)data.Type ?? 0, Cut($"{data.Type} of {source}", data.Len)));
                        break;
                }
            }
        }

        private static string Cut(string text, int? length) => length > 0 && text.Length > length ? text.Substring(0, length.Value) : text;

        private string DataValue(NativeData.Type type) =>
            _data.Items.Cast<NativeData>().FirstOrDefault(d => Equals(d.getType(), type))?.getValue();

        private string ImageUrl(NativeImage.Type type) =>
            _images.Items.Cast<NativeImage>().FirstOrDefault(i => Equals(i.getType(), type))?.getUrl();

        public ArrayList getTitles() => _titles;
        public ArrayList getImages() => _images;
        public ArrayList getDataList() => _data;
        public string getTitle() => _titles.Items.Cast<NativeTitle>().FirstOrDefault()?.getText();
        public string getImageUrl() => ImageUrl(NativeImage.Type.MAIN_IMAGE);
        public string getIconUrl() => ImageUrl(NativeImage.Type.ICON);
        public string getSponsoredBy() => DataValue(NativeData.Type.SPONSORED_BY);
        public string getCallToAction() => DataValue(NativeData.Type.CALL_TO_ACTION);

        public bool Expired { get; private set; }

        /// <summary>Registering the view shows the ad, which makes an impression.</summary>
        public bool registerView(android.view.View view, ArrayList clickables, AndroidJavaProxy listener)
        {
            if (Expired) return false;
            _listener = listener;
            _listener.Invoke("onAdImpression", new object[0]);
            return true;
        }

        /// <summary>The user taps the registered ad.</summary>
        public void performClick() => _listener?.Invoke("onAdClicked", new object[0]);

        public void expire()
        {
            if (Expired) return;
            Expired = true;
            _listener?.Invoke("onAdExpired", new object[0]);
        }
    }
}
