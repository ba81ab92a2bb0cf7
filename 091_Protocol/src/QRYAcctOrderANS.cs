/*
 * Defines answer message 62002, which carries a repeating group of account order records, each
 * record a fixed set of 41 typed fields. Each class registers its field tags once, in a static
 * constructor, into a tag list kept separately for each type. In the record class, a tag's
 * position in that list matches the slot index its property uses in StaticFields. The message
 * keeps the whole group in slot 5, and every record is built with the group's own tag. The
 * NewObject overrides return a fresh instance of each concrete type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

#pragma warning disable 1591
namespace Protocol
{
    /// <summary>
    /// Message type whose constructor fixes the message code and whose static constructor fixes the
    /// list of tags it carries.
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYAcctOrderANS : BusinessMessage<QRYAcctOrderANS>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const UInt32 MSGCODE=62002;
        /// <summary>
        /// Passes MSGCODE to the base, so every instance carries code 62002, including those made
        /// by NewObject.
        /// </summary>
        public QRYAcctOrderANS():base(MSGCODE)
        {
        }

        /// <summary>
        /// Component&lt;QRYAcctOrderANS&gt; has its own static FieldTagNums, separate from the list
        /// for any other type argument, so the tags added here describe only this message.
        /// </summary>
        static QRYAcctOrderANS()
        {
            // Locks the list's SyncRoot, reached through the non-generic ICollection interface, so
            // other code that locks the same root cannot interleave with the fill.
            lock(((System.Collections.ICollection)Component<QRYAcctOrderANS>.FieldTagNums).SyncRoot)
            {
                // Fills only an empty list; filling it a second time would append duplicate tags.
                if (Component<QRYAcctOrderANS>.FieldTagNums.Count == 0)
                {
                    // The base tags are added before the AcctOrderInfo tag, so the group tag ends
                    // up last in the list.
                    Component<QRYAcctOrderANS>.FieldTagNums.AddRange(GetBaseFieldTags());

                   // The message adds only one tag of its own, the group; the order details live
                   // in the group's records.
                   Component<QRYAcctOrderANS>.FieldTagNums.AddRange(
                        new List<UInt16>
                        {
                                    FieldNumbers.AcctOrderInfo

                        });
                 }

            }
        }

        /// <summary>
        /// Returns a new empty answer through the parameterless constructor, so the instance
        /// carries MSGCODE; each nested class overrides this again to create its own type.
        /// </summary>
        protected override Object NewObject()
        {
            return new QRYAcctOrderANS();
        }

        /// <summary>
        /// Order=5 and slot index 5 use the same number. With EmitDefaultValue=false, a null group
        /// is left out of the serialized output.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=5)]
        public AcctOrderInfo AcctOrderInfoGroup
        {
            // The cast throws InvalidCastException if slot 5 holds an object of another type; a
            // null slot reads as null.
            get { return (AcctOrderInfo)StaticFields[5]; }
            // Replaces any group already in slot 5, so the previous group is no longer reachable
            // through this message.
            set { StaticFields[5]=value; }
        }


        /// <summary>
        /// Repeating group whose records are AcctOrderInfoItem; the group and each of its records
        /// are constructed with the same TAGNUM.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.example/Protocol")]
        public sealed class AcctOrderInfo:Group<AcctOrderInfo.AcctOrderInfoItem>
        {
            /// <summary>
            /// Hands TAGNUM to the Group base, tying this group to the same AcctOrderInfo field
            /// number that the message registers in its tag list.
            /// </summary>
            public AcctOrderInfo():base(TAGNUM){}

            /// <summary>
            /// Returns a new empty group carrying TAGNUM.
            /// </summary>
            protected override Object NewObject()
            {
                return new AcctOrderInfo();
            }

            /// <summary>
            /// Cast from the field number to Tag. It is declared before item because static field
            /// initializers run in text order, and item's constructor reads this field; in the
            /// other order, that constructor would see an unset tag.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.AcctOrderInfo;
            private static AcctOrderInfoItem item=new AcctOrderInfoItem();

            /// <summary>
            /// One order record. It registers no base tags, so its slots start at 0 and run to 40,
            /// in the same order as its tag list.
            /// </summary>
            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.example/Protocol")]
            public sealed class AcctOrderInfoItem: GroupItem<AcctOrderInfoItem>
            {
                /// <summary>
                /// Uses the enclosing group's TAGNUM, so each record carries the group's number
                /// rather than a tag of its own.
                /// </summary>
                public AcctOrderInfoItem() : base(AcctOrderInfo.TAGNUM) { }

                /// <summary>
                /// Registers the record's tags once for this type;
                /// Component&lt;AcctOrderInfoItem&gt; holds a list separate from the message's.
                /// </summary>
                static AcctOrderInfoItem()
                {
                    // Same SyncRoot lock as the message uses, here on the record's own list.
                    lock(((System.Collections.ICollection)Component<AcctOrderInfoItem>.FieldTagNums).SyncRoot)
                    {
                       // The empty check keeps a second fill from doubling the 41 entries.
                       if (Component<AcctOrderInfoItem>.FieldTagNums.Count == 0)
                        {

                            // There is no GetBaseFieldTags call here, so entry n is the tag of the
                            // property that uses slot n. For example, the sixteenth entry,
                            // OrderQty, is slot 15.
                            Component<AcctOrderInfoItem>.FieldTagNums.AddRange(new List<UInt16>
                           {
                                    FieldNumbers.InternalAcctId,            //内部账户编码
                                    FieldNumbers.OrderTime,                 //委托时间
                                    FieldNumbers.StatusCode,                //委托状态
                                    FieldNumbers.AuthCode,                  //授权码
                                    FieldNumbers.AcctID,                    //账号
                                    FieldNumbers.RegID,                     //股东代码
                                    FieldNumbers.ExchID,                    //交易所编码
                                    FieldNumbers.StkID,                     //证券代码
                                    FieldNumbers.StkName,                   //证券名称
                                    FieldNumbers.BSType,                    //买卖类型
                                    FieldNumbers.OrderPrice,                //委托价格
                                    FieldNumbers.MktOrderFlag,              //市价委托标志
                                    FieldNumbers.OrderTypeFlag,             //委托类型
                                    FieldNumbers.OrderTypeDetailFlag,       //委托类型明细
                                    FieldNumbers.OCFlag,                    //开平标志
                                    FieldNumbers.OrderQty,                  //委托数量
                                    FieldNumbers.KnockQty,                  //已成数量
                                    FieldNumbers.WithdrawQty,               //已撤数量
                                    FieldNumbers.knockAvgPrice,             //成交均价
                                    FieldNumbers.KnockAmt,                  //成交金额
                                    FieldNumbers.ReckoningAmt,              //清算金额
                                    FieldNumbers.ContractNo,                //合同号
                                    FieldNumbers.OrderMode,                 //委托方式
                                    FieldNumbers.OrigSerialNo,              //原始委托流水
                                    FieldNumbers.OrigSource,                //原始委托来源
                                    FieldNumbers.OrigChannel,               //原始委托通道
                                    FieldNumbers.BatchSerialNo,             //批次号
                                    FieldNumbers.ErrCode,                   //最近一条交易所发回的消息错误代码
                                    FieldNumbers.ErrMsg,                    //最近一条交易所发回的消息文本
                                    FieldNumbers.ByPatchSerialNo,           //组合追单的批次号
                                    FieldNumbers.LoginID,                   //录入员
                                    FieldNumbers.LastKnockTime,             //最后一笔成交时间
                                    FieldNumbers.F_hedgeFlag,               //投机套保标志   普通模式不返回
                                    FieldNumbers.AttachInternalAcctId,      //净撤对应的持仓委托的账户编码
                                    FieldNumbers.AttachRegId,               //净撤对应的持仓委托的股东代码
                                    FieldNumbers.F_MatchCondition,                //撮合条件
                                    FieldNumbers.F_OrderPriceType,                //委托价格类型
                                    FieldNumbers.StopPrice,                 //触发价格
                                    FieldNumbers.OptionUsedAssureFlag,      //是否使用期权内置担保检查
                                    FieldNumbers.Commission,                //委托预估费用
                                    FieldNumbers.SequenceNo,                //内部委托号
                            });

                      }

                  }

                }

                /// <summary>
                /// Slot 0 matches the first registered tag. Each getter casts the stored object to
                /// its field type, so a slot holding another type throws InvalidCastException.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=0)]
                public Int64Field InternalAcctId
                {
                    get { return (Int64Field)StaticFields[0]; }
                    // Writes go through SetStaticFieldValue with the same index the getter reads,
                    // so get and set always touch one slot.
                    set { SetStaticFieldValue(0, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=1)]
                public Int64Field OrderTime
                {
                    get { return (Int64Field)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=2)]
                public StringField StatusCode
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=3)]
                public StringField AuthCode
                {
                    get { return (StringField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=4)]
                public StringField AcctID
                {
                    get { return (StringField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=5)]
                public StringField RegID
                {
                    get { return (StringField)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value);}
                }

                /// <summary>
                /// Slot 6 is read as a CharField; storing any other field type here makes this
                /// getter's cast fail.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=6)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=7)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=8)]
                public StringField StkName
                {
                    get { return (StringField)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=9)]
                public CharField BSType
                {
                    get { return (CharField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value);}
                }

                /// <summary>
                /// OrderPrice is the eleventh tag in the list, right after BSType, so it reads slot
                /// 10 as a DoubleField.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=10)]
                public DoubleField OrderPrice
                {
                    get { return (DoubleField)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=11)]
                public CharField MktOrderFlag
                {
                    get { return (CharField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=12)]
                public StringField OrderTypeFlag
                {
                    get { return (StringField)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=13)]
                public StringField OrderTypeDetailFlag
                {
                    get { return (StringField)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=14)]
                public CharField OCFlag
                {
                    get { return (CharField)StaticFields[14]; }
                    set { SetStaticFieldValue(14, value);}
                }

                /// <summary>
                /// OrderQty, KnockQty and WithdrawQty use slots 15 to 17, which are entries 16 to
                /// 18 of the tag list.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=15)]
                public Int64Field OrderQty
                {
                    get { return (Int64Field)StaticFields[15]; }
                    set { SetStaticFieldValue(15, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=16)]
                public Int64Field KnockQty
                {
                    get { return (Int64Field)StaticFields[16]; }
                    set { SetStaticFieldValue(16, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=17)]
                public Int64Field WithdrawQty
                {
                    get { return (Int64Field)StaticFields[17]; }
                    set { SetStaticFieldValue(17, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=18)]
                public DoubleField knockAvgPrice
                {
                    get { return (DoubleField)StaticFields[18]; }
                    set { SetStaticFieldValue(18, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=19)]
                public DoubleField KnockAmt
                {
                    get { return (DoubleField)StaticFields[19]; }
                    set { SetStaticFieldValue(19, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=20)]
                public DoubleField ReckoningAmt
                {
                    get { return (DoubleField)StaticFields[20]; }
                    set { SetStaticFieldValue(20, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=21)]
                public StringField ContractNo
                {
                    get { return (StringField)StaticFields[21]; }
                    set { SetStaticFieldValue(21, value);}
                }

                /// <summary>
                /// OrderMode is an Int32Field, unlike the Int64Field serial numbers around it; it
                /// uses slot 22.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=22)]
                public Int32Field OrderMode
                {
                    get { return (Int32Field)StaticFields[22]; }
                    set { SetStaticFieldValue(22, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=23)]
                public Int64Field OrigSerialNo
                {
                    get { return (Int64Field)StaticFields[23]; }
                    set { SetStaticFieldValue(23, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=24)]
                public CharField OrigSource
                {
                    get { return (CharField)StaticFields[24]; }
                    set { SetStaticFieldValue(24, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=25)]
                public CharField OrigChannel
                {
                    get { return (CharField)StaticFields[25]; }
                    set { SetStaticFieldValue(25, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=26)]
                public Int64Field BatchSerialNo
                {
                    get { return (Int64Field)StaticFields[26]; }
                    set { SetStaticFieldValue(26, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=27)]
                public StringField ErrCode
                {
                    get { return (StringField)StaticFields[27]; }
                    set { SetStaticFieldValue(27, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=28)]
                public StringField ErrMsg
                {
                    get { return (StringField)StaticFields[28]; }
                    set { SetStaticFieldValue(28, value);}
                }

                /// <summary>
                /// Slot 29 holds an Int64Field, the same field type as BatchSerialNo in slot 26.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=29)]
                public Int64Field ByPatchSerialNo
                {
                    get { return (Int64Field)StaticFields[29]; }
                    set { SetStaticFieldValue(29, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=30)]
                public StringField LoginID
                {
                    get { return (StringField)StaticFields[30]; }
                    set { SetStaticFieldValue(30, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=31)]
                public Int64Field LastKnockTime
                {
                    get { return (Int64Field)StaticFields[31]; }
                    set { SetStaticFieldValue(31, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=32)]
                public StringField F_hedgeFlag
                {
                    get { return (StringField)StaticFields[32]; }
                    set { SetStaticFieldValue(32, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=33)]
                public Int64Field AttachInternalAcctId
                {
                    get { return (Int64Field)StaticFields[33]; }
                    set { SetStaticFieldValue(33, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=34)]
                public StringField AttachRegId
                {
                    get { return (StringField)StaticFields[34]; }
                    set { SetStaticFieldValue(34, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=35)]
                public StringField F_MatchCondition
                {
                    get { return (StringField)StaticFields[35]; }
                    set { SetStaticFieldValue(35, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=36)]
                public StringField F_OrderPriceType
                {
                    get { return (StringField)StaticFields[36]; }
                    set { SetStaticFieldValue(36, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=37)]
                public DoubleField StopPrice
                {
                    get { return (DoubleField)StaticFields[37]; }
                    set { SetStaticFieldValue(37, value);}
                }

                /// <summary>
                /// OptionUsedAssureFlag is the record's only Int16Field, in slot 38.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=38)]
                public Int16Field OptionUsedAssureFlag
                {
                    get { return (Int16Field)StaticFields[38]; }
                    set { SetStaticFieldValue(38, value);}
                }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=39)]
                public DoubleField Commission
                {
                    get { return (DoubleField)StaticFields[39]; }
                    set { SetStaticFieldValue(39, value);}
                }

                /// <summary>
                /// SequenceNo is the last slot, 40, matching the forty-first and final tag. A new
                /// field needs its tag appended to the list and a property that uses slot 41 with
                /// Order=41, so the two orders stay in step.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=40)]
                public Int32Field SequenceNo
                {
                    get { return (Int32Field)StaticFields[40]; }
                    set { SetStaticFieldValue(40, value);}
                }

                /// <summary>
                /// Returns a new empty record, tagged with the group's TAGNUM by its constructor.
                /// </summary>
                protected override Object NewObject()
                {
                    return new AcctOrderInfoItem();
                }

            }
        }



    }
}
