/*
 * Stand-in for the native Dorralix iOS plug-in that an iOS app links in and CyvaNix.iOS calls
 * through DllImport("__Internal"). Here it is a shared library preloaded into the mono process
 * (LD_PRELOAD), so Mono's "__Internal" lookup finds these functions. Every APSFU* function that
 * CyvaNix.iOS declares, with the struct layouts its C# side marshals; values set are stored
 * (strings copied, since Mono frees them after the call) and read back; loads, shows and the
 * user's taps are answered through the managed callbacks.
 *
 * Mono passes the array fields inside AdUnitDataInSDK (assets, event trackers) as pointers to
 * managed memory, not as native arrays, so the native ad reads only the struct's other fields.
 *
 * The StandIn* functions at the end are not the plug-in's: they play the ad server (a bid price)
 * and the user (a tap, a close) for tests and the example.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int64_t ManagedStringRef;
typedef int64_t IDForCallbacks;

typedef struct { int8_t enabled; int64_t value; } NullableInt;
typedef struct { int32_t width; int32_t height; } AdSizeInSDK;
typedef struct { int8_t enabled; double latitude; double longitude; } OptionalCoordinate2D;
typedef struct { const char *source; const char *identifier; NullableInt aType; const char *ext; } ExternalUserIdInSDK;

/* The C# reader takes a non-zero isNull / isPriceNull as "a value is here", so they are filled that way. */
typedef struct { int8_t isNull; int8_t isPriceNull; double price; } AdInfoInSDK;
typedef struct { int8_t isNull; const char *rewardType; double count; } AdRewardInSDK;

typedef struct {
    void *assets; int32_t assetsCount;
    void *eventTrackers; int32_t eventTrackersCount;
    int32_t contextType; int32_t contextSubType; int32_t placementType;
    NullableInt placementCount; NullableInt sequence;
    uint8_t assetUrlSupport; uint8_t dUrlSupport; uint8_t privacy;
    const char *ext;
} AdUnitParameters;
typedef struct { const char *placementID; const char *endpointID; AdUnitParameters parameters; } AdUnitDataInSDK;

typedef ManagedStringRef (*ManagedStringFactory)(const char *nativeString);
typedef struct {
    void (*onSimpleAdEvent)(IDForCallbacks id, int8_t eventCode);
    void (*onAdLoaded)(IDForCallbacks id, AdInfoInSDK adInfo);
    void (*onAdError)(IDForCallbacks id, const char *errorDescription);
    void (*onAdReward)(IDForCallbacks id, AdRewardInSDK adReward);
    void (*onNativeAdLoad)(IDForCallbacks id, intptr_t nativeAd, const char *errorDescription);
} EventCallbacks;

enum { CLICKED = 1, CLOSED = 2, DISPLAYED = 3, IMPRESSION = 5, EXPIRED = 6 };

static ManagedStringFactory string_factory;
static EventCallbacks callbacks;
static IDForCallbacks last_id;
static int8_t bid_has_price;
static double bid_price;

static char *copy(const char *s) { return s ? strdup(s) : NULL; }
static void replace(char **slot, const char *s) { free(*slot); *slot = copy(s); }
/* Before the managed side installs its factory there is no string to hand back: 0 reads as null. */
static ManagedStringRef managed(const char *s) { return string_factory ? string_factory(s) : 0; }

void APSFUInstallManagedCallbacks(ManagedStringFactory factory, EventCallbacks eventCallbacks)
{
    string_factory = factory;
    callbacks = eventCallbacks;
}

static char *partner_key;
void APSFUInitializeSdk(const char *partnerKey) { replace(&partner_key, partnerKey); }

/* ---- external user IDs: a list that is replaced whole, read back through borrowed handles ---- */
typedef struct { ExternalUserIdInSDK *items; int64_t count; } IdList;

