/*
 * Runs the public ad and settings jobs on the Linux editor platform. Here every ad load fails with
 * a "does not work on this platform" message that lists the properties the caller customized.
 * Settings and targeting applied here must read back equal, and events raised after
 * InitializeOnMainThread must pass through the context it records. AdUnitData reports its request
 * warnings by path. TestHost.Record captures ad events in the order they fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using CyvaNix.Api.Native.Data.Response;
using UnityEngine;
using Xunit;

namespace CyvaNix.Tests
{
    /// <summary>The jobs on the editor, where CyvaNix falls back to ads that fail with a message.</summary>
    public class EditorJobTests : TestHost
    {
        public EditorJobTests() : base(RuntimePlatform.LinuxEditor)
        {
        }

        [Fact]
        public void InitializedSdkPostsEventsRaisedOffItsThreadToItsContext()
        {
            // The SDK is initialized once per process, so this may return a context created by an
            // earlier test. The post count is taken before loading so the assert checks for
            // exactly one more post.
            var context = InitializeOnMainThread("partner-key");
            var posted = context.Posted;
            using var banner = new BannerAd(AdSize.Banner);
            var events = Record(banner);

            // The failure is posted to the context, which runs it at once, so events already holds
            // it when LoadAd returns.
            banner.LoadAd();

            Assert.Single(events);
            Assert.Equal(posted + 1, context.Posted);
        }

        [Fact]
        public void SdkSettingsAreAppliedAndReadBack()
        {
            // An ext of one space counts as no JSON and reads back as null.
            var config = new SdkConfig
            {
                debugRequests = OptionalBool.True,
                logLevel = LogLevel.Warning,
                timeout = 2.5f,
                externalUserIds = new List<ExternalUserID> { new ExternalUserID { source = "a.com", identifier = "1", ext = " " } },
            };

            Dorralix.Sdk.Apply(config);
            var snapshot = new SdkConfigSnapshot(Dorralix.Sdk);

            // Every field the config sets reads back equal, and two snapshots of unchanged
            // settings are equal with equal hash codes. The float 2.5 becomes 2.5 seconds.
            Assert.Empty(snapshot.UnequalFields(config));
            Assert.Equal(snapshot, new SdkConfigSnapshot(Dorralix.Sdk));
            Assert.Equal(snapshot.GetHashCode(), new SdkConfigSnapshot(Dorralix.Sdk).GetHashCode());
            Assert.True(Dorralix.Sdk.DebugRequests);
            Assert.Equal(TimeSpan.FromSeconds(2.5), Dorralix.Sdk.Timeout);
            Assert.Null(Dorralix.Sdk.ExternalUserIds.Single().ext);
        }

        [Fact]
        public void TargetingIsAppliedAndTakenBack()
        {
            var data = new TargetingData
            {
                userCustomData = "custom",
                keywords = new List<string> { "a", "b", "a" },
                coordinate = new Vector2(1, 2),
                isSubjectToCOPPA = OptionalBool.True,
                domain = "example.com",
            };

            Dorralix.Targeting.Apply(data);
            var snapshot = Dorralix.Targeting.TakeSnapshot();

            Assert.Empty(data.UnequalFields(snapshot));
            // The repeated "a" is kept once. Sorting makes the check independent of the order the
            // keywords come back in.
            Assert.Equal(new[] { "a", "b" }, Dorralix.Targeting.Keywords.OrderBy(x => x));
            Assert.Equal(new Vector2(1, 2), Dorralix.Targeting.Coordinate);
        }

        [Fact]
        public void BannerFailsWithTheValuesItWasGiven()
        {
            // The failure message names the three customized properties with their count and
            // values, in this order, for example AutoRefreshDelay = 00:00:30.
            var banner = new BannerAd(AdSize.Banner)
            {
                PlacementID = "p1",
                AnchoredPosition = AnchoredAdPosition.Bottom,
                AutoRefreshDelay = TimeSpan.FromSeconds(30),
            };
            var events = Record(banner);

            // Only LoadAd raises an event; Show, Hide, StopAutoRefresh and Dispose raise none.
            // AutoRefreshDelay stays at 30 seconds after StopAutoRefresh here.
            banner.LoadAd();
            banner.Show();
            banner.Hide();
            banner.StopAutoRefresh();
            banner.Dispose();

            Assert.Equal(TimeSpan.FromSeconds(30), banner.AutoRefreshDelay);
            Assert.Equal(new[] { "failed:CyvaNix does not work on this platform.\nCustomized values (3) for IBannerAd: " +
                                 "PlacementID = p1, AnchoredPosition = Bottom, AutoRefreshDelay = 00:00:30." }, events);
        }

        [Fact]
        public void InterstitialFailsToLoadAndShowAndDisposesSilently()
        {
            var interstitial = new InterstitialAd { SkipButtonArea = 0.5, Muted = true };
            var events = Record(interstitial);

            // LoadAd and Show both fail with the same message listing the two customized values.
            // Loaded stays false, and Dispose adds no event.
            interstitial.LoadAd();
            interstitial.Show();
            var loaded = interstitial.Loaded;
            interstitial.Dispose();

            Assert.False(loaded);
            var failure = "failed:CyvaNix does not work on this platform.\nCustomized values (2) for IInterstitialAd: SkipButtonArea = 0.5, Muted = True.";
            Assert.Equal(new[] { failure, failure }, events);
        }

        [Fact]
        public void RewardedFailsAndGivesNoRewardWhileDisposing()
        {
            var rewarded = new RewardedAd { EndpointID = "e1" };
            var events = Record(rewarded);

            // Dispose after the failed load raises no reward or other event, so exactly one event
            // is recorded.
            rewarded.LoadAd();
            rewarded.Dispose();

            Assert.StartsWith("failed:CyvaNix does not work on this platform.", Assert.Single(events));
        }

        [Fact]
        public void NativeLoadAnswersWithAnErrorAndNoAd()
        {
            INativeAd ad = null;
            AdError? error = null;
            using var loader = new AdUnitData { placementID = "p1" }.BuildAdLoader();

            // The asserts read both values right after LoadAd, so the callback has run by then. It
            // gets a null ad and an error whose message starts with the platform failure text.
            loader.LoadAd((nativeAd, adError) => (ad, error) = (nativeAd, adError));

            Assert.Null(ad);
            Assert.StartsWith("CyvaNix does not work on this platform.", error?.Message);
        }

        [Fact]
        public void NativeRequestReportsItsWarningsByPath()
        {
            // Neither a placement nor an endpoint is set, title length 0 is not positive, and
            // placementCount -2 is negative. The whitespace ext counts as empty custom JSON, and
            // sequence 0 raises nothing.
            var data = new AdUnitData
            {
                parameters = new Parameters
                {
                    assets = new Assets { titles = new[] { new AssetTitle { length = 0 } } },
                    sequence = 0,
                    placementCount = -2,
                    ext = "  ",
                },
            };

            Assert.Equal(new[]
            {
                "placementID/endpointID -- Either (but not both) should be filled.",
                "parameters.assets.titles[0].length -- Positive number expected. Got (0).",
                "parameters.placementCount -- Negative value (-2).",
                "parameters.ext -- customJsonString -- empty string is not a valid JSON.",
            }, data.Warnings);
        }
    }
}
