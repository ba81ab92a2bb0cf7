/*
 * Defines answer message 32022, whose own content is one repeating group,
 * AcctStockStdTradingFeeInfo; each item carries six stock trading-fee fields. The message, the
 * group and the item are wired the same way as in the futures commission answer. Static
 * constructors fill each type's tag list once, under a lock, and properties use StaticFields
 * positions that follow the tag order. Items are built with the group's tag.
 */
using System;
using System.Collections.Generic;

using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
    public sealed class QRYStockCustTradingFeeANS : BusinessMessage<QRYStockCustTradingFeeANS>
    {
        /// <summary>
        /// Message code for this answer; QRYStockCustTradingFeeREQ uses 32021.
        /// </summary>
        public const uint MSGCODE = 32022;

        static QRYStockCustTradingFeeANS()
        {
            // Per-type list guarded by its SyncRoot; the count check stops a second fill from
            // appending the tags again.
            lock (Component<QRYStockCustTradingFeeANS>.FieldTagNums.SyncRoot)
            {
                if (Component<QRYStockCustTradingFeeANS>.FieldTagNums.Count == 0)
                {
                    // Base tags first, then the group's tag after them.
                    Component<QRYStockCustTradingFeeANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<QRYStockCustTradingFeeANS>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.AcctStockStdTradingFeeInfo });
                }
            }
        }

        public QRYStockCustTradingFeeANS()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYStockCustTradingFeeANS();
        }


        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=5)]
        public AcctStockStdTradingFeeInfo AcctStockStdTradingFeeInfoGroup
        {
            // Reads as null while no group has been set; a slot of another type throws
            // InvalidCastException.
            get { return (AcctStockStdTradingFeeInfo)StaticFields[5]; }
            // Assigns the slot directly, not through SetStaticFieldValue as the item fields do.
            set { StaticFields[5] = value; }
        }


        [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
        public sealed class AcctStockStdTradingFeeInfo : Group<AcctStockStdTradingFeeInfo.AcctStockStdTradingFeeInfoItem>
        {
            /// <summary>
            /// Group tag, which is also passed to the base constructor of every item.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.AcctStockStdTradingFeeInfo;

            /// <summary>
            /// Building one item during group type initialization runs the item's static
            /// constructor, so its tag list is ready.
            /// </summary>
            private static AcctStockStdTradingFeeInfoItem item = new AcctStockStdTradingFeeInfoItem();

            public AcctStockStdTradingFeeInfo()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new AcctStockStdTradingFeeInfo();    
            }


            [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
            public sealed class AcctStockStdTradingFeeInfoItem : GroupItem<AcctStockStdTradingFeeInfoItem>
            {
                static AcctStockStdTradingFeeInfoItem()
                {
                    lock (Component<AcctStockStdTradingFeeInfoItem>.FieldTagNums.SyncRoot)
                    {
                        if (Component<AcctStockStdTradingFeeInfoItem>.FieldTagNums.Count == 0)
                        {
                            // No base tags here, so ExchID sits at position 0 and ValueType at 5,
                            // which matches the indexes the properties use.
                            Component<AcctStockStdTradingFeeInfoItem>.FieldTagNums.AddRange(new List<UInt16>() {
                            FieldNumbers.ExchID,
                            FieldNumbers.StkType,
                            FieldNumbers.TradeType,
                            FieldNumbers.BSType,
                            FieldNumbers.CommisionRate,
                            FieldNumbers.ValueType });
                        }
                    }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=0)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=1)]
                public StringField StkType
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=2)]
                public StringField TradeType
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=3)]
                public CharField BSType
                {
                    get { return (CharField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                /// <summary>
                /// The only DoubleField in the item, at slot 4.
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=4)]
                public DoubleField CommisionRate
                {
                    get { return (DoubleField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=5)]
                public Int16Field ValueType
                {
                    get { return (Int16Field)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                /// <summary>
                /// Items use the group's TAGNUM instead of a tag of their own.
                /// </summary>
                public AcctStockStdTradingFeeInfoItem() : base(AcctStockStdTradingFeeInfo.TAGNUM) 
                {
                }

                /// <summary>
                /// Returns a new, empty item of this type for the base class.
                /// </summary>
                protected override object NewObject()
                {
                    return new AcctStockStdTradingFeeInfoItem();    
                }
            }
        }
    }
}
