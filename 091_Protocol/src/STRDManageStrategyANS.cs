/*
 * Defines reply message 51002 to a manage-strategy request, which carries a strategy number and a
 * state. The static constructor fills the tag list once: the base tags come first, then StrategyNO
 * and State. The two properties read and write StaticFields at indices 5 and 6, in that same
 * order. NewObject returns a fresh instance built through the public constructor, so it carries
 * MSGCODE.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 51002：管理交易策略响应
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class STRDManageStrategyANS : BusinessMessage<STRDManageStrategyANS>
    {
        /// <summary>
        /// 消息编号
        /// </summary>
        public const uint MSGCODE = 51002;

        /// <summary>
        /// 构造函数
        /// </summary>
        public STRDManageStrategyANS()
            : base(MSGCODE)
        {
        }

        static STRDManageStrategyANS()
        {
            // The lock and the empty-list test together mean the tags are appended only while
            // nothing has filled the list yet, so they are never added twice.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());

                    FieldTagNums.AddRange(new List<ushort> ()
                    {
                        FieldNumbers.StrategyNO
                        ,FieldNumbers.State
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
            return new STRDManageStrategyANS();
        }
        #endregion

        #region Definitions of fields
        /// <summary>
        /// 交易策略编号字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Int64Field StrategyNO
        {
            // If slot 5 is null the cast yields null. If the slot holds a different field type,
            // the cast throws InvalidCastException.
            get { return (Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
        /// <summary>
        /// 状态字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public Int32Field State
        {
            get { return (Int32Field)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }
        #endregion
    }
    
}
