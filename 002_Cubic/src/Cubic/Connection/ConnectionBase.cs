using System;
using Cubic;
using System.Net;
using NorraBex;
using Protocol;

namespace Cubic.Connection
{
    /// <summary>
    /// 连接基类
    /// </summary>
    public abstract class ConnectionBase : IDisposable
    {
        /// <summary>
        /// 连接
        /// </summary>
        /// <param name="timeoutmilliseconds">连接超时时间（单位：毫秒）</param>
        /// <returns>是否连接成功</returns>
        public abstract bool Connect(int timeoutmilliseconds);

        /// <summary>
        /// 关闭
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// 临时关闭
        /// </summary>
        public abstract void TempClose();

        /// <summary>
        /// 检测连接
        /// </summary>
        /// <returns>连接是否可用</returns>
        public abstract bool CheckConnection();
        
        /// <summary>
        /// 通知连接异常事件
        /// </summary>
        static event EventHandler<UnhandledExceptionEventArgs> ConnectionExceptionEvent;
        /// <summary>
        /// The backing event is static, so a handler added through any instance hears connection
        /// exceptions from every connection, and stays referenced until it is removed.
        /// </summary>
        internal static event EventHandler<UnhandledExceptionEventArgs> ConnectionException
        {
            add { ConnectionExceptionEvent += value; }
            remove { ConnectionExceptionEvent -= value; }
        }

        /// <summary>
        /// 通知连接异常
        /// </summary>
        protected void OnConnectionException(Exception e)
        {
            // Copying the delegate first keeps a handler removed on another thread from leaving a
            // null between the check and the call.
            EventHandler<UnhandledExceptionEventArgs> handler = ConnectionExceptionEvent;
            if (handler != null)
                handler(this, new UnhandledExceptionEventArgs(e, false));
        }

        /// <summary>
        /// 通知系统消息事件
        /// </summary>
        static event EventHandler<SysMessageEventArgs> SysMessageEvent;
        /// <summary>
        /// Static like ConnectionException: one subscription receives system messages from every
        /// connection instance.
        /// </summary>
        internal static event EventHandler<SysMessageEventArgs> SysMessage
        {
            add { SysMessageEvent += value; }
            remove { SysMessageEvent -= value; }
        }

        /// <summary>
        /// 通知系统消息
        /// </summary>
        protected void OnSysMessage(UInt32 messageID, byte[] data)
        {
            // Reads the field twice without a local copy, so a concurrent last unsubscribe between
            // check and call can throw NullReferenceException.
            if (SysMessageEvent != null)
                SysMessageEvent(this, new SysMessageEventArgs(messageID, data));
        }

        /// <summary>
        /// 通知心跳事件
        /// </summary>
        event EventHandler HeartbeatMessageEvent;
        /// <summary>
        /// Per instance, unlike the exception and system message events; each connection's
        /// heartbeat must be subscribed separately.
        /// </summary>
        internal event EventHandler HeartbeatMessage
        {
            add { HeartbeatMessageEvent += value; }
            remove { HeartbeatMessageEvent -= value; }
        }

        /// <summary>
        /// 通知心跳消息
        /// </summary>
        protected void OnHeartbeatMessage()
        {
            // Handlers get null as the event args, not EventArgs.Empty.
            if (HeartbeatMessageEvent != null)
                HeartbeatMessageEvent(this, null);
        }

        /// <summary>
        /// 通知连接中心广播事件
        /// </summary>
        event EventHandler<BroadcastEventArgs> BroadcastEvent;
        /// <summary>
        /// ConnectionInfo subscribes here in its constructor to stamp the service onto each
        /// broadcast before passing it on.
        /// </summary>
        public event EventHandler<BroadcastEventArgs> Broadcast
        {
            add { BroadcastEvent += value; }
            remove { BroadcastEvent -= value; }
        }

        /// <summary>
        /// 通知连接中心广播消息
        /// </summary>
        protected void OnBroadcast(BroadcastItem item)
        {
            // Local copy guards against a concurrent unsubscribe between the null check and the
            // call.
            EventHandler<BroadcastEventArgs> handler = BroadcastEvent;
            if (handler != null)
                handler(this, new BroadcastEventArgs(item));
        }

