using System;

namespace Cubic.Trade
{
    public class RecordChgEventArgs : EventArgs
    {
        /// <summary>
        /// State says what kind of change this was. Record is the record after the change.
        /// </summary>
        internal RecordChgEventArgs(char state, OrderRecordBase record)
        {
            this.State = state;
            this.Record = record;
        }

        /// <summary>
        /// 表明这次修改动作是什么, 如 新增,增加/减少 合同 ...
        /// </summary>
        public char State { get; private set; }

        /// <summary>
        /// 修改的记录
        /// </summary>
        public OrderRecordBase Record { get; private set; }


    }

    public class RecordClearEventArgs : EventArgs
    {
        /// <summary>
        /// State is never set here, so it always holds the default char.
        /// </summary>
        internal RecordClearEventArgs(string acctId)
        {
            this.AcctId = acctId;
        }

        /// <summary>
        /// 表明这次修改动作是什么, 如 新增,增加/减少 合同 ...
        /// </summary>
        public char State { get; private set; }

        /// <summary>
        /// 清除记录的账户
        /// </summary>
        public string AcctId { get; private set; }
    }
}