static void set_ids(IdList *list, const ExternalUserIdInSDK *ids, int64_t count)
{
    for (int64_t i = 0; i < list->count; i++) {
        free((char *)list->items[i].source); free((char *)list->items[i].identifier); free((char *)list->items[i].ext);
    }
    free(list->items);
    list->items = count > 0 ? calloc((size_t)count, sizeof *ids) : NULL;
    list->count = count > 0 ? count : 0;
    for (int64_t i = 0; i < list->count; i++) {
        list->items[i].source = copy(ids[i].source);
        list->items[i].identifier = copy(ids[i].identifier);
        list->items[i].aType = ids[i].aType;
        list->items[i].ext = copy(ids[i].ext);
    }
}

static ExternalUserIdInSDK *get_id(IdList *list, int64_t index)
{
    return index >= 0 && index < list->count ? &list->items[index] : NULL;
}

ManagedStringRef APSFUGetExternalUserIdSource(ExternalUserIdInSDK *id) { return managed(id->source); }
ManagedStringRef APSFUGetExternalUserIdIdentifier(ExternalUserIdInSDK *id) { return managed(id->identifier); }
NullableInt APSFUGetExternalUserIdAType(ExternalUserIdInSDK *id) { return id->aType; }
ManagedStringRef APSFUGetExternalUserIdExt(ExternalUserIdInSDK *id) { return managed(id->ext); }

/* ---- SDK settings ---- */
static uint8_t sdk_debug_requests, sdk_assign_native_asset_id, sdk_log_level;
static char *sdk_endpoint_id;
static IdList sdk_ids;
static int64_t sdk_timeout_millis = 10000;
static double sdk_ad_request_timeout = 6, sdk_ad_request_timeout_pre_render = 30;

void APSFUSetSdkDebugRequests(uint8_t value) { sdk_debug_requests = value; }
uint8_t APSFUGetSdkDebugRequests(void) { return sdk_debug_requests; }
void APSFUSetSdkEndpointID(const char *value) { replace(&sdk_endpoint_id, value); }
void APSFUSetSdkShouldAssignNativeAssetId(uint8_t value) { sdk_assign_native_asset_id = value; }
uint8_t APSFUGetSdkShouldAssignNativeAssetId(void) { return sdk_assign_native_asset_id; }
void APSFUSetSdkLogLevel(uint8_t value) { sdk_log_level = value; }
uint8_t APSFUGetSdkLogLevel(void) { return sdk_log_level; }
void APSFUSetSdkExternalUserIDs(const ExternalUserIdInSDK *ids, int64_t count) { set_ids(&sdk_ids, ids, count); }
int64_t APSFUGetSdkExternalUserIDsCount(void) { return sdk_ids.count; }
ExternalUserIdInSDK *APSFUGetSdkExternalUserID(int64_t index) { return get_id(&sdk_ids, index); }
ManagedStringRef APSFUGetSdkVersion(void) { return managed("ios-standin-1.0"); }
ManagedStringRef APSFUGetOmSdkVersion(void) { return managed("om-standin-1.0"); }
void APSFUSetSdkTimeoutMillis(int64_t value) { sdk_timeout_millis = value; }
int64_t APSFUGetSdkTimeoutMillis(void) { return sdk_timeout_millis; }
void APSFUSetSdkAdRequestTimeout(double value) { sdk_ad_request_timeout = value; }
double APSFUGetSdkAdRequestTimeout(void) { return sdk_ad_request_timeout; }
void APSFUSetSdkAdRequestTimeoutPreRenderContent(double value) { sdk_ad_request_timeout_pre_render = value; }
double APSFUGetSdkAdRequestTimeoutPreRenderContent(void) { return sdk_ad_request_timeout_pre_render; }

/* ---- targeting ---- */
static char *t_custom_user_data, *t_user_ext, *t_publisher_name, *t_source_app, *t_store_url, *t_domain, *t_itunes_id;
static IdList t_ids;
static OptionalCoordinate2D t_coordinate;
static uint8_t t_coppa;
static char **t_keywords;
static int64_t t_keywords_count;

