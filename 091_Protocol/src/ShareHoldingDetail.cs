/*
 * Defines a share-holding message: a ShareHoldingDetail component whose only field is a repeating
 * group, and whose group entries each hold one position record of fifty fields. These fields cover
 * quantities, costs, profit and loss, settlement prices, margin, credit and collateral figures.
 * The outer component's static constructor sets its tag and registers one field number, the
 * group's, and the nested GroupShareHoldingDetails type carries that same number as its tag. The
 * innermost item type registers fifty field numbers whose list positions match the StaticFields
 * indexes its properties use. NewObject at each level returns a blank instance of that exact
 * class.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// Outer component with a single slot holding the group of per-security records. It and its
    /// nested types share the DataContract namespace used by AccountRealTimeInfo.
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class ShareHoldingDetail : Component<ShareHoldingDetail>
    {
		/// <summary>
		/// Set in the static constructor to the component's own field number. It differs from the
		/// nested group's TAGNUM, which is FieldNumbers.GroupShareHoldingDetails.
		/// </summary>
		public static readonly Tag TAGNUM;
		static ShareHoldingDetail()
		{
			TAGNUM = FieldNumbers.ShareHoldingDetail;
			// Only one number is registered here, matching the single slot 0 that the property
			// below uses. The Count check skips the fill when entries are already present, so that
			// entry is not appended again.
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(new List<ushort>
                        {
                            FieldNumbers.GroupShareHoldingDetails,
                        });
				}
			}
		}

		/// <summary>
		/// The static constructor has finished before this runs, so TAGNUM is already the
		/// component's number when it reaches the base.
		/// </summary>
		public ShareHoldingDetail()
			: base(TAGNUM)
		{ }
        
		/// <summary>
		/// Returns a new outer component made through the public constructor; nothing from this
		/// instance is copied.
		/// </summary>
		protected override object NewObject()
		{
			return new ShareHoldingDetail();
		}

		#region 字段存取属性
        /// <summary>
        /// Slot 0 lines up with the single GroupShareHoldingDetails entry in the list above and
        /// with Order 0. EmitDefaultValue = false leaves the group out of DataContract output while
        /// it is null.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public GroupShareHoldingDetails GroupShareHoldingDetailsGroup
        {
            get
            {
                // Throws InvalidCastException if slot 0 holds anything other than this group type.
                return (GroupShareHoldingDetails)this.StaticFields[0];
            }
            set
            {
                // Stores the group reference straight through the StaticFields indexer, whereas
                // the item properties write through SetStaticFieldValue.
                this.StaticFields[0] = value;
            }
        }
		#endregion

        /// <summary>
        /// Repeating group whose entries are GroupShareHoldingDetailsItem records. Because it is
        /// nested, outside code names it ShareHoldingDetail.GroupShareHoldingDetails.
        /// </summary>
        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class GroupShareHoldingDetails : Group<GroupShareHoldingDetails.GroupShareHoldingDetailsItem>
        {
            /// <summary>
            /// Initialized inline with the group's field number, the same number the outer
            /// component registers as its only field.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.GroupShareHoldingDetails;
            /// <summary>
            /// Running this initializer constructs an item, which triggers the item type's static
            /// constructor. The item's fifty-entry field list is therefore filled no later than
            /// this group's static fields are initialized.
            /// </summary>
            private static GroupShareHoldingDetailsItem item = new GroupShareHoldingDetailsItem();

            /// <summary>
            /// Hands the group's TAGNUM to the Group base.
            /// </summary>
            public GroupShareHoldingDetails() : base(TAGNUM){}
            /// <summary>
            /// Returns an empty group made through the public constructor.
            /// </summary>
            protected override object NewObject()
            {
                return new GroupShareHoldingDetails();
            }
            /// <summary>
            /// One holding record with fifty typed slots: 27 Int64Field, 15 DoubleField, 4
            /// StringField, 3 CharField and 1 Int16Field. Each slot is reached only through the
            /// property with the matching index.
            /// </summary>
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class GroupShareHoldingDetailsItem : GroupItem<GroupShareHoldingDetailsItem>
            {
                /// <summary>
                /// Sets no TAGNUM of its own; it only fills the field-number list, under the same
                /// lock and empty-check pattern as the outer types, so the fifty numbers are
                /// appended at most once.
                /// </summary>
                static GroupShareHoldingDetailsItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Entry order defines the slot indexes: LastModifyTime is entry 0 and
                            // StkID entry 4, matching StaticFields[0] and StaticFields[4] below.
                            // The blank lines add no entries. A new field goes at the end as entry
                            // 50, with the same index in its property and its DataMember Order.
                            FieldTagNums.AddRange(new List<ushort>
                            {
                                FieldNumbers.LastModifyTime,
                                FieldNumbers.ExchID,
                                FieldNumbers.InternalAcctId,
                                FieldNumbers.RegID,

                                FieldNumbers.StkID,
                                FieldNumbers.StkName,
                                FieldNumbers.BSType,
                                FieldNumbers.PreviousQty,
                                FieldNumbers.CurrentQty,
                                FieldNumbers.UsableQty,
                                FieldNumbers.TDOpenQty,
                                FieldNumbers.ETFKnockQty,
                                FieldNumbers.SellUsedQty,
                            
                                FieldNumbers.ETFUsedQty,
                                FieldNumbers.ExceptFrozenQty,
                                FieldNumbers.UnCirculatingShareQty,
                                FieldNumbers.NeedSettleQty,
                                FieldNumbers.TDTotalOpenQty,
                                FieldNumbers.TDTotalCloseQty,
                                FieldNumbers.TDTotalOpenAmt,
                                FieldNumbers.TDTotalCloseAmt,
                                FieldNumbers.TDTotalOpenFee,
                                FieldNumbers.TDTotalCloseFee,
                            
                                FieldNumbers.TdOpeningQty,
                                FieldNumbers.PreviousCostAmt,
                                FieldNumbers.PostCostAmt,
                                FieldNumbers.TotalPnL,
                                FieldNumbers.TDUsableQty,
                                FieldNumbers.YDUsableQty,
                                FieldNumbers.TDCloseFrozenQty,
                                FieldNumbers.YDCloseFrozenQty,
                                FieldNumbers.PrevSettlementPrice,
                                FieldNumbers.SettlementPrice,

                                FieldNumbers.MarginUsedAmt,
                                FieldNumbers.F_hedgeFlag,
                                FieldNumbers.TDOpenAvgPrice,
                                FieldNumbers.TDCloseAvgPrice,
                                FieldNumbers.CurrentCreditUsedQty,
                                FieldNumbers.CurrentCreditCostAmt,
                                FieldNumbers.CurrentCreditCashAmt,
                                FieldNumbers.CreditTransferQty,
                                FieldNumbers.TdFrozenAssureQty,
                                FieldNumbers.YdFrozenAssureQty,

                                FieldNumbers.AssureUsedQty,
                                FieldNumbers.AssureOpeningQty,
                                FieldNumbers.FOFlag,
                                FieldNumbers.AssureTdCloseFrozenQty,
                                FieldNumbers.RightsQty,
                                FieldNumbers.FIFOCost,
                                FieldNumbers.OptionUsedAssureFlag
                            });
                        }
                    }
                }

                /// <summary>
                /// No TAGNUM is declared in this class. Unless GroupItem supplies one, C# name
                /// lookup resolves it to the enclosing group's TAGNUM, so each record is tagged
                /// with the group's field number.
                /// </summary>
                public GroupShareHoldingDetailsItem()
                    : base(TAGNUM)
                { }

                /// <summary>
                /// Returns a blank record; no values are copied from this one.
                /// </summary>
                protected override object NewObject()
                {
                    return new GroupShareHoldingDetailsItem();
                }
                #region 字段存取属性
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public Int64Field LastModifyTime
                {
                    get
                    {
                        // Same field number and same slot 0 as AccountRealTimeInfo.LastModifyTime,
                        // because both lists begin with it.
                        return (Int64Field)this.StaticFields[0];
                    }
                    set
                    {
                        // Every setter in this record writes through SetStaticFieldValue with the
                        // index its getter reads. Keep the two equal, or a written value is not
                        // what the property returns.
                        this.SetStaticFieldValue(0, value);
                    }
                }
                /// <summary>
                /// 交易所代码
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public CharField ExchID
                {
                    get
                    {
                        return (CharField)this.StaticFields[1];
                    }
                    set
                    {
                        this.SetStaticFieldValue(1, value);
                    }
                }
                /// <summary>
                /// 内部账号
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public Int64Field InternalAcctId
                {
                    get
                    {
                        // Same field number as AccountRealTimeInfo.InternalAcctId, but slot 2 here
                        // instead of 1, because ExchID comes before it in this list.
                        return (Int64Field)this.StaticFields[2];
                    }
                    set
                    {
                        this.SetStaticFieldValue(2, value);
                    }
                }

                /// <summary>
                /// 交易通账户
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public StringField RegID
                {
                    get
                    {
                        return (StringField)this.StaticFields[3];
                    }
                    set
                    {
                        this.SetStaticFieldValue(3, value);
                    }
                }

                /// <summary>
                /// 证券代码
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public StringField StkID
                {
                    // StkID follows the first blank line in the field-number list; since blank
                    // lines add no entries, numbering runs on from RegID at 3 to StkID at 4.
                    get
                    {
                        return (StringField)this.StaticFields[4];
                    }
                    set
                    {
                        this.SetStaticFieldValue(4, value);
                    }
                }

                /// <summary>
                /// 证券名称
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 5)]
                public StringField StkName
                {
                    get
                    {
                        return (StringField)this.StaticFields[5];
                    }
                    set
                    {
                        this.SetStaticFieldValue(5, value);
                    }
                }

                /// <summary>
                /// B S标志
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 6)]
                public CharField BSType
                {
                    get
                    {
                        // One of three CharField slots in the record, with ExchID at 1 and FOFlag
                        // at 45.
                        return (CharField)this.StaticFields[6];
                    }
                    set
                    {
                        this.SetStaticFieldValue(6, value);
                    }
                }

                /// <summary>
                /// 上期持仓数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 7)]
                public Int64Field PreviousQty
                {
                    get
                    {
                        // PreviousQty (7), CurrentQty (8) and UsableQty (9) are independent slots.
                        // No property here computes one from another, so each must be set
                        // explicitly.
                        return (Int64Field)this.StaticFields[7];
                    }
                    set
                    {
                        this.SetStaticFieldValue(7, value);
                    }
                }

                /// <summary>
                /// 当前持仓数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public Int64Field CurrentQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[8];
                    }
                    set
                    {
                        this.SetStaticFieldValue(8, value);
                    }
                }

                /// <summary>
                /// 可用数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 9)]
                public Int64Field UsableQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[9];
                    }
                    set
                    {
                        this.SetStaticFieldValue(9, value);
                    }
                }

                /// <summary>
                /// 当日买卖数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 10)]
                public Int64Field TDOpenQty
                {
                    get
                    {
                        // TDOpenQty (slot 10) is separate from TDTotalOpenQty (17) and
                        // TdOpeningQty (23). The names are close, so check the index when editing
                        // any of the three.
                        return (Int64Field)this.StaticFields[10];
                    }
                    set
                    {
                        this.SetStaticFieldValue(10, value);
                    }
                }

                /// <summary>
                /// ETF成交量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 11)]
                public Int64Field ETFKnockQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[11];
                    }
                    set
                    {
                        this.SetStaticFieldValue(11, value);
                    }
                }

                /// <summary>
                /// 已卖股票数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 12)]
                public Int64Field SellUsedQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[12];
                    }
                    set
                    {
                        this.SetStaticFieldValue(12, value);
                    }
                }

                /// <summary>
                /// ETF申购成功冻结数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 13)]
                public Int64Field ETFUsedQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[13];
                    }
                    set
                    {
                        this.SetStaticFieldValue(13, value);
                    }
                }

                /// <summary>
                /// 特殊冻结数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 14)]
                public Int64Field ExceptFrozenQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[14];
                    }
                    set
                    {
                        this.SetStaticFieldValue(14, value);
                    }
                }

                /// <summary>
                /// 非流通数量(限售数量)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 15)]
                public Int64Field UnCirculatingShareQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[15];
                    }
                    set
                    {
                        this.SetStaticFieldValue(15, value);
                    }
                }

                /// <summary>
                /// 待交收数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 16)]
                public Int64Field NeedSettleQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[16];
                    }
                    set
                    {
                        this.SetStaticFieldValue(16, value);
                    }
                }

                /// <summary>
                /// 买开数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 17)]
                public Int64Field TDTotalOpenQty
                {
                    get
                    {
                        // Slots 17 to 22 pair open and close figures: quantities at 17 and 18,
                        // amounts at 19 and 20, fees at 21 and 22.
                        return (Int64Field)this.StaticFields[17];
                    }
                    set
                    {
                        this.SetStaticFieldValue(17, value);
                    }
                }

                /// <summary>
                /// 卖平数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 18)]
                public Int64Field TDTotalCloseQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[18];
                    }
                    set
                    {
                        this.SetStaticFieldValue(18, value);
                    }
                }

                /// <summary>
                /// 买开金额
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 19)]
                public DoubleField TDTotalOpenAmt
                {
                    get
                    {
                        // Amounts and fees are DoubleField: 0.1 plus 0.2 gives
                        // 0.30000000000000004, so totals built from these slots should not be
                        // compared for exact equality.
                        return (DoubleField)this.StaticFields[19];
                    }
                    set
                    {
                        this.SetStaticFieldValue(19, value);
                    }
                }

                /// <summary>
                /// 卖平金额
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 20)]
                public DoubleField TDTotalCloseAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[20];
                    }
                    set
                    {
                        this.SetStaticFieldValue(20, value);
                    }
                }

                /// <summary>
                /// 买开费用
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 21)]
                public DoubleField TDTotalOpenFee
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[21];
                    }
                    set
                    {
                        this.SetStaticFieldValue(21, value);
                    }
                }

                /// <summary>
                /// 卖平费用
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 22)]
                public DoubleField TDTotalCloseFee
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[22];
                    }
                    set
                    {
                        this.SetStaticFieldValue(22, value);
                    }
                }

                /// <summary>
                /// 今开仓数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 23)]
                public Int64Field TdOpeningQty
                {
                    get
                    {
                        // DataMember sets no Name, so each property name is its serialized element
                        // name. Renaming a property, including the lower-case d in TdOpeningQty,
                        // changes what appears in DataContract output.
                        return (Int64Field)this.StaticFields[23];
                    }
                    set
                    {
                        this.SetStaticFieldValue(23, value);
                    }
                }

                /// <summary>
                /// 前日成本
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 24)]
                public DoubleField PreviousCostAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[24];
                    }
                    set
                    {
                        this.SetStaticFieldValue(24, value);
                    }
                }

				/// <summary>
				/// 持仓成本
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 25)]
                public DoubleField PostCostAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[25];
                    }
                    set
                    {
                        this.SetStaticFieldValue(25, value);
                    }
                }

				/// <summary>
				/// 总盈亏
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 26)]
                public DoubleField TotalPnL
                {
                    get
                    {
                        // The getter returns whatever DoubleField was last put in slot 26; nothing
                        // links it to the cost or amount slots.
                        return (DoubleField)this.StaticFields[26];
                    }
                    set
                    {
                        this.SetStaticFieldValue(26, value);
                    }
                }

				/// <summary>
				/// 今开仓可用
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 27)]
                public Int64Field TDUsableQty
                {
                    get
                    {
                        // Slots 27 to 30 come in TD-then-YD pairs: usable counts at 27 and 28, and
                        // close-frozen counts at 29 and 30.
                        return (Int64Field)this.StaticFields[27];
                    }
                    set
                    {
                        this.SetStaticFieldValue(27, value);
                    }
                }

				/// <summary>
				/// 昨仓可用
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 28)]
                public Int64Field YDUsableQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[28];
                    }
                    set
                    {
                        this.SetStaticFieldValue(28, value);
                    }
                }

				/// <summary>
				/// 今平仓冻结
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 29)]
                public Int64Field TDCloseFrozenQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[29];
                    }
                    set
                    {
                        this.SetStaticFieldValue(29, value);
                    }
                }

				/// <summary>
				/// 昨平仓冻结
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 30)]
                public Int64Field YDCloseFrozenQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[30];
                    }
                    set
                    {
                        this.SetStaticFieldValue(30, value);
                    }
                }

				/// <summary>
				/// 昨仓结算
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 31)]
                public DoubleField PrevSettlementPrice
                {
                    get
                    {
                        // PrevSettlementPrice (31) and SettlementPrice (32) are prices but share
                        // the DoubleField type with the money amounts, so the field type alone
                        // does not tell a price from an amount.
                        return (DoubleField)this.StaticFields[31];
                    }
                    set
                    {
                        this.SetStaticFieldValue(31, value);
                    }
                }

				/// <summary>
				/// 今仓结算
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 32)]
                public DoubleField SettlementPrice
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[32];
                    }
                    set
                    {
                        this.SetStaticFieldValue(32, value);
                    }
                }

				/// <summary>
				/// 已占用保证金
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 33)]
                public DoubleField MarginUsedAmt
                {
                    get
                    {
                        // Slot 33 here but slot 11 in AccountRealTimeInfo for the same field
                        // number; each class's own list fixes the index.
                        return (DoubleField)this.StaticFields[33];
                    }
                    set
                    {
                        this.SetStaticFieldValue(33, value);
                    }
                }

				/// <summary>
				/// 投机套保标志
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 34)]
                public StringField F_hedgeFlag
                {
                    get
                    {
                        // A StringField, unlike the CharField flags (BSType, FOFlag) and the
                        // Int16Field OptionUsedAssureFlag, so it is read and written as text.
                        return (StringField)this.StaticFields[34];
                    }
                    set
                    {
                        this.SetStaticFieldValue(34, value);
                    }
                }

				/// <summary>
				/// 今买开均价
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 35)]
                public DoubleField TDOpenAvgPrice
                {
                    get
                    {
                        // Stored apart from TDTotalOpenAmt and TDTotalOpenQty (slots 19 and 17).
                        // This class does not recompute the average when those slots change.
                        return (DoubleField)this.StaticFields[35];
                    }
                    set
                    {
                        this.SetStaticFieldValue(35, value);
                    }
                }

				/// <summary>
				/// 今卖开均价
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 36)]
                public DoubleField TDCloseAvgPrice
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[36];
                    }
                    set
                    {
                        this.SetStaticFieldValue(36, value);
                    }
                }

				/// <summary>
				/// 融券已使用数量
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 37)]
                public Int64Field CurrentCreditUsedQty
                {
                    get
                    {
                        // Slots 37 to 40 hold the credit figures: quantities as Int64Field, and
                        // the cost and cash amounts as DoubleField.
                        return (Int64Field)this.StaticFields[37];
                    }
                    set
                    {
                        this.SetStaticFieldValue(37, value);
                    }
                }

                /// <summary>
                /// Slot 38 and Order 38 place it between CurrentCreditUsedQty and
                /// CurrentCreditCashAmt, both in the list and in serialization.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 38)]
                public DoubleField CurrentCreditCostAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[38];
                    }
                    set
                    {
                        this.SetStaticFieldValue(38, value);
                    }
                }

				/// <summary>
				/// 融券卖出收入
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 39)]
                public DoubleField CurrentCreditCashAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[39];
                    }
                    set
                    {
                        this.SetStaticFieldValue(39, value);
                    }
                }

				/// <summary>
				/// 融券转出数量
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 40)]
                public Int64Field CreditTransferQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[40];
                    }
                    set
                    {
                        this.SetStaticFieldValue(40, value);
                    }
                }

				/// <summary>
				/// 担保品冻结数量
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 41)]
                public Int64Field TdFrozenAssureQty
                {
                    get
                    {
                        // Slots 41 to 44 are Int64Field collateral counts. The last blank line in
                        // the list falls after YdFrozenAssureQty at 42 and adds no entry.
                        return (Int64Field)this.StaticFields[41];
                    }
                    set
                    {
                        this.SetStaticFieldValue(41, value);
                    }
                }

                /// <summary>
                /// 昨担保品冻结
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 42)]
                public Int64Field YdFrozenAssureQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[42];
                    }
                    set
                    {
                        this.SetStaticFieldValue(42, value);
                    }
                }

                /// <summary>
                /// 已用担保品数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 43)]
                public Int64Field AssureUsedQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[43];
                    }
                    set
                    {
                        this.SetStaticFieldValue(43, value);
                    }
                }

                /// <summary>
                /// 总担保品数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 44)]
                public Int64Field AssureOpeningQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[44];
                    }
                    set
                    {
                        this.SetStaticFieldValue(44, value);
                    }
                }

                /// <summary>
                /// 作为融券担保标志位
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 45)]
                public CharField FOFlag
                {
                    get
                    {
                        // The third CharField slot, after ExchID at 1 and BSType at 6.
                        return (CharField)this.StaticFields[45];
                    }
                    set
                    {
                        this.SetStaticFieldValue(45, value);
                    }
                }

                /// <summary>
                /// 今平仓解冻
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 46)]
                public Int64Field AssureTdCloseFrozenQty
                {
                    get
                    {
                        // Slot 46 comes after FOFlag rather than beside the other frozen counts at
                        // 41 and 42, because slots follow list position, not topic.
                        return (Int64Field)this.StaticFields[46];
                    }
                    set
                    {
                        this.SetStaticFieldValue(46, value);
                    }
                }
                /// <summary>
				/// 配送数量
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 47)]
                public Int64Field RightsQty
                {
                    get
                    {
                        // Slot 47, an Int64Field like the other counts.
                        return (Int64Field)this.StaticFields[47];
                    }
                    set
                    {
                        this.SetStaticFieldValue(47, value);
                    }
                }

                /// <summary>
				/// 成本加权平均价（对外展示用）
				/// </summary>
                [DataMember(EmitDefaultValue = false, Order = 48)]
                public DoubleField FIFOCost
                {
                    get
                    {
                        // A DoubleField at slot 48; this class only stores the value and never
                        // computes it.
                        return (DoubleField)this.StaticFields[48];
                    }
                    set
                    {
                        this.SetStaticFieldValue(48, value);
                    }
                }

                /// <summary>
                /// The last entry: slot 49, Order 49, and the only Int16Field in the record. A
                /// field added after it takes index 50 in the list, in the StaticFields access and
                /// in DataMember Order.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 49)]
                public Int16Field OptionUsedAssureFlag
                {
                    get
                    {
                        // Throws InvalidCastException if slot 49 holds a field other than
                        // Int16Field.
                        return (Int16Field)this.StaticFields[49];
                    }
                    set
                    {
                        this.SetStaticFieldValue(49, value);
                    }
                }

                #endregion
            }
        }
    }
}
