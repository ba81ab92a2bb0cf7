using System;
using System.Threading;

namespace QuadeRia.Common.Helpers
{
    /// <summary>
    /// using (new LockHelper(obj[, ms])): holds the monitor of obj for the block, waiting at most
    /// ms for it (by default without limit). HaveLock tells whether it was had.
    /// </summary>
    public sealed class LockHelper : IDisposable
    {
        private readonly object target;

        public LockHelper(object target, int millisecondsTimeout = Timeout.Infinite)
        {
            this.target = target;
            HaveLock = Monitor.TryEnter(target, millisecondsTimeout);
        }

        public bool HaveLock { get; private set; }

        public void Dispose()
        {
            if (HaveLock)
            {
                HaveLock = false;
                Monitor.Exit(target);
            }
        }
    }
}
