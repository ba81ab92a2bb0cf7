 /*
  * Defines the request with code 40017, carrying an account id, an order mode and a repeating
  * group of order detail items. It is laid out like the 40018 reply. A static constructor
  * registers the base tags and then these three tags once, and the nested PeriodOrderDetails group
  * is built on its own tag. Each PeriodOrderDetailsItem registers eight tags of its own with no
  * base tags. Scalar values go through SetStaticFieldValue, and the group object is placed in
  * StaticFields as given.
  */
 using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed partial class PeriodTRDTradeOrderREQ : BusinessMessage <PeriodTRDTradeOrderREQ>
    {
        public new const UInt32 MSGCODE = 40017;



        static PeriodTRDTradeOrderREQ()
        {
            // Locking the list's SyncRoot stops two threads from filling it at once.
            lock (((ICollection)FieldTagNums).SyncRoot) 
            {
                // A non-empty list is left untouched, which keeps tags from being added twice.
                if (FieldTagNums.Count == 0)
                {
                    // Base tags come first, followed by the account, mode and group tags.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> 
                    { 
                        global::Protocol.FieldNumbers.InternalAcctId, 
                        global::Protocol.FieldNumbers.OrderMode, 
                        global::Protocol.FieldNumbers.PeriodOrderDetails, 
                    });
                }
            }
        }

        /// <summary>
        /// Every instance made here, including those from NewObject, is tied to code 40017 through
        /// the base constructor.
        /// </summary>
        public PeriodTRDTradeOrderREQ()
            : base(MSGCODE)
        {

        }

        /// <summary>
        /// Creates a new PeriodTRDTradeOrderREQ 
        /// </summary>
        protected override object NewObject()
        {
            return new PeriodTRDTradeOrderREQ();
        }


        /// <summary>
        /// The field number is used as the DataContract Order, so it has to be a compile-time
        /// constant. EmitDefaultValue = false omits the member while it holds its default value.
        /// </summary>
        [DataMember(Order = PeriodTRDTradeOrderREQ.FieldNumbers.InternalAcctId, EmitDefaultValue = false)]
        public Int64Field InternalAcctId
        {
            // The explicit cast throws InvalidCastException if the entry under this tag has
            // another type.
            get { return (Int64Field)(StaticFields[PeriodTRDTradeOrderREQ.FieldNumbers.InternalAcctId]); }
            set { SetStaticFieldValue<Int64>(PeriodTRDTradeOrderREQ.FieldNumbers.InternalAcctId, value); }
        }
        /// <summary>
        /// OrderMode is a 32-bit integer. This class places no limit on its range.
        /// </summary>
        [DataMember(Order = PeriodTRDTradeOrderREQ.FieldNumbers.OrderMode, EmitDefaultValue = false)]
        public Int32Field OrderMode
        {
            get { return (Int32Field)(StaticFields[PeriodTRDTradeOrderREQ.FieldNumbers.OrderMode]); }
            set { SetStaticFieldValue<Int32>(PeriodTRDTradeOrderREQ.FieldNumbers.OrderMode, value); }
        }
        /// <summary>
        /// This property uses the same tag as PeriodOrderDetails.TAGNUM, so the stored group and
        /// its tag agree.
        /// </summary>
        [DataMember(Order = PeriodTRDTradeOrderREQ.FieldNumbers.PeriodOrderDetails, EmitDefaultValue = false)]
        public PeriodOrderDetails PeriodOrderDetailsGroup
        {
            get { return (PeriodOrderDetails)(StaticFields[PeriodTRDTradeOrderREQ.FieldNumbers.PeriodOrderDetails]); }
            // Unlike the scalar setters, this puts the group reference under its tag directly,
            // without SetStaticFieldValue.
            set { StaticFields[PeriodTRDTradeOrderREQ.FieldNumbers.PeriodOrderDetails] = value; }
        }

        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed partial class PeriodOrderDetails : Group <PeriodOrderDetails.PeriodOrderDetailsItem>
        {
            /// <summary>
            /// Both the group constructor and the item constructor read this field, so the group
            /// and its items share one tag.
            /// </summary>
            public static readonly Tag TAGNUM = global::Protocol.FieldNumbers.PeriodOrderDetails;

            /// <summary>
            /// Because the group class has no static constructor, this runs no later than the first
            /// read of TAGNUM. Creating an item here runs the item's static constructor, so the
            /// item tag list is filled before any group or item is built.
            /// </summary>
            private static PeriodOrderDetailsItem item = new PeriodOrderDetailsItem();

            public PeriodOrderDetails()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// Creates a new PeriodOrderDetails 
            /// </summary>
            protected override object NewObject()
            {
                return new PeriodOrderDetails();
            }
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed partial class PeriodOrderDetailsItem : GroupItem <PeriodOrderDetailsItem> 
            {
                /// <summary>
                /// The item registers only its eight own tags and adds no base tags.
                /// </summary>
                static PeriodOrderDetailsItem()
                {
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // This list has BeginDate and EndDate, which the reply's detail item
                            // lacks. It leaves out the CreateTime, SerialNo, account, order time,
                            // status and error tags that the reply item carries.
                            FieldTagNums.AddRange(new List<UInt16>
                            { 
                                global::Protocol.FieldNumbers.OrigSerialNo,
		                        global::Protocol.FieldNumbers.ExchID,
		                        global::Protocol.FieldNumbers.StkID,
		                        global::Protocol.FieldNumbers.BSType,
		                        global::Protocol.FieldNumbers.OrderPrice,
		                        global::Protocol.FieldNumbers.OrderQty,
                                global::Protocol.FieldNumbers.BeginDate,
                                global::Protocol.FieldNumbers.EndDate,
                            });
                        }
                    }
                }

                [DataMember(Order = PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.OrigSerialNo, EmitDefaultValue = false)]
                public Int64Field OrigSerialNo
                {
                    get { return (Int64Field)(StaticFields[PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.OrigSerialNo]); }
                    set { SetStaticFieldValue<Int64>(PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.OrigSerialNo, value); }
                }
                [DataMember(Order = PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.ExchID, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    get { return (CharField)(StaticFields[PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.ExchID]); }
                    set { SetStaticFieldValue<char>(PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.ExchID, value); }
                }
                [DataMember(Order = PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.StkID, EmitDefaultValue = false)]
                public StringField StkID
                {
                    get { return (StringField)(StaticFields[PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.StkID]); }
                    set { SetStaticFieldValue<string>(PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.StkID, value); }
                }
                [DataMember(Order = PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.BSType, EmitDefaultValue = false)]
                public CharField BSType
                {
                    get { return (CharField)(StaticFields[PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.BSType]); }
                    set { SetStaticFieldValue<char>(PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.BSType, value); }
                }
                /// <summary>
                /// OrderPrice is a double, so decimal prices are subject to binary rounding.
                /// OrderQty below is a 64-bit integer.
                /// </summary>
                [DataMember(Order = PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.OrderPrice, EmitDefaultValue = false)]
                public DoubleField OrderPrice
                {
                    get { return (DoubleField)(StaticFields[PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.OrderPrice]); }
                    set { SetStaticFieldValue<Double>(PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.OrderPrice, value); }
                }
                [DataMember(Order = PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.OrderQty, EmitDefaultValue = false)]
                public Int64Field OrderQty
                {
                    get { return (Int64Field)(StaticFields[PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.OrderQty]); }
                    set { SetStaticFieldValue<Int64>(PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.OrderQty, value); }
                }
                /// <summary>
                /// BeginDate and EndDate are stored as 64-bit integers. This class makes no check
                /// that BeginDate comes before EndDate.
                /// </summary>
                [DataMember(Order = PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.BeginDate, EmitDefaultValue = false)]
                public Int64Field BeginDate
                {
                    get { return (Int64Field)(StaticFields[PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.BeginDate]); }
                    set { SetStaticFieldValue<Int64>(PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.BeginDate, value); }
                }
                [DataMember(Order = PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.EndDate, EmitDefaultValue = false)]
                public Int64Field EndDate
                {
                    get { return (Int64Field)(StaticFields[PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.EndDate]); }
                    set { SetStaticFieldValue<Int64>(PeriodOrderDetails.PeriodOrderDetailsItem.FieldNumbers.EndDate, value); }
                }
                /// <summary>
                /// Passes the outer group's TAGNUM, so every item carries the PeriodOrderDetails
                /// tag.
                /// </summary>
                public PeriodOrderDetailsItem()
                    : base(TAGNUM)
                {
                }

                /// <summary>
                /// Creates a new PeriodOrderDetailsItem 
                /// </summary>
                protected override object NewObject()
                {
                    // The new item comes from the parameterless constructor and so carries the
                    // same group tag.
                    return new PeriodOrderDetailsItem();
                }
            }
        }
    }
}
