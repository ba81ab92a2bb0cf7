/*
 * Helps WCF clients and services. WcfHelper closes or aborts communication objects, rewrites the
 * host and port in a client endpoint address, and reads a caller's IP. WcfSubClientWrapper keeps a
 * duplex client subscribed to a remote service. KeepTrySubcribe starts a thread that loops until a
 * subscription call succeeds, checking the network and pinging the host first and rebuilding the
 * proxy as needed. After success it hooks the channels' Faulted events; a fault reruns the same
 * loop on the faulting thread under a lock. Stop clears the running flag, unhooks the events,
 * closes the proxy and aborts the thread.
 */
namespace Mgmt.Utilities
{
    using System;
    using System.Net;
    using System.Reflection;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using Mgmt.Utilities;
    using Log4cb;
    using System.Text.RegularExpressions;
    using System.Net.NetworkInformation;
    using System.Threading;

    
    #region WcfHelper
    
    public class WcfHelper
    {
        /// <summary>
        /// 关闭WCF服务端或客户端
        /// </summary>
        public static void CloseCommunicationObject(ICommunicationObject commObj)
        {
            if (commObj == null)
                return;

            // Close on a faulted object throws, so a faulted object is aborted. Close can still
            // throw in other states, and callers in this file wrap the call in try/catch.
            if (commObj.State == CommunicationState.Faulted)
            {
                commObj.Abort();
            }
            else
            {
                commObj.Close();
            }
        }

        /// <summary>
        /// 改变Wcf客户端连接的IP和端口
        /// </summary>
        public static void ChangeWcfEndpointsAddress(ServiceEndpoint serviceEndpoint, IPEndPoint endPoint)
        {
            ChangeWcfEndpointsAddress(serviceEndpoint, endPoint.Address.ToString(), endPoint.Port);
        }

        /// <summary>
        /// 改变Wcf客户端连接的IP和端口,能自动判断Uri中的地址是IP还是机器名
        /// </summary>
        public static void ChangeWcfEndpointsAddress(ServiceEndpoint endpoint, string ip, int port)
        {
            EndpointAddress oldAddress = endpoint.Address;
            Uri oldUri = endpoint.Address.Uri;
            string urlStr = oldUri.OriginalString;
            string newAddressStr = string.Format("{0}:{1}", ip, port);
            Uri newUri;
            if (oldUri.IsDefaultPort)
            {
                newUri = new Uri(urlStr.Replace(oldUri.Host, newAddressStr));
            }
            else
            {
                string oldAddressStr = string.Format("{0}:{1}", oldUri.Host, oldUri.Port);
                newUri = new Uri(urlStr.Replace(oldAddressStr, newAddressStr));
            }
            // EndpointAddress is immutable, so a new one is built, copying identity and headers so
            // that only the location changes.
            endpoint.Address = new EndpointAddress(newUri, oldAddress.Identity, oldAddress.Headers); 
        }

        /// <summary>
        /// 改变Wcf客户端连接的IP 注意：端口不变
        /// </summary>
        public static void ChangeWcfEndpointsAddress(ServiceEndpoint endpoint, IPAddress ip)
        {
            // Keeps the old URI's port, which for a default-port URI is the scheme default, e.g.
            // 80 for http.
            ChangeWcfEndpointsAddress(endpoint, ip.ToString(), endpoint.Address.Uri.Port);
        }
        
        /// <summary>
        /// 获取客户端IP
        /// </summary>
        public static IPAddress GetClientIP(OperationContext context)
        {
            MessageProperties properties = context.IncomingMessageProperties;
            // Reads the remote-endpoint property WCF attaches to incoming messages. If its address
            // text is not a valid IP, TryParse leaves ip null and null is returned.
            RemoteEndpointMessageProperty endpoint = properties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            IPAddress ip = null;
            IPAddress.TryParse(endpoint.Address, out ip);
            return ip;
        }   
    }
    #endregion

