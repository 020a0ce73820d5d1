using System;
using System.Collections.Generic;
using System.Linq;
using AndroidDevice;
using CyvaNix.Android;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using CyvaNix.Api.Native.Data.Response;
using com.dorralix.sdk.api.adunits;
using com.dorralix.sdk.api.adunits.nativead.response;
using AnchoredBanner = com.dorralix.sdk.unity.bridge.api.AnchoredBanner;
using UnityEngine;
using Xunit;

namespace CyvaNix.Tests
{
    /// <summary>The jobs on Android, through the Java bridge to the device and Dorralix Java SDK stand-in.</summary>
    public class AndroidJobTests : TestHost
    {
        /// <summary>
        /// The platform goes to the host here, before the test body builds any CyvaNix object, so
        /// each object below takes its Android path.
        /// </summary>
        public AndroidJobTests() : base(RuntimePlatform.Android)
        {
        }

        [Fact]
        public void InitializedSdkGetsThePartnerKeyAndPostsEventsToItsContext()
        {
            var context = InitializeOnMainThread("android-key");
            // Counted before the load so the last assertion can show that the loaded callback went
            // through this context exactly once.
            var posted = context.Posted;
            using var interstitial = new InterstitialAd { PlacementID = "p1" };
            var events = Record(interstitial);

            interstitial.LoadAd();

            Assert.Equal("android-key", com.dorralix.sdk.api.Dorralix.PartnerKey);
            Assert.Equal(new[] { "loaded:" }, events);
            Assert.Equal(posted + 1, context.Posted);
        }

        [Fact]
        public void SdkSettingsAreAppliedAndReadBack()
        {
            var config = new SdkConfig
            {
                assignNativeAssetID = OptionalBool.True,
                logLevel = LogLevel.Warning,
                adRequestTimeoutPreRenderContent = 4.5f,
                externalUserIds = new List<ExternalUserID> { new ExternalUserID { source = "a.com", identifier = "1", aType = 3, ext = "{\"k\":\"v\",\"n\":2}" } },
            };

            Dorralix.Sdk.Apply(config);

            // An empty list means every field read back from the SDK equals the one applied,
            // including the 4.5 second timeout and the ext JSON holding a string and a number.
            Assert.Empty(new SdkConfigSnapshot(Dorralix.Sdk).UnequalFields(config));
            Assert.Equal(LogLevel.Warning, Dorralix.Sdk.LogLevel);
            Assert.Equal("android-standin-1.0", Dorralix.Sdk.SdkVersion);
        }

        [Fact]
        public void TargetingIsAppliedAndTakenBack()
        {
            var data = new TargetingData
            {
                userCustomData = "custom",
                publisherName = "publisher",
                storeURL = "https://store.invalid/app",
                keywords = new List<string> { "a", "b" },
                coordinate = new Vector2(1.5f, -2),
                isSubjectToCOPPA = OptionalBool.False,
                externalUserIds = new List<ExternalUserID> { new ExternalUserID { source = "b.com", identifier = "2" } },
            };

            Dorralix.Targeting.Apply(data);
            var snapshot = Dorralix.Targeting.TakeSnapshot();
            // Set after the snapshot, so the snapshot must still hold the values from Apply; the
            // read below shows the setter replaces the list rather than adding to it.
            Dorralix.Targeting.ExternalUserIds = new[] { new ExternalUserID { source = "c.com", identifier = "3" } };

            Assert.Empty(data.UnequalFields(snapshot));
            // itunesID is never set, so it reads back as null.
            Assert.Null(snapshot.itunesID);
            Assert.Equal(new Vector2(1.5f, -2), Dorralix.Targeting.Coordinate);
            Assert.Equal("c.com", Dorralix.Targeting.ExternalUserIds.Single().source);
        }

        [Fact]
        public void BannerLoadsShowsReportsTheUserAndIsDestroyedOnDispose()
        {
            Device.BidPrice = 0.25;
            var banner = new BannerAd(AdSize.MediumRectangle)
            {
                PlacementID = "p1",
                AdSizes = new[] { AdSize.Banner, AdSize.Leaderboard },
                AnchoredPosition = AnchoredAdPosition.BottomRight,
                AdPosition = AdPosition.Footer,
                AutoRefreshDelay = TimeSpan.FromSeconds(29.6),
            };
            var events = Record(banner);
            // Fetched before LoadAd, so the Java banner already exists once the BannerAd is
            // constructed.
            var javaBanner = Device.Last<AnchoredBanner>();

            banner.LoadAd();
            banner.Show();
            javaBanner.performClick();
            javaBanner.performClose();
            banner.Hide();
            var refresh = banner.AutoRefreshDelay;
            banner.StopAutoRefresh();
            banner.Dispose();
            // This click comes after Dispose and is missing from the events, so disposing stops
            // the callbacks.
            javaBanner.performClick();
            Device.BidPrice = null;

            Assert.Equal(new[] { "loaded:0.25", "clicked", "closed" }, events);
            Assert.Equal((AnchoredAdPosition.BottomRight, AdPosition.Footer), (banner.AnchoredPosition, banner.AdPosition));
            // 29.6 seconds reads back as 30, a whole number of seconds.
            Assert.Equal(TimeSpan.FromSeconds(30), refresh);
            // The sizes come from AdSizes, Banner 320 and Leaderboard 728 wide; the
            // MediumRectangle given to the constructor is not among them.
            Assert.Equal(new[] { 320, 728 }, javaBanner.AdSizes.Select(x => x.Width));
            Assert.True(javaBanner.Hidden && javaBanner.Destroyed);
        }

