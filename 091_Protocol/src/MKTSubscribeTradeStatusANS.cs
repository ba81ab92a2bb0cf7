#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

#endregion

namespace Protocol
{
    /// <summary>
    ///     Message "MKTSubscribeTradeStatusANS" is generated from Message "MKTSubscribeTradeStatusANS".
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class MKTSubscribeTradeStatusANS : BusinessMessage<MKTSubscribeTradeStatusANS>
    {
        /// <summary>
        ///     The message code of message "MKTSubscribeTradeStatusANS" is 80090.
        /// </summary>
        public new const uint MSGCODE = 80090;

        /// <summary>
        ///     Initialize all first-level fields' DMP tags.
        /// </summary>
        static MKTSubscribeTradeStatusANS()
        {
            // Fill-once guard for this message's tag list, as in the other reply: without the
            // count check tags would be duplicated.
            lock (((ICollection) FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags come first, so the four fields below land in slots 5 to 8 in the
                    // listed order.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // QuotationSource, TradeStatus, TradeDate and the group must stay in this
                    // order to match slots 5, 6, 7 and 8.
                    FieldTagNums.AddRange(new List<ushort>
                                              {
                                                  FieldNumbers.QuotationSource,
                                                  FieldNumbers.TradeStatus,
                                                  FieldNumbers.TradeDate,
                                                  FieldNumbers.MKTClearStockInfos,
                                              });
                }
            }
        }

        /// <summary>
        ///     Constructor of message "MKTSubscribeTradeStatusANS".
        /// </summary>
        public MKTSubscribeTradeStatusANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        ///     The factory method to create a new instance of message "MKTSubscribeTradeStatusANS"
        /// </summary>
        /// <returns>The instance of message "MKTSubscribeTradeStatusANS"</returns>
        protected override Object NewObject()
        {
            // Fresh empty reply used when a new instance of this message is needed.
            return new MKTSubscribeTradeStatusANS();
        }

        /// <summary>
        ///     The field "QuotationSource" is a/an "" type tag-value field of message "MKTSubscribeTradeStatusANS"
        /// </summary>
        /// <remarks>Tag-Value</remarks>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField QuotationSource
        {
            get { return (StringField) StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

        /// <summary>
        ///     The field "TradeStatus" is a/an "" type tag-value field of message "MKTSubscribeTradeStatusANS"
        /// </summary>
        /// <remarks>Tag-Value</remarks>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public CharField TradeStatus
        {
            // TradeStatus is a single character, so status values must fit in one char.
            get { return (CharField) StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        /// <summary>
        ///     The field "TradeDate" is a/an "" type tag-value field of message "MKTSubscribeTradeStatusANS"
        /// </summary>
        /// <remarks>Tag-Value</remarks>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public Int32Field TradeDate
        {
            // TradeDate is a 32-bit integer rather than a date type; its format is set by the
            // sender.
            get { return (Int32Field) StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

        /// <summary>
        ///     The field "MKTClearStockInfos" is a/an "" type group of message "MKTSubscribeTradeStatusANS"
        /// </summary>
        /// <remarks>Group</remarks>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public MKTClearStockInfos MKTClearStockInfosGroup
        {
            // Slot 8 holds the settlement-info group; it is null until a group is assigned.
            get { return (MKTClearStockInfos) StaticFields[8]; }
            // Stored directly without SetStaticFieldValue, as with the other group property.
            set { StaticFields[8] = value; }
        }


        /// <summary>
        /// Repeating group with one item per instrument carrying prior-day settlement figures.
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class MKTClearStockInfos
            : Group<MKTClearStockInfos.MKTClearStockInfosItem>
        {
            /// <summary>
            ///     The tag of group "MKTClearStockInfos".
            /// </summary>
            public static readonly Tag TAGNUM = (Tag) FieldNumbers.MKTClearStockInfos;

            public MKTClearStockInfos()
                : base(TAGNUM)
            {
            }

            /// <summary>
            ///     The factory method to create a new instance of group "MKTClearStockInfos"
            /// </summary>
            /// <returns>The instance of group "MKTClearStockInfos"</returns>
            protected override Object NewObject()
            {
                return new MKTClearStockInfos();
            }

            /// <summary>
            /// Built at type load so the item's static constructor runs and its tag list exists
            /// before parsing.
            /// </summary>
            private static MKTClearStockInfosItem item = new MKTClearStockInfosItem();

            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class MKTClearStockInfosItem : GroupItem<MKTClearStockInfosItem>
            {
                /// <summary>
                ///     Initialize all first-level fields' DMP tags.
                /// </summary>
                static MKTClearStockInfosItem()
                {
                    // Fill-once guard; unlike the transfer item, no required tags are set, so
                    // every field here may be absent.
                    lock (((ICollection) FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Tag order gives slot indexes 0 to 12; adding a field means appending
                            // here and using the next index and Order.
                            FieldTagNums.AddRange(new List<ushort>
                                                      {
                                                          FieldNumbers.ExchID,
                                                          FieldNumbers.ExchIDEx,
                                                          FieldNumbers.StkID,
                                                          FieldNumbers.StkName,
                                                          FieldNumbers.PrevTotalMktKnockQty,
                                                          FieldNumbers.PrevTotalMktKnockAmt,
                                                          FieldNumbers.MaxOrderPrice,
                                                          FieldNumbers.MinOrderPrice,
                                                          FieldNumbers.Closeprice,
                                                          FieldNumbers.PreOpenPosition,
                                                          FieldNumbers.ContractSerialNo,
                                                          FieldNumbers.PreSettlementPrice,
                                                          FieldNumbers.HV,
                                                      });
                        }
                    }
                }

                /// <summary>
                ///     The field "ExchID" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public CharField ExchID
                {
                    // ExchID is a single char while ExchIDEx is a string, so both forms of the
                    // exchange can be carried side by side.
                    get { return (CharField) StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                /// <summary>
                ///     The field "ExchIDEx" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField ExchIDEx
                {
                    get { return (StringField) StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                /// <summary>
                ///     The field "StkID" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField StkID
                {
                    get { return (StringField) StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                /// <summary>
                ///     The field "StkName" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public StringField StkName
                {
                    get { return (StringField) StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                /// <summary>
                ///     The field "PrevTotalMktKnockQty" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public Int64Field PrevTotalMktKnockQty
                {
                    // Previous-day volume uses 64 bits and amount uses a double, so large totals
                    // do not overflow.
                    get { return (Int64Field) StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                /// <summary>
                ///     The field "PrevTotalMktKnockAmt" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 5)]
                public DoubleField PrevTotalMktKnockAmt
                {
                    get { return (DoubleField) StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                /// <summary>
                ///     The field "MaxOrderPrice" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 6)]
                public DoubleField MaxOrderPrice
                {
                    get { return (DoubleField) StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                /// <summary>
                ///     The field "MinOrderPrice" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 7)]
                public DoubleField MinOrderPrice
                {
                    get { return (DoubleField) StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                /// <summary>
                ///     The field "Closeprice" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public DoubleField Closeprice
                {
                    get { return (DoubleField) StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                /// <summary>
                ///     The field "PreOpenPosition" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 9)]
                public Int64Field PreOpenPosition
                {
                    // Open position is 64-bit like the volume.
                    get { return (Int64Field) StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                /// <summary>
                ///     The field "ContractSerialNo" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 10)]
                public Int32Field ContractSerialNo
                {
                    // ContractSerialNo is 32-bit, unlike the 64-bit counts above.
                    get { return (Int32Field) StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                /// <summary>
                ///     The field "PreSettlementPrice" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 11)]
                public DoubleField PreSettlementPrice
                {
                    get { return (DoubleField) StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }

                /// <summary>
                ///     The field "HV" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 12)]
                public DoubleField HV
                {
                    // HV is the last slot, 12; it must stay aligned with the final tag in the
                    // list.
                    get { return (DoubleField) StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                /// <summary>
                /// Items take the enclosing group's tag so they are recognised as
                /// MKTClearStockInfos entries.
                /// </summary>
                public MKTClearStockInfosItem()
                    : base(MKTSubscribeTradeStatusANS.MKTClearStockInfos.TAGNUM)
                {
                }

                /// <summary>
                ///     The factory method to create a new instance of type "MKTClearStockInfosItem"
                /// </summary>
                /// <returns>The instance of type "MKTClearStockInfosItem"</returns>
                protected override Object NewObject()
                {
                    // Returns a fresh item with no fields set.
                    return new MKTClearStockInfosItem();
                }
            }
        }
    }
}
