/*
 * Defines reply message 51004 to a strategy query, whose only body field is a repeating group of
 * strategies. The outer static constructor registers the base tags plus the Strategies group tag,
 * and StrategiesGroup keeps the group object in StaticFields slot 5. The nested Strategies class
 * is a Group of StrategiesItem entries, and both are built with FieldNumbers.Strategies as their
 * tag. Each StrategiesItem registers eighteen tags of its own with no base tags, so its properties
 * run from index 0 to 17.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 51004：查询交易策略响应
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class STRDQueryTradeStrategyANS : BusinessMessage<STRDQueryTradeStrategyANS>
    {
        /// <summary>
        /// 消息编号
        /// </summary>
        public const uint MSGCODE = 51004;

        /// <summary>
        /// 构造函数
        /// </summary>
        public STRDQueryTradeStrategyANS()
            : base(MSGCODE)
        {
        }

        static STRDQueryTradeStrategyANS()
        {
            // The lock and the empty test mean the tags are appended only once, even if the list
            // is reached from more than one path.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());

                    // Only one tag follows the base tags, so slot 5 is the only slot this class's
                    // own property touches.
                    FieldTagNums.AddRange(new List<ushort> ()
                    {
                        FieldNumbers.Strategies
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
            // Each call returns a new reply built through the public constructor, carrying MSGCODE
            // 51004.
            return new STRDQueryTradeStrategyANS();
        }
        #endregion

        #region Definitions of fields
        /// <summary>
        /// STRDQueryTradeStrategyANS.Strategies定义
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
        public sealed class Strategies : Group<Strategies.StrategiesItem>
        {
            /// <summary>
            /// TAGNUM holds FieldNumbers.Strategies. StrategiesItem reads it too, because a nested
            /// class can use its enclosing class's static members, so the group and every item
            /// share this one tag.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.Strategies;
            #region Constructor
            /// <summary>
            /// The container is created with the same tag the outer message registered for its
            /// group slot.
            /// </summary>
            public Strategies() : base(TAGNUM) { }
            #endregion

            #region override function of MessageContainer
            protected override Object NewObject()
            {
                // Returns a new group built through the public constructor, so it is tagged with
                // TAGNUM.
                return new Strategies();
            }
            #endregion

            /// <summary>
            /// Initialising this static field creates a StrategiesItem while Strategies is being
            /// type-initialised. By C# rules that runs the StrategiesItem static constructor first,
            /// so the item tag list is already filled at that point.
            /// </summary>
            private static StrategiesItem item = new StrategiesItem();

            /// <summary>
            /// StrategiesItem定义
            /// </summary>
            [DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
            public sealed class StrategiesItem : GroupItem<StrategiesItem>
            {
                static StrategiesItem()
                {
                    // The same lock and empty test keep the eighteen item tags from being appended
                    // twice.
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // No GetBaseFieldTags call comes first here, unlike in the message
                            // classes. So the first tag, State, pairs with index 0 and the last,
                            // ComboStrategyParameters, with index 17. Inserting a tag in the
                            // middle would leave every later property's hard-coded index out of
                            // step.
                            FieldTagNums.AddRange(new List<ushort> ()
                            {
                                FieldNumbers.State
                                ,FieldNumbers.StrategyNO
                                ,FieldNumbers.OccurTime
                                ,FieldNumbers.QuotationSource
                                ,FieldNumbers.ExchID
                                ,FieldNumbers.StkID
                                ,FieldNumbers.Peroid
                                ,FieldNumbers.IntParam
                                ,FieldNumbers.TriggerPrice
                                ,FieldNumbers.Name
                                ,FieldNumbers.Script
                                ,FieldNumbers.TemplateContent
                                ,FieldNumbers.InternalAcctId
                                ,FieldNumbers.memo
                                ,FieldNumbers.BatchSerialNo
                                ,FieldNumbers.KnockQty
                                ,FieldNumbers.KnockPrice
                                ,FieldNumbers.ComboStrategyParameters
                            });
                        }
                    }
                }
                #region Constructor
                /// <summary>
                /// Each item is created with the enclosing group's TAGNUM rather than with a tag of
                /// its own.
                /// </summary>
                public StrategiesItem() : base(TAGNUM) { }
                #endregion

                #region override function of MessageContainer
                protected override Object NewObject()
                {
                    // Returns a new item built through the public constructor, so it also carries
                    // the group's TAGNUM.
                    return new StrategiesItem();
                }
                #endregion

                #region Definitions of fields
                /// <summary>
                /// 状态字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
                public Int32Field State
                {
                    // Order values in the item restart at 0 and match the StaticFields indices.
                    // State is therefore the first member the data contract serializer writes for
                    // each item.
                    get { return (Int32Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }
                /// <summary>
                /// 交易策略编号字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
                public Int64Field StrategyNO
                {
                    get { return (Int64Field)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                /// <summary>
                /// 发生时间字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
                public Int64Field OccurTime
                {
                    // OccurTime is held in a 64-bit integer field, not a DateTime.
                    get { return (Int64Field)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                /// <summary>
                /// 行情源字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
                public StringField QuotationSource
                {
                    get { return (StringField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }
                /// <summary>
                /// 交易所字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
                public CharField ExchID
                {
                    // As in the request, ExchID and Peroid are single-character fields, while
                    // StkID is a string field.
                    get { return (CharField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }
                /// <summary>
                /// 证券代码字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }
                /// <summary>
                /// 周期字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
                public CharField Peroid
                {
                    get { return (CharField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }
                /// <summary>
                /// 某意向性数值字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
                public Int32Field IntParam
                {
                    get { return (Int32Field)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }
                /// <summary>
                /// 触发价格字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
                public DoubleField TriggerPrice
                {
                    // TriggerPrice is the same double field as in the manage request, stored in
                    // this item at index 8.
                    get { return (DoubleField)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }
                /// <summary>
                /// 策略名称字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 9)]
                public StringField Name
                {
                    get { return (StringField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }
                /// <summary>
                /// 脚本字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 10)]
                public StringField Script
                {
                    get { return (StringField)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }
                /// <summary>
                /// 模板内容字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 11)]
                public StringField TemplateContent
                {
                    get { return (StringField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }
                /// <summary>
                /// 内部账户ID字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 12)]
                public Int64Field InternalAcctId
                {
                    get { return (Int64Field)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }
                /// <summary>
                /// 备注字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 13)]
                public StringField memo
                {
                    get { return (StringField)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }
                /// <summary>
                /// 批次序列号字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 14)]
                public Int64Field BatchSerialNo
                {
                    // BatchSerialNo, KnockQty and KnockPrice appear only in the reply item and
                    // have no counterpart in the manage request.
                    get { return (Int64Field)StaticFields[14]; }
                    set { SetStaticFieldValue(14, value); }
                }
                /// <summary>
                /// 累计成交数量字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 15)]
                public Int64Field KnockQty
                {
                    // KnockQty is a 64-bit integer field while KnockPrice below is a double field.
                    // Both are only stored and read here, never computed.
                    get { return (Int64Field)StaticFields[15]; }
                    set { SetStaticFieldValue(15, value); }
                }
                /// <summary>
                /// 平均交易价格字段定义
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 16)]
                public DoubleField KnockPrice
                {
                    get { return (DoubleField)StaticFields[16]; }
                    set { SetStaticFieldValue(16, value); }
                }
                /// <summary>
                /// 组合交易策略参数
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 17)]
                public ComboStrategyParameters ComboStrategyParametersGroup
                {
                    // The getter's cast yields null when slot 17 is null, so an item without combo
                    // parameters returns null here.
                    get { return (ComboStrategyParameters)StaticFields[17]; }
                    // As with the request's combo parameters, this setter writes the nested group
                    // directly into slot 17 rather than calling SetStaticFieldValue. Each item can
                    // therefore hold its own nested group.
                    set { StaticFields[17] = value; }
                }
                #endregion
            }
        }
        /// <summary>
        /// 交易策略集合
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Strategies StrategiesGroup
        {
            // The cast yields null if slot 5 is null. With EmitDefaultValue false, a null group is
            // left out of data contract output.
            get { return (Strategies)StaticFields[5]; }
            // Like the other group setters, this one assigns slot 5 directly and bypasses
            // SetStaticFieldValue.
            set { StaticFields[5] = value; }
        }
        #endregion
    }
    
}
