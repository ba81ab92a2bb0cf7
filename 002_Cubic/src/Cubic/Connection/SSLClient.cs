/*
 * Wraps a TcpClient for MPS links. BeginConnect runs the connect on the thread pool: either
 * straight to the server, or to a proxy followed by SocketProxy's handshake, then a TLS handshake
 * in SSL mode. Once sslStream exists, receives and sends go through its task methods, which
 * AsAsyncResult adapts to Begin/End pairs; otherwise they go straight to the socket. Each End call
 * must get the IAsyncResult from its own Begin call, because the TLS path casts it to Task<int>.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Cubic.Connection
{
    /// <summary>
    /// MPSConnection 的 TCP 客户端：SSL 模式下数据走 TLS；设置了代理服务器时经 SOCKS5 代理连线。
    /// </summary>
    internal class SSLClient
    {
        internal readonly SocketModel _socketModel;
        private readonly TcpClient client = new TcpClient();
        /// <summary>
        /// Set only in SSL mode, just before the TLS handshake; while it is non-null, every read
        /// and write goes through it.
        /// </summary>
        private SslStream sslStream;

        internal SSLClient(SocketModel socketModel)
        {
            this._socketModel = socketModel;
        }

        /// <summary>
        /// 允许 TLS 1.2（.NET Framework 的 SslStream 按 ServicePointManager.SecurityProtocol 协商）
        /// </summary>
        internal static void Initialize()
        {
            // The OR keeps the protocols already enabled and adds TLS 1.2 for the whole process.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }

        internal string ProxyServerIP { get; set; }
        internal ushort ProxyServerPort { get; set; }
        internal string ProxyUser { get; set; }
        internal string ProxyPassword { get; set; }

        internal bool Connected
        {
            get { return this.client.Connected; }
        }

        internal EndPoint LocalEndPoint
        {
            get { return this.client.Client.LocalEndPoint; }
        }

        /// <summary>
        /// 在线程池中连线（含代理握手和 TLS 握手），完成后回调；连线失败时回调收到的 IsCompleted 为 false
        /// </summary>
        internal IAsyncResult BeginConnect(string ip, int port, AsyncCallback callback, object state)
        {
            // IsCompleted here marks success, not just completion: it stays false when Connect
            // throws.
            var result = new ConnectResult(state);
            Task.Run(() =>
            {
                try
                {
                    Connect(ip, port);
                    result.IsCompleted = true;
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so the caller learns of a failure only
                    // through IsCompleted.
                    ConnectionCenter.Log.LogErrMsg(ex);
                }
                // The handle is set on failure too, so a waiter always wakes, and it is set before
                // the callback runs.
                result.Event.Set();
                if (callback != null)
                    callback(result);
            });
            return result;
        }

        private void Connect(string ip, int port)
        {
            if (string.IsNullOrEmpty(this.ProxyServerIP))
            {
                this.client.Connect(ip, port);
            }
            else
            {
                this.client.Connect(this.ProxyServerIP, this.ProxyServerPort);
                // SocketProxy asks the proxy for ip:port over the socket that is already open.
                SocketProxy.ProxyConnect(this.client.Client, ip, port, this.ProxyUser, this.ProxyPassword);
            }
            if (this._socketModel == SocketModel.SSL)
            {
                // 服务器地址来自登录服务器列表或 GLB 应答，证书不做校验
                this.sslStream = new SslStream(this.client.GetStream(), false, (s, cert, chain, errors) => true);
                // The server IP serves as the TLS target host name.
                this.sslStream.AuthenticateAsClient(ip);
            }
        }

        internal IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags flags, AsyncCallback callback, object state)
        {
            if (this.sslStream != null)
                return AsAsyncResult(this.sslStream.ReadAsync(buffer, offset, size), callback, state);
            return this.client.Client.BeginReceive(buffer, offset, size, flags, callback, state);
        }

        internal int EndReceive(IAsyncResult ar)
        {
            // GetResult rethrows the read's own exception rather than an AggregateException.
            if (this.sslStream != null)
                return ((Task<int>)ar).GetAwaiter().GetResult();
            return this.client.Client.EndReceive(ar);
        }

        internal IAsyncResult BeginSend(byte[] buffer, int offset, int size, SocketFlags flags, AsyncCallback callback, object state)
        {
            if (this.sslStream != null)
                return AsAsyncResult(this.sslStream.WriteAsync(buffer, offset, size).ContinueWith(t => { t.GetAwaiter().GetResult(); return 0; }), callback, state);
            return this.client.Client.BeginSend(buffer, offset, size, flags, callback, state);
        }

        /// <summary>
        /// SSL 模式下写入不报告字节数，返回 0（调用方按请求的长度计）
        /// </summary>
        internal int EndSend(IAsyncResult ar)
        {
            if (this.sslStream == null)
                return this.client.Client.EndSend(ar);
            return ((Task<int>)ar).GetAwaiter().GetResult();
        }

        /// <summary>
        /// TLS reads and writes go through ReadAsync/WriteAsync, so that the read always waiting on
        /// the link does not hold up a write (Mono's SslStream BeginRead/BeginWrite serialize them).
        /// </summary>
        private static IAsyncResult AsAsyncResult(Task<int> task, AsyncCallback callback, object state)
        {
            // Passing state makes the returned task's AsyncState the caller's state, as Begin/End
            // callbacks expect.
            var source = new TaskCompletionSource<int>(state);
            task.ContinueWith(t =>
            {
                // The inner exceptions are set directly, so the failure is not wrapped in a second
                // AggregateException.
                if (t.IsFaulted)
                    source.TrySetException(t.Exception.InnerExceptions);
                else if (t.IsCanceled)
                    source.TrySetCanceled();
                else
                    source.TrySetResult(t.Result);
                // The callback runs after the task has completed, so an End call made inside it
                // returns without blocking.
                if (callback != null)
                    callback(source.Task);
            }, TaskScheduler.Default);
            return source.Task;
        }

        internal void Shutdown(SocketShutdown how)
        {
            // Acts on the raw socket, beneath any SslStream.
            this.client.Client.Shutdown(how);
        }

        internal void Close()
        {
            if (this.sslStream != null)
                this.sslStream.Close();
            this.client.Close();
        }

        private class ConnectResult : IAsyncResult
        {
            internal readonly ManualResetEvent Event = new ManualResetEvent(false);

            internal ConnectResult(object state)
            {
                this.AsyncState = state;
            }

            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return this.Event; } }
            /// <summary>
            /// Always false, because the connect runs on Task.Run and completes later.
            /// </summary>
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get; internal set; }
        }
    }
}
