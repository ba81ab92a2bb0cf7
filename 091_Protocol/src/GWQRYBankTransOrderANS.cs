/*
 * Defines an answer message whose only own field is a repeating group of bank-transfer order
 * records. The message appends a single tag, FieldNumbers.GWBankTransOrder, after the base tags,
 * and the GWBankTransOrderGroup property keeps the group object in slot 5. The nested group class
 * carries that same number as its TAGNUM. Each item it holds has its own fourteen-tag list, and
 * item slots start at 0 because items add no base tags. Initializing the group class's statics
 * creates one item, which also runs the item's static constructor and fills the item tag list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using QUABETRO;   // for Tag, Field, Message, etc.
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYBankTransOrderANS : BusinessMessage<GWQRYBankTransOrderANS>
    {
        public const uint MSGCODE = 1040012;

        static GWQRYBankTransOrderANS()
        {
            // Same lock-and-check pattern as the other messages, so the single tag is appended
            // only once.
            lock (((ICollection)Component<GWQRYBankTransOrderANS>.FieldTagNums).SyncRoot)
            {
                if (0 == Component<GWQRYBankTransOrderANS>.FieldTagNums.Count)
                {
                    Component<GWQRYBankTransOrderANS>.FieldTagNums.AddRange(BusinessMessage<GWQRYBankTransOrderANS>.GetBaseFieldTags());
                    // One tag only, the group's own number, which is why the group property sits
                    // at slot 5 directly after the base tags.
                    Component<GWQRYBankTransOrderANS>.FieldTagNums.AddRange(new List<ushort>()
					{
                        FieldNumbers.GWBankTransOrder
					});
                }
            }
        }

        #region Constructors

        public GWQRYBankTransOrderANS()
            : base(MSGCODE)
        { }

        #endregion Constructors

        protected override object NewObject()
        {
            return new GWQRYBankTransOrderANS();
        }

        #region Group

        /// <summary>
        /// Repeating group of GWBankTransOrderItem records, built with TAGNUM so it is identified
        /// by the same number the outer message registers.
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class GWBankTransOrder : Group<GWBankTransOrder.GWBankTransOrderItem>
        {
            //GWBankTransOrder
            public GWBankTransOrder()
                : base(GWBankTransOrder.TAGNUM)
            { }

            /// <summary>
            /// Returns a fresh, empty group so the base can create instances of this exact type.
            /// </summary>
            protected override object NewObject()
            {
                return new GWBankTransOrder();
            }

            /// <summary>
            /// Tag shared by the group and by every item in it, converted from the FieldNumbers
            /// constant with an explicit cast.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.GWBankTransOrder;

            /// <summary>
            /// Built when the group type's statics are initialized; constructing it runs
            /// GWBankTransOrderItem's static constructor, so the item tag list is filled before
            /// this item exists.
            /// </summary>
            private static GWBankTransOrderItem item = new GWBankTransOrderItem();

            #region GWBankTransOrderItem

            /// <summary>
            /// One record in the group; its fourteen fields live in StaticFields slots 0 to 13.
            /// </summary>
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class GWBankTransOrderItem : GroupItem<GWBankTransOrderItem>
            {
                /// <summary>
                /// Fills the item tag list once, with the same lock and empty check as the messages
                /// but without GetBaseFieldTags, so the first item tag takes slot 0.
                /// </summary>
                static GWBankTransOrderItem()
                {
                    lock (((ICollection)Component<GWBankTransOrderItem>.FieldTagNums).SyncRoot)
                    {
                        if (0 == Component<GWBankTransOrderItem>.FieldTagNums.Count)
                        {
                            Component<GWBankTransOrderItem>.FieldTagNums.AddRange(new List<ushort>()
                            {
                                FieldNumbers.InternalAcctId,
                                FieldNumbers.ThirdSystemId,
                                FieldNumbers.ContractNo,
                                FieldNumbers.OrigSerialNo,
                                FieldNumbers.OccurTime,
                                FieldNumbers.AcctID,
                                FieldNumbers.CurrencyID,
                                FieldNumbers.SaveFetchFlag,
                                FieldNumbers.Sponsor,
                                FieldNumbers.BankID,
                                FieldNumbers.BankAcctID,
                                FieldNumbers.BankBalance,
                                FieldNumbers.orderAmt,
                                FieldNumbers.OrderStatus
                            });
                        }
                    }
                }

                #region Constructors

                /// <summary>
                /// Items carry the group's TAGNUM rather than a message code of their own.
                /// </summary>
                public GWBankTransOrderItem()
                    : base(GWBankTransOrder.TAGNUM)
                {
                }

                #endregion

                /// <summary>
                /// Gives the base a new, empty item of this concrete type.
                /// </summary>
                protected override object NewObject()
                {
                    return new GWBankTransOrderItem();
                }

                /// <summary>
                /// Slot and Order start at 0 here, unlike the message-level fields, which start at
                /// 5 after the base tags.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public Int64Field InternalAcctId
                {
                    get { return (Int64Field)this.StaticFields[0]; }
                    set { this.SetStaticFieldValue(0, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField ThirdSystemId
                {
                    get { return (StringField)this.StaticFields[1]; }
                    set { this.SetStaticFieldValue(1, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField ContractNo
                {
                    get { return (StringField)this.StaticFields[2]; }
                    set { this.SetStaticFieldValue(2, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 3)]
                public Int64Field OrigSerialNo
                {
                    get { return (Int64Field)this.StaticFields[3]; }
                    set { this.SetStaticFieldValue(3, value); }
                }

                /// <summary>
                /// OccurTime is held as a 64-bit integer field at slot 4.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public Int64Field OccurTime
                {
                    get { return (Int64Field)this.StaticFields[4]; }
                    set { this.SetStaticFieldValue(4, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 5)]
                public StringField AcctID
                {
                    get { return (StringField)this.StaticFields[5]; }
                    set { this.SetStaticFieldValue(5, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 6)]
                public StringField CurrencyID
                {
                    get { return (StringField)this.StaticFields[6]; }
                    set { this.SetStaticFieldValue(6, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 7)]
                public Int16Field SaveFetchFlag
                {
                    get { return (Int16Field)this.StaticFields[7]; }
                    set { this.SetStaticFieldValue(7, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 8)]
                public Int16Field Sponsor
                {
                    get { return (Int16Field)this.StaticFields[8]; }
                    set { this.SetStaticFieldValue(8, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 9)]
                public StringField BankID
                {
                    get { return (StringField)this.StaticFields[9]; }
                    set { this.SetStaticFieldValue(9, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 10)]
                public StringField BankAcctID
                {
                    get { return (StringField)this.StaticFields[10]; }
                    set { this.SetStaticFieldValue(10, value); }
                }

                /// <summary>
                /// Balance and order amount are double fields at slots 11 and 12, in the same
                /// relative order as in the execution answer.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 11)]
                public DoubleField BankBalance
                {
                    get { return (DoubleField)this.StaticFields[11]; }
                    set { this.SetStaticFieldValue(11, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 12)]
                public DoubleField orderAmt
                {
                    get { return (DoubleField)this.StaticFields[12]; }
                    set { this.SetStaticFieldValue(12, value); }
                }

                /// <summary>
                /// OrderStatus is a string field in the last slot, 13, whereas the execution answer
                /// carries its TransStatus as an Int16Field.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 13)]
                public StringField OrderStatus
                {
                    get { return (StringField)this.StaticFields[13]; }
                    set { this.SetStaticFieldValue(13, value); }
                }
            }

            #endregion GWBankTransOrderItem
        }

        #endregion Group

        #region Field

        /// <summary>
        /// Slot 5 holds the whole group object; the setter writes the slot directly instead of
        /// calling SetStaticFieldValue as the scalar properties do.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public GWBankTransOrder GWBankTransOrderGroup
        {
            get { return (GWBankTransOrder)this.StaticFields[5]; }
            set { this.StaticFields[5] = value; }
        }

        #endregion Field
    }
}
