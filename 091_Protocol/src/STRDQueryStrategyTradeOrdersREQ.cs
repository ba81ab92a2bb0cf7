/*
 * Defines request message 51005, which asks for the orders produced by one trading strategy and
 * carries only its StrategyNO. The static constructor fills the tag list once, base tags first and
 * then StrategyNO, and the single property maps to StaticFields index 5.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 51005：查询交易策略获得的订单列表请求
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class STRDQueryStrategyTradeOrdersREQ : BusinessMessage<STRDQueryStrategyTradeOrdersREQ>
    {
        /// <summary>
        /// 消息编号
        /// </summary>
        public const uint MSGCODE = 51005;

        /// <summary>
        /// 构造函数
        /// </summary>
        public STRDQueryStrategyTradeOrdersREQ()
            : base(MSGCODE)
        {
        }

        static STRDQueryStrategyTradeOrdersREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());

                    FieldTagNums.AddRange(new List<ushort> ()
                    {
                        FieldNumbers.StrategyNO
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
            return new STRDQueryStrategyTradeOrdersREQ();
        }
        #endregion

        #region Definitions of fields
        /// <summary>
        /// 交易策略编号字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Int64Field StrategyNO
        {
            // With EmitDefaultValue false, a null StrategyNO is left out of data contract output.
            // The cast returns null when slot 5 is null.
            get { return (Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
        #endregion
    }
    
}
