/*
 * Chooses the platform SDK implementation and holds the SyncContextWrapper that the ad wrappers
 * use to deliver callbacks. Until InitializeSdk runs, callbacks execute inline on whatever thread
 * raised them. InitializeSdk stores a wrapper bound to its calling thread and then starts the SDK.
 */
using System;

namespace CyvaNix.Api
{
    public static class Dorralix
    {
        private static SyncContextWrapper _syncContextWrapper;
        /// <summary>
        /// Before InitializeSdk this returns a new wrapper on every read with RunOnUnityMainThread
        /// off, so Execute runs the action immediately on the current thread.
        /// </summary>
        internal static SyncContextWrapper SyncContextWrapper => _syncContextWrapper ?? new SyncContextWrapper
        {
            RunOnUnityMainThread = false
        };

        /// <summary>
        /// Chosen once on first use; the editor and other platforms get CyvaNix.Unity.SdkImp.
        /// </summary>
        internal static readonly CyvaNix.Common.ISdkImp SdkImp = InstantiateSdkImp();

        private static CyvaNix.Common.ISdkImp InstantiateSdkImp()
        {
            return GetSdkImpForCurrentPlatform() ?? new CyvaNix.Unity.SdkImp();
        }

        private static CyvaNix.Common.ISdkImp GetSdkImpForCurrentPlatform()
        {
            // Only iPhone and Android map to a name; any other platform returns null here, and the
            // caller falls back to the Unity implementation.
            var platform = UnityEngine.Application.platform switch
            {
                UnityEngine.RuntimePlatform.IPhonePlayer => "iOS",
                UnityEngine.RuntimePlatform.Android => "Android",
                _ => null,
            };

            if (platform == null)
            {
                return null;
            }

            // Every "Unity" in the name is replaced, e.g. CyvaNix.Unity.SdkImp becomes
            // CyvaNix.Android.SdkImp; the assembly part is rewritten the same way.
            var typeAQName = typeof(CyvaNix.Unity.SdkImp)
                .AssemblyQualifiedName
                .Replace("Unity", platform);

            var type = Type.GetType(typeAQName);
            if (type == null)
            {
                UnityEngine.Debug.LogWarning($"Failed to locate type '{typeAQName}'.");
                return null;
            }

            var instance = Activator.CreateInstance(type);
            if (instance == null)
            {
                UnityEngine.Debug.LogWarning($"Failed to create instance of type '{typeAQName}'.");
                return null;
            }

            // When the cast fails, the warning is logged and null is returned, which also sends
            // InstantiateSdkImp to the fallback.
            var sdkImp = instance as CyvaNix.Common.ISdkImp;
            if (instance is not CyvaNix.Common.ISdkImp)
            {
                UnityEngine.Debug.LogWarning($"Failed to cast instance of type {instance.GetType().FullName} to {nameof(CyvaNix.Common.ISdkImp)}.");
            }
            return sdkImp;
        }

        public static ISdkProxy Sdk => SdkImp.SdkProxy;
        public static ITargetingProxy Targeting => SdkImp.TargetingProxy;

        public static void InitializeSdk(string partnerKey)
        {
            // The ??= keeps the first wrapper, so a later call from another thread does not move
            // delivery there; the wrapper captures this thread's context and id when it is built.
            _syncContextWrapper ??= new SyncContextWrapper();
            SdkImp.SdkInitializer.InitializeSdk(partnerKey);
        }
    }
}
