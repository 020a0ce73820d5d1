/*
 * Captures the current settings of an ISdkProxy as plain serializable values and compares them
 * either with another snapshot or with an SdkConfig. Against a config, only fields the config
 * actually sets are checked, so the result tells whether applying that config took effect;
 * UnequalFields names the mismatching fields and Equals(SdkConfig) is true when there are none.
 * Snapshot-to-snapshot equality also covers the SDK and OM SDK version strings, which a config
 * cannot set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyvaNix.Api
{
    [Serializable]
    public class SdkConfigSnapshot: IEquatable<SdkConfigSnapshot>, IEquatable<SdkConfig>
    {
        public bool debugRequests;
        public bool assignNativeAssetID;
        public LogLevel logLevel;
        public List<ExternalUserID> externalUserIds;
        
        public string sdkVersion;
        public string omSdkVersion;
        public double timeoutSeconds;
        public double adRequestTimeoutSeconds;
        public double adRequestTimeoutSecondsPreRenderContent;
            
        /// <summary>
        /// Reads every property once; timeouts are stored as TotalSeconds and the external IDs are
        /// copied into a new list by ToList.
        /// </summary>
        public SdkConfigSnapshot(ISdkProxy sdkProxy)
        {
            debugRequests = sdkProxy.DebugRequests;
            assignNativeAssetID = sdkProxy.AssignNativeAssetID;
            logLevel = sdkProxy.LogLevel;
            externalUserIds = sdkProxy.ExternalUserIds.ToList();
            
            sdkVersion = sdkProxy.SdkVersion;
            omSdkVersion = sdkProxy.OmSdkVersion;
            timeoutSeconds = sdkProxy.Timeout.TotalSeconds;
            adRequestTimeoutSeconds = sdkProxy.AdRequestTimeout.TotalSeconds;
            adRequestTimeoutSecondsPreRenderContent = sdkProxy.AdRequestTimeoutPreRenderContent.TotalSeconds;
        }

        /// <summary>
        /// Each dictionary entry is a check returning true when the config leaves that field unset
        /// or its value matches; names of failing checks come out, minus those in fieldsToIgnore.
        /// The result is lazy, so checks run again on each enumeration against the current field
        /// values. Keys are the config's names, e.g. timeout rather than timeoutSeconds, and
        /// timeouts match within 0.001 s: a config 2.0005 against a snapshot 2.0 passes.
        /// </summary>
        public IEnumerable<string> UnequalFields(SdkConfig other, string[] fieldsToIgnore = null)
        {
            return new Dictionary<string, Func<bool>>
                {
                    { nameof(debugRequests), () =>  other.debugRequests == OptionalBool.NotAssigned || other.debugRequests.IsTrue() == debugRequests },
                    { nameof(assignNativeAssetID), () => other.assignNativeAssetID == OptionalBool.NotAssigned || other.assignNativeAssetID.IsTrue() == assignNativeAssetID },
                    { nameof(logLevel), () => !other.logLevel.enabled || other.logLevel.value == logLevel },
                    { nameof(SdkConfig.timeout), () => !other.timeout.enabled || Math.Abs(other.timeout.value - timeoutSeconds) < 0.001 },
                    { nameof(SdkConfig.adRequestTimeout), () => !other.adRequestTimeout.enabled || Math.Abs(other.adRequestTimeout.value - adRequestTimeoutSeconds) < 0.001 },
                    { nameof(SdkConfig.adRequestTimeoutPreRenderContent), () => !other.adRequestTimeoutPreRenderContent.enabled || Math.Abs(other.adRequestTimeoutPreRenderContent.value - adRequestTimeoutSecondsPreRenderContent) < 0.001 },
                    { nameof(externalUserIds), () =>
                        {
                            // A null list in the config means the IDs were not set, which matches
                            // anything.
                            if (other.externalUserIds is null)
                            {
                                return true;
                            }

                            // An empty config list is checked too and matches only an empty
                            // snapshot list.
                            if (other.externalUserIds.Count != externalUserIds.Count)
                            {
                                return false;
                            }

                            for (int i = 0, count = externalUserIds.Count; i < count; i++)
                            {
                                var externalUserId = other.externalUserIds[i];
                                // Compared position by position, so the same IDs in a different
                                // order count as unequal. Both entries pass through
                                // WithoutDefaults, as Apply sends the config's that way.
                                if (externalUserId.WithoutDefaults.Equals(externalUserIds[i].WithoutDefaults) == false)
                                {
                                    return false;
                                }
                            }

                            return true;
                        }
                    }
                }
                .Where(x => x.Value() == false)
                .Select(x => x.Key)
                .Where(x => fieldsToIgnore?.Contains(x) != true);
        }
        
        /// <summary>
        /// Uses no ignore list, so every set field must match.
        /// </summary>
        public bool Equals(SdkConfig other) => !UnequalFields(other).Any();
        /// <summary>
        /// External IDs must match in the same order and exactly, with no WithoutDefaults step;
        /// timeouts pass when less than one second apart, e.g. 5.0 and 5.9.
        /// </summary>
        public bool Equals(SdkConfigSnapshot other) =>
            debugRequests == other.debugRequests &&
            assignNativeAssetID == other.assignNativeAssetID &&
            logLevel == other.logLevel &&
            externalUserIds.SequenceEqual(other.externalUserIds) &&
            sdkVersion == other.sdkVersion &&
            omSdkVersion == other.omSdkVersion &&
            Math.Abs(timeoutSeconds - other.timeoutSeconds) < 1.0 &&
            Math.Abs(adRequestTimeoutSeconds - other.adRequestTimeoutSeconds) < 1.0 &&
            Math.Abs(adRequestTimeoutSecondsPreRenderContent - other.adRequestTimeoutSecondsPreRenderContent) < 1.0;

        /// <summary>
        /// Dispatches on the runtime type, so a snapshot can be equal to an SdkConfig as well as to
        /// another snapshot.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj switch
            {
                SdkConfig sdkConfig => Equals(sdkConfig),
                SdkConfigSnapshot sdkConfigSnapshot => Equals(sdkConfigSnapshot),
                _ => false
            };
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(debugRequests);
            hashCode.Add(assignNativeAssetID);
            hashCode.Add(logLevel);
            // IDs are hashed in list order, matching the ordered comparison in
            // Equals(SdkConfigSnapshot).
            foreach (var externalUserId in externalUserIds)
            {
                hashCode.Add(externalUserId);
            }
            hashCode.Add(sdkVersion);
            hashCode.Add(omSdkVersion);
            hashCode.Add(timeoutSeconds);
            hashCode.Add(adRequestTimeoutSeconds);
            hashCode.Add(adRequestTimeoutSecondsPreRenderContent);
            return hashCode.ToHashCode();
        }
    }
}
