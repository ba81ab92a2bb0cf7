using System;

namespace Cubic.Connection
{
    /// <summary>
    /// 连接被强制关闭事件参数
    /// </summary>
    public class ForcedToCloseEventArgs : EventArgs
    {
        /// <summary>
        /// 获取连接被强制关闭的主要原因
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// 连接被强制关闭事件参数构造函数
        /// </summary>
        /// <param name="message">强制关闭主要原因</param>
        internal ForcedToCloseEventArgs(string message)
        {
            // The reason is stored as given, with no null check.
            Message = message;
        }
    }
}
