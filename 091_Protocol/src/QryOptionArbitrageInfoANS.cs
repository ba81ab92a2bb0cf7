/*
 * Defines the answer message for code MSGCODE, whose only field of its own is a repeating group of
 * option strategy records. Each record, OptionArbitrageInfosItem, holds seventeen values, and two
 * of them are nested repeating groups: per-leg holdings and a list of batch serial numbers. Every
 * message, group item and item type registers its field tags once in a static constructor. Its
 * properties then read and write StaticFields by index, in the same order as those tags. Each
 * group type creates one static item when the type is set up, which runs that item's static
 * constructor first.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    [Serializable()]
    [DataContract(Namespace = "http://protocol.example/Protocol")]
    public sealed class QryOptionArbitrageInfoANS : BusinessMessage<QryOptionArbitrageInfoANS>
    {
        /// <summary>
        /// 最新批量期权组合策略查询
        /// </summary>
        public const uint MSGCODE = 0x0000F626;
        
        static QryOptionArbitrageInfoANS()
        {
            // The lock on SyncRoot plus the empty check stop the static tag list from being filled
            // twice. The base message tags end up first and OptionArbitrageInfos last.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags()); //加载父类标签
                    FieldTagNums.AddRange(new List<ushort>() {
                                                                FieldNumbers.OptionArbitrageInfos,
                    });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QryOptionArbitrageInfoANS()
            : base(MSGCODE)
        {
            
        }

        /// <summary>
        /// 创建新对象。
        /// </summary>
        protected override object NewObject()
        {
            // Returns a new empty answer that the public constructor has already stamped with
            // MSGCODE.
            return new QryOptionArbitrageInfoANS();
        }

        /// <summary>
        /// Slot 5 and Order 5 match the OptionArbitrageInfos tag registered after the base tags.
        /// With EmitDefaultValue false, a null group is left out of data contract output.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QryOptionArbitrageInfoANS.OptionArbitrageInfos OptionArbitrageInfosGroup
        {
            get { return (QryOptionArbitrageInfoANS.OptionArbitrageInfos)StaticFields[5]; }
            set 
            { 
                // The group object itself is stored in the slot, unlike the scalar properties,
                // which go through SetStaticFieldValue. Assigning null leaves the slot null, and
                // the getter then returns null because a cast of null is null.
                StaticFields[5] = value;
            }
        }

        
        /// <summary>
        /// 功 能: 组合策略查询组
        /// 描 述:
        /// </summary>
        [DataContract(Namespace = "http://protocol.example/Protocol")]
        public sealed class OptionArbitrageInfos : QUABETRO.Group<OptionArbitrageInfos.OptionArbitrageInfosItem>
        {
            /// <summary>
            /// One tag value is held for every instance of this group; the constructor hands it to
            /// the base Group.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = FieldNumbers.OptionArbitrageInfos;
            /// <summary>
            /// Building this static item while the group type initializes runs
            /// OptionArbitrageInfosItem's static constructor, so the item's tag list is in place
            /// once this group type has been set up.
            /// </summary>
            private static OptionArbitrageInfosItem item = new OptionArbitrageInfosItem();
            
            /// <summary>
            /// Creates an empty group keyed by the OptionArbitrageInfos field number.
            /// </summary>
            public OptionArbitrageInfos()
                :base(TAGNUM)
            {
            
            }
            /// <summary>
            /// 创建新对象。
            /// </summary>
            protected override object NewObject()
            {
                // Returns a fresh empty group of this same type, carrying the same TAGNUM.
                return new OptionArbitrageInfos();
            }
            /// <summary>
            /// 组合策略查询组项
            /// </summary>
            [DataContract(Namespace = "http://protocol.example/Protocol")]
            public sealed class OptionArbitrageInfosItem : QUABETRO.GroupItem<OptionArbitrageInfosItem>
            {
                static OptionArbitrageInfosItem() 
                {
                    // An item registers no base tags, so its list starts at ArbitrageNo. Each
                    // tag's position here, 0 through 16, equals the StaticFields index and
                    // DataMember Order of the property with the same name, so adding a tag means
                    // keeping all three in step.
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort>() {
                                                                        FieldNumbers.ArbitrageNo,
                                                                        FieldNumbers.StrategyId,
                                                                        FieldNumbers.InternalAcctId,
                                                                        FieldNumbers.OrderQty,
                                                                        FieldNumbers.CreateTime,
                                                                        FieldNumbers.OpenFinishedTime,
                                                                        FieldNumbers.CloseBeginTime,
                                                                        FieldNumbers.CloseEndTime,
                                                                        FieldNumbers.ArbitrageStatus,
                                                                        FieldNumbers.TotalOpenAmt,
                                                                        FieldNumbers.TotalCloseAmt,
                                                                        FieldNumbers.TotalOpenFee,
                                                                        FieldNumbers.TotalCloseFee,
                                                                        FieldNumbers.FactIncome,
                                                                        FieldNumbers.ExecIncome,
                                                                        FieldNumbers.OptionShareHoldings,
                                                                        FieldNumbers.BatchSerialNoGroup,
                            });
                        }
                    }
                }

                /// <summary>
                /// Slot 0 holds the strategy number as a 32-bit integer field, the only Int32Field
                /// in this item.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.Int32Field ArbitrageNo
                { 
                    get { return (QUABETRO.Int32Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                /// <summary>
                /// Slot 1 holds the strategy identifier as text.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.StringField StrategyId
                { 
                    get { return (QUABETRO.StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                /// <summary>
                /// Slot 2 uses the same InternalAcctId field number as the account field on the
                /// request message.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public QUABETRO.Int64Field InternalAcctId
                { 
                    get { return (QUABETRO.Int64Field)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                /// <summary>
                /// Slot 3 holds the order quantity as a 64-bit integer field.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public QUABETRO.Int64Field OrderQty
                { 
                    get { return (QUABETRO.Int64Field)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                /// <summary>
                /// Slots 4 to 7 hold the four time values as 64-bit integer fields rather than
                /// DateTime, so any conversion happens outside this type.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public QUABETRO.Int64Field CreateTime
                { 
                    get { return (QUABETRO.Int64Field)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 5)]
                public QUABETRO.Int64Field OpenFinishedTime
                { 
                    get { return (QUABETRO.Int64Field)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 6)]
                public QUABETRO.Int64Field CloseBeginTime
                { 
                    get { return (QUABETRO.Int64Field)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 7)]
                public QUABETRO.Int64Field CloseEndTime
                { 
                    get { return (QUABETRO.Int64Field)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                /// <summary>
                /// Slot 8 holds the status as a 16-bit integer field; its allowed values are not
                /// defined in this type.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public QUABETRO.Int16Field ArbitrageStatus
                { 
                    get { return (QUABETRO.Int16Field)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                /// <summary>
                /// Slots 9 to 14 are binary doubles, so sums of amounts can carry rounding, for
                /// example 0.1 plus 0.2 gives 0.30000000000000004.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 9)]
                public QUABETRO.DoubleField TotalOpenAmt
                { 
                    get { return (QUABETRO.DoubleField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 10)]
                public QUABETRO.DoubleField TotalCloseAmt
                { 
                    get { return (QUABETRO.DoubleField)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                /// <summary>
                /// Slots 11 and 12 reuse the TotalOpenFee and TotalCloseFee field numbers that also
                /// appear in OptionShareHoldingsItem at slots 10 and 11.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 11)]
                public QUABETRO.DoubleField TotalOpenFee
                { 
                    get { return (QUABETRO.DoubleField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 12)]
                public QUABETRO.DoubleField TotalCloseFee
                { 
                    get { return (QUABETRO.DoubleField)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                /// <summary>
                /// Slots 13 and 14 hold the two income figures as doubles.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 13)]
                public QUABETRO.DoubleField FactIncome
                { 
                    get { return (QUABETRO.DoubleField)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 14)]
                public QUABETRO.DoubleField ExecIncome
                { 
                    get { return (QUABETRO.DoubleField)StaticFields[14]; }
                    set { SetStaticFieldValue(14, value); }
                }

                /// <summary>
                /// Slot 15 holds the nested holdings group. Like the outer group property, the
                /// setter stores the object directly instead of calling SetStaticFieldValue.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 15)]
                public OptionArbitrageInfos.OptionArbitrageInfosItem.OptionShareHoldings OptionShareHoldingsGroup
                {
                    get { return (OptionArbitrageInfos.OptionArbitrageInfosItem.OptionShareHoldings)StaticFields[15]; }
                    set 
                    { 
                        StaticFields[15] = value;
                    }
                }

                /// <summary>
                /// Slot 16 holds the nested batch serial number group and is stored the same direct
                /// way as slot 15.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 16)]
                public OptionArbitrageInfos.OptionArbitrageInfosItem.BatchSerialNoGroup BatchSerialNoGroupGroup
                {
                    get { return (OptionArbitrageInfos.OptionArbitrageInfosItem.BatchSerialNoGroup)StaticFields[16]; }
                    set 
                    { 
                        StaticFields[16] = value;
                    }
                }

                
                /// <summary>
                /// Creates an empty item, passing TAGNUM to the base GroupItem.
                /// </summary>
                public OptionArbitrageInfosItem()
                    : base(TAGNUM)
                {
                }

                /// <summary>
                /// 创建新对象。
                /// </summary>
                protected override object NewObject()
                {
                    // Returns a fresh empty item of this same type.
                    return new OptionArbitrageInfosItem();
                }
                /// <summary>
                /// 股份持有量
                /// </summary>
                [DataContract(Namespace = "http://protocol.example/Protocol")]
                public sealed class OptionShareHoldings : QUABETRO.Group<OptionShareHoldings.OptionShareHoldingsItem>
                {
                    /// <summary>
                    /// Tag value used for every OptionShareHoldings group, taken from the
                    /// OptionShareHoldings field number.
                    /// </summary>
                    public static readonly QUABETRO.Tag TAGNUM = FieldNumbers.OptionShareHoldings;
                    /// <summary>
                    /// Creating this static item when the group type is set up runs
                    /// OptionShareHoldingsItem's static constructor first.
                    /// </summary>
                    private static OptionShareHoldingsItem item = new OptionShareHoldingsItem();
                    
                    /// <summary>
                    /// Creates an empty holdings group keyed by TAGNUM.
                    /// </summary>
                    public OptionShareHoldings()
                        :base(TAGNUM)
                    {
                    
                    }
                    /// <summary>
                    /// 创建新对象。
                    /// </summary>
                    protected override object NewObject()
                    {
                        // Returns a fresh empty holdings group.
                        return new OptionShareHoldings();
                    }
                    /// <summary>
                    /// 股份持有量
                    /// </summary>
                    [DataContract(Namespace = "http://protocol.example/Protocol")]
                    public sealed class OptionShareHoldingsItem : QUABETRO.GroupItem<OptionShareHoldingsItem>
                    {
                        static OptionShareHoldingsItem() 
                        {
                            // Same fill-once pattern as the other item types. Seventeen tags are
                            // registered, and their positions 0 to 16 match the property indices
                            // below.
                            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                            {
                                if (FieldTagNums.Count == 0)
                                {
                                    FieldTagNums.AddRange(new List<ushort>() {
                                                                                FieldNumbers.ExchID,
                                                                                FieldNumbers.StkID,
                                                                                FieldNumbers.BSType,
                                                                                FieldNumbers.CurrentQty,
                                                                                FieldNumbers.OpenQty,
                                                                                FieldNumbers.OpenAmt,
                                                                                FieldNumbers.CloseQty,
                                                                                FieldNumbers.CloseAmt,
                                                                                FieldNumbers.CostPrice,
                                                                                FieldNumbers.RealizedIncome,
                                                                                FieldNumbers.TotalOpenFee,
                                                                                FieldNumbers.TotalCloseFee,
                                                                                FieldNumbers.OptionUsedAssureFlag,
                                                                                FieldNumbers.PreviousQty,
                                                                                FieldNumbers.PreviousCost,
                                                                                FieldNumbers.YDOpenFee,
                                                                                FieldNumbers.YDCloseFee,
                                    });
                                }
                            }
                        }

                        /// <summary>
                        /// Slot 0 holds the exchange as a single character field.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 0)]
                        public QUABETRO.CharField ExchID
                        { 
                            get { return (QUABETRO.CharField)StaticFields[0]; }
                            set { SetStaticFieldValue(0, value); }
                        }

                        /// <summary>
                        /// Slot 1 holds the security code as text.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 1)]
                        public QUABETRO.StringField StkID
                        { 
                            get { return (QUABETRO.StringField)StaticFields[1]; }
                            set { SetStaticFieldValue(1, value); }
                        }

                        /// <summary>
                        /// Slot 2 holds the side as a single character field; the allowed
                        /// characters are not defined here.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 2)]
                        public QUABETRO.CharField BSType
                        { 
                            get { return (QUABETRO.CharField)StaticFields[2]; }
                            set { SetStaticFieldValue(2, value); }
                        }

                        /// <summary>
                        /// Slot 3 holds the current quantity as a 64-bit integer field.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 3)]
                        public QUABETRO.Int64Field CurrentQty
                        { 
                            get { return (QUABETRO.Int64Field)StaticFields[3]; }
                            set { SetStaticFieldValue(3, value); }
                        }

                        /// <summary>
                        /// Slots 4 and 5 pair the opened quantity, an integer, with the opened
                        /// amount, a double.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 4)]
                        public QUABETRO.Int64Field OpenQty
                        { 
                            get { return (QUABETRO.Int64Field)StaticFields[4]; }
                            set { SetStaticFieldValue(4, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 5)]
                        public QUABETRO.DoubleField OpenAmt
                        { 
                            get { return (QUABETRO.DoubleField)StaticFields[5]; }
                            set { SetStaticFieldValue(5, value); }
                        }

                        /// <summary>
                        /// Slots 6 and 7 pair the closed quantity with the closed amount in the
                        /// same way.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 6)]
                        public QUABETRO.Int64Field CloseQty
                        { 
                            get { return (QUABETRO.Int64Field)StaticFields[6]; }
                            set { SetStaticFieldValue(6, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 7)]
                        public QUABETRO.DoubleField CloseAmt
                        { 
                            get { return (QUABETRO.DoubleField)StaticFields[7]; }
                            set { SetStaticFieldValue(7, value); }
                        }

                        /// <summary>
                        /// Slot 8 holds the cost price as a double.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 8)]
                        public QUABETRO.DoubleField CostPrice
                        { 
                            get { return (QUABETRO.DoubleField)StaticFields[8]; }
                            set { SetStaticFieldValue(8, value); }
                        }

                        /// <summary>
                        /// Slot 9 holds the realized income as a double.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 9)]
                        public QUABETRO.DoubleField RealizedIncome
                        { 
                            get { return (QUABETRO.DoubleField)StaticFields[9]; }
                            set { SetStaticFieldValue(9, value); }
                        }

                        /// <summary>
                        /// Slots 10 and 11 carry the same field numbers as the outer item's fee
                        /// fields, so the two are told apart only by which item they sit in.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 10)]
                        public QUABETRO.DoubleField TotalOpenFee
                        { 
                            get { return (QUABETRO.DoubleField)StaticFields[10]; }
                            set { SetStaticFieldValue(10, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 11)]
                        public QUABETRO.DoubleField TotalCloseFee
                        { 
                            get { return (QUABETRO.DoubleField)StaticFields[11]; }
                            set { SetStaticFieldValue(11, value); }
                        }

                        /// <summary>
                        /// Slot 12 holds the flag as a 16-bit integer field; its meaning for each
                        /// value is not defined here.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 12)]
                        public QUABETRO.Int16Field OptionUsedAssureFlag
                        { 
                            get { return (QUABETRO.Int16Field)StaticFields[12]; }
                            set { SetStaticFieldValue(12, value); }
                        }

                        /// <summary>
                        /// Slots 13 and 14 hold the previous quantity and previous cost.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 13)]
                        public QUABETRO.Int64Field PreviousQty
                        { 
                            get { return (QUABETRO.Int64Field)StaticFields[13]; }
                            set { SetStaticFieldValue(13, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 14)]
                        public QUABETRO.DoubleField PreviousCost
                        { 
                            get { return (QUABETRO.DoubleField)StaticFields[14]; }
                            set { SetStaticFieldValue(14, value); }
                        }

                        /// <summary>
                        /// Slots 15 and 16 hold the two fee values with the YD prefix as doubles.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 15)]
                        public QUABETRO.DoubleField YDOpenFee
                        { 
                            get { return (QUABETRO.DoubleField)StaticFields[15]; }
                            set { SetStaticFieldValue(15, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 16)]
                        public QUABETRO.DoubleField YDCloseFee
                        { 
                            get { return (QUABETRO.DoubleField)StaticFields[16]; }
                            set { SetStaticFieldValue(16, value); }
                        }

                        
                        /// <summary>
                        /// Creates an empty holdings item, passing TAGNUM to the base GroupItem.
                        /// </summary>
                        public OptionShareHoldingsItem()
                            : base(TAGNUM)
                        {
                        }

                        /// <summary>
                        /// 创建新对象。
                        /// </summary>
                        protected override object NewObject()
                        {
                            // Returns a fresh empty holdings item.
                            return new OptionShareHoldingsItem();
                        }
                    }                
                }                
                /// <summary>
                /// 批量流水号组
                /// </summary>
                [DataContract(Namespace = "http://protocol.example/Protocol")]
                public sealed class BatchSerialNoGroup : QUABETRO.Group<BatchSerialNoGroup.BatchSerialNoGroupItem>
                {
                    /// <summary>
                    /// Tag value used for every BatchSerialNoGroup, taken from the
                    /// BatchSerialNoGroup field number.
                    /// </summary>
                    public static readonly QUABETRO.Tag TAGNUM = FieldNumbers.BatchSerialNoGroup;
                    /// <summary>
                    /// Creating this static item runs BatchSerialNoGroupItem's static constructor
                    /// when this group type is set up.
                    /// </summary>
                    private static BatchSerialNoGroupItem item = new BatchSerialNoGroupItem();
                    
                    /// <summary>
                    /// Creates an empty serial number group keyed by TAGNUM.
                    /// </summary>
                    public BatchSerialNoGroup()
                        :base(TAGNUM)
                    {
                    
                    }
                    /// <summary>
                    /// 创建新对象。
                    /// </summary>
                    protected override object NewObject()
                    {
                        // Returns a fresh empty serial number group.
                        return new BatchSerialNoGroup();
                    }
                    /// <summary>
                    /// 批量流水号
                    /// </summary>
                    [DataContract(Namespace = "http://protocol.example/Protocol")]
                    public sealed class BatchSerialNoGroupItem : QUABETRO.GroupItem<BatchSerialNoGroupItem>
                    {
                        static BatchSerialNoGroupItem() 
                        {
                            // Registers the single BatchSerialNo tag, only while the list is still
                            // empty.
                            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                            {
                                if (FieldTagNums.Count == 0)
                                {
                                    FieldTagNums.AddRange(new List<ushort>() {
                                                                                FieldNumbers.BatchSerialNo,
                                    });
                                }
                            }
                        }

                        /// <summary>
                        /// Slot 0 is the one field in each item, a 64-bit serial number.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 0)]
                        public QUABETRO.Int64Field BatchSerialNo
                        { 
                            get { return (QUABETRO.Int64Field)StaticFields[0]; }
                            set { SetStaticFieldValue(0, value); }
                        }

                        
                        /// <summary>
                        /// Creates an empty serial number item, passing TAGNUM to the base
                        /// GroupItem.
                        /// </summary>
                        public BatchSerialNoGroupItem()
                            : base(TAGNUM)
                        {
                        }

                        /// <summary>
                        /// 创建新对象。
                        /// </summary>
                        protected override object NewObject()
                        {
                            // Returns a fresh empty serial number item.
                            return new BatchSerialNoGroupItem();
                        }
                    }                
                }                
            }                
        }                
    }                
}                
