/*
 * Stands in for SDK setup on unsupported platforms: it ignores the partner key and only logs a
 * warning.
 */
using CyvaNix.Common;
using UnityEngine;

namespace CyvaNix.Unity
{
    internal sealed class DummySdkInitializer : ISdkInitializer
    {
        public void InitializeSdk(string partnerKey)
        {
            Debug.LogWarning($"CyvaNix does not work on this platform. Ads will fail to load.");
        }
    }
}