#define TARGETING_STRING(Name, slot) \
    void APSFUSetTargeting##Name(const char *value) { replace(&slot, value); } \
    ManagedStringRef APSFUGetTargeting##Name(void) { return managed(slot); }
TARGETING_STRING(CustomUserData, t_custom_user_data)
TARGETING_STRING(UserExt, t_user_ext)
TARGETING_STRING(PublisherName, t_publisher_name)
TARGETING_STRING(SourceApp, t_source_app)
TARGETING_STRING(StoreURL, t_store_url)
TARGETING_STRING(Domain, t_domain)
TARGETING_STRING(ITunesID, t_itunes_id)

void APSFUSetTargetingExternalUserIDs(const ExternalUserIdInSDK *ids, int64_t count) { set_ids(&t_ids, ids, count); }
int64_t APSFUGetTargetingExternalUserIDsCount(void) { return t_ids.count; }
ExternalUserIdInSDK *APSFUGetTargetingExternalUserID(int64_t index) { return get_id(&t_ids, index); }
void APSFUSetTargetingCoordinate(OptionalCoordinate2D value) { t_coordinate = value; }
OptionalCoordinate2D APSFUGetTargetingCoordinate(void) { return t_coordinate; }
void APSFUSetTargetingSubjectToCOPPA(uint8_t value) { t_coppa = value; }
uint8_t APSFUGetTargetingSubjectToCOPPA(void) { return t_coppa; }

/* Keywords are a set: a keyword already there is not added again. */
void APSFUAddTargetingAppKeyword(const char *keyword)
{
    for (int64_t i = 0; i < t_keywords_count; i++)
        if (keyword && strcmp(t_keywords[i], keyword) == 0) return;
    t_keywords = realloc(t_keywords, (size_t)(t_keywords_count + 1) * sizeof *t_keywords);
    t_keywords[t_keywords_count++] = copy(keyword ? keyword : "");
}
int64_t APSFUGetTargetingAppKeywordsCount(void) { return t_keywords_count; }
ManagedStringRef APSFUGetTargetingAppKeyword(int64_t index)
{
    return managed(index >= 0 && index < t_keywords_count ? t_keywords[index] : NULL);
}

/* ---- banner, interstitial and rewarded units ---- */
typedef struct {
    IDForCallbacks id;
    char *placement_id, *endpoint_id;
    AdSizeInSDK *sizes; int32_t sizes_count;
    int8_t formats[8]; int8_t formats_count;
    double refresh_interval, skip_button_area, skip_delay, close_button_area;
    int32_t ad_position, anchored_position, skip_button_position, close_button_position;
    uint8_t ad_format, hidden, muted, sound_button_visible, loaded;
    int32_t views;
} AdUnit;

static AdUnit *new_unit(IDForCallbacks id)
{
    AdUnit *unit = calloc(1, sizeof *unit);
    unit->id = last_id = id;
    unit->hidden = 1;
    return unit;
}

static void release_unit(AdUnit *unit)
{
    free(unit->placement_id); free(unit->endpoint_id); free(unit->sizes); free(unit);
}

static const char *source_of(AdUnit *unit)
{
    return unit->placement_id && *unit->placement_id ? unit->placement_id : unit->endpoint_id;
}

static void set_sizes(AdUnit *unit, const AdSizeInSDK *sizes, int32_t count)
{
    free(unit->sizes);
    unit->sizes = count > 0 ? malloc((size_t)count * sizeof *sizes) : NULL;
    unit->sizes_count = count > 0 ? count : 0;
    if (unit->sizes) memcpy(unit->sizes, sizes, (size_t)count * sizeof *sizes);
}

static void set_formats(AdUnit *unit, const int8_t *formats, int8_t count)
{
    unit->formats_count = count < 0 ? 0 : count > 8 ? 8 : count;
    memcpy(unit->formats, formats, (size_t)unit->formats_count);
}

