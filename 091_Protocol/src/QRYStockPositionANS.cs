/*
 * Defines the position query answer message, code 61002, whose only payload is a repeating group
 * of position rows. The message, the group and the row type each register their field tags in a
 * static constructor. Each of them stores its values in numbered field slots that are read back by
 * casting. When the group type is initialized it builds one row instance, which runs the row's
 * static constructor, so the 32 row tags are registered as soon as the group type loads. The
 * answer keeps the group object in slot 5, and each row keeps its 32 typed values in slots 0 to
 * 31.
 */
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 查询持仓信息返回
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(
        Namespace = "http://hts.example/Protocol")]
    public sealed class QRYStockPositionANS : BusinessMessage<QRYStockPositionANS>
    {
        /// <summary>
        /// 报文编码
        /// </summary>
        public const uint MSGCODE = 61002u;

        /// <summary>
        /// Runs once for this type. The lock on the list's SyncRoot stops other code that locks the
        /// same list from reading or changing it while it is being filled.
        /// </summary>
        static QRYStockPositionANS()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                // Only an empty list is filled, so the base tags and then StockPositionGroup are
                // added exactly once and in that order.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort> {
                        FieldNumbers.StockPositionGroup
                    });
                }
            }
        }

        /// <summary>
        /// Passes code 61002 to the base, so every instance carries the answer's message code,
        /// including instances made by NewObject.
        /// </summary>
        public QRYStockPositionANS() : base(MSGCODE)
        {
        }

        #region Overrides of Message<T>

        /// <summary>
        /// Gives the base class a fresh, empty instance of this concrete type. It is built through
        /// the parameterless constructor, so it carries MSGCODE and no field values.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYStockPositionANS();
        }

        #endregion
       
        /// <summary>
        /// Group 持仓列表
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 5, IsRequired = false, EmitDefaultValue = false)]
        public StockPositionGroup StockPositionGroupGroup
        {
            // Slot 5 holds the whole group object. The explicit cast fails at run time if that
            // slot holds some other type.
            get
            {
                return (StockPositionGroup)StaticFields[5];
            }
            // Unlike the scalar fields in this file, the group is placed into slot 5 directly
            // through the indexer rather than through SetStaticFieldValue.
            set
            {
                StaticFields[5] = value;
            }
        }


        /// <summary>
        /// 持仓列表
        /// </summary>
        [global::System.Runtime.Serialization.DataContractAttribute(
        Namespace = "http://hts.example/Protocol")]
        public sealed class StockPositionGroup : Group<StockPositionGroup.StockPositionGroupItem>
        {

            /// <summary>
            /// The group and every row share this tag, because both constructors pass it to their
            /// base. It must be set before the static item field at the end of the class; C#
            /// guarantees this here because static initializers run in textual order.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.StockPositionGroup;


            /// <summary>
            /// 持仓明细
            /// </summary>
            [global::System.Runtime.Serialization.DataContractAttribute(
            Namespace = "http://hts.example/Protocol")]
            public sealed class StockPositionGroupItem : GroupItem<StockPositionGroupItem>
            {
                /// <summary>
                /// Registers the row's tags once for the type. Unlike the message types, rows take
                /// no base tags, so the list holds exactly these 32 entries.
                /// </summary>
                static StockPositionGroupItem()
                {
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        // Each tag's position in this list equals the slot index and DataMember
                        // Order of the matching property: for example AcctID is 0, PreviousCostAmt
                        // 5, TotalPnL 20 and FloatPnL 31. A field added at the end would therefore
                        // need slot 32 to stay in step.
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort>
                            {
                                FieldNumbers.AcctID,
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID,
                                FieldNumbers.RegID,
                                FieldNumbers.StkName,
                                FieldNumbers.PreviousCostAmt,
                                FieldNumbers.PreviousQty,
                                FieldNumbers.CurrentQty,
                                FieldNumbers.UsableQty,
                                FieldNumbers.SellUsedQty,
                                FieldNumbers.ETFUsedQty,
                                FieldNumbers.ETFKnockQty,
                                FieldNumbers.TDOpenQty,
                                FieldNumbers.TDTotalCloseAmt,
                                FieldNumbers.TDTotalCloseFee,
                                FieldNumbers.TDTotalCloseQty,
                                FieldNumbers.TDTotalOpenAmt,
                                FieldNumbers.TDTotalOpenFee,
                                FieldNumbers.TDTotalOpenQty,
                                FieldNumbers.TDCloseFrozenQty,
                                FieldNumbers.TotalPnL,
                                FieldNumbers.ExceptFrozenQty,
                                FieldNumbers.UnCirculatingShareQty,
                                FieldNumbers.NeedSettleQty,
                                FieldNumbers.CreditTransferQty,
                                FieldNumbers.TdFrozenAssureQty,
                                FieldNumbers.YdFrozenAssureQty,
                                FieldNumbers.RightsQty,
                                FieldNumbers.LastModifyTime,
                                FieldNumbers.CurrentPositionQty,
                                FieldNumbers.StkValue,
                                FieldNumbers.FloatPnL

                            });
                        }
                    }
                }


                /// <summary>
                /// 账户ID
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 0, IsRequired = false, EmitDefaultValue = false)]
                public StringField AcctID
                {
                    // The slot 0 getter casts the stored field to StringField. Because
                    // EmitDefaultValue is false, DataContract output leaves out any row member
                    // still at its default, and because IsRequired is false, input may lack it.
                    get
                    {
                        return (StringField)StaticFields[0];
                    }
                    // String fields are set through the generic string overload, which receives
                    // the StringField wrapper itself rather than a raw string.
                    set
                    {
                        SetStaticFieldValue<string>(0, value);
                    }
                }

                /// <summary>
                /// 交易所ID
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 1, IsRequired = false, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    // ExchID is the only char-typed field in the row, so its setter uses
                    // SetStaticFieldValue<char> and its getter casts to CharField.
                    get
                    {
                        return (CharField)StaticFields[1];
                    }
                    set
                    {
                        SetStaticFieldValue<char>(1, value);
                    }
                }

                /// <summary>
                /// 证劵代码
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 2, IsRequired = false, EmitDefaultValue = false)]
                public StringField StkID
                {
                    // Slot 2 is one of the four string slots, which are 0, 2, 3 and 4; slot 1
                    // breaks that run with the char field.
                    get
                    {
                        return (StringField)StaticFields[2];
                    }
                    set
                    {
                        SetStaticFieldValue<string>(2, value);
                    }
                }

                /// <summary>
                /// 席位代码
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 3, IsRequired = false, EmitDefaultValue = false)]
                public StringField RegID
                {
                    // Slot 3. The getter's explicit cast fails at run time if anything other than
                    // a StringField was stored here.
                    get
                    {
                        return (StringField)StaticFields[3];
                    }
                    set
                    {
                        SetStaticFieldValue<string>(3, value);
                    }
                }

                /// <summary>
                /// 证劵名称
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 4, IsRequired = false, EmitDefaultValue = false)]
                public StringField StkName
                {
                    // Slot 4 is the last string slot. Every slot from 5 to 31 holds either a
                    // DoubleField or an Int64Field.
                    get
                    {
                        return (StringField)StaticFields[4];
                    }
                    set
                    {
                        SetStaticFieldValue<string>(4, value);
                    }
                }

                /// <summary> 
                /// 昨日持仓在价值
                /// </summary> 
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 5, IsRequired = false, EmitDefaultValue = false)]
                public DoubleField PreviousCostAmt
                {
                    // Slot 5 opens the numeric block and is one of eight double slots: 5, 13, 14,
                    // 16, 17, 20, 30 and 31. The other nineteen numeric slots are Int64Field.
                    get
                    {
                        return (DoubleField)StaticFields[5];
                    }
                    set
                    {
                        SetStaticFieldValue<double>(5, value);
                    }
                }

                /// <summary>
                /// 昨日总量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 6, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field PreviousQty
                {
                    // Slot 6 is the first Int64 slot; slots 6 through 12 form an unbroken run of
                    // seven Int64 quantities.
                    get
                    {
                        return (Int64Field)StaticFields[6];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(6, value);
                    }
                }

                /// <summary>
                /// 即时持仓
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 7, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field CurrentQty
                {
                    // Slot 7 is read through an Int64Field cast, and its setter uses the long
                    // overload like every Int64 property here.
                    get
                    {
                        return (Int64Field)StaticFields[7];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(7, value);
                    }
                }

                /// <summary>
                /// 可卖量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 8, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field UsableQty
                {
                    // Slot 8 matches UsableQty, which sits at position 8 of the tag list built in
                    // the static constructor.
                    get
                    {
                        return (Int64Field)StaticFields[8];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(8, value);
                    }
                }

                /// <summary>
                /// 已卖冻结
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 9, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field SellUsedQty
                {
                    // Slot 9 is Int64-valued and set through SetStaticFieldValue<long>.
                    get
                    {
                        return (Int64Field)StaticFields[9];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(9, value);
                    }
                }

                /// <summary>
                /// ETF赎回冻结量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 10, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field ETFUsedQty
                {
                    // Slots 10 and 11 hold the two ETF quantities next to each other, each as an
                    // Int64Field.
                    get
                    {
                        return (Int64Field)StaticFields[10];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(10, value);
                    }
                }

                /// <summary>
                /// ETF赎回冻结解冻量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 11, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field ETFKnockQty
                {
                    // Slot 11 closes the ETF pair; its tag, ETFKnockQty, sits at position 11 of
                    // the list.
                    get
                    {
                        return (Int64Field)StaticFields[11];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(11, value);
                    }
                }

                /// <summary>
                /// 融资买入持仓
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 12, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field TDOpenQty
                {
                    // Slot 12 ends the seven-slot Int64 run that began at slot 6.
                    get
                    {
                        return (Int64Field)StaticFields[12];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(12, value);
                    }
                }

                /// <summary>
                /// 融资卖出累计金额
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 13, IsRequired = false, EmitDefaultValue = false)]
                public DoubleField TDTotalCloseAmt
                {
                    // Slots 13 to 15 form the close-side trio. Amount and fee are doubles and
                    // quantity is Int64, so their setters use different overloads.
                    get
                    {
                        return (DoubleField)StaticFields[13];
                    }
                    set
                    {
                        SetStaticFieldValue<double>(13, value);
                    }
                }

                /// <summary>
                /// 融资卖出累计费用
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 14, IsRequired = false, EmitDefaultValue = false)]
                public DoubleField TDTotalCloseFee
                {
                    // Slot 14 holds the close-side fee as a double.
                    get
                    {
                        return (DoubleField)StaticFields[14];
                    }
                    set
                    {
                        SetStaticFieldValue<double>(14, value);
                    }
                }

                /// <summary>
                /// 融资卖出累计数量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 15, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field TDTotalCloseQty
                {
                    // Slot 15 is the Int64 member of the close-side trio.
                    get
                    {
                        return (Int64Field)StaticFields[15];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(15, value);
                    }
                }

                /// <summary>
                /// 融资买入累计金额
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 16, IsRequired = false, EmitDefaultValue = false)]
                public DoubleField TDTotalOpenAmt
                {
                    // Slots 16 to 18 mirror slots 13 to 15 for the open side, with the same
                    // double, double, Int64 layout.
                    get
                    {
                        return (DoubleField)StaticFields[16];
                    }
                    set
                    {
                        SetStaticFieldValue<double>(16, value);
                    }
                }

                /// <summary>
                /// 融资买入累计费用
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 17, IsRequired = false, EmitDefaultValue = false)]
                public DoubleField TDTotalOpenFee
                {
                    // Slot 17 holds the open-side fee as a double, like slot 14.
                    get
                    {
                        return (DoubleField)StaticFields[17];
                    }
                    set
                    {
                        SetStaticFieldValue<double>(17, value);
                    }
                }

                /// <summary>
                /// 融资买入累计数量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 18, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field TDTotalOpenQty
                {
                    // Slot 18 holds the open-side quantity as an Int64, like slot 15.
                    get
                    {
                        return (Int64Field)StaticFields[18];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(18, value);
                    }
                }

                /// <summary>
                /// 融资卖冻结
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 19, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field TDCloseFrozenQty
                {
                    // Slot 19 is Int64-valued and sits between the open-side trio and TotalPnL in
                    // both the tag list and the slot order.
                    get
                    {
                        return (Int64Field)StaticFields[19];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(19, value);
                    }
                }

                /// <summary>
                /// 累计盈亏
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 20, IsRequired = false, EmitDefaultValue = false)]
                public DoubleField TotalPnL
                {
                    // Slot 20 is the only double between slot 17 and slot 30.
                    get
                    {
                        return (DoubleField)StaticFields[20];
                    }
                    set
                    {
                        SetStaticFieldValue<double>(20, value);
                    }
                }

                /// <summary>
                /// 其它冻结量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 21, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field ExceptFrozenQty
                {
                    // Slot 21 begins an unbroken run of nine Int64 slots, 21 through 29.
                    get
                    {
                        return (Int64Field)StaticFields[21];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(21, value);
                    }
                }

                /// <summary>
                /// 非流通标志
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 22, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field UnCirculatingShareQty
                {
                    // Slot 22 is typed Int64Field and set with the long overload.
                    get
                    {
                        return (Int64Field)StaticFields[22];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(22, value);
                    }
                }

                /// <summary>
                /// 待交收数量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 23, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field NeedSettleQty
                {
                    // Slot 23 is an Int64 slot, matched by NeedSettleQty at position 23 of the tag
                    // list.
                    get
                    {
                        return (Int64Field)StaticFields[23];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(23, value);
                    }
                }

                /// <summary>
                /// 信用账户划转数量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 24, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field CreditTransferQty
                {
                    // Slot 24 is an Int64 slot, matched by CreditTransferQty at position 24.
                    get
                    {
                        return (Int64Field)StaticFields[24];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(24, value);
                    }
                }

                /// <summary>
                /// 卖出担保品融券回购冻结量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 25, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field TdFrozenAssureQty
                {
                    // Slot 25. TdFrozenAssureQty and YdFrozenAssureQty, at 25 and 26, are adjacent
                    // Int64 slots.
                    get
                    {
                        return (Int64Field)StaticFields[25];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(25, value);
                    }
                }

                /// <summary>
                /// Slot 26 has no summary of its own; its tag is the one at position 26 of the
                /// static constructor's list.
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 26, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field YdFrozenAssureQty
                {
                    get
                    {
                        return (Int64Field)StaticFields[26];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(26, value);
                    }
                }

                /// <summary>
                /// 权利行使可用数量
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 27, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field RightsQty
                {
                    // Slot 27 is Int64-valued and set through the long overload.
                    get
                    {
                        return (Int64Field)StaticFields[27];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(27, value);
                    }
                }

                /// <summary>
                /// 持仓最后变化时间
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 28, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field LastModifyTime
                {
                    // Slot 28 holds LastModifyTime as an Int64Field, so it is set through the long
                    // overload like the quantities.
                    get
                    {
                        return (Int64Field)StaticFields[28];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(28, value);
                    }
                }

                /// <summary>
                /// 当前总余额
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 29, IsRequired = false, EmitDefaultValue = false)]
                public Int64Field CurrentPositionQty
                {
                    // Slot 29 ends the nine-slot Int64 run that began at 21.
                    get
                    {
                        return (Int64Field)StaticFields[29];
                    }
                    set
                    {
                        SetStaticFieldValue<long>(29, value);
                    }
                }

                /// <summary>
                /// 当前余额价值
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 30, IsRequired = false, EmitDefaultValue = false)]
                public DoubleField StkValue
                {
                    // Slots 30 and 31 are the final pair of doubles in the row.
                    get
                    {
                        return (DoubleField)StaticFields[30];
                    }
                    set
                    {
                        SetStaticFieldValue<double>(30, value);
                    }
                }

                /// <summary>
                /// 浮动盈亏
                /// </summary>
                [global::System.Runtime.Serialization.DataMemberAttribute(Order = 31, IsRequired = false, EmitDefaultValue = false)]
                public DoubleField FloatPnL
                {
                    // Slot 31 is the highest slot and matches the 32nd and last tag in the list.
                    get
                    {
                        return (DoubleField)StaticFields[31];
                    }
                    set
                    {
                        SetStaticFieldValue<double>(31, value);
                    }
                }
                /// <summary>
                /// Passes the group's TAGNUM, so rows and their group share one tag. Reading it
                /// makes sure StockPositionGroup's static fields are initialized first.
                /// </summary>
                public StockPositionGroupItem() : base(TAGNUM)
                {
                }

                #region Overrides of Message<T>

                /// <summary>
                /// Returns a fresh, empty row built through the parameterless constructor, so it
                /// carries the shared group tag.
                /// </summary>
                protected override object NewObject()
                {
                    return new StockPositionGroupItem();
                }

                #endregion
            }
            /// <summary>
            /// The group is built with the same TAGNUM that each of its rows passes to its own
            /// base.
            /// </summary>
            public StockPositionGroup() : base(TAGNUM)
            {
            }

            #region Overrides of Message<T>

            /// <summary>
            /// Returns a new, empty group instance of this concrete type for the base class.
            /// </summary>
            protected override object NewObject()
            {
                return new StockPositionGroup();
            }

            #endregion
            /// <summary>
            /// Initialized together with StockPositionGroup's other statics, after TAGNUM. Building
            /// this row runs StockPositionGroupItem's static constructor if it has not run yet, so
            /// loading the group type alone registers the 32 row tags.
            /// </summary>
            private static StockPositionGroupItem item = new StockPositionGroupItem();

        }
    }
}
