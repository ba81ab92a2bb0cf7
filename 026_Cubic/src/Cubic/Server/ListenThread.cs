/*
 * Runs a background thread that listens on the loopback address at ListenPort with a backlog of
 * one. Each accepted TCP client is handed to a SessionInfo, whose receive and send loops run on
 * thread-pool threads. Accepts are chained: each callback re-arms BeginAcceptTcpClient until
 * StopEvent is set. After an error the listener is logged and rebuilt following a five-second
 * pause. Start and Stop drive the thread, and Stop also closes the session held in ServerContext.
 */
using Cubic.Server;
using System;
using System.Runtime.ExceptionServices;

namespace Cubic.Server
{
    class ListenThread
    {
        System.Threading.Thread Thread;
        uint ListenPort;
        /// <summary>
        /// Set by Stop; the listen loop, the idle wait and the accept callback all poll it.
        /// </summary>
        System.Threading.ManualResetEvent StopEvent = new System.Threading.ManualResetEvent(false);
        public ListenThread(uint listenPort)
        {
            ListenPort = listenPort;
            // The Thread object is created here and Start replaces it once it has run.
            Thread = new System.Threading.Thread(ListenProcess);
        }
        /// <summary>
        /// This attribute lets the catch blocks below also catch corrupted-state exceptions such as
        /// access violations, which .NET Framework otherwise lets pass.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        void ListenProcess()
        {
            System.Threading.Thread.CurrentThread.Name = "监听线程";
            int waitTimeout = 5000;
            try
            {
                //监听消息
                while (!StopEvent.WaitOne(0))
                {
                    try
                    {
                        // A new listener is built on each pass of the loop, so after an error the
                        // port is bound again from scratch.
                        System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(
                            new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, (int)ListenPort));
                        try
                        {
                            listener.Start(1);
                            ServerContext.LogHelper.LogInfoMsg("开始监听端口：{0}", ListenPort);
                            //异步调度
                            listener.BeginAcceptTcpClient(AsyncAcceptClientCallback, listener);
                            //只允许连接一个，等待异常或主机关闭
                            do
                            {
                            }
                            while (!StopEvent.WaitOne(waitTimeout));
                        }
                        finally
                        {
                            // Stopping the listener ends the pending accept; when Stop is under
                            // way its callback sees StopEvent set and returns without re-arming.
                            listener.Stop();
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // An abort from Stop ends the thread at once, without the five-second
                        // retry.
                        return;
                    }
                    catch (Exception ex)
                    {
                        ServerContext.LogHelper.LogErrMsg(ex, "监听线程发生异常,停止监听.");
                        //线程沉睡5秒
                        StopEvent.WaitOne(waitTimeout);
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                //该异常可能发生
            }
            catch (Exception ex)
            {
                ServerContext.LogHelper.LogErrMsg(ex, "监听线程发生异常,停止监听.");
            }
        }

        [HandleProcessCorruptedStateExceptions]
        void AsyncAcceptClientCallback(IAsyncResult ar)
        {
            System.Net.Sockets.TcpListener listener = ar.AsyncState as System.Net.Sockets.TcpListener;
            // No accept is completed or re-armed once Stop has begun.
            if (listener == null || StopEvent.WaitOne(0))
            {
                return;
            }
            string clientIP = null;
            SessionInfo info = null;
            System.Net.Sockets.TcpClient client = null;
            try
            {
                //监控注册客户端
                client = listener.EndAcceptTcpClient(ar);
                // clientIP stays null if EndAcceptTcpClient throws, so the log line below then
                // shows no address.
                clientIP = (client.Client.RemoteEndPoint as System.Net.IPEndPoint).Address.ToString();  
                // Reads and writes on the client stream time out after 5000 ms.
                client.ReceiveTimeout = 5000;
                client.SendTimeout = 5000;
                //网络会话
                info = new SessionInfo(client.GetStream(), client);
                //创建自动接收服务器端命令处理线程序进行处理
                new Action(info.ReceiveProcess).BeginInvoke(null, null);
                // Delegate BeginInvoke runs both loops on thread-pool threads; .NET Framework
                // supports this and .NET Core does not.
                new Action(info.SendProcess).BeginInvoke(null, null);
            }
            catch(Exception ex)
            {
                // If setup fails partway, the session is closed when it exists and the raw client
                // otherwise, so the socket is released either way.
                if (info != null)
                {
                    info.ManualClose();
                }
                else
                {
                    if (client != null)
                    {
                        client.Close();
                    }
                }
                ServerContext.LogHelper.LogErrMsg(ex, "Accept线程发生异常, SourceIp: {0}", clientIP);
            }
            if (StopEvent.WaitOne(0))
            {
                return;
            }
            //重复监控调度
            listener.BeginAcceptTcpClient(AsyncAcceptClientCallback, listener);
        }

        public void Start()
        {
            if (Thread == null || Thread.IsAlive)
            {
                return;
            }
            StopEvent.Reset();
            // A Thread object cannot be started twice, so after it has run a new one is created
            // before Start.
            if ((Thread.ThreadState & System.Threading.ThreadState.Unstarted) == 0)
            {
                Thread = new System.Threading.Thread(ListenProcess);
            }
            Thread.Start();
        }
        public void Stop()
        {
            if (Thread == null)
            {
                return;
            }
            if (!Thread.IsAlive)
            {
                return;
            }
            try
            {
                StopEvent.Set();
                // Errors from Abort are ignored, so Stop always goes on to close the session.
                Thread.Abort();
            }
            catch
            {
            }
            try
            {
                if (ServerContext.SessionInfo != null)
                {
                    ServerContext.SessionInfo.ManualClose();
                    ServerContext.SessionInfo = null;
                }
            }
            catch { }
        }
    }
}