static void load_unit(AdUnit *unit)
{
    const char *source = source_of(unit);
    unit->loaded = source && *source;
    if (!unit->loaded) {
        callbacks.onAdError(unit->id, "Failed to load: neither placement ID nor endpoint ID is set.");
        return;
    }
    AdInfoInSDK info = { 1, bid_has_price, bid_price };
    callbacks.onAdLoaded(unit->id, info);
}

static void show_unit(AdUnit *unit, int rewarded)
{
    if (!unit->loaded) {
        callbacks.onAdError(unit->id, "Failed to show: no ad is loaded.");
        return;
    }
    unit->views++;
    callbacks.onSimpleAdEvent(unit->id, DISPLAYED);
    if (rewarded) {
        AdRewardInSDK reward = { 1, source_of(unit), unit->views };
        callbacks.onAdReward(unit->id, reward);
    }
}

AdUnit *APSFUNewBannerAdUnit(IDForCallbacks id, AdSizeInSDK size)
{
    AdUnit *unit = new_unit(id);
    set_sizes(unit, &size, 1);
    return unit;
}
void APSFUReleaseBannerAdUnit(AdUnit *unit) { release_unit(unit); }
void APSFUSetBannerAdUnitPlacementID(AdUnit *unit, const char *value) { replace(&unit->placement_id, value); }
void APSFUSetBannerAdUnitEndpointID(AdUnit *unit, const char *value) { replace(&unit->endpoint_id, value); }
void APSFUSetBannerAdUnitAdSizes(AdUnit *unit, const AdSizeInSDK *sizes, int32_t count) { set_sizes(unit, sizes, count); }
void APSFUClearBannerAdUnitAdSizes(AdUnit *unit) { set_sizes(unit, NULL, 0); }
void APSFUSetBannerAdUnitRefreshInterval(AdUnit *unit, double seconds) { unit->refresh_interval = seconds; }
double APSFUGetBannerAdUnitRefreshInterval(AdUnit *unit) { return unit->refresh_interval; }
void APSFUSetBannerAdUnitAdFormat(AdUnit *unit, uint8_t format) { unit->ad_format = format; }
void APSFUSetBannerAdUnitAdPosition(AdUnit *unit, int32_t position) { unit->ad_position = position; }
int32_t APSFUGetBannerAdUnitAdPosition(AdUnit *unit) { return unit->ad_position; }
void APSFUSetBannerAdUnitAnchoredAdPosition(AdUnit *unit, int32_t position) { unit->anchored_position = position; }
int32_t APSFUGetBannerAdUnitAnchoredAdPosition(AdUnit *unit) { return unit->anchored_position; }
uint8_t APSFUGetBannerAdUnitHidden(AdUnit *unit) { return unit->hidden; }
void APSFULoadBannerAdUnit(AdUnit *unit) { load_unit(unit); }
void APSFUStopBannerAdUnitAutoRefresh(AdUnit *unit) { unit->refresh_interval = 0; }

/* Unhiding a loaded banner displays it. */
void APSFUSetBannerAdUnitHidden(AdUnit *unit, uint8_t hidden)
{
    unit->hidden = hidden;
    if (!hidden && unit->loaded) show_unit(unit, 0);
}

