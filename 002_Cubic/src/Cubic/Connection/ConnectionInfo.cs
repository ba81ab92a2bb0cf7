/*
 * Wraps one ConnectionBase together with descriptive and login state, and re-raises the wrapped
 * connection's status-change and broadcast events with itself as the sender. The constructor
 * subscribes to both events on the wrapped object. Status events then get Connection set to this
 * wrapper, and broadcasts get Service set to this wrapper's Service, before being passed on.
 * Readiness combines the wrapped connection's own ready state with the login requirement. Server
 * and Status read straight through to the wrapped object.
 */
using System;

namespace Cubic.Connection
{
    /// <summary>
    /// 服务连接器
    /// </summary>
    public class ConnectionInfo
    {
        /// <summary>
        /// 重连次数
        /// </summary>
        internal int ReConnectTimes;

        /// <summary>
        /// 连接时长
        /// </summary>
        public int ConnectMilliseconds;

        /// <summary>
        /// 实际连接对象
        /// </summary>
        internal ConnectionBase ConnectionObject { get; private set; }

        /// <summary>
        /// 服务端地址端口IPEndPoint
        /// </summary>
        public System.Net.IPEndPoint Server {
            get
            {
                // ConnectionObject is set only in the constructor, which rejects null, so this
                // read always has an object to consult.
                return ConnectionObject.Server;
            }
        }

        /// <summary>
        /// 获取或设置连接类型
        /// </summary>
        public ConnectionType ConnectionType { get; internal set; }

        /// <summary>
        /// 获取或设置连接显示名称
        /// </summary>
        public string ConnectionName { get; internal set; }

        /// <summary>
        /// 获取或设置服务端显示名称
        /// </summary>
        public string ServerName { get; internal set; }

        /// <summary>
        /// 获取或设置连接中心服务名
        /// </summary>
        public NorraBex.Service Service { get; internal set; }

        /// <summary>
        /// 是否需要登录
        /// </summary>
        public bool IsNeedLogin { get; internal set; }

        /// <summary>
        /// 是否已经登录
        /// </summary>
        public bool IsLogin { get; internal set; }

        /// <summary>
        /// 是否有效。(有效连接用于业务转发）
        /// </summary>
        public NorraBex.Service MaskService { get; internal set; }

        /// <summary>
        /// 是否准备就绪
        /// </summary>
        public bool IsReady
        {
            // For example, a connected object with IsNeedLogin true and IsLogin false gives false.
            // The same object with IsNeedLogin false gives true.
            get {
                if (this.ConnectionObject.IsReady == false)
                    return false;
                if (this.IsNeedLogin == false)
                    return true;
                return this.IsLogin;
            }
        }

        /// <summary>
        /// 获取当前连接状态
        /// </summary>
        internal ConnectStatus Status
        {
            get
            {
                return this.ConnectionObject.Status;
            }
        }

        /// <summary>
        /// 通知序列数据链接状态改变
        /// </summary>
        event EventHandler<ConnectStatusEventArgs> StatusChangedEvent;
        internal event EventHandler<ConnectStatusEventArgs> StatusChanged
        {
            add { StatusChangedEvent += value; }
            remove { StatusChangedEvent -= value; }
        }

        /// <summary>
        /// 通知序列数据链接状态改变
        /// </summary>
        private void conn_StatusChanged(object sender, ConnectStatusEventArgs e)
        {
            // Connection is written onto the incoming args only when someone is subscribed here.
            // With no subscribers, the args are left untouched.
            if (StatusChangedEvent != null)
            {
                e.Connection = this;
                StatusChangedEvent(this, e);
            }
        }

        /// <summary>
        /// 连接断开是否正在自动重新连接中
        /// </summary>
        public bool IsAutoReConnecting { get; internal set; }

        /// <summary>
        /// 获取服务中心名称
        /// </summary>
        public string ServiceCenterName { get; internal set; }

        /// <summary>
        /// 通知服务器广播
        /// </summary>
        event EventHandler<BroadcastEventArgs> BroadcastEvent;
        internal event EventHandler<BroadcastEventArgs> Broadcast
        {
            add { BroadcastEvent += value; }
            remove { BroadcastEvent -= value; }
        }

        /// <summary>
        /// 通知服务器广播
        /// </summary>
        private void ConnectionObject_Broadcast(object sender, BroadcastEventArgs e)
        {
            if (BroadcastEvent != null)
            {
                // Service is stamped at the moment the broadcast arrives, so it reflects the value
                // at that time rather than at subscription.
                e.Service = this.Service;
                BroadcastEvent(this, e);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="conn">连接实体</param>
        internal ConnectionInfo(ConnectionBase conn)
        {
            if (conn == null)
                throw new ArgumentNullException("conn");
            this.ConnectionObject = conn;
            // Hooking both events lets this wrapper forward status changes and broadcasts raised
            // by the wrapped connection.
            this.ConnectionObject.StatusChanged += new EventHandler<ConnectStatusEventArgs>(conn_StatusChanged);
            this.ConnectionObject.Broadcast += new EventHandler<BroadcastEventArgs>(ConnectionObject_Broadcast);

            // These defaults make a new wrapper a long connection for service 0 that needs login
            // and is not logged in, so IsReady stays false until IsLogin becomes true.
            this.ConnectionType = Cubic.Connection.ConnectionType.Longconnection;
            this.Service = 0;
            this.IsLogin = false;
            this.IsNeedLogin = true;
            this.ConnectionName = null;
            this.ServerName = null;
            this.ServiceCenterName = null;
        }
    }
}
