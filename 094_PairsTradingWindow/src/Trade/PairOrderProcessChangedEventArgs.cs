using System;

namespace PairsTradingWindow.Trade
{
    /// <summary>
    /// 提供订单过程变化的事件数据。
    /// </summary>
    class PairOrderProcessChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 获取订单过程。
        /// </summary>
        internal PairOrderProcess Process { get; private set; }

        /// <summary>
        /// 获取变化类型。
        /// </summary>
        internal char ChangedType { get; private set; }

        /// <summary>
        /// 初始化 PairOrderProcessChangedEventArgs 类的新实例。
        /// </summary>
        internal PairOrderProcessChangedEventArgs(PairOrderProcess process, char changedType)
        {
            // The change type is a single character whose meaning is set by whoever raises the
            // event; this class only carries it.
            this.Process = process;
            this.ChangedType = changedType;
        }
    }
}