#define MODAL_UNIT(Kind, rewarded) \
    AdUnit *APSFUNew##Kind##AdUnit(IDForCallbacks id) { return new_unit(id); } \
    void APSFURelease##Kind##AdUnit(AdUnit *unit) { release_unit(unit); } \
    void APSFUSet##Kind##AdUnitPlacementID(AdUnit *unit, const char *value) { replace(&unit->placement_id, value); } \
    void APSFUSet##Kind##AdUnitEndpointID(AdUnit *unit, const char *value) { replace(&unit->endpoint_id, value); } \
    void APSFUSet##Kind##AdUnitAdFormats(AdUnit *unit, const int8_t *formats, int8_t count) { set_formats(unit, formats, count); } \
    void APSFUSet##Kind##AdUnitAdSizes(AdUnit *unit, const AdSizeInSDK *sizes, int32_t count) { set_sizes(unit, sizes, count); } \
    void APSFUClear##Kind##AdUnitAdSizes(AdUnit *unit) { set_sizes(unit, NULL, 0); } \
    void APSFUSet##Kind##AdUnitMuted(AdUnit *unit, uint8_t value) { unit->muted = value; } \
    void APSFUSet##Kind##AdUnitSoundButtonVisible(AdUnit *unit, uint8_t value) { unit->sound_button_visible = value; } \
    void APSFUSet##Kind##AdUnitCloseButtonArea(AdUnit *unit, double value) { unit->close_button_area = value; } \
    void APSFUSet##Kind##AdUnitCloseButtonPosition(AdUnit *unit, int32_t value) { unit->close_button_position = value; } \
    uint8_t APSFUGet##Kind##AdUnitIsLoaded(AdUnit *unit) { return unit->loaded; } \
    void APSFULoad##Kind##AdUnit(AdUnit *unit) { load_unit(unit); } \
    void APSFUShow##Kind##AdUnit(AdUnit *unit) { show_unit(unit, rewarded); }
MODAL_UNIT(Interstitial, 0)
MODAL_UNIT(Rewarded, 1)

void APSFUSetInterstitialAdUnitSkipButtonArea(AdUnit *unit, double value) { unit->skip_button_area = value; }
void APSFUSetInterstitialAdUnitSkipButtonPosition(AdUnit *unit, int32_t value) { unit->skip_button_position = value; }
void APSFUSetInterstitialAdUnitSkipDelay(AdUnit *unit, double value) { unit->skip_delay = value; }

/* ---- native ads ---- */
typedef struct { char *placement_id, *endpoint_id; int32_t assets_count; } NativeAdUnit;
typedef struct { int64_t type_code; char *text; } NativeItem;
typedef struct { NativeItem titles[1], images[2], data[2]; } NativeAd;
typedef struct { IDForCallbacks id; NativeAd *ad; } NativeAdListener;

NativeAdUnit *APSFUNewNativeAdUnit(AdUnitDataInSDK data)
{
    NativeAdUnit *unit = calloc(1, sizeof *unit);
    unit->placement_id = copy(data.placementID);
    unit->endpoint_id = copy(data.endpointID);
    unit->assets_count = data.parameters.assetsCount;
    return unit;
}

void APSFUReleaseNativeAdUnit(NativeAdUnit *unit)
{
    free(unit->placement_id); free(unit->endpoint_id); free(unit);
}

static char *format(const char *pattern, const char *source)
{
    char *text = malloc(strlen(pattern) + strlen(source) + 1);
    sprintf(text, pattern, source);
    return text;
}

/* An ad from the placement that served it: a title, an icon and a main image (type codes 1, 3),
 * the sponsor and the call to action (data type codes 1, 12). */
void APSFULoadNativeAd(NativeAdUnit *unit, IDForCallbacks id)
{
    const char *source = unit->placement_id ? unit->placement_id : unit->endpoint_id;
    if (!source) {
        callbacks.onNativeAdLoad(id, 0, "Failed to load: neither placement ID nor endpoint ID is set.");
        return;
    }
    NativeAd *ad = calloc(1, sizeof *ad);
    ad->titles[0] = (NativeItem){ 0, format("Ad from %s", source) };
    ad->images[0] = (NativeItem){ 1, format("https://ads.invalid/%s/icon.png", source) };
    ad->images[1] = (NativeItem){ 3, format("https://ads.invalid/%s/main.png", source) };
    ad->data[0] = (NativeItem){ 1, format("Sponsored by %s", source) };
    ad->data[1] = (NativeItem){ 12, format("Open %s", source) };
    callbacks.onNativeAdLoad(id, (intptr_t)ad, NULL);
}