        [Fact]
        public void InterstitialFailsWithoutPlacementAndShowsOnceLoaded()
        {
            var interstitial = new InterstitialAd
            {
                AdUnitFormats = new[] { AdFormat.Banner, AdFormat.Video },
                SkipButtonPosition = AdElementPosition.TopRight,
                CloseButtonPosition = AdElementPosition.None,
                SkipDelay = 5,
                AdSizes = new[] { AdSize.Leaderboard },
            };
            var events = Record(interstitial);

            // Show before any load fails first, then a load with neither placement nor endpoint ID
            // fails, which gives the first two events.
            interstitial.Show();
            interstitial.LoadAd();
            // With an endpoint ID set the same object loads, so the earlier failure leaves it
            // usable.
            interstitial.EndpointID = "e1";
            interstitial.LoadAd();
            var loaded = interstitial.Loaded;
            var shown = false;
            interstitial.Show(() => shown = true);
            Device.Last<DorralixInterstitialAdUnit>().performClose();
            interstitial.Dispose();

            Assert.True(loaded && shown);
            Assert.StartsWith("failed:Failed to show: no ad is loaded.", events[0]);
            Assert.StartsWith("failed:Ad request failed.", events[1]);
            Assert.Equal(new[] { "loaded:", "displayed", "closed" }, events.Skip(2));
            // The two formats reach Java as a java.util.HashSet, so its size is 2.
            Assert.Equal(2, ((java.util.HashSet)Device.Last<DorralixInterstitialAdUnit>().Settings["adUnitFormats"]).size());
            Assert.Equal(728, Device.Last<DorralixInterstitialAdUnit>().AdSizes.Single().Width);
        }

        [Fact]
        public void RewardedShowGivesTheReward()
        {
            using var rewarded = new RewardedAd { PlacementID = "level-end", Muted = true, CloseButtonArea = 0.3, AdSizes = new[] { AdSize.Banner } };
            var events = Record(rewarded);
            AdReward? reward = null;
            rewarded.OnReward += r => reward = r;

            rewarded.LoadAd();
            rewarded.Show();

            // The reward string joins the placement and the amount, here level-end and 1.
            Assert.Equal(new[] { "loaded:", "displayed", "reward:level-endx1" }, events);
            Assert.Equal("{\"views\":1}", reward?.ExtJsonString);
            Assert.Equal(320, Device.Last<DorralixRewardedAdUnit>().AdSizes.Single().Width);
        }

        [Fact]
        public void NativeAdFollowsItsRequestAndReportsTheUser()
        {
            var request = new AdUnitData
            {
                placementID = "feed",
                parameters = new Parameters
                {
                    assets = new Assets
                    {
                        titles = new[] { new AssetTitle { length = 7 } },
                        images = new[] { new AssetImage { imageType = AssetImage.ImageType.Icon, minSize = new Vector2Int(50, 50) } },
                        data = new[]
                        {
                            new AssetData { dataType = AssetData.DataType.CallToAction },
                            new AssetData { dataType = AssetData.DataType.Likes, length = 5 },
                        },
                    },
                },
            };
            INativeAd ad = null;
            using var loader = request.BuildAdLoader();
            loader.LoadAd((nativeAd, error) => ad = nativeAd);
            var events = new List<string>();
            ad.OnAdImpression += () => events.Add("impression");
            ad.OnAdClicked += () => events.Add("clicked");
            ad.OnAdExpired += () => events.Add("expired");

            var registered = ad.RegisterView(new GameObject(), new GameObject[0]);
            Device.Last<NativeAd>().performClick();
            var data = ad.DataObjects.Select(d => (d.DataType, d.Value)).ToList();
            ad.Dispose();

            Assert.True(registered);
            // Ad from is seven characters, the title length asked for; LIKES below is five, as
            // asked for the Likes data, while the CallToAction, with no length, comes whole.
            Assert.Equal("Ad from", ad.Titles.Single().Text);
            Assert.Equal(ImageContentType.Icon, ad.Images.Single().ImageType);
            // The icon URL carries the placement and the 50x50 minimum size from the request.
            Assert.Equal("https://ads.invalid/feed/icon/50x50.png", ad.IconUrl);
            // No main image was requested, so there is no image URL.
            Assert.Null(ad.ImageUrl);
            Assert.Equal(new (DataContentType?, string)[] { (DataContentType.CallToAction, "CTATEXT of feed"), (DataContentType.Likes, "LIKES") }, data);
            Assert.Equal("CTATEXT of feed", ad.CallToAction);
            Assert.Equal(new[] { "impression", "clicked", "expired" }, events);
        }

        [Fact]
        public void EveryJavaEnumValueConvertsThereAndBack()
        {
            // Every value each Java enum can convert goes to a Java object and back, and must come
            // back equal.
            foreach (var javaEnum in SdkEnums.JavaEnums)
            {
                foreach (var value in javaEnum.ConvertibleEnumValues)
                {
                    using var javaObject = javaEnum.Converter(value);
                    Assert.Equal(value, javaEnum.Reverter(javaObject));
                }
            }
        }
    }
}
