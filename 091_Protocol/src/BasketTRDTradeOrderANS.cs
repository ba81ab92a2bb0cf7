/*
 * Declares the message type with code 40012. It has four top-level fields plus a repeating group
 * whose rows carry seventeen fields each. The message type and the row type each register their
 * field tags once, in the static tag list that Component<T> keeps for that type, under a lock on
 * the list's SyncRoot. The message puts the base tags ahead of its own. Each property then reads
 * or writes a numbered StaticFields slot, and the slot numbers follow the order of the tags.
 */
using QUABETRO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Protocol
{
    /// <summary>
    /// Sealed. The tag list it fills is Component&lt;BasketTRDTradeOrderANS&gt;.FieldTagNums, which
    /// is static on a closed generic type and so is one list shared by every instance of this
    /// class.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract(Namespace = @"http://hts.vendor.example/Protocol")]
    public sealed class BasketTRDTradeOrderANS : BusinessMessage<BasketTRDTradeOrderANS>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 40012;
        /// <summary>
        /// The runtime runs a static constructor once before the type is first used. The lock and
        /// the empty check still stop a second fill if other code reaches the same list.
        /// </summary>
        static BasketTRDTradeOrderANS()
        {
            // Monitor.Enter sets lockTaken only when the lock is really held. Without this flag,
            // the finally block could call Exit on a lock that was never acquired and throw
            // SynchronizationLockException.
            bool lockTaken = false;
            object syncRoot = null;
            try
            {
                Monitor.Enter(syncRoot = ((ICollection)QUABETRO.Component<BasketTRDTradeOrderANS>.FieldTagNums).SyncRoot, ref lockTaken);
                // Fills only an empty list. A list that already holds tags is left alone, so
                // running this again cannot append duplicates.
                if (QUABETRO.Component<BasketTRDTradeOrderANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go first, so the message's own tags follow them; the first
                    // property below uses slot 5.
                    QUABETRO.Component<BasketTRDTradeOrderANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // temp_list is the shared list itself, not a copy. New tags are staged in
                    // tempList and appended with one AddRange.
                    List<ushort> temp_list = QUABETRO.Component<BasketTRDTradeOrderANS>.FieldTagNums;
                    List<ushort> tempList = new List<ushort>();
                    tempList.Add(FieldNumbers.BatchSerialNo);
                    tempList.Add(FieldNumbers.OrderTime);
                    tempList.Add(FieldNumbers.FailCount);
                    tempList.Add(FieldNumbers.SuccessCount);
                    tempList.Add(FieldNumbers.BasketTradeOrderDetails);
                    // The appended order is BatchSerialNo, OrderTime, FailCount, SuccessCount,
                    // then the group tag. This matches slots 5 to 9 used by the properties below.
                    temp_list.AddRange(tempList);
                }
            }
            finally
            {
                // The lock is released on every path once taken. An exception thrown by the fill
                // still leaves the lock free and surfaces as a TypeInitializationException.
                if(lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public BasketTRDTradeOrderANS()
            : base(MSGCODE)
        {

        }

        /// <summary>
        /// Overrides the base factory hook with a new empty message, which gets MSGCODE through the
        /// public constructor.
        /// </summary>
        protected override Object NewObject()
        {
            return new BasketTRDTradeOrderANS();
        }

        /// <summary>
        /// EmitDefaultValue = false lets a data-contract serializer skip this member while it is
        /// null. Order 5 is the same number as its StaticFields slot, and that holds for every
        /// property here.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.Int64Field BatchSerialNo
        {
            // The cast throws InvalidCastException if slot 5 holds a field of another type, and
            // returns null for an empty slot.
            get { return (QUABETRO.Int64Field)StaticFields[5]; }
            // Scalar writes go through SetStaticFieldValue with the slot index. Only the group
            // property at the end assigns its slot directly.
            set { SetStaticFieldValue(5, value); }
        }

        /// <summary>
        /// Uses the same tag as the row-level OrderTime, but this one is held once for the whole
        /// message, in slot 6.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.Int64Field OrderTime
        {
            get { return (QUABETRO.Int64Field)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.Int32Field FailCount
        {
            get { return (QUABETRO.Int32Field)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
        public QUABETRO.Int32Field SuccessCount
        {
            get { return (QUABETRO.Int32Field)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }

        /// <summary>
        /// The repeating group. The group and every row in it carry the same tag, TAGNUM.
        /// </summary>
        [global::System.Runtime.Serialization.DataContract(Namespace = @"http://hts.vendor.example/Protocol")]
        public sealed class BasketTradeOrderDetails : QUABETRO.Group<BasketTradeOrderDetails.BasketTradeOrderDetailsItem>
        {
            /// <summary>
            /// Converts FieldNumbers.BasketTradeOrderDetails to a Tag once. This is the same number
            /// the message appends last to its tag list.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.BasketTradeOrderDetails;
            /// <summary>
            /// Building this instance during the group's type initialization also runs the row
            /// type's static constructor, which fills the row tag list.
            /// </summary>
            private static BasketTradeOrderDetailsItem item = new BasketTradeOrderDetailsItem();

            public BasketTradeOrderDetails() : base(TAGNUM) { }

            protected override Object NewObject()
            {
                return new BasketTradeOrderDetails();
            }

            /// <summary>
            /// One row of the group. Its seventeen tags have no base tags ahead of them, so its
            /// slots run from 0 to 16.
            /// </summary>
            [global::System.Runtime.Serialization.DataContract(Namespace = @"http://hts.vendor.example/Protocol")]
            public sealed class BasketTradeOrderDetailsItem : QUABETRO.GroupItem<BasketTradeOrderDetailsItem>
            {
                /// <summary>
                /// Uses the same once-only, locked fill as the message, but on the row type's own
                /// list.
                /// </summary>
                static BasketTradeOrderDetailsItem()
                {
                    bool lockTaken = false;
                    object syncRoot = null;
                    try
                    {
                        Monitor.Enter(syncRoot = ((ICollection)QUABETRO.Component<BasketTradeOrderDetailsItem>.FieldTagNums).SyncRoot, ref lockTaken);
                        // Unlike the message, no base tags are added here, which is why the first
                        // row property uses slot 0.
                        if (QUABETRO.Component<BasketTradeOrderDetailsItem>.FieldTagNums.Count == 0)
                        {
                            List<ushort> temp_list = QUABETRO.Component<BasketTradeOrderDetailsItem>.FieldTagNums;
                            List<ushort> tempList = new List<ushort>();
                            // The list order is the slot order: SerialNo is slot 0, OrderTime and
                            // ByPatchSerialNo are slots 13 and 14, and OccurTime is slot 16.
                            tempList.Add(FieldNumbers.SerialNo);
                            tempList.Add(FieldNumbers.ErrCode);
                            tempList.Add(FieldNumbers.ErrMsg);
                            tempList.Add(FieldNumbers.ExchID);
                            tempList.Add(FieldNumbers.RegID);
                            tempList.Add(FieldNumbers.InternalAcctId);
                            tempList.Add(FieldNumbers.OrderQty);
                            tempList.Add(FieldNumbers.StkID);
                            tempList.Add(FieldNumbers.BSType);
                            tempList.Add(FieldNumbers.MktOrderFlag);
                            tempList.Add(FieldNumbers.OrderTypeFlag);
                            tempList.Add(FieldNumbers.OrderTypeDetailFlag);
                            tempList.Add(FieldNumbers.OrderPrice);
                            tempList.Add(FieldNumbers.OrderTime);
                            tempList.Add(FieldNumbers.ByPatchSerialNo);
                            tempList.Add(FieldNumbers.StatusCode);
                            tempList.Add(FieldNumbers.OccurTime);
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

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.Int64Field SerialNo
                {
                    get { return (QUABETRO.Int64Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.StringField ErrCode
                {
                    get { return (QUABETRO.StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
                public QUABETRO.StringField ErrMsg
                {
                    get { return (QUABETRO.StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
                public QUABETRO.CharField ExchID
                {
                    get { return (QUABETRO.CharField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
                public QUABETRO.StringField RegID
                {
                    get { return (QUABETRO.StringField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
                public QUABETRO.Int64Field InternalAcctId
                {
                    get { return (QUABETRO.Int64Field)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
                public QUABETRO.Int64Field OrderQty
                {
                    get { return (QUABETRO.Int64Field)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
                public QUABETRO.StringField StkID
                {
                    get { return (QUABETRO.StringField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
                public QUABETRO.CharField BSType
                {
                    get { return (QUABETRO.CharField)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
                public QUABETRO.CharField MktOrderFlag
                {
                    get { return (QUABETRO.CharField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
                public QUABETRO.StringField OrderTypeFlag
                {
                    get { return (QUABETRO.StringField)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 11)]
                public QUABETRO.StringField OrderTypeDetailFlag
                {
                    get { return (QUABETRO.StringField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 12)]
                public QUABETRO.DoubleField OrderPrice
                {
                    get { return (QUABETRO.DoubleField)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                /// <summary>
                /// Has the same tag number as the message-level OrderTime, but this one lives in
                /// each row, in slot 13.
                /// </summary>
                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 13)]
                public QUABETRO.Int64Field OrderTime
                {
                    get { return (QUABETRO.Int64Field)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 14)]
                public QUABETRO.Int64Field ByPatchSerialNo
                {
                    get { return (QUABETRO.Int64Field)StaticFields[14]; }
                    set { SetStaticFieldValue(14, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 15)]
                public QUABETRO.StringField StatusCode
                {
                    get { return (QUABETRO.StringField)StaticFields[15]; }
                    set { SetStaticFieldValue(15, value); }
                }

                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 16)]
                public QUABETRO.Int64Field OccurTime
                {
                    get { return (QUABETRO.Int64Field)StaticFields[16]; }
                    set { SetStaticFieldValue(16, value); }
                }

                /// <summary>
                /// Rows are built with the group's TAGNUM rather than a tag of their own, so a row
                /// and its group share one tag.
                /// </summary>
                public BasketTradeOrderDetailsItem() : base(BasketTradeOrderDetails.TAGNUM) { }

                protected override Object NewObject()
                {
                    return new BasketTradeOrderDetailsItem();
                }
            }
        }

        /// <summary>
        /// Order 9 and slot 9 tie the group to the last tag the static constructor appends.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
        public BasketTradeOrderDetails BasketTradeOrderDetailsGroup
        {
            get { return (BasketTradeOrderDetails)StaticFields[9]; }
            // Assigns the slot directly instead of calling SetStaticFieldValue as the scalar
            // properties do.
            set { StaticFields[9] = value; }
        }
    }
}
