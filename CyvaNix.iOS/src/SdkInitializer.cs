/*
 * Forwards initialization with the partner key to Global.InitializeSdk, reachable only through the
 * ISdkInitializer interface.
 */
using CyvaNix.Common;
using CyvaNix.iOS.Interop.NativePlugin;

namespace CyvaNix.iOS
{
    internal sealed class SdkInitializer : ISdkInitializer
    {
        void ISdkInitializer.InitializeSdk(string partnerKey)
        {
            Global.InitializeSdk(partnerKey);
        }
    }
}
