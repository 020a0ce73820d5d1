/*
 * Checks, on the Android platform, the rules of the bridge to the Java SDK. It covers how each C#
 * enum maps to a Java constant and back, and how a failed Java load becomes an error message with
 * its stack and cause. It also covers how external user IDs, keywords and nullable targeting
 * values come back from Java, and which native request fields reach the Java config. Two tests
 * clear the ID lists they set by assigning null, so later tests in the same process start with no
 * IDs; tests in this process run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidDevice;
using CyvaNix.Android;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using CyvaNix.Api.Native.Data.Response;
using com.dorralix.sdk.api.adunits;
using UnityEngine;
using Xunit;

namespace CyvaNix.Tests
{
    /// <summary>The rules the Android part rests on: enum mapping, Java errors, Java collections and the native request.</summary>
    public class AndroidRuleTests : TestHost
    {
        /// <summary>
        /// Passes Android to TestHost, which sets Application.platform before the test body uses
        /// CyvaNix.
        /// </summary>
        public AndroidRuleTests() : base(RuntimePlatform.Android)
        {
        }

        /// <summary>
        /// Finds the IJavaEnum registered for T in SdkEnums.JavaEnums. Single throws when T has no
        /// entry or more than one, so an unregistered enum fails at lookup and not at the
        /// assertion.
        /// </summary>
        private static IJavaEnum JavaEnumOf<T>() => SdkEnums.JavaEnums.Single(e => e.EnumType == typeof(T));

        [Fact]
        public void UnmappedEnumValuesGiveNullOnlyWhenAllowedAndUnknownJavaConstantsReadBackAsNull()
        {
            // None converts to a Java null, without throwing, on the enums where that is allowed;
            // ContextType and AdFormat are the two checked here.
            Assert.Null(JavaEnumOf<Parameters.ContextType>().Converter(Parameters.ContextType.None));
            Assert.Null(JavaEnumOf<AdFormat>().Converter(AdFormat.None));
            // A value with no Java counterpart, such as AdFormat.Native or DataContentType.Likes,
            // throws ArgumentException instead of giving null.
            Assert.Throws<ArgumentException>(() => JavaEnumOf<AdFormat>().Converter(AdFormat.Native));
            Assert.Throws<ArgumentException>(() => JavaEnumOf<DataContentType>().Converter(DataContentType.Likes));

            // The Java LogLevel constant is disposed by using. Passing it to AdPosition's Reverter
            // shows that a constant from another Java enum reads back as null rather than
            // throwing.
            using var logLevel = JavaEnumOf<LogLevel>().Converter(LogLevel.Warning);
            Assert.Null(JavaEnumOf<AdPosition>().Reverter(logLevel));
        }

        [Fact]
        public void JavaErrorsDescribeTheirStackAndCauseChain()
        {
            // The banner has neither a placement ID nor an endpoint ID, so LoadAd fails on the
            // Java side and OnAdFailed carries the Java error text.
            using var banner = new BannerAd(AdSize.Banner);
            string message = null;
            // The asserts read message right after LoadAd, so the test relies on OnAdFailed firing
            // before LoadAd returns.
            banner.OnAdFailed += error => message = error?.Message;

            banner.LoadAd();

            // The message is the outer error, then the separator, then its cause, so exactly two
            // sections means one cause in the chain. The first section holds the outer message and
            // Java stack frames such as " - AndroidDevice.AdUnit.loadAd". The cause section begins
            // with a new line.
            var sections = message.Split(new[] { "----- ----- caused by ----- -----" }, StringSplitOptions.None);
            Assert.Equal(2, sections.Length);
            Assert.StartsWith("Ad request failed.", sections[0]);
            Assert.Contains(" - AndroidDevice.AdUnit.loadAd", sections[0]);
            Assert.StartsWith(Environment.NewLine + "Neither placement ID nor endpoint ID is set.", sections[1]);
        }

        [Fact]
        public void ExternalUserIdsRoundTripWithAndWithoutExtAndAType()
        {
            // The first ID fills every field, including aType and an ext JSON object. The second
            // leaves both unset, so the Java side is exercised with and without them.
            var ids = new[]
            {
                new ExternalUserID { source = "a.com", identifier = "1", aType = 2, ext = "{\"rtiPartner\":\"TDID\",\"n\":3}" },
                new ExternalUserID { source = "b.com", identifier = "2" },
            };

            Dorralix.Sdk.ExternalUserIds = ids;
            var readBack = Dorralix.Sdk.ExternalUserIds.ToList();
            // After clearing with null, reading back must give an empty sequence, not null, and
            // later tests start with no IDs.
            Dorralix.Sdk.ExternalUserIds = null;

            // Assert.Equal compares element by element, so this relies on ExternalUserID comparing
            // by value and on Java keeping the order.
            Assert.Equal(ids, readBack);
            Assert.Empty(Dorralix.Sdk.ExternalUserIds);
        }

        [Fact]
        public void TargetingStoresIdsBySourceAndClearsThemWithNull()
        {
            // A second list with the same source replaces that source's identifier, so one entry
            // for a.com remains and it holds "2".
            Dorralix.Targeting.ExternalUserIds = new[] { new ExternalUserID { source = "a.com", identifier = "1" } };
            Dorralix.Targeting.ExternalUserIds = new[] { new ExternalUserID { source = "a.com", identifier = "2" } };
            var stored = Dorralix.Targeting.ExternalUserIds.Single(x => x.source == "a.com").identifier;

            Dorralix.Targeting.ExternalUserIds = null;

            Assert.Equal("2", stored);
            Assert.Empty(Dorralix.Targeting.ExternalUserIds);
        }

        [Fact]
        public void KeywordsAreAddedOnceAndCoordinateAndCoppaCanBeAbsent()
        {
            // Adding "a" twice must leave exactly one "a", so repeated keywords are kept once.
            Dorralix.Targeting.AddKeyword("a");
            Dorralix.Targeting.AddKeyword("a");
            // Null for Coordinate and IsSubjectToCOPPA is stored as absent and reads back as null,
            // not as a default value.
            Dorralix.Targeting.Coordinate = null;
            Dorralix.Targeting.IsSubjectToCOPPA = null;

            Assert.Single(Dorralix.Targeting.Keywords, "a");
            Assert.Null(Dorralix.Targeting.Coordinate);
            Assert.Null(Dorralix.Targeting.IsSubjectToCOPPA);
            // The lambda returns the property so Assert.Throws runs the getter; on Android,
            // reading SourceApp throws PlatformNotSupportedException.
            Assert.Throws<PlatformNotSupportedException>(() => Dorralix.Targeting.SourceApp);
        }

        [Fact]
        public void NativeRequestSendsOnlyThePartsThatAreSet()
        {
            // Both fields count as unset. The eventTrackers array is empty, and placementCount
            // holds 3 but its enabled flag is not set, so nothing reaches the Java config.
            var unset = new Parameters { eventTrackers = new EventTracker[0], placementCount = new SerializableOptional<int> { value = 3 } };
            // Every field is set, even where the value is empty, zero or false. An empty assets
            // list that allowEmpty lets through, sequence 0, privacy False and an empty ext array
            // all still reach the Java config.
            var set = new Parameters
            {
                assets = new Assets { allowEmpty = true },
                eventTrackers = new[] { new EventTracker { eventType = EventTracker.EventType.Impression, methods = new[] { EventTracker.TrackingMethod.Js } } },
                contextSubType = Parameters.ContextSubType.Article,
                sequence = 0,
                privacy = OptionalBool.False,
                ext = new ScriptableObject[0],
            };

            var unsetConfig = Load(unset);
            var setConfig = Load(set);

            Assert.Empty(unsetConfig.Values);
            // The config keys come out in the same order as the fields in the initializer above.
            Assert.Equal(new[] { "assets", "eventTrackers", "contextSubType", "sequence", "privacy", "ext" }, setConfig.Values.Keys);
            // allowEmpty sends the empty assets list as a Java ArrayList of size zero. Privacy
            // False arrives as a boxed false, and the empty ext array arrives as the JSON text
            // "[]".
            Assert.Equal(0, ((java.util.ArrayList)setConfig["assets"]).size());
            Assert.Equal(false, setConfig["privacy"]);
            Assert.Equal("[]", setConfig["ext"].ToString());
            // ContextSubType.Article maps to the Java constant whose ToString is "ARTICAL".
            Assert.Equal("ARTICAL", setConfig["contextSubType"].ToString());
        }

        /// <summary>
        /// Builds a native loader for placement "p", runs LoadAd, and returns the config of the
        /// latest DorralixNativeAdUnit from Device.Last. The callback disposes any ad it receives,
        /// and using disposes the loader.
        /// </summary>
        private static com.dorralix.sdk.api.adunits.nativead.request.DorralixNativeAdConfig Load(Parameters parameters)
        {
            using var loader = new AdUnitData { placementID = "p", parameters = parameters }.BuildAdLoader();
            loader.LoadAd((ad, error) => ad?.Dispose());
            return Device.Last<DorralixNativeAdUnit>().Config;
        }
    }
}
