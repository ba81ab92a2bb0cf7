/*
 * Defines the answer to the pairs setting query. The answer is built as groups inside groups: the
 * message holds one group of setting items, and each setting item holds its own group of
 * per-security detail items. A setting item keeps a number and name, four open and close
 * parameters, six numbered parameters, buy and sell price strategies, four enable flags and the
 * detail group, all in slots 0 to 18. Every type fills its tag list once in a locked static
 * constructor, and each group's static fields are ordered so its tag exists before its first item
 * is built.
 */
using QUABETRO;
using Protocol;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PairsMessages
{
    [DataContract(Namespace = Constant.NAMESPACE)]
    public sealed class QRYPairsSettingANS : BusinessMessage<QRYPairsSettingANS>
    {
        /// <summary>
        /// Code that identifies this answer; this answer has no request in this document.
        /// </summary>
        public const uint MSGCODE = 10036006;
        static QRYPairsSettingANS()
        {
            // The lock and the empty-list check together make sure the tags are added only once,
            // whichever code reaches SyncRoot first.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // The base tags come before the single group tag, and the group property reads
                    // slot 5. Adding a tag here means moving that slot as well.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>()
                        {
                            FieldNumbers.PairsSettingInfos
                        });
                }
            }
        }
        public QRYPairsSettingANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Hands the base type a fresh, empty answer of this type.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYPairsSettingANS();
        }

        /// <summary>
        /// 配对设置基础参数
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public PairsSettingInfos PairsSettingInfosGroup
        {
            get
            {
                // The settings group sits in slot 5 and is assigned directly, not through
                // SetStaticFieldValue.
                return (PairsSettingInfos)StaticFields[5];
            }
            set
            {
                StaticFields[5] = value;
            }
        }
        /// <summary>
        /// Repeating list of pairs settings. Each item is one setting and brings its own list of
        /// securities.
        /// </summary>
        [DataContract(Namespace = Constant.NAMESPACE)]
        public sealed class PairsSettingInfos : Group<PairsSettingInfos.PairsSettingInfosItem>
        {
            public PairsSettingInfos()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// Fresh, empty settings group for the base type.
            /// </summary>
            protected override object NewObject()
            {
                return new PairsSettingInfos();
            }

            /// <summary>
            /// This field is declared before item because the item constructor below reads it.
            /// Static initializers run top to bottom, so swapping the two lines would build that
            /// item before this tag is assigned.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.PairsSettingInfos;
            /// <summary>
            /// Building one item here forces the item's static constructor to run, so its nineteen
            /// tags are in place once the group type is initialized.
            /// </summary>
            private static PairsSettingInfosItem item = new PairsSettingInfosItem();
            [DataContract(Namespace = Constant.NAMESPACE)]
            public sealed class PairsSettingInfosItem : GroupItem<PairsSettingInfosItem>
            {
                /// <summary>
                /// A setting item has no base tags. Each entry's position in the list below, 0 to
                /// 18, is the StaticFields index and DataMember Order of the matching property.
                /// </summary>
                static PairsSettingInfosItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // The last entry, position 18, is the nested detail group's tag. It is
                            // the same FieldNumbers.QRYSettingDetailInfos value that
                            // QRYSettingDetailInfos.TAGNUM holds.
                            FieldTagNums.AddRange(new List<UInt16>()
                        {
                            Protocol.FieldNumbers.PairsNo,
                            Protocol.FieldNumbers.PairsName,
                            Protocol.FieldNumbers.ForwardOpenPara,
                            Protocol.FieldNumbers.ForwardClosePara,
                            Protocol.FieldNumbers.BackwardOpenPara,
                            Protocol.FieldNumbers.BackwardClosePara,
                            Protocol.FieldNumbers.ForwardPara1,
                            Protocol.FieldNumbers.ForwardPara2,
                            Protocol.FieldNumbers.ForwardPara3,
                            Protocol.FieldNumbers.BackwardPara1,
                            Protocol.FieldNumbers.BackwardPara2,
                            Protocol.FieldNumbers.BackwardPara3,
                            Protocol.FieldNumbers.BuyPriceStrategy,
                            Protocol.FieldNumbers.SellPriceStrategy,
                            Protocol.FieldNumbers.ForwardOpenFlag,
                            Protocol.FieldNumbers.ForwardCloseFlag,
                            Protocol.FieldNumbers.BackwardOpenFlag,
                            Protocol.FieldNumbers.BackwardCloseFlag,
                            FieldNumbers.QRYSettingDetailInfos
                        });
                        }
                    }
                }

                /// <summary>
                /// 组合编码
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int32Field PairsNo
                {
                    get
                    {
                        // Slot 0 is the first entry of the tag list, and slot 1 the second; each
                        // index here must equal its tag's position in the list.
                        return (Int32Field)StaticFields[0];
                    }
                    set
                    {
                        SetStaticFieldValue(0, value);
                    }
                }
                /// <summary>
                /// 组合名称
                /// </summary>
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField PairsName
                {
                    get
                    {
                        return (StringField)StaticFields[1];
                    }
                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }
                /// <summary>
                /// 正套开仓参数
                /// </summary>
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public DoubleField ForwardOpenPara
                {
                    get
                    {
                        // The four open and close parameters fill slots 2 to 5 as doubles: forward
                        // open, forward close, backward open, backward close.
                        return (DoubleField)StaticFields[2];
                    }
                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }
                /// <summary>
                /// 正套平仓参数
                /// </summary>
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public DoubleField ForwardClosePara
                {
                    get
                    {
                        return (DoubleField)StaticFields[3];
                    }
                    set
                    {
                        SetStaticFieldValue(3, value);
                    }
                }
                /// <summary>
                /// 反套开仓参数
                /// </summary>
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public DoubleField BackwardOpenPara
                {
                    get
                    {
                        // The backward pair follows the forward pair, in slots 4 and 5, matching
                        // tag positions 4 and 5.
                        return (DoubleField)StaticFields[4];
                    }
                    set
                    {
                        SetStaticFieldValue(4, value);
                    }
                }
                /// <summary>
                /// 反套平仓参数
                /// </summary>
                [DataMember(Order = 5, EmitDefaultValue = false)]
                public DoubleField BackwardClosePara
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
                /// 正套参数1
                /// </summary>
                [DataMember(Order = 6, EmitDefaultValue = false)]
                public DoubleField ForwardPara1
                {
                    get
                    {
                        // Slots 6 to 11 hold the three numbered forward parameters and then the
                        // three numbered backward ones, in the same order as their tags.
                        return (DoubleField)StaticFields[6];
                    }
                    set
                    {
                        SetStaticFieldValue(6, value);
                    }
                }
                /// <summary>
                /// 正套参数2
                /// </summary>
                [DataMember(Order = 7, EmitDefaultValue = false)]
                public DoubleField ForwardPara2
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
                /// 正套参数3
                /// </summary>
                [DataMember(Order = 8, EmitDefaultValue = false)]
                public DoubleField ForwardPara3
                {
                    get
                    {
                        return (DoubleField)StaticFields[8];
                    }
                    set
                    {
                        SetStaticFieldValue(8, value);
                    }
                }
                /// <summary>
                /// 反套参数1
                /// </summary>
                [DataMember(Order = 9, EmitDefaultValue = false)]
                public DoubleField BackwardPara1
                {
                    get
                    {
                        // The backward numbered parameters begin at slot 9, directly after
                        // ForwardPara3 in slot 8.
                        return (DoubleField)StaticFields[9];
                    }
                    set
                    {
                        SetStaticFieldValue(9, value);
                    }
                }
                /// <summary>
                /// 反套参数2
                /// </summary>
                [DataMember(Order = 10, EmitDefaultValue = false)]
                public DoubleField BackwardPara2
                {
                    get
                    {
                        return (DoubleField)StaticFields[10];
                    }
                    set
                    {
                        SetStaticFieldValue(10, value);
                    }
                }
                /// <summary>
                /// 反套参数3
                /// </summary>
                [DataMember(Order = 11, EmitDefaultValue = false)]
                public DoubleField BackwardPara3
                {
                    get
                    {
                        return (DoubleField)StaticFields[11];
                    }
                    set
                    {
                        SetStaticFieldValue(11, value);
                    }
                }
                /// <summary>
                /// 买入价格策略
                /// </summary>
                [DataMember(Order = 12, EmitDefaultValue = false)]
                public StringField BuyPriceStrategy
                {
                    get
                    {
                        // The buy and sell price strategies, in slots 12 and 13, are strings
                        // rather than numbers.
                        return (StringField)StaticFields[12];
                    }
                    set
                    {
                        SetStaticFieldValue(12, value);
                    }
                }
                /// <summary>
                /// 卖出价格策略
                /// </summary>
                [DataMember(Order = 13, EmitDefaultValue = false)]
                public StringField SellPriceStrategy
                {
                    get
                    {
                        return (StringField)StaticFields[13];
                    }
                    set
                    {
                        SetStaticFieldValue(13, value);
                    }
                }
                /// <summary>
                /// 是否正套开仓是否启用 //0是,1否 
                /// </summary>
                [DataMember(Order = 14, EmitDefaultValue = false)]
                public Int16Field ForwardOpenFlag
                {
                    get
                    {
                        // Slots 14 to 17 hold the four enable flags as 16-bit fields. Their order,
                        // forward open, forward close, backward open, backward close, is the same
                        // as that of the parameters in slots 2 to 5.
                        return (Int16Field)StaticFields[14];
                    }
                    set
                    {
                        SetStaticFieldValue(14, value);
                    }
                }
                /// <summary>
                /// 是否正套平仓是否启用 //0是,1否
                /// </summary>
                [DataMember(Order = 15, EmitDefaultValue = false)]
                public Int16Field ForwardCloseFlag
                {
                    get
                    {
                        return (Int16Field)StaticFields[15];
                    }
                    set
                    {
                        SetStaticFieldValue(15, value);
                    }
                }
                /// <summary>
                /// 是否反套开仓是否启用 //0是,1否
                /// </summary>
                [DataMember(Order = 16, EmitDefaultValue = false)]
                public Int16Field BackwardOpenFlag
                {
                    get
                    {
                        return (Int16Field)StaticFields[16];
                    }
                    set
                    {
                        SetStaticFieldValue(16, value);
                    }
                }
                /// <summary>
                /// 是否反套平仓是否启用 //0是,1否
                /// </summary>
                [DataMember(Order = 17, EmitDefaultValue = false)]
                public Int16Field BackwardCloseFlag
                {
                    get
                    {
                        // BackwardCloseFlag is the last scalar slot, 17; only the nested group
                        // comes after it.
                        return (Int16Field)StaticFields[17];
                    }
                    set
                    {
                        SetStaticFieldValue(17, value);
                    }
                }
                /// <summary>
                /// 配置股票详情
                /// </summary>
                [DataMember(Order = 18, EmitDefaultValue = false)]
                public QRYSettingDetailInfos QRYSettingDetailInfosGroup
                {
                    get
                    {
                        // The setting's list of securities lives in slot 18, the last slot, and is
                        // read and stored directly, like the message's own group.
                        return (QRYSettingDetailInfos)StaticFields[18];
                    }
                    set
                    {
                        StaticFields[18] = value;
                    }
                }

                /// <summary>
                /// A setting item uses its group's tag, PairsSettingInfos.TAGNUM, rather than a tag
                /// of its own.
                /// </summary>
                public PairsSettingInfosItem()
                    : base(PairsSettingInfos.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    // Fresh, empty setting item for the base type.
                    return new PairsSettingInfosItem();
                }

                /// <summary>
                /// Per-setting list of securities. One item is one security, so a single answer can
                /// carry many settings, each with its own rows.
                /// </summary>
                [DataContract(Namespace = Constant.NAMESPACE)]
                public sealed class QRYSettingDetailInfos : Group<QRYSettingDetailInfos.QRYSettingDetailInfosItem>
                {
                    public QRYSettingDetailInfos()
                        : base(TAGNUM)
                    {
                    }

                    protected override object NewObject()
                    {
                        // Fresh, empty detail group for the base type.
                        return new QRYSettingDetailInfos();
                    }

                    /// <summary>
                    /// As in the outer group, this tag must be initialized before item below,
                    /// because the detail item constructor reads it.
                    /// </summary>
                    public static readonly Tag TAGNUM = FieldNumbers.QRYSettingDetailInfos;
                    /// <summary>
                    /// Creating this item runs the detail item's static constructor, so its four
                    /// tags are registered when the detail group type initializes.
                    /// </summary>
                    private static QRYSettingDetailInfosItem item = new QRYSettingDetailInfosItem();
                    [DataContract(Namespace = Constant.NAMESPACE)]
                    public sealed class QRYSettingDetailInfosItem : GroupItem<QRYSettingDetailInfosItem>
                    {
                        /// <summary>
                        /// The four detail tags sit at positions 0 to 3, which are the StaticFields
                        /// indices the properties below use.
                        /// </summary>
                        static QRYSettingDetailInfosItem()
                        {
                            lock (FieldTagNums.SyncRoot)
                            {
                                if (FieldTagNums.Count == 0)
                                {
                                    FieldTagNums.AddRange(new List<UInt16>()
                        {
                            Protocol.FieldNumbers.ExchID,
                            Protocol.FieldNumbers.StkID,
                            Protocol.FieldNumbers.OrderQty,
                            Protocol.FieldNumbers.PairsGroup,
                        });
                                }
                            }
                        }
                        /// <summary>
                        /// 交易市场
                        /// </summary>
                        [DataMember(Order = 0, EmitDefaultValue = false)]
                        public CharField ExchID
                        {
                            get
                            {
                                // The exchange is kept in a CharField, so it holds a single
                                // character, unlike the string security code in slot 1.
                                return (CharField)StaticFields[0];
                            }
                            set
                            {
                                SetStaticFieldValue(0, value);
                            }
                        }
                        /// <summary>
                        /// 证券代码
                        /// </summary>
                        [DataMember(Order = 1, EmitDefaultValue = false)]
                        public StringField StkID
                        {
                            get
                            {
                                return (StringField)StaticFields[1];
                            }
                            set
                            {
                                SetStaticFieldValue(1, value);
                            }
                        }
                        /// <summary>
                        /// 交易比例
                        /// </summary>
                        [DataMember(Order = 2, EmitDefaultValue = false)]
                        public Int64Field OrderQty
                        {
                            get
                            {
                                // OrderQty is a 64-bit integer field in slot 2, so it takes whole
                                // numbers only, not fractions.
                                return (Int64Field)StaticFields[2];
                            }
                            set
                            {
                                SetStaticFieldValue(2, value);
                            }
                        }
                        /// <summary>
                        /// 对办标号，组号：用于区分现金替代与配对分组
                        /// </summary>
                        [DataMember(Order = 3, EmitDefaultValue = false)]
                        public Int32Field PairsGroup
                        {
                            get
                            {
                                return (Int32Field)StaticFields[3];
                            }
                            set
                            {
                                SetStaticFieldValue(3, value);
                            }
                        }

                        /// <summary>
                        /// Detail items share the detail group's tag, QRYSettingDetailInfos.TAGNUM.
                        /// </summary>
                        public QRYSettingDetailInfosItem()
                            : base(QRYSettingDetailInfos.TAGNUM)
                        {
                        }

                        protected override object NewObject()
                        {
                            // Fresh, empty detail item for the base type.
                            return new QRYSettingDetailInfosItem();
                        }
                    }
                }
            }
        }
    }
}
