using System;
using System.Diagnostics;
using QuadeRia.Common.Helpers;

namespace QuadeRia.Common.Utils
{
    /// <summary>
    /// using (new ProcessTime(name[, logBegin[, minMilliseconds]])): logs how long the block took,
    /// when it took at least minMilliseconds; with logBegin its start is logged too.
    /// </summary>
    public sealed class ProcessTime : IDisposable
    {
        private readonly string name;
        private readonly int minMilliseconds;
        private readonly Stopwatch watch = Stopwatch.StartNew();
        private bool disposed;

        public ProcessTime(string name, bool logBegin = false, int minMilliseconds = 0)
        {
            this.name = name;
            this.minMilliseconds = minMilliseconds;
            if (logBegin)
            {
                LogHelper.LogDebugMsg("{0} 开始", name);
            }
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            watch.Stop();
            if (watch.ElapsedMilliseconds >= minMilliseconds)
            {
                LogHelper.LogDebugMsg("{0} 耗时 {1} ms", name, watch.ElapsedMilliseconds);
            }
        }
    }
}
