/*
 * Defines the answer message with code 72012, which returns a repeating group of order rows, each
 * with thirteen primitive fields. The message registers its base tags plus the group tag and keeps
 * the group in slot 5. The nested QryHistoryStockOrderDetails group is identified by TAGNUM. Each
 * QryHistoryStockOrderDetailsItem row registers its thirteen tags at list positions 0 to 12, the
 * same indices its properties use, and also sets a second list holding only StkName. Each class
 * returns a blank instance of itself from NewObject, and the group's static item field triggers
 * the row's tag registration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 消息应答：查询当日委托返回（消息号 72012）
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QryHistoryStockOrderANS : BusinessMessage<QryHistoryStockOrderANS>
    {

        /// <summary>
        /// 功能消息编号
        /// </summary>
        public const uint MSGCODE = 72012;

        /// <summary>
        /// 所有的DMP原语域标签
        /// </summary>
        static QryHistoryStockOrderANS()
        {
            //设置本消息中包含的所有原语或分组的标签
            lock (((System.Collections.ICollection)QUABETRO.Component<QryHistoryStockOrderANS>.FieldTagNums).SyncRoot)
            {
                // The emptiness check and the appends are both inside the lock on the list's
                // SyncRoot. Two threads entering this block cannot both find the list empty and
                // add the tags twice.
                if (QUABETRO.Component<QryHistoryStockOrderANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go first, then the group tag. That places the group where
                    // QryHistoryStockOrderDetailsGroup reads it, at slot 5.
                    QUABETRO.Component<QryHistoryStockOrderANS>.FieldTagNums.AddRange(BusinessMessage<QryHistoryStockOrderANS>.GetBaseFieldTags());
                    // The single tag here is the group tag. The thirteen row tags belong to the
                    // item type's own list.
                    QUABETRO.Component<QryHistoryStockOrderANS>.FieldTagNums.AddRange(new List<UInt16>
                    {
                        //图表集域	股票委托列表	
                        FieldNumbers.QryHistoryStockOrderDetails, 
                    });
                }
            }
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        public QryHistoryStockOrderANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// 构造一个实例对象
        /// </summary>
        /// <returns>实例对象</returns>
        protected override object NewObject()
        {
            // Returns a fresh instance built through the public constructor, carrying MSGCODE
            // 72012 with nothing assigned to slot 5.
            return new QryHistoryStockOrderANS();
        }

        #region Public Fields

        /// <summary>
        /// 原语域 股票委托列表
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public QryHistoryStockOrderDetails QryHistoryStockOrderDetailsGroup
        {
            // The getter and setter share slot 5, which has to stay aligned with the group tag's
            // position after the base tags.
            get
            {
                // Returns null until a group is assigned. A slot holding another type throws
                // InvalidCastException.
                return (QryHistoryStockOrderDetails)this.StaticFields[5];
            }
            set
            {
                // Assigns the slot directly, whereas each primitive row field calls
                // SetStaticFieldValue.
                this.StaticFields[5] = value;
            }
        }

        /// <summary>
        /// 组域 股票委托列表
        /// </summary>
        [DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class QryHistoryStockOrderDetails : Group<QryHistoryStockOrderDetails.QryHistoryStockOrderDetailsItem>
        {

            /// <summary>
            /// 构造QryHistoryStockOrderDetails 实例对象
            /// </summary>
            public QryHistoryStockOrderDetails()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// 构造一个实例对象
            /// </summary>
            /// <returns>实例对象</returns>
            protected override object NewObject()
            {
                // Returns a blank group built through the parameterless constructor, already
                // tagged with TAGNUM.
                return new QryHistoryStockOrderDetails();
            }

            /// <summary>
            /// 域编号
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.QryHistoryStockOrderDetails;

            /// <summary>
            /// TAGNUM is declared above, so its initializer runs first. Building this item then
            /// runs the row's static constructor, which registers the row tags. The item's own
            /// constructor reads QryHistoryStockOrderDetails.TAGNUM, which by then holds its value.
            /// </summary>
            private static QryHistoryStockOrderDetailsItem item = new QryHistoryStockOrderDetailsItem();

            /// <summary>
            /// 分组项域 股票委托列表
            /// </summary>
            [DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class QryHistoryStockOrderDetailsItem : GroupItem<QryHistoryStockOrderDetailsItem>
            {

                /// <summary>
                /// 所有的DMP原语域标签
                /// </summary>
                static QryHistoryStockOrderDetailsItem()
                {
                    //设置本组中包含的所有原语的标签
                    lock (((System.Collections.ICollection)QUABETRO.Component<QryHistoryStockOrderDetailsItem>.FieldTagNums).SyncRoot)
                    {
                        // Unlike the message, the row adds no base tags, so the first tag here,
                        // OrderTime, is position 0.
                        if (QUABETRO.Component<QryHistoryStockOrderDetailsItem>.FieldTagNums.Count == 0)
                        {
                            // Positions run OrderTime 0, ExchID 1, StkID 2, StkName 3, BSType 4,
                            // OrderPrice 5, OrderQty 6, KnockQty 7, KnockPrice 8, KnockAmt 9,
                            // ReckoningAmt 10, OrigSerialNo 11, StatusCode 12, matching the
                            // property indices. This order differs from the 72014 row, where
                            // OrderTime comes last.
                            QUABETRO.Component<QryHistoryStockOrderDetailsItem>.FieldTagNums.AddRange(new List<UInt16>
                            {
                                //原语域	委托时间	
                                FieldNumbers.OrderTime, 
                                //原语域	交易所代码	
                                FieldNumbers.ExchID, 
                                //原语域	证券代码	
                                FieldNumbers.StkID, 
                                //原语域	证券名称	
                                FieldNumbers.StkName, 
                                //原语域	买卖类型	目前有 B：买 S：卖 E：ETF 申购 G：ETF 赎回 R：申购退款 
                                FieldNumbers.BSType, 
                                //原语域	委托价格	
                                FieldNumbers.OrderPrice, 
                                //原语域	委托数量	
                                FieldNumbers.OrderQty, 
                                //原语域	成交数量	
                                FieldNumbers.KnockQty, 
                                //原语域	成交均价	
                                FieldNumbers.KnockPrice, 
                                //原语域	成交金额	
                                FieldNumbers.KnockAmt, 
                                //原语域	清算金额	
                                FieldNumbers.ReckoningAmt, 
                                //原语域	原委托编号	
                                FieldNumbers.OrigSerialNo, 
                                //原语域	状态代码	目前有 1：委托请求 2：订单当前在市场中排队 4：全部成交 5：交易所废单(该交易所上没有相应证券) A：完全撤单 F：部分成交 T：部分成交撤单 6：被撤单 9：由于市场策略而挂起 M：审核成功 N：审核失败 
                                FieldNumbers.StatusCode, 
                            });
                        }
                        // This check is separate from the one above. This list is set whenever it
                        // is found empty, even if FieldTagNums was already filled, and a non-empty
                        // list is left as it is.
                        if (QUABETRO.Component<QryHistoryStockOrderDetailsItem>.StaticRequireFieldTagNums.Count == 0)
                        {
                            // The list is replaced by assignment rather than appended to. It holds
                            // only StkName, the tag at slot 3; none of the other twelve row tags
                            // is in it.
                            QUABETRO.Component<QryHistoryStockOrderDetailsItem>.StaticRequireFieldTagNums = new List<UInt16>
                            {
                                //原语域	证券名称	
                                FieldNumbers.StkName, 
                            };
                        }
                    }
                }

                /// <summary>
                /// 原语域 委托时间
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int64Field OrderTime
                {
                    get
                    {
                        // OrderTime is slot 0 here but slot 13 in the 72014 row, so indices cannot
                        // be copied between the two row types.
                        return (Int64Field)this.StaticFields[0];
                    }
                    set
                    {
                        SetStaticFieldValue(0, value);
                    }
                }

                /// <summary>
                /// 原语域 交易所代码
                /// </summary>
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    get
                    {
                        // ExchID at slot 1 is a CharField, while StkID at slot 2 and StkName at
                        // slot 3 are StringField values.
                        return (CharField)this.StaticFields[1];
                    }
                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }

                /// <summary>
                /// 原语域 证券代码
                /// </summary>
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public StringField StkID
                {
                    get
                    {
                        return (StringField)this.StaticFields[2];
                    }
                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }

                /// <summary>
                /// 原语域 证券名称
                /// </summary>
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public StringField StkName
                {
                    get
                    {
                        // StkName at slot 3 is the one tag placed in the second list above. The
                        // 72014 row has no name field at all.
                        return (StringField)this.StaticFields[3];
                    }
                    set
                    {
                        SetStaticFieldValue(3, value);
                    }
                }

                /// <summary>
                /// 原语域 买卖类型
                /// </summary>
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public CharField BSType
                {
                    get
                    {
                        return (CharField)this.StaticFields[4];
                    }
                    set
                    {
                        SetStaticFieldValue(4, value);
                    }
                }

                /// <summary>
                /// 原语域 委托价格
                /// </summary>
                [DataMember(Order = 5, EmitDefaultValue = false)]
                public DoubleField OrderPrice
                {
                    get
                    {
                        // The monetary and price fields at slots 5, 8, 9 and 10 are DoubleField.
                        // The quantities at slots 6 and 7 are Int64Field.
                        return (DoubleField)this.StaticFields[5];
                    }
                    set
                    {
                        SetStaticFieldValue(5, value);
                    }
                }

                /// <summary>
                /// 原语域 委托数量
                /// </summary>
                [DataMember(Order = 6, EmitDefaultValue = false)]
                public Int64Field OrderQty
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[6];
                    }
                    set
                    {
                        SetStaticFieldValue(6, value);
                    }
                }

                /// <summary>
                /// 原语域 成交数量
                /// </summary>
                [DataMember(Order = 7, EmitDefaultValue = false)]
                public Int64Field KnockQty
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
                /// 原语域 成交均价
                /// </summary>
                [DataMember(Order = 8, EmitDefaultValue = false)]
                public DoubleField KnockPrice
                {
                    get
                    {
                        // KnockPrice at slot 8 appears only in this row, not in the 72014 row.
                        return (DoubleField)this.StaticFields[8];
                    }
                    set
                    {
                        SetStaticFieldValue(8, value);
                    }
                }

                /// <summary>
                /// 原语域 成交金额
                /// </summary>
                [DataMember(Order = 9, EmitDefaultValue = false)]
                public DoubleField KnockAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[9];
                    }
                    set
                    {
                        SetStaticFieldValue(9, value);
                    }
                }

                /// <summary>
                /// 原语域 清算金额
                /// </summary>
                [DataMember(Order = 10, EmitDefaultValue = false)]
                public DoubleField ReckoningAmt
                {
                    get
                    {
                        // ReckoningAmt at slot 10 is also present only in this row type.
                        return (DoubleField)this.StaticFields[10];
                    }
                    set
                    {
                        SetStaticFieldValue(10, value);
                    }
                }

                /// <summary>
                /// 原语域 原委托编号
                /// </summary>
                [DataMember(Order = 11, EmitDefaultValue = false)]
                public Int64Field OrigSerialNo
                {
                    get
                    {
                        // OrigSerialNo is slot 11 here, slot 2 in the 72014 row, and slot 6 in the
                        // 72015 request.
                        return (Int64Field)this.StaticFields[11];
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
                        // StatusCode is a StringField at slot 12, the last slot. The status codes
                        // listed beside its tag are compared as strings.
                        return (StringField)this.StaticFields[12];
                    }
                    set
                    {
                        SetStaticFieldValue(12, value);
                    }
                }

                /// <summary>
                /// 构造实例对象
                /// </summary>
                public QryHistoryStockOrderDetailsItem()
                    : base(QryHistoryStockOrderDetails.TAGNUM)
                {
                }

                /// <summary>
                /// 构造一个实例对象
                /// </summary>
                /// <returns>实例对象</returns>
                protected override object NewObject()
                {
                    // Returns a blank row built through the public constructor, which passes the
                    // group's TAGNUM so the row belongs to the QryHistoryStockOrderDetails tag.
                    return new QryHistoryStockOrderDetailsItem();
                }
            }
        }



        #endregion

    }
}
