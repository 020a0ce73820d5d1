using CyvaNix.Api;
using CyvaNix.iOS.Interop.Data;
using AOT;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace CyvaNix.iOS.Interop.NativePlugin
{
    /// <summary>
    /// <para>Provides method(s) to interact with globally shared resources in the native plugin, such as <see cref="ManagedStringRef"/> and event callbacks.</para>
    /// <para>Each Dorralix ad unit may register event callbacks here and make use of shared helper methods.</para>
    /// <para>The CyvaNix should be initialized by <see cref="InitializeSdk"/> on startup as soon as possible.</para>
    /// </summary>
    /// <remarks>Part of INTERNAL API.</remarks>
    internal static class Global
    {
        /// <value>Provides sequential IDs for producing <see cref="ManagedStringRef">ManagedStringRefs</see>.</value>
        private static readonly IDProvider StringIdProvider = new IDProvider();

        /// <value>Stores managed <see cref="string"/>s that are produced by <see cref="MakeManagedString"/>.</value>
        private static readonly IDictionary<ManagedStringRef, string> Data = new ConcurrentDictionary<ManagedStringRef, string>();

        /// <summary>
        /// Installs the managed callbacks for event/data-passing handling and initializes mandatory values in the native <c>Dorralix</c> library.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "APSFUInstallManagedCallbacks")]
        private static extern void APSFUInstallManagedCallbacks(
            ManagedStringFactory factory, EventCallbacks eventCallbacks);

        /// <summary>
        /// <para>Initializes the CyvaNix so that ads can be made later.</para>
        /// </summary>
        /// <param name="partnerKey">Your Dorralix partner key.</param>
        [DllImport("__Internal", EntryPoint = "APSFUInitializeSdk")]
        private static extern void APSFUInitializeSdk(string partnerKey);

        /// <value>Subscribes to intra-ad events, such as ad-ready and ad-clicked.</value>
        public static event Action<IDForCallbacks, SimpleAdEventCode> OnSimpleAdEvent;

        /// <value>Subscribes to ad-loaded event.</value>
        public static event Action<IDForCallbacks, AdInfo?> OnAdLoaded;

        /// <value>Subscribes to ad-error event.</value>
        public static event Action<IDForCallbacks, AdError?> OnAdError;

        /// <value>Subscribes to ad-earned-reward event.</value>
        public static event Action<IDForCallbacks, AdReward?> OnAdReward;

        /// <value>Subscribes to ad-loaded or ad-error event for native ads.</value>
        public static event Action<IDForCallbacks, nint, AdError?> OnNativeAdLoad;

        /// <summary>
        /// Runs once, before the first use of any Global member, so the native library has its
        /// string factory and event callbacks before any ad unit or version query needs them.
        /// Touching Global (for example through InitializeSdk) is what triggers this installation.
        /// </summary>
        static Global()
        {
            // The delegates live as static method groups converted here; the native side keeps
            // them, so each handler must stay a static method marked with MonoPInvokeCallback,
            // because AOT builds cannot call back into instance methods or closures.
            APSFUInstallManagedCallbacks(MakeManagedString, new EventCallbacks
            {
                onSimpleAdEvent = HandleSimpleAdEvent,
                onAdLoaded = HandleAdLoaded,
                onAdError = HandleAdError,
                onAdReward = HandleAdReward,
                onNativeAdLoad = HandleNativeAdLoad,
            });
        }

        /// <summary>Removes a <see cref="ManagedStringRef"/> from cache after it has been produced.</summary>
        /// <param name="stringRef">The <see cref="ManagedStringRef"/> to be removed.</param>
        /// <returns>The reference to the string data originally created with <see cref="MakeManagedString"/>.</returns>
        public static string RetrieveString(ManagedStringRef stringRef) =>
            Data.Remove(stringRef, out var managedString) ? managedString : null;

        /// <summary>
        /// Constructs a <see cref="ManagedStringRef"/> from a <see cref="string"/> originally created in the native library.
        /// The managed side may retrieve the string data by its ID, or simply discard the data by doing nothing.
        /// </summary>
        /// <param name="nativeString">The string content created in native. May be null.</param>
        /// <returns>A reference to the string data created with a new ID.</returns>
        [MonoPInvokeCallback(typeof(ManagedStringFactory))]
        private static ManagedStringRef MakeManagedString(string nativeString)
        {
            // Each call takes a fresh ID, so two equal native strings still get distinct
            // references and one retrieval never removes the other's entry.
            var reference = new ManagedStringRef(StringIdProvider.NextID);
            // Null native strings are stored as well, so RetrieveString returns null both for a
            // null native string and for an unknown or already consumed reference. An entry that
            // is never retrieved stays in the dictionary for the life of the process.
            Data[reference] = nativeString;
            // Only the reference crosses back to native; the native caller must hand it to managed
            // code, which calls RetrieveString exactly once, since retrieval removes the entry.
            return reference;
        }

        /// <summary>Forwards any <see cref="SimpleAdEventCode"/> to subscribers.</summary>
        /// <param name="idForCallbacks">The <see cref="IDForCallbacks"/> of the callback target.</param>
        /// <param name="eventCode">The <see cref="SimpleAdEventCode"/> to be reported.</param>
        [MonoPInvokeCallback(typeof(SimpleAdEventCallback))]
        private static void HandleSimpleAdEvent(IDForCallbacks idForCallbacks, sbyte eventCode) =>
            OnSimpleAdEvent?.Invoke(idForCallbacks, (SimpleAdEventCode)eventCode);

        /// <summary>Reformats <see cref="AdInfoInSDK"/> to <see cref="AdInfo"/> and forwards any result to subscribers.</summary>
        /// <param name="idForCallbacks">The <see cref="IDForCallbacks"/> of the callback target.</param>
        /// <param name="adInfo">The <see cref="AdInfoInSDK"/> to be parsed.</param>
        [MonoPInvokeCallback(typeof(AdLoadedCallback))]
        private static void HandleAdLoaded(IDForCallbacks idForCallbacks, AdInfoInSDK adInfo) =>
            OnAdLoaded?.Invoke(idForCallbacks, adInfo.ToAdInfo());

        /// <summary>Constructs an <see cref="AdError"/> from its error message and forwards it to subscribers.</summary>
        /// <param name="idForCallbacks">The <see cref="IDForCallbacks"/> of the callback target.</param>
        /// <param name="errorDescription">The error message that relates to an ad error.</param>
        [MonoPInvokeCallback(typeof(AdErrorCallback))]
        private static void HandleAdError(IDForCallbacks idForCallbacks, string errorDescription) =>
            OnAdError?.Invoke(idForCallbacks, errorDescription == null ? null : new AdError { Message = errorDescription });

        /// <summary>
        /// <para>Passes the <see cref="nint"/> pointer to final <c>Dorralix.NativeAd</c> object,
        /// constructs an <see cref="AdError"/> from its error message, and forwards them to subscribers.</para>
        /// </summary>
        /// <param name="idForCallbacks">The <see cref="IDForCallbacks"/> of the callback target.</param>
        /// <param name="nativeAd">The pointer (in integer) to the final <c>Dorralix.NativeAd</c> object.</param>
        /// <param name="errorDescription">The error message that makes the loading fails.</param>
        [MonoPInvokeCallback(typeof(NativeAdLoadCallback))]
        private static void HandleNativeAdLoad(IDForCallbacks idForCallbacks, nint nativeAd, string errorDescription) =>
            OnNativeAdLoad?.Invoke(idForCallbacks, nativeAd, errorDescription == null ? null : new AdError { Message = errorDescription });

        /// <summary>Reformats <see cref="AdRewardInSDK"/> to <see cref="AdReward"/> and forwards any result to subscribers.</summary>
        /// <param name="idForCallbacks">The <see cref="IDForCallbacks"/> of the callback target.</param>
        /// <param name="adReward">The <see cref="AdRewardInSDK"/> to be parsed.</param>
        [MonoPInvokeCallback(typeof(AdRewardCallback))]
        private static void HandleAdReward(IDForCallbacks idForCallbacks, AdRewardInSDK adReward) =>
            OnAdReward?.Invoke(idForCallbacks, adReward.ToAdReward());

        /// <summary>Initializes the full CyvaNix as a native iOS SDK.</summary>
        /// <param name="partnerKey">Your Dorralix partner key.</param>
        public static void InitializeSdk(string partnerKey) => APSFUInitializeSdk(partnerKey);

        /// <summary>Native callback for ad-error events.</summary>
        private delegate void AdErrorCallback(IDForCallbacks idForCallbacks, string errorDescription);

        /// <summary>Native callback for ad-loaded events.</summary>
        private delegate void AdLoadedCallback(IDForCallbacks idForCallbacks, AdInfoInSDK adInfo);

        /// <summary>Native callback for ad-earned-reward events.</summary>
        private delegate void AdRewardCallback(IDForCallbacks idForCallbacks, AdRewardInSDK adReward);

        /// <summary>The set of event callbacks handed over to the native library.</summary>
        [Serializable]
        private struct EventCallbacks
        {
            /// <summary>
            /// Field order and types form the layout the native library reads, so fields must not
            /// be reordered, renamed in type or removed without the same change on the native side.
            /// </summary>
            public SimpleAdEventCallback onSimpleAdEvent;
            public AdLoadedCallback onAdLoaded;
            public AdErrorCallback onAdError;
            public AdRewardCallback onAdReward;
            public NativeAdLoadCallback onNativeAdLoad;
        }

        /// <summary>Native callback producing a <see cref="ManagedStringRef"/> from a native string.</summary>
        private delegate ManagedStringRef ManagedStringFactory(string nativeString);

        /// <summary>Native callback for native ad loading results.</summary>
        private delegate void NativeAdLoadCallback(IDForCallbacks idForCallbacks, nint nativeAd, string errorDescription);

        /// <summary>Native callback for simple ad events.</summary>
        private delegate void SimpleAdEventCallback(IDForCallbacks idForCallbacks, sbyte eventCode);
    }
}
