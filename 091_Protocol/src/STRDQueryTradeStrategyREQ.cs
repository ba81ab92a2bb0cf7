/*
 * Defines request message 51003 for querying trading strategies, carrying three fields: strategy
 * number, order mode and status code. The static constructor registers the base tags plus these
 * three, once only. The properties map to StaticFields indices 5, 6 and 7, in that order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 51003：查询交易策略请求
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class STRDQueryTradeStrategyREQ : BusinessMessage<STRDQueryTradeStrategyREQ>
    {
        /// <summary>
        /// 消息编号
        /// </summary>
        public const uint MSGCODE = 51003;

        /// <summary>
        /// 构造函数
        /// </summary>
        public STRDQueryTradeStrategyREQ()
            : base(MSGCODE)
        {
        }

        static STRDQueryTradeStrategyREQ()
        {
            // The tags are appended under the lock and only while the list is empty, so they are
            // never added twice.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());

                    // This order pairs StrategyNO with index 5, OrderMode with 6 and StatusCode
                    // with 7. Reordering the list without changing the indices would mismatch
                    // them.
                    FieldTagNums.AddRange(new List<ushort> ()
                    {
                        FieldNumbers.StrategyNO
                        ,FieldNumbers.OrderMode
                        ,FieldNumbers.StatusCode
                    });
                }
            }
        }
        #region override functions of Message
        /// <summary>
        /// 消息工厂
        /// </summary>
        /// <returns>消息对象</returns>
        protected override Object NewObject()
        {
            return new STRDQueryTradeStrategyREQ();
        }
        #endregion

        #region Definitions of fields
        /// <summary>
        /// 交易策略编号字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Int64Field StrategyNO
        {
            get { return (Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
        /// <summary>
        /// 订单模式字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public Int32Field OrderMode
        {
            // OrderMode is a 32-bit integer field here, as it is in the manage request.
            get { return (Int32Field)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }
        /// <summary>
        /// 类型标识字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public StringField StatusCode
        {
            // Because EmitDefaultValue is false, any of the three fields left null is omitted from
            // data contract output.
            get { return (StringField)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }
        #endregion
    }
    
}
