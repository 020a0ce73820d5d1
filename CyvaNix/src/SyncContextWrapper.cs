/*
 * Runs callbacks inline or posts them to the SynchronizationContext captured when the wrapper was
 * built.
 */
using System;
using System.Threading;

namespace CyvaNix.Api
{
    internal class SyncContextWrapper
    {
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;
        private readonly int _unityMainThreadId = Thread.CurrentThread.ManagedThreadId;

        public bool RunOnUnityMainThread { get; set; } = true;

        internal void Execute(Action action)
        {
            // Runs inline when the flag is off, when no context was captured, or when the caller
            // is on the constructing thread; otherwise Post queues the action and returns at once.
            if (!RunOnUnityMainThread ||
                _synchronizationContext is null ||
                Thread.CurrentThread.ManagedThreadId == _unityMainThreadId)
            {
                action();
                return;
            }

            _synchronizationContext.Post(_ => action(), null);
        }
    }
}
