using System;
using System.Threading;

namespace QuadeRia.Common.Helpers
{
    /// <summary>
    /// Runs short works on the thread pool; a work that throws is logged, not lost with the
    /// process.
    /// </summary>
    public static class TaskPool
    {
        public static void QueueUserWorkItem(Action<object> work, object state = null)
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    work(x);
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "后台任务异常：{0}", ex.Message);
                }
            }, state);
        }
    }
}
