using System;

namespace Cubic.Connection
{
    /// <summary>
    /// 连接中心事件参数
    /// </summary>
    public class ConnectionCenterEventArgs : EventArgs
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="conn">连接</param>
        /// <param name="service">服务</param>
        /// <param name="eventtype">事件类型</param>
        internal ConnectionCenterEventArgs(ConnectionInfo conn, NorraBex.Service service, ConnectionCenterEventType eventtype)
        {
            // Values are fixed at construction; none of them are checked for null.
            this.Connection = conn;
            this.Service = service;
            this.EventType = eventtype;
        }

        /// <summary>
        /// 连接
        /// </summary>
        public ConnectionInfo Connection { get; private set; }

        /// <summary>
        /// 服务
        /// </summary>
        public NorraBex.Service Service { get; private set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        public ConnectionCenterEventType EventType { get; private set; }
    }
}
