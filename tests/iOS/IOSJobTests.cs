/*
 * Runs the public jobs on the iPhone platform against the native plug-in reached through
 * DllImport("__Internal"). Its two extra entry points let a test set the bid price and act as the
 * user on the last ad made. Settings and targeting, including itunesID, sourceApp, storeURL and
 * userExtJson, must read back equal. Banners, interstitials and rewarded ads must report load,
 * display, click, close and reward events in order, and a native ad must carry its titles, images
 * and data objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using CyvaNix.Api.Native.Data.Response;
using UnityEngine;
using Xunit;

namespace CyvaNix.Tests
{
    /// <summary>The jobs on iOS, through DllImport("__Internal") to the preloaded native plug-in stand-in.</summary>
    public class IOSJobTests : TestHost
    {
        public IOSJobTests() : base(RuntimePlatform.IPhonePlayer)
        {
        }

        /// <summary>The stand-in's ad server: the price it bids with.</summary>
        [DllImport("__Internal")]
        private static extern void StandInSetBidPrice(sbyte hasPrice, double price);

        /// <summary>The stand-in's user acting on the last ad made: 1 tap, 2 close, 6 expiry.</summary>
        [DllImport("__Internal")]
        internal static extern void StandInUserAction(sbyte eventCode);

        [Fact]
        public void InitializedSdkPostsEventsToItsContext()
        {
            // Initialization runs once per process, so the context may come from another test. The
            // post count is read first, and the load must add exactly one post.
            var context = InitializeOnMainThread("ios-key");
            var posted = context.Posted;
            using var interstitial = new InterstitialAd { PlacementID = "p1" };
            var events = Record(interstitial);

            interstitial.LoadAd();

            // No bid price is set, so the loaded event has nothing after the colon.
            Assert.Equal(new[] { "loaded:" }, events);
            Assert.Equal(posted + 1, context.Posted);
        }

        [Fact]
        public void SdkSettingsAreAppliedAndReadBack()
        {
            var config = new SdkConfig
            {
                debugRequests = OptionalBool.True,
                assignNativeAssetID = OptionalBool.True,
                logLevel = LogLevel.Debug,
                timeout = 1.5f,
                adRequestTimeout = 3f,
                externalUserIds = new List<ExternalUserID> { new ExternalUserID { source = "a.com", identifier = "1", aType = 1, ext = "{}" } },
            };

            Dorralix.Sdk.Apply(config);

            Assert.Empty(new SdkConfigSnapshot(Dorralix.Sdk).UnequalFields(config));
            // The version string and the timeout come back from the native side; the float 1.5
            // seconds reads back as 1500 ms.
            Assert.Equal("ios-standin-1.0", Dorralix.Sdk.SdkVersion);
            Assert.Equal(TimeSpan.FromMilliseconds(1500), Dorralix.Sdk.Timeout);
        }

        [Fact]
        public void TargetingIsAppliedAndTakenBackWithTheIOSOnlyFields()
        {
            var data = new TargetingData
            {
                userCustomData = "custom",
                userExtJson = "{\"segment\":\"x\"}",
                itunesID = "123",
                sourceApp = "com.example.game",
                storeURL = "https://store.invalid/app",
                coordinate = new Vector2(48.1f, 11.5f),
                isSubjectToCOPPA = OptionalBool.True,
                keywords = new List<string> { "racing", "k1", "k2" },
                externalUserIds = new List<ExternalUserID> { new ExternalUserID { source = "c.com", identifier = "3" } },
            };

            Dorralix.Targeting.Apply(data);
            var snapshot = Dorralix.Targeting.TakeSnapshot();

            // On this platform itunesID and the other fields the editor tests skip take part in
            // the comparison. userExtJson comes back as an ExtSlot whose JsonString is the
            // original text.
            Assert.Empty(data.UnequalFields(snapshot));
            Assert.Equal("123", snapshot.itunesID);
            Assert.Equal("{\"segment\":\"x\"}", snapshot.userExtJson.JsonString);
        }

        [Fact]
        public void BannerLoadsWithAPriceAndReportsTheUser()
        {
            // hasPrice 1 makes the next load bid 0.75, which the loaded event shows. Passing
            // hasPrice 0 further down clears the price before the asserts.
            StandInSetBidPrice(1, 0.75);
            var banner = new BannerAd(AdSize.Banner)
            {
                PlacementID = "p1",
                AdUnitFormat = AdFormat.Banner,
                AdSizes = new[] { AdSize.Leaderboard },
                AnchoredPosition = AnchoredAdPosition.TopLeft,
                AdPosition = AdPosition.Header,
                AutoRefreshDelay = TimeSpan.FromSeconds(45),
            };
            var events = Record(banner);

            banner.LoadAd();
            banner.Show();
            // Action 1 is a tap and 2 is a close on the last ad made, which record clicked and
            // then closed. Show and Hide record nothing for the banner.
            StandInUserAction(1);
            StandInUserAction(2);
            banner.Hide();
            // Read before StopAutoRefresh, because stopping leaves AutoRefreshDelay at zero.
            var refresh = banner.AutoRefreshDelay;
            banner.StopAutoRefresh();
            StandInSetBidPrice(0, 0);

            Assert.Equal(new[] { "loaded:0.75", "clicked", "closed" }, events);
            Assert.Equal((AnchoredAdPosition.TopLeft, AdPosition.Header), (banner.AnchoredPosition, banner.AdPosition));
            Assert.Equal((TimeSpan.FromSeconds(45), TimeSpan.Zero), (refresh, banner.AutoRefreshDelay));
            banner.Dispose();
        }

        [Fact]
        public void InterstitialFailsWithoutPlacementAndShowsOnceLoaded()
        {
            using var interstitial = new InterstitialAd
            {
                AdUnitFormats = new[] { AdFormat.Video },
                AdSizes = null,
                SkipButtonPosition = AdElementPosition.BottomCenter,
                SkipDelay = 3,
                CloseButtonArea = 0.2,
            };
            var events = Record(interstitial);

            // Show before any load fails with its own message, and the first LoadAd fails because
            // neither ID is set. Once EndpointID is set the load succeeds, Loaded is true, and
            // Show raises displayed.
            interstitial.Show();
            interstitial.LoadAd();
            interstitial.EndpointID = "e1";
            interstitial.LoadAd();
            var loaded = interstitial.Loaded;
            interstitial.Show();

            Assert.True(loaded);
            Assert.Equal(new[]
            {
                "failed:Failed to show: no ad is loaded.",
                "failed:Failed to load: neither placement ID nor endpoint ID is set.",
                "loaded:",
                "displayed",
            }, events);
        }

        [Fact]
        public void RewardedShowGivesTheReward()
        {
            using var rewarded = new RewardedAd { PlacementID = "level-end", SoundButtonVisible = true };
            var events = Record(rewarded);

            // Each Show raises displayed, then a reward whose type is the placement ID. The count
            // goes up by one per show, 1 then 2.
            rewarded.LoadAd();
            rewarded.Show();
            rewarded.Show();

            Assert.Equal(new[] { "loaded:", "displayed", "reward:level-endx1", "displayed", "reward:level-endx2" }, events);
        }

        [Fact]
        public void NativeAdCarriesItsAssetsAndReportsTheUser()
        {
            INativeAd ad = null;
            // Every text and URL of the returned ad contains the endpoint ID "feed", for example
            // the title "Ad from feed".
            using var loader = new AdUnitData { endpointID = "feed" }.BuildAdLoader();
            // The following lines use ad at once, so the callback has run before LoadAd returns.
            loader.LoadAd((nativeAd, error) => ad = nativeAd);
            var events = new List<string>();
            ad.OnAdImpression += () => events.Add("impression");
            ad.OnAdClicked += () => events.Add("clicked");
            ad.OnAdExpired += () => events.Add("expired");

            // RegisterView with one view and no clickable views returns true, and impression is
            // recorded before the user actions. Actions 1 and 6 then record clicked and expired.
            var registered = ad.RegisterView(new GameObject(), new GameObject[0]);
            StandInUserAction(1);
            StandInUserAction(6);

            Assert.True(registered);
            Assert.Equal(new[] { "impression", "clicked", "expired" }, events);
            Assert.Equal("Ad from feed", ad.Titles.Single().Text);
            // Images come back icon first, then main, while ImageUrl and IconUrl each pick their
            // image by type.
            Assert.Equal(new ImageContentType?[] { ImageContentType.Icon, ImageContentType.Main }, ad.Images.Select(i => i.ImageType));
            Assert.Equal(new DataContentType?[] { DataContentType.Sponsored, DataContentType.CallToAction }, ad.DataObjects.Select(d => d.DataType));
            Assert.Equal(("https://ads.invalid/feed/main.png", "https://ads.invalid/feed/icon.png"), (ad.ImageUrl, ad.IconUrl));
            Assert.Equal(("Sponsored by feed", "Open feed"), (ad.SponsoredBy, ad.CallToAction));
            ad.Dispose();
        }
    }
}
