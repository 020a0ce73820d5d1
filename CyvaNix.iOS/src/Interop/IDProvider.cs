/*
 * Hands out increasing long IDs shared across threads, starting at 1 and wrapping back to 1 after
 * MaxID.
 */
using System.Threading;

namespace CyvaNix.iOS.Interop
{
    internal sealed class IDProvider
    {
        private readonly object _idResetLock = new object();
        private long _lastID = 0;
        private const long MaxID = 2305843009213693951L;

        public long NextID
        {
            get
            {
                long result;
                // When an increment passes MaxID, one thread under the lock resets the counter to
                // 0 and every thread retries, so no returned ID exceeds MaxID.
                while ((result = Interlocked.Increment(ref _lastID)) > IDProvider.MaxID)
                {
                    lock (_idResetLock)
                    {
                        if (this._lastID >= IDProvider.MaxID)
                            this._lastID = 0;
                    }
                }
                return result;
            }
        }
    }
}
