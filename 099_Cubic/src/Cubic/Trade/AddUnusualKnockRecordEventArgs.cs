using System;

namespace Cubic.Trade
{
    /// <summary>
    /// 添加无委托成交记录事件参数
    /// </summary>
    public class AddUnusualKnockRecordEventArgs : EventArgs
    {
        /// <summary>
        /// 添加了无委托记录
        /// </summary>
        /// <param name="record">无委托记录</param>
        internal AddUnusualKnockRecordEventArgs(OrderRecordBase record)
        {
            // The constructor is internal, so only this assembly raises this event.
            Record = record;
        }

        /// <summary>
        /// 添加了一个无委托记录。
        /// </summary>
        public OrderRecordBase Record { get; private set; }
    }
}
