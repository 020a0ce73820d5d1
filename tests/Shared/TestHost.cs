using System;
using System.Collections.Generic;
using System.Threading;
using CyvaNix.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyvaNix.Tests
{
    /// <summary>
    /// Plays the host: the platform the player was built for is set before CyvaNix is first used
    /// (once per test process), and the SDK is initialized on a "main" thread of its own whose
    /// SynchronizationContext records what is posted to it.
    /// </summary>
    public abstract class TestHost
    {
        private static readonly object Lock = new object();
        private static RecordingContext _mainContext;

        protected TestHost(RuntimePlatform platform)
        {
            Application.platform = platform;
        }

        protected static RecordingContext InitializeOnMainThread(string partnerKey)
        {
            lock (Lock)
            {
                if (_mainContext == null)
                {
                    var context = new RecordingContext();
                    var main = new Thread(() =>
                    {
                        SynchronizationContext.SetSynchronizationContext(context);
                        Dorralix.InitializeSdk(partnerKey);
                    });
                    main.Start();
                    main.Join();
                    _mainContext = context;
                }
                return _mainContext;
            }
        }

        /// <summary>Runs what is posted at once, on the posting thread, and counts it.</summary>
        protected sealed class RecordingContext : SynchronizationContext
        {
            public int Posted;

            public override void Post(SendOrPostCallback callback, object state)
            {
                Interlocked.Increment(ref Posted);
                callback(state);
            }
        }

        /// <summary>Every event of an ad unit, in order, as "name" or "name:detail".</summary>
        protected static List<string> Record(IAdEventSource ad)
        {
            var events = new List<string>();
            ad.OnAdLoaded += info => events.Add($"loaded:{info?.Price}");
            ad.OnAdFailed += error => events.Add($"failed:{error?.Message}");
            ad.OnAdClicked += () => events.Add("clicked");
            ad.OnAdClosed += () => events.Add("closed");
            if (ad is IModalAdEventSource modal) modal.OnAdDisplayed += () => events.Add("displayed");
            if (ad is IRewardingAdEventSource rewarding) rewarding.OnReward += reward => events.Add($"reward:{reward?.RewardType}x{reward?.Count}");
            return events;
        }
    }
}
