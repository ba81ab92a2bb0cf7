#pragma warning disable 1591

using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// Data-contract serialization maps elements to this type by name and namespace, so both ends
    /// must use the same namespace string that every contract here uses.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class STRDQueryStrategyTradeOrdersANS : BusinessMessage<STRDQueryStrategyTradeOrdersANS>
    {
        /// <summary>
        /// Passed to the base constructor so every instance carries this code; being const, its
        /// value is built into any code that reads it, which must then be rebuilt if it changes.
        /// </summary>
        public const uint MSGCODE = 51006;
        /// <summary>
        /// Runs once for this type before its first use. The two own tags are appended after the
        /// base tags in the same order as the slots 5 and 6 used by the properties below, so a new
        /// field follows the pattern by appending its tag here and taking slot 7.
        /// </summary>
        static STRDQueryStrategyTradeOrdersANS()
        {
            // Locking the list's SyncRoot excludes any other code that locks that same object, and
            // the Count test inside the lock leaves a list that already holds entries untouched,
            // so tags are never appended twice.
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // The base tags must go in first, because the message's own slots are numbered
                    // after them and start at 5.
                    FieldTagNums.AddRange(BusinessMessage<STRDQueryStrategyTradeOrdersANS>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>() {
                        FieldNumbers.StrategyNO,
                        FieldNumbers.StrategyTradeOrders
                    });
                }
            }
        }
        /// <summary>
        /// Every new instance is stamped with MSGCODE through the base constructor; the static
        /// constructor has already run by this point.
        /// </summary>
        public STRDQueryStrategyTradeOrdersANS() : base(MSGCODE) { }

        /// <summary>
        /// Returns a fresh instance of this sealed type, so base-class code that calls the override
        /// gets this concrete message and not a base object.
        /// </summary>
        protected override object NewObject()
        {
            return new STRDQueryStrategyTradeOrdersANS();
        }
        /// <summary>
        /// Order 5 matches both the StaticFields index and this field's place in the tag list;
        /// EmitDefaultValue=false leaves the member out of serialized output while it holds its
        /// type's default value.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public Int64Field StrategyNO
        {
            // The cast throws InvalidCastException if slot 5 holds a non-null value of another
            // field type, so each slot must keep a single field type.
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue(5, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=6)]
        public StrategyTradeOrders StrategyTradeOrdersGroup
        {
            get { return (StrategyTradeOrders)this.StaticFields[6]; }
            // The group is stored straight into slot 6 and does not pass through
            // SetStaticFieldValue, which every scalar setter in this file uses; a change to either
            // path must take this difference into account.
            set { this.StaticFields[6] = value; }
        }
        /// <summary>
        /// Holds the repeated trade-order records of the answer, each one a
        /// StrategyTradeOrdersItem, under the same tag the answer lists as its second own field.
        /// </summary>
        [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
        public sealed class StrategyTradeOrders : Group<StrategyTradeOrders.StrategyTradeOrdersItem>
        {
            /// <summary>
            /// The group is built with TAGNUM, the same value its items pass to their own base
            /// constructor.
            /// </summary>
            public StrategyTradeOrders() : base(TAGNUM) {}

            protected override object NewObject()
            {
                return new StrategyTradeOrders();
            }

            /// <summary>
            /// Static initializers run in the order they appear in the source, so TAGNUM is set
            /// before the item initializer below reads it through the item constructor; if the two
            /// were swapped, that constructor would see TAGNUM's unassigned default.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.StrategyTradeOrders;

            /// <summary>
            /// Building an item here runs StrategyTradeOrdersItem's static constructor first, so
            /// the item tag lists are filled once this group type's static fields are initialized.
            /// </summary>
            static StrategyTradeOrdersItem item = new StrategyTradeOrdersItem();

            [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
            public sealed class StrategyTradeOrdersItem : GroupItem<StrategyTradeOrdersItem>
            {
                /// <summary>
                /// Items take no base tags, so the 15 tags fill slots 0 to 14 in listed order:
                /// OrderTime at 0, StkName at 5, StatusCode at 14.
                /// </summary>
                static StrategyTradeOrdersItem()
                {
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.OrderTime,
                                FieldNumbers.OrigSerialNo,
                                FieldNumbers.InternalAcctId,
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkName,
                                FieldNumbers.BSType,
                                FieldNumbers.OCFlag,
                                FieldNumbers.OrderPrice,
                                FieldNumbers.OrderQty,
                                FieldNumbers.KnockQty,
                                FieldNumbers.KnockPrice,
                                FieldNumbers.KnockAmt,
                                FieldNumbers.ReckoningAmt,
                                FieldNumbers.StatusCode
                            });
                        }
    
                        // This test is separate from the tag-list test above, so it runs even when
                        // FieldTagNums was already filled. It replaces the list object instead of
                        // appending, so any reference taken earlier to the old list does not see
                        // StkName.
                        if (StaticRequireFieldTagNums.Count == 0)
                        {
                            StaticRequireFieldTagNums = new List<ushort>()
                            {
                                FieldNumbers.StkName
                            };
                        }
                    }
                }
                [DataMember(EmitDefaultValue=false, Order=0)]
                public Int64Field OrderTime
                {
                    get { return (Int64Field)this.StaticFields[0]; }
                    set { this.SetStaticFieldValue(0, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=1)]
                public Int64Field OrigSerialNo
                {
                    get { return (Int64Field)this.StaticFields[1]; }
                    set { this.SetStaticFieldValue(1, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=2)]
                public Int64Field InternalAcctId
                {
                    get { return (Int64Field)this.StaticFields[2]; }
                    set { this.SetStaticFieldValue(2, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=3)]
                public CharField ExchID
                {
                    get { return (CharField)this.StaticFields[3]; }
                    set { this.SetStaticFieldValue(3, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=4)]
                public StringField StkID
                {
                    get { return (StringField)this.StaticFields[4]; }
                    set { this.SetStaticFieldValue(4, value); }
                }
                /// <summary>
                /// Slot 5 holds StkName, the only tag in this item's required list.
                /// </summary>
                [DataMember(EmitDefaultValue=false, Order=5)]
                public StringField StkName
                {
                    get { return (StringField)this.StaticFields[5]; }
                    set { this.SetStaticFieldValue(5, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=6)]
                public CharField BSType
                {
                    get { return (CharField)this.StaticFields[6]; }
                    set { this.SetStaticFieldValue(6, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=7)]
                public CharField OCFlag
                {
                    get { return (CharField)this.StaticFields[7]; }
                    set { this.SetStaticFieldValue(7, value); }
                }
                /// <summary>
                /// The double fields store binary floating-point values, so price and amount
                /// figures may not keep exact decimal fractions.
                /// </summary>
                [DataMember(EmitDefaultValue=false, Order=8)]
                public DoubleField OrderPrice
                {
                    get { return (DoubleField)this.StaticFields[8]; }
                    set { this.SetStaticFieldValue(8, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=9)]
                public Int64Field OrderQty
                {
                    get { return (Int64Field)this.StaticFields[9]; }
                    set { this.SetStaticFieldValue(9, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=10)]
                public Int64Field KnockQty
                {
                    get { return (Int64Field)this.StaticFields[10]; }
                    set { this.SetStaticFieldValue(10, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=11)]
                public DoubleField KnockPrice
                {
                    get { return (DoubleField)this.StaticFields[11]; }
                    set { this.SetStaticFieldValue(11, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=12)]
                public DoubleField KnockAmt
                {
                    get { return (DoubleField)this.StaticFields[12]; }
                    set { this.SetStaticFieldValue(12, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=13)]
                public DoubleField ReckoningAmt
                {
                    get { return (DoubleField)this.StaticFields[13]; }
                    set { this.SetStaticFieldValue(13, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=14)]
                public StringField StatusCode
                {
                    get { return (StringField)this.StaticFields[14]; }
                    set { this.SetStaticFieldValue(14, value); }
                }
                /// <summary>
                /// TAGNUM resolves to the enclosing group's static field, so items and their group
                /// are built with the same tag.
                /// </summary>
                public StrategyTradeOrdersItem() : base(TAGNUM) {}

                /// <summary>
                /// Returns a new item of this sealed type, in the same way as the group's and
                /// message's overrides.
                /// </summary>
                protected override object NewObject()
                {
                    return new StrategyTradeOrdersItem();
                }
            }
        }
    
    }
    
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class SQRYSelectStockREQ : BusinessMessage<SQRYSelectStockREQ>
    {
        public const uint MSGCODE = 51101;
        /// <summary>
        /// Five own tags after the base tags map to slots 5 to 9 in order: QuotationSource at 5,
        /// ExchID at 6, StkType at 7, TradeType at 8 and Script at 9.
        /// </summary>
        static SQRYSelectStockREQ()
        {
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<SQRYSelectStockREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>() {
                        FieldNumbers.QuotationSource,
                        FieldNumbers.ExchID,
                        FieldNumbers.StkType,
                        FieldNumbers.TradeType,
                        FieldNumbers.Script
                    });
                }
            }
        }
        public SQRYSelectStockREQ() : base(MSGCODE) { }

        protected override object NewObject()
        {
            return new SQRYSelectStockREQ();
        }
        [DataMember(EmitDefaultValue=false, Order=5)]
        public StringField QuotationSource
        {
            get { return (StringField)this.StaticFields[5]; }
            set { this.SetStaticFieldValue(5, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=6)]
        public CharField ExchID
        {
            get { return (CharField)this.StaticFields[6]; }
            set { this.SetStaticFieldValue(6, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=7)]
        public StringField StkType
        {
            get { return (StringField)this.StaticFields[7]; }
            set { this.SetStaticFieldValue(7, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=8)]
        public StringField TradeType
        {
            get { return (StringField)this.StaticFields[8]; }
            set { this.SetStaticFieldValue(8, value); }
        }
        /// <summary>
        /// Script is carried as a plain string field in slot 9, the last one in this request.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=9)]
        public StringField Script
        {
            get { return (StringField)this.StaticFields[9]; }
            set { this.SetStaticFieldValue(9, value); }
        }
    }
    
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class SQRYSelectStockANS : BusinessMessage<SQRYSelectStockANS>
    {
        /// <summary>
        /// Exactly one above the request's code 51101, as with the other request and answer pair in
        /// this file, 1040021 and 1040022.
        /// </summary>
        public const uint MSGCODE = 51102;
        /// <summary>
        /// The answer's only own tag is the Stocks group, which takes slot 5.
        /// </summary>
        static SQRYSelectStockANS()
        {
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<SQRYSelectStockANS>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>() {
                        FieldNumbers.Stocks
                    });
                }
            }
        }
        public SQRYSelectStockANS() : base(MSGCODE) { }

        protected override object NewObject()
        {
            return new SQRYSelectStockANS();
        }
        [DataMember(EmitDefaultValue=false, Order=5)]
        public Stocks StocksGroup
        {
            get { return (Stocks)this.StaticFields[5]; }
            // Like the trade-order group, this group is assigned straight into slot 5 without
            // SetStaticFieldValue.
            set { this.StaticFields[5] = value; }
        }
        [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
        public sealed class Stocks : Group<Stocks.StocksItem>
        {
            public Stocks() : base(TAGNUM) {}

            protected override object NewObject()
            {
                return new Stocks();
            }

            /// <summary>
            /// It is declared above the item field for the same reason: the item initializer calls
            /// the item constructor, which reads TAGNUM.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.Stocks;

            /// <summary>
            /// Building an item forces StocksItem's static constructor to run, so its tag list is
            /// filled.
            /// </summary>
            static StocksItem item = new StocksItem();

            [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
            public sealed class StocksItem : GroupItem<StocksItem>
            {
                /// <summary>
                /// Three tags fill slots 0 to 2. This item sets no required list, unlike the
                /// trade-order item.
                /// </summary>
                static StocksItem()
                {
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkName
                            });
                        }
                    }
                }
                [DataMember(EmitDefaultValue=false, Order=0)]
                public CharField ExchID
                {
                    get { return (CharField)this.StaticFields[0]; }
                    set { this.SetStaticFieldValue(0, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=1)]
                public StringField StkID
                {
                    get { return (StringField)this.StaticFields[1]; }
                    set { this.SetStaticFieldValue(1, value); }
                }
                [DataMember(EmitDefaultValue=false, Order=2)]
                public StringField StkName
                {
                    get { return (StringField)this.StaticFields[2]; }
                    set { this.SetStaticFieldValue(2, value); }
                }
                /// <summary>
                /// Passes the enclosing Stocks.TAGNUM, so the group and its items share one tag.
                /// </summary>
                public StocksItem() : base(TAGNUM) {}

                protected override object NewObject()
                {
                    return new StocksItem();
                }
            }
        }
    
    }
    
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class CreditReturnCashREQ : BusinessMessage<CreditReturnCashREQ>
    {
        public const uint MSGCODE = 1040021;
        static CreditReturnCashREQ()
        {
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags first, then three own tags at slots 5 to 7: InternalAcctId,
                    // AssetsCash and CompactId.
                    FieldTagNums.AddRange(BusinessMessage<CreditReturnCashREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>() {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.AssetsCash,
                        FieldNumbers.CompactId
                    });
                }
            }
        }
        public CreditReturnCashREQ() : base(MSGCODE) { }

        protected override object NewObject()
        {
            return new CreditReturnCashREQ();
        }
        [DataMember(EmitDefaultValue=false, Order=5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue(5, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=6)]
        public DoubleField AssetsCash
        {
            get { return (DoubleField)this.StaticFields[6]; }
            set { this.SetStaticFieldValue(6, value); }
        }
        /// <summary>
        /// CompactId is a string field, while the account id in slot 5 is a 64-bit integer field.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=7)]
        public StringField CompactId
        {
            get { return (StringField)this.StaticFields[7]; }
            set { this.SetStaticFieldValue(7, value); }
        }
    }
    
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class CreditReturnCashANS : BusinessMessage<CreditReturnCashANS>
    {
        public const uint MSGCODE = 1040022;
        static CreditReturnCashANS()
        {
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Eleven own tags fill slots 5 to 15 in order. InternalAcctId and AssetsCash
                    // also appear in the request, but slot numbers belong to each type: AssetsCash
                    // is slot 6 in the request and slot 8 here.
                    FieldTagNums.AddRange(BusinessMessage<CreditReturnCashANS>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>() {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.AuthCode,
                        FieldNumbers.LoginID,
                        FieldNumbers.AssetsCash,
                        FieldNumbers.FactAssetsCash,
                        FieldNumbers.OrigSerialNo,
                        FieldNumbers.OccurTime,
                        FieldNumbers.ContractNo,
                        FieldNumbers.StatusCode,
                        FieldNumbers.ErrCode,
                        FieldNumbers.ErrMsg
                    });
                }
            }
        }
        public CreditReturnCashANS() : base(MSGCODE) { }

        protected override object NewObject()
        {
            return new CreditReturnCashANS();
        }
        [DataMember(EmitDefaultValue=false, Order=5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue(5, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=6)]
        public StringField AuthCode
        {
            get { return (StringField)this.StaticFields[6]; }
            set { this.SetStaticFieldValue(6, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=7)]
        public StringField LoginID
        {
            get { return (StringField)this.StaticFields[7]; }
            set { this.SetStaticFieldValue(7, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=8)]
        public DoubleField AssetsCash
        {
            get { return (DoubleField)this.StaticFields[8]; }
            set { this.SetStaticFieldValue(8, value); }
        }
        /// <summary>
        /// FactAssetsCash sits next to AssetsCash as a second double in slot 9, so the answer can
        /// carry two separate amounts.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=9)]
        public DoubleField FactAssetsCash
        {
            get { return (DoubleField)this.StaticFields[9]; }
            set { this.SetStaticFieldValue(9, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=10)]
        public Int64Field OrigSerialNo
        {
            get { return (Int64Field)this.StaticFields[10]; }
            set { this.SetStaticFieldValue(10, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=11)]
        public Int64Field OccurTime
        {
            get { return (Int64Field)this.StaticFields[11]; }
            set { this.SetStaticFieldValue(11, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=12)]
        public StringField ContractNo
        {
            get { return (StringField)this.StaticFields[12]; }
            set { this.SetStaticFieldValue(12, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=13)]
        public StringField StatusCode
        {
            get { return (StringField)this.StaticFields[13]; }
            set { this.SetStaticFieldValue(13, value); }
        }
        /// <summary>
        /// ErrCode and ErrMsg take the last two slots, 14 and 15, after StatusCode in slot 13, and
        /// all three are strings.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=14)]
        public StringField ErrCode
        {
            get { return (StringField)this.StaticFields[14]; }
            set { this.SetStaticFieldValue(14, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=15)]
        public StringField ErrMsg
        {
            get { return (StringField)this.StaticFields[15]; }
            set { this.SetStaticFieldValue(15, value); }
        }
    }
    
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWTRDTransJSCashREQ : BusinessMessage<GWTRDTransJSCashREQ>
    {
        public const uint MSGCODE = 1040091;
        static GWTRDTransJSCashREQ()
        {
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Six own tags follow the base tags and fill slots 5 to 10, from
                    // InternalAcctId at 5 to TransferAmt at 10.
                    FieldTagNums.AddRange(BusinessMessage<GWTRDTransJSCashREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>() {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.TransferType,
                        FieldNumbers.TransferAmt
                    });
                }
            }
        }
        public GWTRDTransJSCashREQ() : base(MSGCODE) { }

        protected override object NewObject()
        {
            return new GWTRDTransJSCashREQ();
        }
        [DataMember(EmitDefaultValue=false, Order=5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue(5, value); }
        }
        /// <summary>
        /// The request carries both a 64-bit InternalAcctId in slot 5 and a string AcctID in slot
        /// 6, two separate fields with separate tags.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=6)]
        public StringField AcctID
        {
            get { return (StringField)this.StaticFields[6]; }
            set { this.SetStaticFieldValue(6, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=7)]
        public StringField CurrencyID
        {
            get { return (StringField)this.StaticFields[7]; }
            set { this.SetStaticFieldValue(7, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=8)]
        public StringField ThirdSystemId
        {
            get { return (StringField)this.StaticFields[8]; }
            set { this.SetStaticFieldValue(8, value); }
        }
        [DataMember(EmitDefaultValue=false, Order=9)]
        public StringField TransferType
        {
            get { return (StringField)this.StaticFields[9]; }
            set { this.SetStaticFieldValue(9, value); }
        }
        /// <summary>
        /// The amount is a double in slot 10, the highest slot this message uses.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=10)]
        public DoubleField TransferAmt
        {
            get { return (DoubleField)this.StaticFields[10]; }
            set { this.SetStaticFieldValue(10, value); }
        }
    }
    
}
#pragma warning restore 1591
