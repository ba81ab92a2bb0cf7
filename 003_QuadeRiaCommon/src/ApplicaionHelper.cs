using System.Windows.Threading;

namespace QuadeRia.Common
{
    public static class ApplicaionHelper
    {
        /// <summary>
        /// True on the main (UI) thread.
        /// </summary>
        public static bool IsInMainThread
        {
            get { return ((CommonDispatcher)CommonDispatcher.Dispatcher).CheckAccess(); }
        }

        /// <summary>
        /// Lets the current thread's dispatcher run all waiting work of background priority and
        /// above, then returns.
        /// </summary>
        public static void DoEvent()
        {
            DoEvents(DispatcherPriority.Background);
        }

        internal static void DoEvents(DispatcherPriority priority)
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(priority, new DispatcherOperationCallback(x =>
            {
                ((DispatcherFrame)x).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
