/*
 * Defines the answer message with code 72014, whose own content is one repeating group of order
 * rows. The outer message registers its base tags plus the group tag and exposes the group object
 * in slot 5. The nested PeriodOrderInfo group is identified by TAGNUM. Each PeriodOrderInfoItem
 * row registers fourteen primitive tags, and their list positions 0 to 13 are the slot indices its
 * properties read and write. Each class overrides NewObject to return a blank instance of itself.
 * The group's static item field makes the row type register its tags when the group type
 * initializes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 消息应答：查询当日委托返回(72014)
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYPeriodOrderANS : BusinessMessage<QRYPeriodOrderANS>
    {

        /// <summary>
        /// 功能消息编号
        /// </summary>
        public const uint MSGCODE = 72014;

        /// <summary>
        /// 所有的DMP原语域标签
        /// </summary>
        static QRYPeriodOrderANS()
        {
            //设置本消息中包含的所有原语或分组的标签
            lock (((System.Collections.ICollection)QUABETRO.Component<QRYPeriodOrderANS>.FieldTagNums).SyncRoot)
            {
                // The lock on SyncRoot is reached through the non-generic ICollection interface.
                // It serializes this check with any other code locking the same list. When the
                // list is already populated, the block adds nothing.
                if (QUABETRO.Component<QRYPeriodOrderANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go in first, so the message's own group tag lands after them.
                    // PeriodOrderInfoGroup reads that group from slot 5.
                    QUABETRO.Component<QRYPeriodOrderANS>.FieldTagNums.AddRange(BusinessMessage<QRYPeriodOrderANS>.GetBaseFieldTags());
                    // Only the group tag is added here, not the fourteen row tags. Those go on
                    // PeriodOrderInfoItem's own list, filled by its static constructor.
                    QUABETRO.Component<QRYPeriodOrderANS>.FieldTagNums.AddRange(new List<UInt16>
                    {
                        //图表集域	查询当日委托	
                        //供 72014 	
                        FieldNumbers.PeriodOrderInfo, 
                    });
                }
            }
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        public QRYPeriodOrderANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// 构造一个实例对象
        /// </summary>
        /// <returns>实例对象</returns>
        protected override object NewObject()
        {
            // Returns a new, empty answer built through the public constructor, so it already
            // carries MSGCODE 72014 and has no group assigned.
            return new QRYPeriodOrderANS();
        }

        #region Public Fields

        /// <summary>
        /// 原语域 查询当日委托
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public PeriodOrderInfo PeriodOrderInfoGroup
        {
            // The getter and setter both address slot 5. Any change to the registered tag order
            // has to keep this index in step with the group tag's position.
            get
            {
                // A plain cast: an unassigned slot comes back as null. A slot holding anything
                // other than PeriodOrderInfo throws InvalidCastException.
                return (PeriodOrderInfo)this.StaticFields[5];
            }
            set
            {
                // The group is written into the slot by direct assignment, not through
                // SetStaticFieldValue as the primitive fields in this file are.
                this.StaticFields[5] = value;
            }
        }

        /// <summary>
        /// 组域 查询当日委托
        /// </summary>
        [DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class PeriodOrderInfo : Group<PeriodOrderInfo.PeriodOrderInfoItem>
        {

            /// <summary>
            /// 构造PeriodOrderInfo 实例对象
            /// </summary>
            public PeriodOrderInfo()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// 构造一个实例对象
            /// </summary>
            /// <returns>实例对象</returns>
            protected override object NewObject()
            {
                // Returns a blank group built through the parameterless constructor, so it is
                // already tagged with TAGNUM.
                return new PeriodOrderInfo();
            }

            /// <summary>
            /// 域编号
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.PeriodOrderInfo;

            /// <summary>
            /// Static field initializers run in textual order, so TAGNUM is set before this item is
            /// built. Building the item runs PeriodOrderInfoItem's static constructor, and the
            /// item's base call reads PeriodOrderInfo.TAGNUM, which already holds its value. If
            /// this line stood above TAGNUM, the item would be built while TAGNUM still held its
            /// default.
            /// </summary>
            private static PeriodOrderInfoItem item = new PeriodOrderInfoItem();

            /// <summary>
            /// 分组项域 查询当日委托
            /// </summary>
            [DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class PeriodOrderInfoItem : GroupItem<PeriodOrderInfoItem>
            {

                /// <summary>
                /// 所有的DMP原语域标签
                /// </summary>
                static PeriodOrderInfoItem()
                {
                    //设置本组中包含的所有原语的标签
                    lock (((System.Collections.ICollection)QUABETRO.Component<PeriodOrderInfoItem>.FieldTagNums).SyncRoot)
                    {
                        // Rows add no base tags: the list starts empty and receives only the
                        // fourteen row tags, so position 0 is the first tag below.
                        if (QUABETRO.Component<PeriodOrderInfoItem>.FieldTagNums.Count == 0)
                        {
                            // List position equals slot index: InternalAcctId is 0, CreateTime 1,
                            // OrigSerialNo 2, and so on to OrderTime at 13. This matches both the
                            // DataMember orders and the StaticFields indices in the properties.
                            QUABETRO.Component<PeriodOrderInfoItem>.FieldTagNums.AddRange(new List<UInt16>
                            {
                                //原语域	子账户唯一ID	
                                FieldNumbers.InternalAcctId, 
                                //原语域	创建时间	
                                FieldNumbers.CreateTime, 
                                //原语域	原委托编号	
                                FieldNumbers.OrigSerialNo, 
                                //原语域	交易所代码	
                                FieldNumbers.ExchID, 
                                //原语域	证券代码	
                                FieldNumbers.StkID, 
                                //原语域	买卖类型	目前有 B：买 S：卖 E：ETF 申购 G：ETF 赎回 R：申购退款 
                                FieldNumbers.BSType, 
                                //原语域	委托价格	
                                FieldNumbers.OrderPrice, 
                                //原语域	委托数量	
                                FieldNumbers.OrderQty, 
                                //原语域	开始日期	
                                FieldNumbers.BeginDate, 
                                //原语域	过期日期	
                                FieldNumbers.EndDate, 
                                //原语域	成交数量	
                                FieldNumbers.KnockQty, 
                                //原语域	成交金额	
                                FieldNumbers.KnockAmt, 
                                //原语域	状态代码	目前有 1：委托请求 2：订单当前在市场中排队 4：全部成交 5：交易所废单(该交易所上没有相应证券) A：完全撤单 F：部分成交 T：部分成交撤单 6：被撤单 9：由于市场策略而挂起 M：审核成功 N：审核失败 
                                FieldNumbers.StatusCode, 
                                //原语域	委托时间	
                                FieldNumbers.OrderTime, 
                            });
                        }
                    }
                }

                /// <summary>
                /// 原语域 子账户唯一ID
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int64Field InternalAcctId
                {
                    // Slot 0. Because EmitDefaultValue is false, DataContractSerializer leaves
                    // this member out of a row whose slot is null.
                    get
                    {
                        return (Int64Field)this.StaticFields[0];
                    }
                    set
                    {
                        // The setter uses index 0, the same as the getter. If the two disagreed, a
                        // value written here would not be the one read back.
                        SetStaticFieldValue(0, value);
                    }
                }

                /// <summary>
                /// 原语域 创建时间
                /// </summary>
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public Int64Field CreateTime
                {
                    get
                    {
                        // CreateTime sits at position 1, directly after InternalAcctId in the tag
                        // list.
                        return (Int64Field)this.StaticFields[1];
                    }
                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }

                /// <summary>
                /// 原语域 原委托编号
                /// </summary>
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public Int64Field OrigSerialNo
                {
                    get
                    {
                        // OrigSerialNo is at slot 2 in this row, while the 72015 request keeps the
                        // same tag at slot 6 after its base tags. Slot numbers therefore belong to
                        // each type, not to the tag.
                        return (Int64Field)this.StaticFields[2];
                    }
                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }

                /// <summary>
                /// 原语域 交易所代码
                /// </summary>
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    get
                    {
                        // ExchID is read as a CharField, while StkID at slot 4 is a StringField.
                        // Each cast has to match the field type stored in its slot.
                        return (CharField)this.StaticFields[3];
                    }
                    set
                    {
                        SetStaticFieldValue(3, value);
                    }
                }

                /// <summary>
                /// 原语域 股票代码
                /// </summary>
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public StringField StkID
                {
                    get
                    {
                        return (StringField)this.StaticFields[4];
                    }
                    set
                    {
                        SetStaticFieldValue(4, value);
                    }
                }

                /// <summary>
                /// 原语域 买卖类型
                /// </summary>
                [DataMember(Order = 5, EmitDefaultValue = false)]
                public CharField BSType
                {
                    get
                    {
                        // BSType is held as a CharField and carries one of the codes listed beside
                        // its tag registration.
                        return (CharField)this.StaticFields[5];
                    }
                    set
                    {
                        SetStaticFieldValue(5, value);
                    }
                }

                /// <summary>
                /// 原语域 委托价格
                /// </summary>
                [DataMember(Order = 6, EmitDefaultValue = false)]
                public DoubleField OrderPrice
                {
                    get
                    {
                        // The price is a DoubleField, while the quantities at slots 7 and 10 are
                        // Int64Field values.
                        return (DoubleField)this.StaticFields[6];
                    }
                    set
                    {
                        SetStaticFieldValue(6, value);
                    }
                }

                /// <summary>
                /// 原语域 委托数量
                /// </summary>
                [DataMember(Order = 7, EmitDefaultValue = false)]
                public Int64Field OrderQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[7];
                    }
                    set
                    {
                        SetStaticFieldValue(7, value);
                    }
                }

                /// <summary>
                /// 原语域 开始日期
                /// </summary>
                [DataMember(Order = 8, EmitDefaultValue = false)]
                public Int64Field BeginDate
                {
                    get
                    {
                        // BeginDate and EndDate at slots 8 and 9 are Int64Field values, the same
                        // type as CreateTime and OrderTime.
                        return (Int64Field)this.StaticFields[8];
                    }
                    set
                    {
                        SetStaticFieldValue(8, value);
                    }
                }

                /// <summary>
                /// 原语域 过期日期
                /// </summary>
                [DataMember(Order = 9, EmitDefaultValue = false)]
                public Int64Field EndDate
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[9];
                    }
                    set
                    {
                        SetStaticFieldValue(9, value);
                    }
                }

                /// <summary>
                /// 原语域 成交数量
                /// </summary>
                [DataMember(Order = 10, EmitDefaultValue = false)]
                public Int64Field KnockQty
                {
                    get
                    {
                        // KnockQty at slot 10 pairs with OrderQty at slot 7; both are Int64Field.
                        return (Int64Field)this.StaticFields[10];
                    }
                    set
                    {
                        SetStaticFieldValue(10, value);
                    }
                }

                /// <summary>
                /// 原语域 成交金额
                /// </summary>
                [DataMember(Order = 11, EmitDefaultValue = false)]
                public DoubleField KnockAmt
                {
                    get
                    {
                        // KnockAmt at slot 11 is a DoubleField, like OrderPrice at slot 6.
                        return (DoubleField)this.StaticFields[11];
                    }
                    set
                    {
                        SetStaticFieldValue(11, value);
                    }
                }

                /// <summary>
                /// 原语域 状态代码
                /// </summary>
                [DataMember(Order = 12, EmitDefaultValue = false)]
                public StringField StatusCode
                {
                    get
                    {
                        // StatusCode is held as a StringField even though each listed status is
                        // one character. Callers compare it as a string, for example "F", not the
                        // character 'F'.
                        return (StringField)this.StaticFields[12];
                    }
                    set
                    {
                        SetStaticFieldValue(12, value);
                    }
                }

                /// <summary>
                /// 原语域 委托时间
                /// </summary>
                [DataMember(Order = 13, EmitDefaultValue = false)]
                public Int64Field OrderTime
                {
                    get
                    {
                        // OrderTime closes the row at slot 13, the last of the fourteen tags. A
                        // tag appended to the list would take slot 14.
                        return (Int64Field)this.StaticFields[13];
                    }
                    set
                    {
                        SetStaticFieldValue(13, value);
                    }
                }

                /// <summary>
                /// 构造实例对象
                /// </summary>
                public PeriodOrderInfoItem()
                    : base(PeriodOrderInfo.TAGNUM)
                {
                }

                /// <summary>
                /// 构造一个实例对象
                /// </summary>
                /// <returns>实例对象</returns>
                protected override object NewObject()
                {
                    // Returns a blank row built through the public constructor, which passes the
                    // group's TAGNUM so the row is tied to the PeriodOrderInfo tag.
                    return new PeriodOrderInfoItem();
                }
            }
        }



        #endregion

    }
}
