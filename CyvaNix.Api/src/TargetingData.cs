/*
 * Holds OpenRTB-style targeting values edited in the Unity inspector, writes them onto an
 * ITargetingProxy, reads them back as a snapshot, and reports which fields differ. Apply copies
 * only filled-in values, TakeSnapshot reads each proxy property and tolerates ones the platform
 * lacks, and UnequalFields compares two instances, treating lists as sets and checking the
 * iOS-only fields only when running on iPhone. Applying one instance and comparing it with a
 * snapshot thus shows which values the proxy did not keep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using RuntimePlatform = UnityEngine.RuntimePlatform;

namespace CyvaNix.Api
{
    /// <summary>
    /// ORTB2.4: https://github.com/InteractiveAdvertisingBureau/openrtb
    /// </summary>
    [Serializable]
    public class TargetingData: IEquatable<TargetingData>
    {
        [Header("User"), Tooltip("ORTB: user.customdata")]
        public string userCustomData = default;
        [Tooltip("ORTB: user.geo.lat, user.geo.lon")]
        public SerializableOptional<Vector2> coordinate = default;
        [Tooltip("user.keywords")]
        public List<string> keywords = default;
        [Tooltip("ORTB: usr.ext.eids")]
        public List<ExternalUserID> externalUserIds = default;
        
        [Header("User (iOS)"), Tooltip("ORTB: user.ext")]
        public ExtSlot userExtJson = default;
        [Header("Application"), Tooltip("ORTB: app.domain")]
        public string domain = default;
        [Tooltip("ORTB: app.publisher.name")]
        public string publisherName = default;
        [Tooltip("ORTB: app.storeurl")]
        public string storeURL = default;
        [Header("Application (iOS)"), Tooltip("ORTB: app.bundle")]
        public string itunesID = default;
        [Tooltip("ORTB: imp[].ext.skadn.sourceapp")]
        public string sourceApp = default;
        /// <summary>
        /// NotAssigned here matches any value in the other instance during comparison.
        /// </summary>
        [Header("Regulations"), Tooltip("ORTB: regs.coppa")]
        public OptionalBool isSubjectToCOPPA = default;

        /// <summary>
        /// Builds a check per field, runs them lazily in order, and yields each failing field's
        /// name, with details appended for lists and the user ext JSON. For example keywords [a, b]
        /// against [b, c] give keywords(+'a',-'c'), + marking entries only here and - entries only
        /// in other.
        /// </summary>
        public IEnumerable<string> UnequalFields(TargetingData other, string[] fieldsToIgnore = default)
        {
            // The platform is read once per call, when the checks are built, not each time the
            // result is enumerated.
            var isIOS = Application.platform == RuntimePlatform.IPhonePlayer;
            var isNotIOS = !isIOS;
            // Shared scratch list: a failing check adds its details, and the Select below moves
            // them into that field's key and clears it before the next check runs, which relies on
            // LINQ streaming one entry at a time.
            var subFields = new List<string>();
            return new Dictionary<string, Func<bool>>
                {
                    { nameof(userCustomData), () => userCustomData == other.userCustomData },
                    { nameof(coordinate), () => coordinate.Equals(other.coordinate) },
                    { nameof(keywords), () => DumpSetDiff(subFields, keywords, other.keywords) },
                    { nameof(externalUserIds), () => DumpSetDiff(subFields, externalUserIds, other.externalUserIds, x => x.WithoutDefaults) },
                    { nameof(userExtJson), () =>
                        {
                            // Off iOS the ext JSON is not compared at all; on iOS a non-null
                            // message from GetDiffMessage marks it unequal and becomes its detail.
                            if (isIOS)
                            {
                                var joined = userExtJson.GetDiffMessage(other.userExtJson);
                                if (joined != null)
                                {
                                    subFields.Add(joined);
                                    return false;
                                }
                            }

                            return true;
                        }
                    },
                    { nameof(domain), () => domain == other.domain },
                    { nameof(publisherName), () => publisherName == other.publisherName },
                    { nameof(storeURL), () => storeURL == other.storeURL },
                    { nameof(itunesID), () => isNotIOS || itunesID == other.itunesID },
                    { nameof(sourceApp), () => isNotIOS || sourceApp == other.sourceApp },
                    { nameof(isSubjectToCOPPA), () => isSubjectToCOPPA == OptionalBool.NotAssigned || isSubjectToCOPPA == other.isSubjectToCOPPA },
                }
                .Where(x => x.Value() == false)
                .Select(x => x.Key)
                .Select(diffKey =>
                    {
                        // Ignored fields still take and clear their details, so these do not leak
                        // into the next reported key.
                        var success = fieldsToIgnore is not null && fieldsToIgnore.Contains(diffKey);
                        var key = subFields.Count > 0 ? $"{diffKey}({string.Join(',', subFields)})" : diffKey;
                        subFields.Clear();
                        return (key, success);
                    })
                .Where(x => x.success == false)
                .Select(x => x.key);
        }

        /// <summary>
        /// Null is never equal; the same reference skips the field checks.
        /// </summary>
        public bool Equals(TargetingData other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || !UnequalFields(other).Any();
        }

        /// <summary>
        /// Appends each difference to diffSink and returns true when there were none, the form a
        /// dictionary check needs.
        /// </summary>
        private static bool DumpSetDiff<T>(List<string> diffSink, List<T> lhs, List<T> rhs, Func<T, T> transformer = default)
        {
            var changes = SetDiff(lhs, rhs, transformer).ToList();
            if (changes.Count > 0)
            {
                diffSink.AddRange(changes);
            }

            return changes.Count <= 0;
        }
        
        /// <summary>
        /// Null lists count as empty and both sides pass through transformer first; membership uses
        /// Contains, so order and duplicates are ignored: [a, a] against [a] gives no difference.
        /// Entries print with ToString, which for ExternalUserID is its JSON.
        /// </summary>
        private static IEnumerable<string> SetDiff<T>(List<T> lhs, List<T> rhs, Func<T, T> transformer = default)
        {
            T[] left = lhs?.Select(transformer ?? (x => x)).ToArray() ?? Array.Empty<T>();
            T[] right = rhs?.Select(transformer ?? (x => x)).ToArray() ?? Array.Empty<T>();
            return left.Where(x => !right.Contains(x)).Select(x => $"+'{x}'")
                .Concat(right.Where(x => !left.Contains(x)).Select(x => $"-'{x}'"));
        }
        
        public override bool Equals(object obj) => obj is TargetingData other && Equals(other);
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(userCustomData);
            hashCode.Add(coordinate);
            // Lists are compared as sets, so they are hashed by their count of distinct entries.
            hashCode.Add(keywords?.Distinct().Count() ?? 0);
            hashCode.Add(externalUserIds?.Select(x => x.WithoutDefaults).Distinct().Count() ?? 0);
            hashCode.Add(domain);
            hashCode.Add(publisherName);
            hashCode.Add(storeURL);
            // As in UnequalFields, the iOS-only fields count only on iOS; isSubjectToCOPPA is left
            // out, since NotAssigned on this side matches any value.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                hashCode.Add(userExtJson.JsonString);
                hashCode.Add(itunesID);
                hashCode.Add(sourceApp);
            }
            return hashCode.ToHashCode();
        }
    }
    
    public static class TargetingProxyExtensions
    {
        /// <summary>
        /// Copies only non-blank strings, a non-empty ID list and an enabled coordinate onto the
        /// proxy, leaving other proxy values as they are; COPPA is the exception and is always
        /// assigned, so NotAssigned also overwrites the proxy's value.
        /// </summary>
        public static void Apply(this ITargetingProxy targetingProxy, TargetingData targetingData)
        {
            if (string.IsNullOrWhiteSpace(targetingData.userCustomData) == false)
            {
                targetingProxy.UserCustomData = targetingData.userCustomData;
            }
                    
            var externalUserIds = targetingData.externalUserIds;
            if (externalUserIds is {Count: > 0})
            {
                // Entries are normalized with WithoutDefaults, the same form UnequalFields
                // compares.
                targetingProxy.ExternalUserIds = externalUserIds.Select(x => x.WithoutDefaults);
            }
                    
            var userExtJson = targetingData.userExtJson.JsonString;
            // Unlike the other strings, an empty non-null JSON text is still sent.
            if (userExtJson != null)
            {
                targetingProxy.UserExtJson = userExtJson;
            }

            if (string.IsNullOrWhiteSpace(targetingData.publisherName) == false)
            {
                targetingProxy.PublisherName = targetingData.publisherName;
            }
                    
            if (string.IsNullOrWhiteSpace(targetingData.sourceApp) == false)
            {
                targetingProxy.SourceApp = targetingData.sourceApp;
            }
                    
            if (string.IsNullOrWhiteSpace(targetingData.storeURL) == false)
            {
                targetingProxy.StoreURL = targetingData.storeURL;
            }

            if (string.IsNullOrWhiteSpace(targetingData.domain) == false)
            {
                targetingProxy.Domain = targetingData.domain;
            }
                    
            if (string.IsNullOrWhiteSpace(targetingData.itunesID) == false)
            {
                targetingProxy.ItunesID = targetingData.itunesID;
            }

            if (targetingData.coordinate.enabled)
            {
                targetingProxy.Coordinate = targetingData.coordinate;
            }

            targetingProxy.IsSubjectToCOPPA = targetingData.isSubjectToCOPPA.ToNullableBool();
                    
            var keywords = targetingData.keywords;
            if (keywords is {Count: > 0})
            {
                // Blank keywords are dropped, and the rest go through AddKeyword one by one rather
                // than replacing a list.
                foreach (var keyword in keywords.Where(keyword => string.IsNullOrWhiteSpace(keyword) == false))
                {
                    targetingProxy.AddKeyword(keyword);
                }
            }
        }

        /// <summary>
        /// Each property is read in its own action so that one throwing
        /// PlatformNotSupportedException leaves only that field at its default while the others are
        /// still read; any other exception propagates.
        /// </summary>
        public static TargetingData TakeSnapshot(this ITargetingProxy targetingProxy)
        {
            var result = new TargetingData();
            foreach (var makeSnapshot in new Action[]
                     {
                         () => result.userCustomData = targetingProxy.UserCustomData,
                         () => result.coordinate = targetingProxy.Coordinate,
                         () => result.keywords = targetingProxy.Keywords.ToList(),
                         () => result.externalUserIds = targetingProxy.ExternalUserIds.ToList(),
                         () => result.userExtJson = targetingProxy.UserExtJson,
                         () => result.domain = targetingProxy.Domain,
                         () => result.publisherName = targetingProxy.PublisherName,
                         () => result.storeURL = targetingProxy.StoreURL,
                         () => result.itunesID = targetingProxy.ItunesID,
                         () => result.sourceApp = targetingProxy.SourceApp,
                         () => result.isSubjectToCOPPA = targetingProxy.IsSubjectToCOPPA.ToOptionalBool(),
                     })
            {
                try
                {
                    makeSnapshot.Invoke();
                }
                catch (PlatformNotSupportedException)
                {
                   // platform doesn't support some field
                }
            }
            return result;
        }
    }
}
