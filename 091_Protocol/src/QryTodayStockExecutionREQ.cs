/*
 * Defines a request message carrying an account id, an exchange character and a stock id string.
 * As in the other messages, a locked static constructor appends the base tags and then three own
 * tags, but only once. The constructor passes code 72007 to the base, and the properties use slots
 * 5 to 7.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    using FieldNum = System.UInt16;
    using elem = System.UInt16;
    using MsgType = System.UInt32;
    using GroupType = QUABETRO.Tag;
    using FieldType = QUABETRO.Tag;

    /// <summary>
    /// 查询当日股票成交
    /// </summary>
    [DataContractAttribute(Namespace = "http://hts.example/Protocol")]
    public sealed class QryTodayStockExecutionREQ : BusinessMessage<QryTodayStockExecutionREQ>
    {
        /// <summary>
        /// Message code passed to the base constructor.
        /// </summary>
        public const MsgType MSGCODE = 72007;

        static QryTodayStockExecutionREQ()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                // Tags are appended only when the list is empty, so they are not added twice.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Three own tags in the order of their slots: InternalAcctId at 5, ExchID at 6
                    // and StkID at 7.
                    FieldTagNums.AddRange(new List<FieldNum>()
				    {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.ExchID,
                        FieldNumbers.StkID
				    });
                }
            }
        }

        public QryTodayStockExecutionREQ() : base(MSGCODE) { }

        protected override object NewObject()
        {
            return new QryTodayStockExecutionREQ();
        }
        #region 字段定义 StaticFields

        #region 字段 静态分配/地址为5-99 InternalAcctId

        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue<Int64>(5, value); }
        }

        #endregion

        #region 字段 静态分配/地址为5-99 ExchID

        [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public CharField ExchID
        {
            get { return (CharField)this.StaticFields[6]; }
            // ExchID holds one character, so the setter's type argument is char to match the
            // CharField cast.
            set { this.SetStaticFieldValue<char>(6, value); }
        }

        #endregion

        #region 字段 静态分配/地址为5-99 StkID

        [DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public StringField StkID
        {
            get { return (StringField)this.StaticFields[7]; }
            // StkID is a string in slot 7, the last own slot of this request.
            set { this.SetStaticFieldValue<string>(7, value); }
        }

        #endregion
        #endregion
    }
}
