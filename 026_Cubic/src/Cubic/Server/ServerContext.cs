using System.Threading;
using System.Collections.Concurrent;
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.Parameter;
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

        /// <summary>
        /// Once the logon has finished: listens on the GlobalPara ServerSetting's port when it is enabled.
        /// </summary>
        internal static void Start()
        {
            ServerSetting setting;
            ConfigTool.GetNodeInGloabalParaConfig(out setting);
            if (!setting.Enabled || ListenThread != null)
            {
                return;
            }
            LogHelper = new Log4cbHelper("Server", null);
            ListenThread = new ListenThread(setting.Port);
            ListenThread.Start();
        }

        /// <summary>
        /// At the program's end: the listen thread is a foreground thread.
        /// </summary>
        internal static void Stop()
        {
            if (ListenThread != null)
            {
                ListenThread.Stop();
                ListenThread = null;
            }
        }
    }
}
