/*
 * Native-filled reward record that ToAdReward turns into a nullable AdReward; a zero isNull yields
 * null.
 */
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.iOS.Interop.Data
{
    internal struct AdRewardInSDK
    {
        public sbyte isNull;
        public string rewardType;
        public double count;

        public AdReward? ToAdReward()
        {
            if (isNull == 0)
                return null;
            // The double count is truncated toward zero, so 2.9 becomes 2, and the third argument
            // is always null.
            return new AdReward(
                rewardType,
                (int)count,
                null
            );
        }
    }
}
