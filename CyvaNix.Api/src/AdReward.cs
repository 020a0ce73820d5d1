/*
 * Immutable reward record of a type name, a count and an extra JSON string, compared field by
 * field with ordinal string equality.
 */
using System;

namespace CyvaNix.Api
{
    public readonly struct AdReward: IEquatable<AdReward>
    {
        public readonly string RewardType;
        public readonly int Count;
        public readonly string ExtJsonString;

        public AdReward(string rewardType, int count, string extJsonString)
        {
            RewardType = rewardType;
            Count = count;
            ExtJsonString = extJsonString;
        }

        public bool Equals(AdReward other) => RewardType == other.RewardType && Count == other.Count && ExtJsonString == other.ExtJsonString;
        public override bool Equals(object obj) => obj is AdReward other && Equals(other);
        public override int GetHashCode() => (RewardType?.GetHashCode() ?? 0) ^ Count ^ (ExtJsonString?.GetHashCode() ?? 0);

        /// <summary>
        /// Starts with the literal text RewardType; count 3, type "gem" and a null ext print
        /// (RewardType 3 x "gem"; Ext: ).
        /// </summary>
        public override string ToString() => $"({nameof(RewardType)} {Count} x \"{RewardType}\"; Ext: {ExtJsonString})";
    }
}
