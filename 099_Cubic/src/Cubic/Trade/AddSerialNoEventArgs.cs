using System;

namespace Cubic.Trade
{
    /// <summary>
    /// 向委托信息中添加serialNo的事件
    /// </summary>
    internal class AddSerialNoEventArgs : EventArgs
    {
        /// <summary>
        /// 条件单编号
        /// </summary>
        internal long SerialNo { get; private set; }

        /// <summary>
        /// 委托信息
        /// </summary>
        internal OrderItem OrderItem { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="serialNo">条件单编号</param>
        /// <param name="item">委托信息</param>
        internal AddSerialNoEventArgs(long serialNo, OrderItem item)
            : base()
        {
            // The serial number and the order item are stored as given. Neither one is checked
            // here.
            this.SerialNo = serialNo;
            this.OrderItem = item;
        }
    }
}
