using System.Threading;
using System.Collections.Concurrent;
using Cubic.Business;
using Log4cb;
namespace Cubic.Server
{
    class ServerContext
    {
        internal static Log4cbHelper LogHelper = null;
        internal static ManualResetEvent StopEvent = new ManualResetEvent(false);
        internal static SessionInfo SessionInfo = null;
        /// <summary>
        /// 监听线程
        /// </summary>
        internal static ListenThread ListenThread { get; set; }
    }
}
