/*
 * Tests, on the Linux editor platform, the rules of the public data types that do not depend on a
 * device. It covers how SdkConfig and TargetingData are applied to a proxy and compared with a
 * snapshot, and how AdUnitData gathers warnings by field path. It also covers how ExtSlot turns
 * ScriptableObjects and JSON text into JSON, and how OptionalBool and SerializableOptional
 * represent a missing value. Two small proxy classes declared here take what Apply writes, so the
 * tests can see which setters ran and which values were kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using UnityEngine;
using Xunit;

namespace CyvaNix.Tests
{
    /// <summary>The rules in the public data types that every platform's jobs rest on.</summary>
    public class ApiRuleTests : TestHost
    {
        public ApiRuleTests() : base(RuntimePlatform.LinuxEditor)
        {
        }

        /// <summary>
        /// A ScriptableObject with two public fields and a read-only property. Its JSON holds name
        /// then count and leaves Ignored out.
        /// </summary>
        [Serializable]
        private sealed class Bundle : ScriptableObject
        {
            public string name = "x";
            public int count = 2;
            public string Ignored => "property";
        }

        /// <summary>
        /// Adds the setter's name to Set when EndpointID or Timeout is assigned. The other members
        /// are plain properties, so a test reads them back to see whether Apply changed them.
        /// </summary>
        private sealed class RecordingSdkProxy : ISdkProxy
        {
            public readonly List<string> Set = new List<string>();
            public bool DebugRequests { get; set; }
            public string EndpointID { set => Set.Add(nameof(EndpointID)); }
            public bool AssignNativeAssetID { get; set; }
            public LogLevel LogLevel { get; set; }
            /// <summary>
            /// Starts as an empty array, not null, so a snapshot sees an empty ID list.
            /// </summary>
            public IEnumerable<ExternalUserID> ExternalUserIds { get; set; } = new ExternalUserID[0];
            public string SdkVersion => "1";
            public string OmSdkVersion => "1";
            /// <summary>
            /// The getter returns default, which is TimeSpan.Zero, whatever was assigned.
            /// </summary>
            public TimeSpan Timeout { get => default; set => Set.Add(nameof(Timeout)); }
            public TimeSpan AdRequestTimeout { get; set; }
            public TimeSpan AdRequestTimeoutPreRenderContent { get; set; }
        }

        [Fact]
        public void SdkConfigApplySkipsUnsetFieldsAndSnapshotNamesTheUnequalOnes()
        {
            // DebugRequests and LogLevel are set first so the test can see Apply keep them when
            // the config leaves them unset.
            var proxy = new RecordingSdkProxy { DebugRequests = true, LogLevel = LogLevel.Error };
            // Apply treats the whitespace endpoint ID and the empty ID list as unset. No recorded
            // setter runs, and the unset debugRequests leaves DebugRequests true.
            var unset = new SdkConfig { endpointID = " ", externalUserIds = new List<ExternalUserID>() };

            proxy.Apply(unset);

            Assert.Empty(proxy.Set);
            Assert.True(proxy.DebugRequests);
            // Against this config the snapshot differs in three fields. debugRequests is False
            // against true, adRequestTimeout is 3 s against zero, and externalUserIds has one ID
            // against none. logLevel matches as Error, and no other field is reported.
            var wanted = new SdkConfig
            {
                debugRequests = OptionalBool.False,
                logLevel = LogLevel.Error,
                adRequestTimeout = 3f,
                externalUserIds = new List<ExternalUserID> { new ExternalUserID { source = "s" } },
            };
            var snapshot = new SdkConfigSnapshot(proxy);
            Assert.Equal(new[] { "debugRequests", "adRequestTimeout", "externalUserIds" }, snapshot.UnequalFields(wanted));
            // The second argument names fields to skip, so only adRequestTimeout is left.
            Assert.Equal(new[] { "adRequestTimeout" }, snapshot.UnequalFields(wanted, new[] { "debugRequests", "externalUserIds" }));
        }

        [Fact]
        public void TargetingDataComparesListsAsSetsAndIgnoresIOSOnlyFieldsHere()
        {
            // lhs has keywords a and b, rhs has b and c. itunesID and sourceApp also differ but
            // are not reported on this platform.
            var lhs = new TargetingData { keywords = new List<string> { "a", "b" }, itunesID = "1", sourceApp = "x" };
            var rhs = new TargetingData { keywords = new List<string> { "b", "c" }, itunesID = "2" };

            // Keywords are compared as sets. The entry marks what this side has extra with + and
            // what it lacks with -: 'a' is only in lhs and 'c' only in rhs, which gives
            // keywords(+'a',-'c').
            Assert.Equal(new[] { "keywords(+'a',-'c')" }, lhs.UnequalFields(rhs));
            Assert.Empty(lhs.UnequalFields(rhs, new[] { "keywords" }));
            // Order does not count, so b, a equals a, b, and the unset itunesID and sourceApp are
            // not reported either.
            Assert.Empty(new TargetingData { keywords = new List<string> { "b", "a" } }.UnequalFields(lhs));
        }

        [Fact]
        public void TargetingCoppaIsAWildcardOnlyWhenUnsetOnThisSide()
        {
            // An unset isSubjectToCOPPA on the calling side matches any value on the other side. A
            // set value compared with an unset one is reported, so the comparison is not
            // symmetric.
            var unset = new TargetingData();
            var set = new TargetingData { isSubjectToCOPPA = OptionalBool.True };

            Assert.Empty(unset.UnequalFields(set));
            Assert.Equal(new[] { "isSubjectToCOPPA" }, set.UnequalFields(unset));
        }

        /// <summary>
        /// A targeting proxy shaped like the Android one: the ItunesID getter throws and its setter
        /// does nothing, and keywords can only be added. UserCustomData and IsSubjectToCOPPA start
        /// with values so the test can see which ones Apply overwrites.
        /// </summary>
        private sealed class AndroidLikeTargetingProxy : ITargetingProxy
        {
            private readonly List<string> _keywords = new List<string> { "old" };
            public string UserCustomData { get; set; } = "old";
            public IEnumerable<ExternalUserID> ExternalUserIds { get; set; }
            public string UserExtJson { get; set; }
            public string PublisherName { get; set; }
            public string SourceApp { get; set; }
            public string StoreURL { get; set; }
            public string Domain { get; set; }
            public string ItunesID { get => throw new PlatformNotSupportedException(); set { } }
            public Vector2? Coordinate { get; set; }
            public bool? IsSubjectToCOPPA { get; set; } = true;
            public IEnumerable<string> Keywords => _keywords;
            public void AddKeyword(string keyword) => _keywords.Add(keyword);
        }

        [Fact]
        public void TargetingApplyKeepsWhatIsUnsetButCoppaAndSnapshotSkipsUnsupportedFields()
        {
            var proxy = new AndroidLikeTargetingProxy();

            // The blank userCustomData counts as unset, so "old" stays. The empty keyword is
            // skipped while "new" is added after "old", and the empty identifier is stored as
            // null. isSubjectToCOPPA is left unset here, yet Apply changes the proxy's true to
            // null.
            proxy.Apply(new TargetingData
            {
                userCustomData = " ",
                keywords = new List<string> { "new", "" },
                externalUserIds = new List<ExternalUserID> { new ExternalUserID { source = "s", identifier = "" } },
            });
            // ItunesID throws when read, and TakeSnapshot leaves itunesID null instead of failing.
            var snapshot = proxy.TakeSnapshot();

            Assert.Null(proxy.IsSubjectToCOPPA);
            Assert.Equal("old", snapshot.userCustomData);
            Assert.Equal(new[] { "old", "new" }, snapshot.keywords);
            Assert.Null(snapshot.externalUserIds.Single().identifier);
            Assert.Null(snapshot.itunesID);
        }

        [Fact]
        public void AssetsReportNestedWarningsWithTheirPaths()
        {
            // Each entry carries invalid values: image type 2 is outside the enum, minSize.x -1
            // and width -3 are negative, and the second MIME type is empty. In the data entry,
            // dataType is None and length -1 is negative. The tracker lists Image at indexes 0 and
            // 2 and None at 1.
            var parameters = new Parameters
            {
                assets = new Assets
                {
                    images = new[]
                    {
                        new AssetImage { imageType = (AssetImage.ImageType)2, minSize = new Vector2Int(-1, 5), width = -3, mimeTypes = new[] { "image/png", "" } },
                    },
                    data = new[] { new AssetData { dataType = AssetData.DataType.None, length = -1, dataExt = new ScriptableObject[0] } },
                },
                eventTrackers = new[] { new EventTracker { eventType = EventTracker.EventType.Impression, methods = new[] { EventTracker.TrackingMethod.Image, EventTracker.TrackingMethod.None, EventTracker.TrackingMethod.Image } } },
            };

            // The first warning comes from setting both placementID and endpointID. The rest
            // follow the field order, and the duplicate entry is reported last with all of its
            // indexes, [0,2].
            Assert.Equal(new[]
            {
                "placementID/endpointID -- Either (but not both) should be filled.",
                "parameters.assets.images[0].imageType -- 2 is not a valid value.",
                "parameters.assets.images[0].minSize.x -- Negative value (-1).",
                "parameters.assets.images[0].width -- Negative value (-3).",
                "parameters.assets.images[0].mimeTypes[1] -- empty string is not a valid value.",
                "parameters.assets.data[0].dataType -- None is not a valid value.",
                "parameters.assets.data[0].Negative value (-1).",
                "parameters.eventTrackers.[0].methods[1] -- None is not a valid value.",
                "parameters.eventTrackers.[0].methods[0,2] -- duplicate entries for Image.",
            }, new AdUnitData { placementID = "p", endpointID = "e", parameters = parameters }.Warnings);
        }

        [Fact]
        public void EmptyCollectionsWarnUnlessAllowedAndNullTrackersStaySilent()
        {
            // An empty trackers array warns because it will not be sent. Assets with no entries
            // warn unless allowEmpty is true. In allowed the trackers are left unset and raise
            // nothing, and endpointID alone meets the either-or rule.
            var empty = new Parameters { eventTrackers = new EventTracker[0] };
            var allowed = new Parameters { assets = new Assets { allowEmpty = true } };

            Assert.Equal(new[]
            {
                "parameters.assets.allowEmpty -- empty assets array will not be sent.",
                "parameters.eventTrackers.allowEmpty -- empty trackers array will not be sent.",
            }, new AdUnitData { placementID = "p", parameters = empty }.Warnings);
            Assert.Empty(new AdUnitData { endpointID = "e", parameters = allowed }.Warnings);
        }

        [Fact]
        public void ExtSlotSerializesEachModeWithUnitysRules()
        {
            var bundle = new Bundle();
            var destroyed = new Bundle();
            // Destroyed at once, so that casting it to ExtSlot shows how a destroyed object is
            // handled.
            UnityEngine.Object.DestroyImmediate(destroyed);

            // A null object gives no JSON, and one object gives its fields as a JSON object. A
            // destroyed object gives Mode.None on its own and the JSON null inside an array.
            Assert.Null(((ExtSlot)(ScriptableObject)null).JsonString);
            Assert.Equal("{\"name\":\"x\",\"count\":2}", ((ExtSlot)bundle).JsonString);
            Assert.Equal(ExtSlot.Mode.None, ((ExtSlot)destroyed).mode);
            Assert.Equal("[{\"name\":\"x\",\"count\":2},null]", ((ExtSlot)new ScriptableObject[] { bundle, destroyed }).JsonString);
            // With the second argument true, an empty array gives "[", two newlines and "]".
            Assert.Equal("[\n\n]", ExtSlot.ToJsonArrayString(new ScriptableObject[0], true));
            // Text that is only whitespace converts to a slot whose JsonString is null.
            Assert.Null(((ExtSlot)" ").JsonString);
            // An out-of-range mode is reported under parameters.ext with a mode segment.
            // assets.allowEmpty is set so this is the only warning.
            Assert.Equal(new[] { "parameters.ext -- mode -- 7 is not a valid value." },
                new AdUnitData { placementID = "p", parameters = new Parameters { assets = new Assets { allowEmpty = true }, ext = new ExtSlot { mode = (ExtSlot.Mode)7 } } }.Warnings);
        }

        [Fact]
        public void ExtSlotsAreEqualWhenTheirJsonIs()
        {
            // Slots are compared by the JSON they produce. Inline text that matches a Bundle's
            // serialized fields equals a slot built from a new Bundle, and both have the same hash
            // code.
            ExtSlot inline = "{\"name\":\"x\",\"count\":2}";

            Assert.True(inline.Equals((ExtSlot)new Bundle()));
            Assert.Equal(inline.GetHashCode(), ((ExtSlot)new Bundle()).GetHashCode());
            // A default slot equals a Single-mode slot with no object.
            Assert.True(new ExtSlot().Equals(new ExtSlot { mode = ExtSlot.Mode.Single }));
            // Comparison is by text, not by parsed JSON: the extra space makes the slots differ.
            // GetDiffMessage shows both sides joined by " != ".
            Assert.Equal("{\"a\":1} != { \"a\":1}", ((ExtSlot)"{\"a\":1}").GetDiffMessage("{ \"a\":1}"));
        }

        [Fact]
        public void OptionalBoolConvertsBothWaysAndRejectsUnknownValues()
        {
            // NotAssigned maps to null, and False and True map to the matching bool values;
            // ToOptionalBool maps back.
            Assert.Equal(new bool?[] { null, false, true },
                new[] { OptionalBool.NotAssigned, OptionalBool.False, OptionalBool.True }.Select(x => x.ToNullableBool()));
            Assert.Equal(OptionalBool.False, ((bool?)false).ToOptionalBool());
            // IsTrue is false for NotAssigned, so unset counts as not true.
            Assert.False(OptionalBool.NotAssigned.IsTrue());
            // A cast value outside the three members throws ArgumentOutOfRangeException instead of
            // mapping to null.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((OptionalBool)3).ToNullableBool());
        }

        [Fact]
        public void SerializableOptionalIgnoresTheValueWhenDisabled()
        {
            // The implicit conversion from 5 enables the value, so casting to int? gives 5.
            SerializableOptional<int> five = 5;
            // With enabled false, the stored 9 is ignored. The cast gives null, it equals a
            // default optional, and its hash code is 0.
            var leftover = new SerializableOptional<int> { enabled = false, value = 9 };

            Assert.Equal(5, (int?)five);
            Assert.Null((int?)leftover);
            Assert.True(leftover.Equals(new SerializableOptional<int>()));
            Assert.Equal(0, leftover.GetHashCode());
            // Enabled values compare by value, so 5 and 6 differ.
            Assert.False(five.Equals((SerializableOptional<int>)6));
        }
    }
}
