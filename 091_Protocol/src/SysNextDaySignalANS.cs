/*
 * Defines the message with code 13001, which adds three fields after the base fields:
 * ThirdSystemId as a string, InternalAcctId as a 64-bit integer and TradeDate as a 32-bit integer.
 * The static constructor registers base tags and then these three, once and under a lock. The
 * properties use StaticFields slots 5, 6 and 7, matching their DataMember Order values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 系统日终点事件消息
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class SysNextDaySignalANS : BusinessMessage<SysNextDaySignalANS>
    {
        /// <summary>
        /// 系统日终点事件消息
        /// </summary>
        public const UInt32 MSGCODE = 13001;

        /// <summary>
        /// Initializes the <see cref="SysNextDaySignalANS"/> class.
        /// </summary>
        static SysNextDaySignalANS()
        {
            // The lock stops two threads from filling the shared tag list at once.
            lock (Component<SysNextDaySignalANS>.FieldTagNums.SyncRoot)
            {
                // Only an empty list is filled, so the tags are not appended twice.
                if (Component<SysNextDaySignalANS>.FieldTagNums.Count == 0)
                {
                    Component<SysNextDaySignalANS>.FieldTagNums.AddRange(BusinessMessage<SysNextDaySignalANS>.GetBaseFieldTags());
                    // The three tags are listed in the same order as slots 5, 6 and 7, so keep the
                    // list and the indices in step when adding a field.
                    Component<SysNextDaySignalANS>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                        FieldNumbers.ThirdSystemId,FieldNumbers.InternalAcctId,FieldNumbers.TradeDate
                    });
                }
            }
        }

        /// <summary>
        /// 系统日终点事件消息构造函数
        /// </summary>
        public SysNextDaySignalANS()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Returns a new message with MSGCODE 13001 set by the constructor.
            return new SysNextDaySignalANS();
        }

        /// <summary>
        /// 用来区别不同用户发送请求客户端的唯一标识
        /// </summary>
        /// <remarks>
        /// Length: UpTo(255)
        /// </remarks>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField ThirdSystemId
        {
            get
            {
                return (StringField)StaticFields[5];
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }

        /// <summary>
        /// 资金账户标识
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public Int64Field InternalAcctId
        {
            get
            {
                // InternalAcctId is an Int64Field, so account identifiers beyond the 32-bit range
                // fit.
                return (Int64Field)StaticFields[6];
            }
            set
            {
                this.SetStaticFieldValue(6, value);
            }
        }

        /// <summary>
        /// 交易日期
        /// </summary>
        /// <remarks>
        /// Length: 8
        /// Range: Present or past
        /// </remarks>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public Int32Field TradeDate
        {
            get
            {
                // TradeDate is stored as an Int32Field. Its eight-digit length from the remarks
                // fits within the 32-bit range.
                return (Int32Field)StaticFields[7];
            }
            set
            {
                this.SetStaticFieldValue(7, value);
            }
        }
    }
}
