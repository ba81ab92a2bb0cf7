using System.Threading;

namespace QuadeRia.Common.Helpers
{
    public static class ThreadHelper
    {
        public static void Sleep(int millisecondsTimeout)
        {
            Thread.Sleep(millisecondsTimeout);
        }

        /// <summary>
        /// Waits for handle; false when millisecondsTimeout passed first.
        /// </summary>
        public static bool WaitOne(WaitHandle handle, int millisecondsTimeout)
        {
            return handle.WaitOne(millisecondsTimeout);
        }
    }
}
