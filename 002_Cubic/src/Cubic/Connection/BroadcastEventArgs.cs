using System;

namespace Cubic.Connection
{
    /// <summary>
    /// 广播事件参数
    /// </summary>
    public class BroadcastEventArgs : EventArgs
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="item">广播内容</param>
        internal BroadcastEventArgs(BroadcastItem item)
        {
            // Service is left at default until ConnectionInfo sets it when forwarding.
            this.Item = item;
        }

        /// <summary>
        /// 广播内容
        /// </summary>
        public BroadcastItem Item { get; private set; }

        /// <summary>
        /// 广播来源服务
        /// </summary>
        public NorraBex.Service Service { get; set; }
    }
}