        /// <summary>
        /// 广播订阅
        /// </summary>
        /// <param name="service">服务名称</param>
        /// <param name="rid">广播RID</param>
        /// <param name="blRequestId">广播请求ID</param>
        /// <param name="data">广播请求消息内容</param>
        /// <param name="millisecondsTimeout">请求超时等待时间（单位：毫秒）</param>
        /// <param name="retry">是否重新建立连接尝试多次</param>
        /// <returns>广播应答</returns>
        public virtual ResponseItem Subscribe(uint service, ref uint rid, long blRequestId, byte[] data, int millisecondsTimeout, bool retry = false)
        {
            // Subclasses that support broadcast subscription must override; the base always
            // throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// 请求
        /// </summary>
        /// <param name="serviceID">服务名称</param>
        /// <param name="rid">RID</param>
        /// <param name="blRequestId">请求ID</param>
        /// <param name="data">请求消息内容</param>
        /// <param name="millisecondsTimeout">请求超时等待时间（单位：毫秒）</param>
        /// <param name="retry">是否重新建立连接尝试多次</param>
        /// <returns>请求应答</returns>
        public virtual ResponseItem Request(uint serviceID, ref uint rid, long blRequestId, byte[] data, int millisecondsTimeout, bool retry = false)
        {
            // Base throws; only subclasses that override provide synchronous requests.
            throw new NotImplementedException();
        }

        /// <summary>
        /// 广播订阅
        /// </summary>
        /// <param name="service">服务名称</param>
        /// <param name="rid">RID</param>
        /// <param name="blRequestId">请求ID</param>
        /// <param name="data">请求消息内容</param>
        /// <param name="callback">回调函数</param>
        /// <param name="millisecondsTimeout">请求超时等待时间（单位：毫秒）</param>
        /// <param name="retry">是否重新建立连接尝试多次</param>
        public virtual void SubscribeAsync(uint service, ref uint rid, long blRequestId, byte[] data, Action<ResponseItem> callback = null, int millisecondsTimeout = 0, bool retry = false)
        {
            // Base throws; callers reach this only through subclasses that override it.
            throw new NotImplementedException();
        }

        /// <summary>
        /// 请求
        /// </summary>
        /// <param name="serviceID">服务名称</param>
        /// <param name="rid">RID</param>
        /// <param name="blRequestId">请求ID</param>
        /// <param name="data">请求消息内容</param>
        /// <param name="callback">回调函数</param>
        /// <param name="millisecondsTimeout">请求超时等待时间（单位：毫秒）</param>
        /// <param name="retry">是否重新建立连接尝试多次</param>
        public virtual void RequestAsync(uint serviceID, ref uint rid, long blRequestId, byte[] data, Action<ResponseItem> callback, int millisecondsTimeout = 0, bool retry = false)
        {
            // Base throws; asynchronous requests exist only where a subclass overrides this.
            throw new NotImplementedException();
        }

        /// <summary>
        /// 返回方向代理服务器的用户名
        /// </summary>
        public string ProxyUser { get; set; }

        /// <summary>
        /// 返回方向代理服务器的密码
        /// </summary>
        public string ProxyPassword { get; set; }

        /// <summary>
        /// 返回方向代理服务器的IP地址
        /// </summary>
        public string ProxyServerIP { get; set; }

        /// <summary>
        /// 返回方向代理服务器的端口号
        /// </summary>
        public ushort ProxyServerPort { get; set; }

        /// <summary>
        /// 获取或设置连接状态
        /// </summary>
        internal ConnectStatus Status { get; private set; }

        /// <summary>
        /// 设置连接状态和状态消息
        /// </summary>
        /// <param name="status">连接状态</param>
        /// <param name="message">连接信息</param>
        protected void SetStatus(ConnectStatus status, string message = null)
        {
            // Status is written before handlers run, so a handler reading Status or IsReady
            // already sees the new value.
            this.Status = status;
            // No local copy of the delegate, unlike the exception and broadcast raisers.
            if (this.StatusChangedEvent != null)
                this.StatusChangedEvent(this, new ConnectStatusEventArgs(status, message));
        }

        /// <summary>
        /// 通知服务器状态改变
        /// </summary>
        event EventHandler<ConnectStatusEventArgs> StatusChangedEvent;
        internal event EventHandler<ConnectStatusEventArgs> StatusChanged
        {
            add { StatusChangedEvent += value; }
            remove { StatusChangedEvent -= value; }
        }

        /// <summary>
        /// 是否连接成功可用
        /// </summary>
        internal bool IsReady
        {
            // Only ConnectSuccess counts as ready; every other status, including None after
            // construction, reads as not ready.
            get { return this.Status == ConnectStatus.ConnectSuccess; }
        }


        /// <summary>
        /// 服务器IP和端口
        /// </summary>
        internal IPEndPoint Server { get; private set; }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="server">服务器IP和端口</param>
        protected internal ConnectionBase(IPEndPoint server)
        {
            // Server is fixed here; it has no public setter, so reconnecting to another endpoint
            // needs a new instance.
            this.Server = server;
            // Starts at None, so IsReady is false until a subclass calls SetStatus with
            // ConnectSuccess.
            this.Status = ConnectStatus.None;
        }
       
        /// <summary>
        /// 实例释放
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Returns the local IP and MAC as strings; each transport decides how to find them.
        /// </summary>
        internal abstract System.Tuple<string, string> GetIPAndMac();
    }
}