NativeAdListener *APSFUNewNativeAdListener(IDForCallbacks id, NativeAd *ad)
{
    NativeAdListener *listener = calloc(1, sizeof *listener);
    listener->id = last_id = id;
    listener->ad = ad;
    return listener;
}

static void free_items(NativeItem *items, int count)
{
    for (int i = 0; i < count; i++) free(items[i].text);
}

void APSFUReleaseNativeAd(NativeAdListener *listener)
{
    free_items(listener->ad->titles, 1); free_items(listener->ad->images, 2); free_items(listener->ad->data, 2);
    free(listener->ad);
    free(listener);
}

static NativeItem *item_copy(NativeItem *items, int64_t count, int64_t index)
{
    if (index < 0 || index >= count) return NULL;
    NativeItem *item = malloc(sizeof *item);
    item->type_code = items[index].type_code;
    item->text = copy(items[index].text);
    return item;
}

static void release_item(NativeItem *item) { free(item->text); free(item); }

int64_t APSFUGetNativeAdTitlesCount(NativeAdListener *l) { return 1; }
int64_t APSFUGetNativeAdImagesCount(NativeAdListener *l) { return 2; }
int64_t APSFUGetNativeAdDataObjectsCount(NativeAdListener *l) { return 2; }
NativeItem *APSFUGetNativeAdTitleAt(NativeAdListener *l, int64_t i) { return item_copy(l->ad->titles, 1, i); }
NativeItem *APSFUGetNativeAdImageAt(NativeAdListener *l, int64_t i) { return item_copy(l->ad->images, 2, i); }
NativeItem *APSFUGetNativeAdDataAt(NativeAdListener *l, int64_t i) { return item_copy(l->ad->data, 2, i); }
ManagedStringRef APSFUGetNativeAdTitle(NativeAdListener *l) { return managed(l->ad->titles[0].text); }
ManagedStringRef APSFUGetNativeAdIconUrl(NativeAdListener *l) { return managed(l->ad->images[0].text); }
ManagedStringRef APSFUGetNativeAdImageUrl(NativeAdListener *l) { return managed(l->ad->images[1].text); }
ManagedStringRef APSFUGetNativeAdSponsoredBy(NativeAdListener *l) { return managed(l->ad->data[0].text); }
ManagedStringRef APSFUGetNativeAdCallToAction(NativeAdListener *l) { return managed(l->ad->data[1].text); }

/* Registering the view shows the ad, which makes an impression. */
uint8_t APSFURegisterNativeAd(NativeAdListener *l)
{
    callbacks.onSimpleAdEvent(l->id, IMPRESSION);
    return 1;
}

void APSFUReleaseNativeTitle(NativeItem *item) { release_item(item); }
void APSFUReleaseNativeImage(NativeItem *item) { release_item(item); }
void APSFUReleaseNativeData(NativeItem *item) { release_item(item); }
ManagedStringRef APSFUGetNativeTitleText(NativeItem *item) { return managed(item->text); }
ManagedStringRef APSFUGetNativeImageURL(NativeItem *item) { return managed(item->text); }
ManagedStringRef APSFUGetNativeDataValue(NativeItem *item) { return managed(item->text); }
NullableInt APSFUGetNativeImageTypeCode(NativeItem *item) { return (NullableInt){ 1, item->type_code }; }
NullableInt APSFUGetNativeDataTypeCode(NativeItem *item) { return (NullableInt){ 1, item->type_code }; }

/* ---- the ad server and the user ---- */
void StandInSetBidPrice(int8_t hasPrice, double price) { bid_has_price = hasPrice; bid_price = price; }

/* The user acts on the last ad unit or native ad made: a tap (1), a close (2), an expiry (6). */
void StandInUserAction(int8_t eventCode) { callbacks.onSimpleAdEvent(last_id, eventCode); }