    #region WcfClientWrapper

    /// <summary>
    /// WCF客户端封装类 
    /// 1.定时尝试连接服务端
    /// 2.检测双工通道失效事件 重新定时尝试连接服务器
    /// </summary>
    /// <typeparam name="TWcfClient">客户端类型</typeparam>
    /// <typeparam name="TChannel">双工服务端通道类型</typeparam>
    public class WcfSubClientWrapper<TWcfClient, TChannel>: IDisposable
        where TWcfClient : DuplexClientBase<TChannel>
        where TChannel : class
    {
        #region 私有字段

        private const string ClassName = "WcfSubClientWrapper";
        private TWcfClient _proxy;
        private InstanceContext _instanceContext;
        /// <summary>
        /// One of two sets is filled, depending on the constructor: either _agentServiceEndpoint,
        /// or _binding with _remoteAddress. createProxy and remoteIP choose their path by which set
        /// is non-null.
        /// </summary>
        private IPEndPoint _agentServiceEndpoint;
        private string _subcriptionMethodName;
        private object[] _subcriptionArgs;
        private Thread _connThread;
        /// <summary>
        /// Lets only one fault handler at a time run the retry loop.
        /// </summary>
        private readonly object _retryLock = new object();
        /// <summary>
        /// Loop-control flag read by the worker thread and by the fault handlers. KeepTrySubcribe
        /// sets it; Stop, or a wrong method name, clears it.
        /// </summary>
        private bool _started;
        /// <summary>
        /// Proxies are created by reflection from this type's assembly, so TWcfClient needs a
        /// public constructor matching the arguments used in createProxy.
        /// </summary>
        private Type _wcfClientType;
        private Assembly _assembly;
        private Binding _binding;
        private EndpointAddress _remoteAddress;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="instanceContext">双工客户端实例用的消息上下文</param>
        /// <param name="agentServiceEndpoint">Agent Server的服务终结点</param>
        /// <param name="subcriptionMethodName">向Agent Server订阅数据的方法名称</param>
        /// <param name="subcriptionArgs">订阅时传入的参数</param>
        public WcfSubClientWrapper(InstanceContext instanceContext, IPEndPoint agentServiceEndpoint, string subcriptionMethodName, object[] subcriptionArgs)
        {
            // This path leaves _binding null, so createProxy uses the client's configured endpoint
            // and rewrites its IP and port.
            this._instanceContext = instanceContext;
            this._agentServiceEndpoint = agentServiceEndpoint;
            this._subcriptionMethodName = subcriptionMethodName;
            this._subcriptionArgs = subcriptionArgs;

            this._wcfClientType = typeof(TWcfClient);
            this._assembly = this._wcfClientType.Assembly;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="instanceContext">双工客户端实例用的消息上下文</param>
        /// <param name="agentServiceEndpoint">Agent Server的服务终结点</param>
        /// <param name="subcriptionMethodName">向Agent Server订阅数据的方法名称</param>
        /// <param name="subcriptionArgs">订阅时传入的参数</param>
        public WcfSubClientWrapper(InstanceContext instanceContext, Binding binding, EndpointAddress remoteAddress, string subcriptionMethodName, object[] subcriptionArgs)
        {
            // This path sets _binding, so createProxy hands the binding and address straight to
            // the client's constructor.
            this._instanceContext = instanceContext;
            this._binding = binding;
            this._remoteAddress = remoteAddress;
            this._subcriptionMethodName = subcriptionMethodName;
            this._subcriptionArgs = subcriptionArgs;

            this._wcfClientType = typeof(TWcfClient);
            this._assembly = this._wcfClientType.Assembly;
        }
        #endregion

        #region 公有方法和属性
        /// <summary>
        /// 后台线程封装的向Agent Server订阅数据的方法
        /// </summary>
        public void KeepTrySubcribe()
        {
            // Repeated calls are ignored while started. After Stop clears the flag, a new call
            // starts a fresh thread.
            if (this._started)
            {
                return;
            }
            this._started = true;
            ThreadStart threadStart = new ThreadStart(keepTrySubcribe);
            this._connThread = new Thread(threadStart);
            this._connThread.Start();
            LogHelper.TryLogMsg(LogLevel.Info, "{0}：启动", ClassName);
        }

        /// <summary>
        /// Ping机器
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="timeOutMS"></param>
        /// <returns></returns>
        private bool ping(IPAddress ip, int timeOutMS)
        {
            Ping p = new Ping();
            // Any exception from sending, such as an invalid address, counts as unreachable, so
            // the loop just waits and retries.
            try
            {
                PingReply reply = p.Send(ip, timeOutMS);
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Agent Server的IP
        /// </summary>
        private IPAddress remoteIP
        {
            get
            {
                // With an IPEndPoint the IP is known directly; with an EndpointAddress it is taken
                // from the URI text.
                if (_agentServiceEndpoint != null)
                {
                    return _agentServiceEndpoint.Address;
                }

                if(_remoteAddress != null)
                {
                    string regExpStr = @"(([1-9]|([1-9]\d)|(1\d\d)|(2([0-4]\d|5[0-5])))\.)(([0-9]|([0-9]\d)|(1\d\d)|(2([0-4]\d|5[0-5])))\.){2}([1-9]|([1-9]\d)|(1\d\d)|(2([0-4]\d|5[0-5])))(?=[^\d]|$)";
                    Match match = Regex.Match(_remoteAddress.Uri.OriginalString, regExpStr);
                    if(match.Success)
                    {
                        string ipStr = match.Value;
                        return IPAddress.Parse(ipStr);
                    }
                    else
                    {
                        return null;
                    }

                }

                return null;
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 线程封装的尝试订阅方法
        /// </summary>
        private void keepTrySubcribe()
        {
            bool isSuccess = false;
            int tryCountPerSec = 60;//每分钟订阅一次
            // Waits 60 s (60,000 ms) after a failed ping, a failed call, or no network.
            int millisecondsTimeout = tryCountPerSec * 1000;
            // Loops until a call succeeds or Stop clears _started; a cleared flag is noticed only
            // at this check, after any current sleep.
            while (!(isSuccess) && _started)
            {
                                
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    IPAddress remoteIP = this.remoteIP;
                    if (remoteIP != null)
                    {
                        // The ping waits up to 500 ms. On failure, the loop sleeps the full
                        // interval and starts over without touching the proxy.
                        bool isPingSuccess = ping(remoteIP, 500);
                        if (!isPingSuccess)//如果ping不通就跳过
                        {
                            LogHelper.TryLogExMsg(LogLevel.Error, null, "{0}：向{1}订阅前尝试Ping，未Ping通，{2}秒后重试。", ClassName, remoteIP, tryCountPerSec);
                            Thread.Sleep(millisecondsTimeout);
                            continue;
                        }
                    }
                    //为null 说明是Proxy中的服务终结点，订阅时连不上会自动抛出异常
                    ensureProxyAvailable();
                    try
                    {
                        //断事件，免得订阅时连不上引发的异常引发重新订阅
                        this._proxy.InnerDuplexChannel.Faulted -= InnerDuplexChannel_Faulted;
                        this._proxy.InnerChannel.Faulted -= InnerChannel_Faulted;
                        //发送订阅
                        this._wcfClientType.InvokeMember(_subcriptionMethodName, BindingFlags.InvokeMethod, null, _proxy, _subcriptionArgs);
                        //重新订阅
                        this._proxy.InnerDuplexChannel.Faulted += InnerDuplexChannel_Faulted;
                        this._proxy.InnerChannel.Faulted += InnerChannel_Faulted;

                        // The call returned, so the loop ends. Later channel faults re-enter this
                        // method through the handlers.
                        isSuccess = true;
                        LogHelper.TryLogMsg(LogLevel.Error, "{0}：向{1}订阅成功", ClassName, this._proxy.Endpoint.Address.Uri.OriginalString);
                    }
                    catch (MissingMethodException ex)//订阅绑定的方法名称错误
                    {
                        // A bad method name can never succeed, so the flag is cleared and the
                        // thread ends without retrying.
                        LogHelper.TryLogExMsg(LogLevel.Fatal, ex, "{0}：请检查订阅服务的方法名", ClassName);
                        this._started = false;
                        return;
                    }
                    catch (ThreadAbortException ex)
                    {
                        //主动终止线程 是由 this.Stop方法 调用的 主要用于客户端注销时同时关闭订阅
                        if (this._proxy != null)
                        {
                            LogHelper.TryLogExMsg(LogLevel.Info, ex, "{0}：向{1}订阅失败", ClassName, this._proxy.Endpoint.Address.Uri.OriginalString);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (this._proxy != null)
                        {
                            LogHelper.TryLogExMsg(LogLevel.Info, ex, "{0}：向{1}订阅失败", ClassName, this._proxy.Endpoint.Address.Uri.OriginalString);
                        }
                        // Any other failure, such as a refused connection or a timeout, waits the
                        // interval and loops; ensureProxyAvailable then replaces a faulted proxy.
                        Thread.Sleep(millisecondsTimeout);
                    }
                }

                else
                {
                    // The proxy may not exist yet on the first pass, so the logged address can be
                    // null.
                    string address = this._proxy != null ? this._proxy.Endpoint.Address.Uri.OriginalString : null;
                    LogHelper.TryLogExMsg(LogLevel.Fatal, null, "{0}：向{1}订阅失败，本机网络不通", ClassName, address);
                    Thread.Sleep(millisecondsTimeout);
                }
            }
        }
        /// <summary>
        /// 确保通道可用
        /// </summary>
        private void ensureProxyAvailable()
        {
            if (this._proxy == null)
            {
                this._proxy = createProxy();
            }
            else//之前订阅失败，proxy可能处于其他状态
            {
                //断事件，否则Close会引发重新订阅过程
                this._proxy.InnerDuplexChannel.Faulted -= InnerDuplexChannel_Faulted;
                this._proxy.InnerChannel.Faulted -= InnerChannel_Faulted;
                // A faulted proxy is aborted and rebuilt, and a closing or closed one is rebuilt.
                // Any other state keeps the same proxy, whose handlers stay unhooked until a call
                // succeeds.
                if (_proxy.State == CommunicationState.Faulted)
                {
                    try
                    {
                        // Errors while tearing down the old proxy are only logged; a new proxy is
                        // made either way.
                        WcfHelper.CloseCommunicationObject(this._proxy);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.TryLogExMsg(LogLevel.Info, ex, "{0}：关闭_proxy异常", ClassName);
                    }
                    this._proxy = createProxy();
                }
                else if (_proxy.State == CommunicationState.Closed
                    || this._proxy.State == CommunicationState.Closing)
                {
                    //对象状态为已关闭或正在关闭，这时候需要创建一个实例
                    this._proxy = createProxy();
                }
            }
        }

        /// <summary>
        /// 创建Proxy的方法
        /// </summary>
        /// <returns></returns>
        private TWcfClient createProxy()
        {
            // No binding means the first constructor was used. The client is built with only the
            // InstanceContext, so its endpoint comes from configuration, and then its IP and port
            // are replaced from _agentServiceEndpoint.
            if (_binding == null)
            {
                TWcfClient proxy = _assembly.CreateInstance(_wcfClientType.FullName,
                    false, BindingFlags.CreateInstance, null, new object[] { _instanceContext }, null, null)
                    as TWcfClient;
                WcfHelper.ChangeWcfEndpointsAddress(proxy.Endpoint, this._agentServiceEndpoint);
                return proxy;
                
            }
            // Otherwise the client is built with the (InstanceContext, Binding, EndpointAddress)
            // constructor, so no configuration is needed.
            TWcfClient client = _assembly.CreateInstance(_wcfClientType.FullName,
                    false, BindingFlags.CreateInstance, null, new object[] { _instanceContext, _binding, _remoteAddress }, null, null)
                    as TWcfClient;
            return client;          
        }
        #endregion

        #region 事件处理
        private void retrySubcribe()
        {
            // TryEnter does not wait: if another handler holds the lock and is already running the
            // loop, this fault is dropped.
            if (!Monitor.TryEnter(_retryLock))
            {
                return;
            }
            try
            {
                // Both handlers sit on the same channel, so the second one runs after the first
                // has subscribed again; only a proxy that is still faulted is retried.
                if (this._proxy == null || this._proxy.State == CommunicationState.Faulted)
                {
                    // Runs the retry loop synchronously on the thread that raised Faulted,
                    // blocking it until a subscription succeeds or Stop clears _started.
                    keepTrySubcribe();
                }
            }
            finally
            {
                Monitor.Exit(_retryLock);
            }
        }
        private void InnerDuplexChannel_Faulted(object sender, EventArgs e)
        {
            LogHelper.TryLogMsg(LogLevel.Error, "{0}：WcfSubClientWrapper.InnerDuplexChannel_Faulted", ClassName);
            // Retries only while started, once KeepTrySubcribe has made a thread, and when the
            // current thread's state is not Aborted.
            if (_started && this._connThread != null 
                && Thread.CurrentThread.ThreadState != ThreadState.Aborted)
            {
                retrySubcribe();
            }
        }
        private void InnerChannel_Faulted(object sender, EventArgs e)
        {
            LogHelper.TryLogMsg(LogLevel.Error, "{0}：WcfSubClientWrapper.InnerChannel_Faulted", ClassName);
            // Same checks as the duplex-channel handler; both handlers lead into retrySubcribe.
            if (_started && this._connThread != null 
                && Thread.CurrentThread.ThreadState != ThreadState.Aborted)
            {
                retrySubcribe();
            }
        }
        #endregion
        #region IDisposable 方法与属性
        public void Stop()
        {
            // Clearing the flag first ends the loop at its next check and makes fault handlers
            // ignore faults raised from here on.
            this._started = false;
            if (this._proxy != null)
            {                
                // The handlers are removed before closing, so closing the proxy does not start a
                // retry.
                if (_proxy.InnerDuplexChannel != null)
                {
                    _proxy.InnerDuplexChannel.Faulted -= InnerDuplexChannel_Faulted;
                }
                if (_proxy.InnerChannel != null)
                {
                    _proxy.InnerChannel.Faulted -= InnerChannel_Faulted;
                }
                try
                {
                    WcfHelper.CloseCommunicationObject(this._proxy);
                }
                catch
                {
                }//关闭proxy可能引起异常
                this._proxy = null;
            }
            if (this._connThread != null)
            {
                try
                {
                    // Abort raises ThreadAbortException in the worker, which also interrupts a
                    // Sleep; the subscribe loop catches it and the thread ends.
                    this._connThread.Abort();//关闭订阅线程可能引起异常
                }
                catch
                {
                }
            }
            this._proxy = null;
            this._connThread = null;
            LogHelper.TryLogMsg(LogLevel.Info, "{0}：停止", ClassName);
        }
        /// <summary>
        /// 获取Wcf客户端
        /// </summary>
        public TWcfClient Proxy
        {
            get
            {
                // Null before the first attempt and after Stop; it may hold a proxy whose
                // subscription has not succeeded yet.
                return this._proxy;
            }
        }

        #region IDisposable 成员

        public void Dispose()
        {
            // Dispose only runs Stop, so a disposed wrapper can be started again with
            // KeepTrySubcribe.
            Stop();
        }

        #endregion
        #endregion


    }
    #endregion
}
