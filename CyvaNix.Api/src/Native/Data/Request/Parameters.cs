/*
 * Holds the serializable settings for a native ad request: assets, event trackers, context and
 * placement type, optional counts and flags, and an extension slot. Warnings aggregates validation
 * messages from the nested parts in a fixed order: assets, then trackers, then placementCount,
 * sequence and ext. Each message is prefixed with the field it came from, so the path reads from
 * this struct downward. The enum fields and OptionalBool flags are not checked here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyvaNix.Api.Native.Data.Request
{
    [Serializable]
    public struct Parameters
    {
        [Tooltip("An array of Asset Objects.\nAny bid response must comply with the array of elements expressed in the bid request.\nORTB: assets")]
        public Assets assets;

        [Tooltip("Specifies what type of event tracking is supported.\nORTB: eventtrackers")]
        public EventTrackers eventTrackers;

        [Tooltip("The context in which the ad appears.\nORTB: context")]
        public ContextType contextType;

        [Tooltip("A more detailed context in which the ad appears\nORTB: contextsubtype")]
        public ContextSubType contextSubType;

        [Tooltip("The design/format/layout of the ad unit.\nORTB: plcmttype")]
        public PlacementType placementType;

        [Tooltip("The number of identical placements in this Layout.\nORTB: plcmtcnt")]
        public SerializableOptional<int> placementCount;

        [Tooltip("0 for the first ad, 1 for the second ad, and so on.\nORTB: seq")]
        public SerializableOptional<int> sequence;

        [Tooltip("Whether the supply source / impression supports returning an assetsurl instead of an asset object.\nORTB: aurlsupport")]
        public OptionalBool assetUrlSupport;

        [Tooltip("Whether the supply source / impression supports returning a dco url instead of an asset object.\nORTB: durlsupport")]
        public OptionalBool dUrlSupport;

        [Tooltip("Set to 1 when the native ad supports buyer-specific privacy notice.\nORTB: privacy")]
        public OptionalBool privacy;

        [Tooltip("An optional extension for additional data.\nORTB: ext")]
        public ExtSlot ext;

        [Serializable]
        public enum ContextType
        {
            None = 0,
            Content = 1,
            Social = 2,
            Product = 3,
            Custom = 500,
        }

        public enum ContextSubType
        {
            None = 0,
            General = 10,
            Article = 11,
            Video = 12,
            Audio = 13,
            Image = 14,
            UserGenerated = 15,
            Social = 20,
            Email = 21,
            ChatInstantMessage = 22,
            SellingProduct = 30,
            AppStore = 31,
            ReviewSite = 32,
            Custom = 500,
        }

        [Serializable]
        public enum PlacementType
        {
            None = 0,
            FeedContent = 1,
            AtomicContent = 2,
            OutsideContent = 3,
            RecommendationWidget = 4,
            Custom = 500,
        }

        /// <summary>
        /// This is a lazy iterator, so nothing is validated until it is enumerated, and each
        /// enumeration re-runs every check.
        /// </summary>
        internal readonly IEnumerable<string> Warnings
        {
            get
            {
                // Nested messages become paths such as "assets.titles[0].length -- Positive number
                // expected. Got (0).".
                foreach (var warning in assets.Warnings)
                {
                    yield return $"assets.{warning}";
                }
                // Tracker messages read "eventTrackers.[1].methods -- ...", with a dot before the
                // bracket because EventTrackers starts its prefix with the index.
                foreach (var warning in eventTrackers.Warnings)
                {
                    yield return $"eventTrackers.{warning}";
                }
                // The property pattern binds only when Warning() returns non-null, so a null
                // result adds no message.
                if (placementCount.Warning() is { } placementCountWarning)
                {
                    yield return $"{nameof(placementCount)} -- {placementCountWarning}";
                }
                if (sequence.Warning() is { } sequenceWarning)
                {
                    yield return $"{nameof(sequence)} -- {sequenceWarning}";
                }
                // Extension messages are joined with a dash separator rather than a dot path.
                foreach (var warning in ext.Warnings)
                {
                    yield return $"ext -- {warning}";
                }
            }
        }
    }
}
