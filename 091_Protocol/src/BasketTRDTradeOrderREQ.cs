/*
 * Declares the message type with code 40011. It has twelve top-level fields plus a repeating group
 * whose rows carry eleven fields each. Static constructors fill each type's tag list in
 * Component<T> once under a lock, with the base tags ahead of the message's own. Properties map to
 * StaticFields slots in that tag order. Rows are keyed by the group's tag, BasketOrderDetails,
 * which is also the message's last tag.
 */
using QUABETRO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Protocol
{
    /// <summary>
    /// Sealed. Component&lt;BasketTRDTradeOrderREQ&gt; is a separate closed generic type, so its
    /// static tag list is separate from the list filled for code 40012.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract(Namespace = @"http://hts.vendor.example/Protocol")]
    public sealed class BasketTRDTradeOrderREQ : BusinessMessage<BasketTRDTradeOrderREQ>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 40011;
        /// <summary>
        /// The lock and the empty check keep the fill to one pass even if another thread or code
        /// path reaches the list. The lockTaken flag means Exit is only called on a lock that was
        /// actually acquired.
        /// </summary>
        static BasketTRDTradeOrderREQ()
        {
            bool lockTaken = false;
            object syncRoot = null;
            try
            {
                Monitor.Enter(syncRoot = ((ICollection)QUABETRO.Component<BasketTRDTradeOrderREQ>.FieldTagNums).SyncRoot, ref lockTaken);
                // A populated list is left untouched, so tags are never appended twice.
                if (QUABETRO.Component<BasketTRDTradeOrderREQ>.FieldTagNums.Count == 0)
                {
                    // GetBaseFieldTags supplies the leading tags. The first property below uses
                    // slot 5, right after them.
                    QUABETRO.Component<BasketTRDTradeOrderREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    List<ushort> temp_list = QUABETRO.Component<BasketTRDTradeOrderREQ>.FieldTagNums;
                    List<ushort> tempList = new List<ushort>();
                    // Thirteen tags follow in slot order: BatchSerialNo at 5 through
                    // StrategyParaText at 16, then BasketOrderDetails at 17 for the group.
                    tempList.Add(FieldNumbers.BatchSerialNo);
                    tempList.Add(FieldNumbers.QtyStrategy);
                    tempList.Add(FieldNumbers.BasketQty);
                    tempList.Add(FieldNumbers.Source);
                    tempList.Add(FieldNumbers.Channel);
                    tempList.Add(FieldNumbers.OrderMode);
                    tempList.Add(FieldNumbers.BasketId);
                    tempList.Add(FieldNumbers.BasketName);
                    // BSType appears both here, for the whole basket at slot 13, and in every row
                    // at slot 4.
                    tempList.Add(FieldNumbers.BSType);
                    tempList.Add(FieldNumbers.TotalAmt);
                    tempList.Add(FieldNumbers.BasketStrategy);
                    tempList.Add(FieldNumbers.StrategyParaText);
                    tempList.Add(FieldNumbers.BasketOrderDetails);
                    // A single AddRange onto the shared list, which temp_list only aliases.
                    temp_list.AddRange(tempList);
                }
            }
            finally
            {
                // Releases the lock on every path once taken, including when the fill throws.
                if(lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public BasketTRDTradeOrderREQ()
            : base(MSGCODE)
        {

        }

        /// <summary>
        /// Returns a new empty request built through the public constructor, so it carries MSGCODE
        /// 40011.
        /// </summary>
        protected override Object NewObject()
        {
            return new BasketTRDTradeOrderREQ();
        }

        /// <summary>
        /// Order values equal slot numbers throughout. EmitDefaultValue = false lets the serializer
        /// omit a property whose field object is null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.Int64Field BatchSerialNo
        {
            // A direct cast of slot 5. A slot holding another field type throws
            // InvalidCastException, and an empty slot yields null.
            get { return (QUABETRO.Int64Field)StaticFields[5]; }
            // Writes go through SetStaticFieldValue with the slot index; every scalar property in
            // this class does the same.
            set { SetStaticFieldValue(5, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.CharField QtyStrategy
        {
            get { return (QUABETRO.CharField)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.Int32Field BasketQty
        {
            get { return (QUABETRO.Int32Field)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
        public QUABETRO.CharField Source
        {
            get { return (QUABETRO.CharField)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
        public QUABETRO.CharField Channel
        {
            get { return (QUABETRO.CharField)StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
        public QUABETRO.Int32Field OrderMode
        {
            get { return (QUABETRO.Int32Field)StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 11)]
        public QUABETRO.StringField BasketId
        {
            get { return (QUABETRO.StringField)StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 12)]
        public QUABETRO.StringField BasketName
        {
            get { return (QUABETRO.StringField)StaticFields[12]; }
            set { SetStaticFieldValue(12, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 13)]
        public QUABETRO.CharField BSType
        {
            get { return (QUABETRO.CharField)StaticFields[13]; }
            set { SetStaticFieldValue(13, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 14)]
        public QUABETRO.DoubleField TotalAmt
        {
            get { return (QUABETRO.DoubleField)StaticFields[14]; }
            set { SetStaticFieldValue(14, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 15)]
        public QUABETRO.CharField BasketStrategy
        {
            get { return (QUABETRO.CharField)StaticFields[15]; }
            set { SetStaticFieldValue(15, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 16)]
        public QUABETRO.StringField StrategyParaText
        {
            get { return (QUABETRO.StringField)StaticFields[16]; }
            set { SetStaticFieldValue(16, value); }
        }

        /// <summary>
        /// The group of order rows, keyed by TAGNUM. The group object itself sits in message slot
        /// 17.
        /// </summary>
        [global::System.Runtime.Serialization.DataContract(Namespace = @"http://hts.vendor.example/Protocol")]
        public sealed class BasketOrderDetails : QUABETRO.Group<BasketOrderDetails.BasketOrderDetailsItem>
        {
            /// <summary>
            /// The same number the message appends last in its static constructor, cast to Tag once
            /// when the type initializes.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.BasketOrderDetails;
            /// <summary>
            /// Creating a row here runs BasketOrderDetailsItem's static constructor during the
            /// group's type initialization, so the row tag list is filled once the group type is in
            /// use.
            /// </summary>
            private static BasketOrderDetailsItem item = new BasketOrderDetailsItem();

            public BasketOrderDetails() : base(TAGNUM) { }

            protected override Object NewObject()
            {
                return new BasketOrderDetails();
            }

            /// <summary>
            /// The row type. Its eleven tags have no base tags in front, so its slots run from 0 to
            /// 10.
            /// </summary>
            [global::System.Runtime.Serialization.DataContract(Namespace = @"http://hts.vendor.example/Protocol")]
            public sealed class BasketOrderDetailsItem : QUABETRO.GroupItem<BasketOrderDetailsItem>
            {
                /// <summary>
                /// Fills Component&lt;BasketOrderDetailsItem&gt;.FieldTagNums once, with the same
                /// lock pattern. This list is separate from the list used by the rows of message
                /// 40012.
                /// </summary>
                static BasketOrderDetailsItem()
                {
                    bool lockTaken = false;
                    object syncRoot = null;
                    try
                    {
                        Monitor.Enter(syncRoot = ((ICollection)QUABETRO.Component<BasketOrderDetailsItem>.FieldTagNums).SyncRoot, ref lockTaken);
                        if (QUABETRO.Component<BasketOrderDetailsItem>.FieldTagNums.Count == 0)
                        {
                            List<ushort> temp_list = QUABETRO.Component<BasketOrderDetailsItem>.FieldTagNums;
                            List<ushort> tempList = new List<ushort>();
                            // Row tags in slot order: InternalAcctId is 0, RegID 1, ExchID 2,
                            // StkID 3, BSType 4, and so on up to ByPatchSerialNo at 10.
                            tempList.Add(FieldNumbers.InternalAcctId);
                            tempList.Add(FieldNumbers.RegID);
                            tempList.Add(FieldNumbers.ExchID);
                            tempList.Add(FieldNumbers.StkID);
                            tempList.Add(FieldNumbers.BSType);
                            tempList.Add(FieldNumbers.MktOrderFlag);
                            tempList.Add(FieldNumbers.OrderTypeFlag);
                            tempList.Add(FieldNumbers.OrderTypeDetailFlag);
                            tempList.Add(FieldNumbers.OrderPrice);
                            tempList.Add(FieldNumbers.OrderQty);
                            tempList.Add(FieldNumbers.ByPatchSerialNo);
                            temp_list.AddRange(tempList);
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(syncRoot);
                        }
                    }
                }

                /// <summary>
                /// The first row slot; Order 0 keeps serialization order aligned with the tag list.
                /// </summary>
                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.Int64Field InternalAcctId
                {
                    get { return (QUABETRO.Int64Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.StringField RegID
                {
                    get { return (QUABETRO.StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
                public QUABETRO.CharField ExchID
                {
                    get { return (QUABETRO.CharField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
                public QUABETRO.StringField StkID
                {
                    get { return (QUABETRO.StringField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
                public QUABETRO.CharField BSType
                {
                    get { return (QUABETRO.CharField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
                public QUABETRO.CharField MktOrderFlag
                {
                    get { return (QUABETRO.CharField)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
                public QUABETRO.StringField OrderTypeFlag
                {
                    get { return (QUABETRO.StringField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
                public QUABETRO.StringField OrderTypeDetailFlag
                {
                    get { return (QUABETRO.StringField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
                public QUABETRO.DoubleField OrderPrice
                {
                    get { return (QUABETRO.DoubleField)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
                public QUABETRO.Int64Field OrderQty
                {
                    get { return (QUABETRO.Int64Field)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
                public QUABETRO.Int64Field ByPatchSerialNo
                {
                    get { return (QUABETRO.Int64Field)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                /// <summary>
                /// Each row is built with the group's tag, not one of its own.
                /// </summary>
                public BasketOrderDetailsItem() : base(BasketOrderDetails.TAGNUM) { }

                protected override Object NewObject()
                {
                    return new BasketOrderDetailsItem();
                }
            }
        }

        /// <summary>
        /// Ties the group to slot 17, the last tag registered for the message.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 17)]
        public BasketOrderDetails BasketOrderDetailsGroup
        {
            get { return (BasketOrderDetails)StaticFields[17]; }
            // Unlike the scalar setters, this writes the slot directly without
            // SetStaticFieldValue.
            set { StaticFields[17] = value; }
        }
    }
}
