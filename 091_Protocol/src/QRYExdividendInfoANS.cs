/*
 * Defines the answer to the query for a security's upcoming ex-rights and ex-dividend events. The
 * message echoes the exchange id and security code and carries a repeating group with one item per
 * event. Its tags are the base tags, then ExchID, StkID and the group tag. That is why ExchID and
 * StkID take slots 5 and 6 and the group takes slot 7, even though the group property is declared
 * first. Each item registers ten tags of its own in slots 0 to 9: the ex date, the bonus,
 * conversion, cash, additional-issue and rights-issue ratios and prices, the event type and a
 * memo.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// 查询未来除权除息信息，实现查询沪深A股未来的除权除息信息（除权除息信息从交易系统获得）
    /// </summary>
    [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
    public sealed class QRYExdividendInfoANS : BusinessMessage<QRYExdividendInfoANS>
    {
        public QRYExdividendInfoANS()
            :
            base(MSGCODE)
        {
            //Do nothing
        }

        static QRYExdividendInfoANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // This order sets the slots, ExchID 5, StkID 6 and ExdividendInfo 7; the
                    // property declarations below follow these numbers rather than their position
                    // in the source.
                    FieldTagNums.AddRange(new List<ushort> { FieldNumbers.ExchID
						,FieldNumbers.StkID
						,FieldNumbers.ExdividendInfo
			 });
                }
            }
        }

        protected override object NewObject()
        {
            return new QRYExdividendInfoANS();
        }

        /// <summary>
        /// One above the request's 80109, like the other request and answer pairs in this set.
        /// </summary>
        public const uint MSGCODE = 80110U;

        /// <summary>
        /// 除权除息信息组合
        /// </summary>        
        [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
        public sealed class ExdividendInfo : Group<ExdividendInfo.ExdividendInfoItem>
        {
            public ExdividendInfo()
                :
                base(TAGNUM)
            {
                //Do nothing
            } 

            protected override object NewObject()
            {
	            return new ExdividendInfo();
            }

            [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
            public sealed class ExdividendInfoItem : GroupItem<ExdividendInfoItem>
            {
                /// <summary>
                /// Item tags leave out the base tags, so the first item field, ExDate, is at slot
                /// 0; each property's slot index must match its position in this list.
                /// </summary>
                static ExdividendInfoItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort> { 	FieldNumbers.ExDate
						,FieldNumbers.BonusStkRatio
						,FieldNumbers.ConvertStkRatio
						,FieldNumbers.CashRatio
						,FieldNumbers.AddIssueRatio
						,FieldNumbers.AddIssuePrice
						,FieldNumbers.RationedStkRatio
						,FieldNumbers.RationedStkPrice
						,FieldNumbers.ExType
						,FieldNumbers.memo
						 });
                        }                                    
                    }
               }

                /// <summary>
                 /// 除权除息日(YYYYMMDD格式)
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public Int64Field ExDate
                {
                    get
                    {
                        // Since the value is YYYYMMDD, value / 10000 yields the year, value / 100
                        // % 100 the month and value % 100 the day.
                        return (Int64Field)StaticFields[0];
                    }
                    set
                    {
                        SetStaticFieldValue(0, value);
                    }
                }
        
	            /// <summary>
                 /// 送股比例((除权除息日之后的总股数-除权除息日之前的总股数)/(除权除息日之前的总股数))
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public DoubleField BonusStkRatio
                {
                    get
                    {
                        // Worked example of the formula above: 1000 shares before and 1100 after
                        // the ex date give (1100 - 1000) / 1000 = 0.1, one bonus share per ten
                        // held.
                        return (DoubleField)StaticFields[1];
                    }
                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }
        
	            /// <summary>
                 /// 转增比例((除权除息日之后的总股数-除权除息日之前的总股数)/(除权除息日之前的总股数))
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public DoubleField ConvertStkRatio
                {
                    get
                    {
                        // Same formula as BonusStkRatio, only for a conversion event: 1000 shares
                        // growing to 1300 give (1300 - 1000) / 1000 = 0.3.
                        return (DoubleField)StaticFields[2];
                    }
                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }
        
	            /// <summary>
                 /// 现金红利比例(派发的现金红利总额/除权除息日之前一交易日的总市值)
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public DoubleField CashRatio
                {
                    get
                    {
                        // Example: a total cash payout of 50 against a prior-day market value of
                        // 10000 gives 50 / 10000 = 0.005, so the ratio is relative to value, not a
                        // per-share amount.
                        return (DoubleField)StaticFields[3];
                    }
                    set
                    {
                        SetStaticFieldValue(3, value);
                    }
                }
        
	            /// <summary>
                 /// 增发股数比例(除权除息日之后的增发总股数/除权除息日之前的总股数)
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public DoubleField AddIssueRatio
                {
                    get
                    {
                        // Example: 200 newly issued shares on a base of 1000 give 0.2; the
                        // matching price is AddIssuePrice in slot 5.
                        return (DoubleField)StaticFields[4];
                    }
                    set
                    {
                        SetStaticFieldValue(4, value);
                    }
                }
        
	            /// <summary>
                 /// 增发价格
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 5)]
                public DoubleField AddIssuePrice
                {
                    get
                    {
                        return (DoubleField)StaticFields[5];
                    }
                    set
                    {
                        SetStaticFieldValue(5, value);
                    }
                }
        
	            /// <summary>
                 /// 配股比例(除权除息日之后的配股总股数/除权除息日之前的总股数)
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 6)]
                public DoubleField RationedStkRatio
                {
                    get
                    {
                        // Example: 300 rights shares on a base of 1000 give 0.3; the subscription
                        // price is RationedStkPrice in slot 7.
                        return (DoubleField)StaticFields[6];
                    }
                    set
                    {
                        SetStaticFieldValue(6, value);
                    }
                }
        
	            /// <summary>
                 /// 配股价格
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 7)]
                public DoubleField RationedStkPrice
                {
                    get
                    {
                        return (DoubleField)StaticFields[7];
                    }
                    set
                    {
                        SetStaticFieldValue(7, value);
                    }
                }
        
	            /// <summary>
                 /// 除权除息类型
                 /// 1派息
                 /// 2送股
                 /// 3增发
                 /// 4转增
                 /// 5缩股
                 /// 6配股
                 /// 7分红
                 /// 8国债
                 /// 9公司债
                 /// 10金融债
                 /// 11增发拆股
                 /// 12转增拆股
                 /// 13配股拆股
                 /// 14缩股拆股
                 /// 15分红拆股
                 /// 16派息拆股
                 /// 17送股拆股
                 /// 18现金拆股
                 /// 19其他可转债
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public StringField ExType
                {
                    get
                    {
                        // Carried as a string rather than an integer, so the codes listed above
                        // arrive as text such as "1" or "16".
                        return (StringField)StaticFields[8];
                    }
                    set
                    {
                        SetStaticFieldValue(8, value);
                    }
                }
        
	            /// <summary>
                 /// 备注
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 9)]
                public StringField memo
                {
                    get
                    {
                        return (StringField)StaticFields[9];
                    }
                    set
                    {
                        SetStaticFieldValue(9, value);
                    }
                }
      
                
                /// <summary>
                 /// 构造函数
                 /// </summary>
                public ExdividendInfoItem()
                    :
                    base(TAGNUM)
                {
                    //Do nothing
                }
        
                protected override object NewObject()
                {
                    // Returns a new empty item built with the group's tag through the public
                    // constructor.
                    return new ExdividendInfoItem();
                }
            }


            /// <summary>
            /// Must stay above item: static initializers run in textual order and item's
            /// constructor reads TAGNUM, so reordering would build item before TAGNUM is set.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.ExdividendInfo;
            
            /// <summary>
            /// Constructing this instance during the group's static initialization also triggers
            /// ExdividendInfoItem's static constructor.
            /// </summary>
            private static ExdividendInfoItem item = new ExdividendInfoItem();
        }
                     
        
        /// <summary>
        /// 除权除息信息组合
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public ExdividendInfo ExdividendInfoGroup 
        { 
            get
            {
                // Slot 7, not 5, because the group tag is the third entry after the base tags.
                return (ExdividendInfo)StaticFields[7];
            }
            set
            { 
                // Writes the slot directly rather than through SetStaticFieldValue, as the scalar
                // fields do.
                StaticFields[7] = value;
            }
        }
                
                     
        // 交易市场
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public CharField ExchID
        {
            get
            {
                // Slot 5 and Order 5 match ExchID's first position after the base tags, so it is
                // serialized before StkID and the group.
                return (CharField)StaticFields[5];
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }

        // 证券代码
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField StkID
        {
            get
            {
                return (StringField)StaticFields[6];
            }
            set
            {
                SetStaticFieldValue(6, value);
            }
        }
    }
}
