/*
 * Tests run with the host set to the iPhone platform. They check that ad events reach only their
 * own unit and stop after disposal, that a native loader with no placement answers with an error,
 * how targeting data reports unequal fields, and that IDs and keywords read back in order.
 */
using System.Collections.Generic;
using System.Linq;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using CyvaNix.Api.Native.Data.Response;
using UnityEngine;
using Xunit;

namespace CyvaNix.Tests
{
    /// <summary>The rules the iOS part rests on: callbacks by unit ID, disposal, and values read back by count and index.</summary>
    public class IOSRuleTests : TestHost
    {
        public IOSRuleTests() : base(RuntimePlatform.IPhonePlayer)
        {
        }

        [Fact]
        public void EventsReachOnlyTheUnitTheyAreForAndNoneAfterDispose()
        {
            using var first = new RewardedAd();
            var second = new RewardedAd();
            var firstEvents = Record(first);
            var secondEvents = Record(second);

            // The event raised here must appear only in second's record.
            IOSJobTests.StandInUserAction(1);
            second.Dispose();
            // Once second is disposed, this call adds nothing, so secondEvents keeps one entry.
            IOSJobTests.StandInUserAction(2);

            Assert.Empty(firstEvents);
            Assert.Equal(new[] { "clicked" }, secondEvents);
        }

        [Fact]
        public void NativeLoadWithoutPlacementAnswersWithAnErrorAndNoAd()
        {
            INativeAd ad = null;
            AdError? error = null;
            // A placement ID of a single space is expected to count as unset.
            using var loader = new AdUnitData { placementID = " " }.BuildAdLoader();

            loader.LoadAd((nativeAd, adError) => (ad, error) = (nativeAd, adError));

            // Asserting right after LoadAd expects the callback to have run already, with a null
            // ad and an error.
            Assert.Null(ad);
            Assert.Equal("Failed to load: neither placement ID nor endpoint ID is set.", error?.Message);
        }

        [Fact]
        public void TargetingDataComparesTheIOSOnlyFieldsOnIOS()
        {
            var lhs = new TargetingData { itunesID = "1", userExtJson = "{\"a\":1}" };
            var rhs = new TargetingData { itunesID = "2", userExtJson = "{\"a\":2}" };

            // userExtJson is expected first, with both values, and then itunesID, by name only.
            Assert.Equal(new[] { "userExtJson({\"a\":1} != {\"a\":2})", "itunesID" }, lhs.UnequalFields(rhs));
        }

        [Fact]
        public void ExternalIdsAndKeywordsAreReadBackByCountAndIndex()
        {
            var ids = new[]
            {
                new ExternalUserID { source = "a.com", identifier = "1", aType = 3, ext = "{\"k\":1}" },
                new ExternalUserID { source = "b.com", identifier = "2" },
            };

            Dorralix.Targeting.ExternalUserIds = ids;
            // Sdk gets the list reversed, so each read-back shows its own order.
            Dorralix.Sdk.ExternalUserIds = ids.Reverse();
            Dorralix.Targeting.AddKeyword("k1");
            Dorralix.Targeting.AddKeyword("k2");
            // k1 added twice must appear once, before k2. The filter skips keywords not starting
            // with k.
            Dorralix.Targeting.AddKeyword("k1");

            Assert.Equal(ids, Dorralix.Targeting.ExternalUserIds);
            Assert.Equal(ids.Reverse(), Dorralix.Sdk.ExternalUserIds);
            Assert.Equal(new[] { "k1", "k2" }, Dorralix.Targeting.Keywords.Where(k => k.StartsWith("k")));
        }
    }
}
