 /*
  * Defines the reply with code 40018, which carries a batch serial number, success and fail
  * counts, and a repeating group of per-order detail items. The message's static constructor
  * registers the base tags and then its four own tags, one of which is the group's tag. The nested
  * PeriodTradeOrderDetails group is built on that same tag, and each PeriodTradeOrderDetailsItem
  * registers its own fourteen tags with no base tags. Scalar properties store values through
  * SetStaticFieldValue, while the group property puts the group object into StaticFields as given,
  * so a caller fills a group and assigns it whole.
  */
 using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed partial class PeriodTRDTradeOrderANS : BusinessMessage <PeriodTRDTradeOrderANS>
    {
        public new const UInt32 MSGCODE = 40018;



        static PeriodTRDTradeOrderANS()
        {
            // Locking the list's SyncRoot keeps two threads from filling the tag list at the same
            // time.
            lock (((ICollection)FieldTagNums).SyncRoot) 
            {
                // If the list already holds entries, this block adds nothing, so the tags cannot
                // be registered twice.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The group tag PeriodTradeOrderDetails sits in the same list as the three
                    // scalar tags.
                    FieldTagNums.AddRange(new List<UInt16> 
                    { 
                        global::Protocol.FieldNumbers.BatchSerialNo,
		                global::Protocol.FieldNumbers.FailCount,
		                global::Protocol.FieldNumbers.SuccessCount,
		                global::Protocol.FieldNumbers.PeriodTradeOrderDetails,
                    });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE to the base, so every instance made through this constructor carries code
        /// 40018, including instances returned by NewObject.
        /// </summary>
        public PeriodTRDTradeOrderANS()
            : base(MSGCODE)
        {

        }

        /// <summary>
        /// Creates a new PeriodTRDTradeOrderANS 
        /// </summary>
        protected override object NewObject()
        {
            // The new instance comes from the parameterless constructor, so it carries the same
            // message code as this one.
            return new PeriodTRDTradeOrderANS();
        }


        /// <summary>
        /// Order takes the field number, which must be a compile-time constant to be used in an
        /// attribute. EmitDefaultValue = false drops the member from DataContract output while it
        /// holds its default value.
        /// </summary>
        [DataMember(Order = PeriodTRDTradeOrderANS.FieldNumbers.BatchSerialNo, EmitDefaultValue = false)]
        public Int64Field BatchSerialNo
        {
            // The explicit cast throws InvalidCastException if the entry under this tag is not an
            // Int64Field.
            get { return (Int64Field)(StaticFields[PeriodTRDTradeOrderANS.FieldNumbers.BatchSerialNo]); }
            set { SetStaticFieldValue<Int64>(PeriodTRDTradeOrderANS.FieldNumbers.BatchSerialNo, value); }
        }
        /// <summary>
        /// FailCount and SuccessCount are 32-bit, while BatchSerialNo above is 64-bit. The setter
        /// converts through SetStaticFieldValue&lt;Int32&gt;.
        /// </summary>
        [DataMember(Order = PeriodTRDTradeOrderANS.FieldNumbers.FailCount, EmitDefaultValue = false)]
        public Int32Field FailCount
        {
            get { return (Int32Field)(StaticFields[PeriodTRDTradeOrderANS.FieldNumbers.FailCount]); }
            set { SetStaticFieldValue<Int32>(PeriodTRDTradeOrderANS.FieldNumbers.FailCount, value); }
        }
        [DataMember(Order = PeriodTRDTradeOrderANS.FieldNumbers.SuccessCount, EmitDefaultValue = false)]
        public Int32Field SuccessCount
        {
            get { return (Int32Field)(StaticFields[PeriodTRDTradeOrderANS.FieldNumbers.SuccessCount]); }
            set { SetStaticFieldValue<Int32>(PeriodTRDTradeOrderANS.FieldNumbers.SuccessCount, value); }
        }
        /// <summary>
        /// The group property's tag matches the group's own TAGNUM, so the object stored here and
        /// the group's tag agree.
        /// </summary>
        [DataMember(Order = PeriodTRDTradeOrderANS.FieldNumbers.PeriodTradeOrderDetails, EmitDefaultValue = false)]
        public PeriodTradeOrderDetails PeriodTradeOrderDetailsGroup
        {
            get { return (PeriodTradeOrderDetails)(StaticFields[PeriodTRDTradeOrderANS.FieldNumbers.PeriodTradeOrderDetails]); }
            // Unlike the scalar setters, this stores the group reference directly under its tag
            // instead of going through SetStaticFieldValue.
            set { StaticFields[PeriodTRDTradeOrderANS.FieldNumbers.PeriodTradeOrderDetails] = value; }
        }

        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed partial class PeriodTradeOrderDetails : Group <PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem>
        {
            /// <summary>
            /// Converted once from the shared field number. The group constructor and every item
            /// constructor read this field, so the group and its items use one tag.
            /// </summary>
            public static readonly Tag TAGNUM = global::Protocol.FieldNumbers.PeriodTradeOrderDetails;

            /// <summary>
            /// Because PeriodTradeOrderDetails has no static constructor, this initializer runs no
            /// later than the first read of TAGNUM. Building the item here also runs the item's
            /// static constructor, so the item tag list is filled by the time any group or item is
            /// constructed.
            /// </summary>
            private static PeriodTradeOrderDetailsItem item = new PeriodTradeOrderDetailsItem();

            public PeriodTradeOrderDetails()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// Creates a new PeriodTradeOrderDetails 
            /// </summary>
            protected override object NewObject()
            {
                // The new group comes from the parameterless constructor, so it carries the same
                // TAGNUM.
                return new PeriodTradeOrderDetails();
            }
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed partial class PeriodTradeOrderDetailsItem : GroupItem <PeriodTradeOrderDetailsItem> 
            {
                /// <summary>
                /// Unlike the message, the item adds no base tags. Its list holds only the fourteen
                /// detail tags below.
                /// </summary>
                static PeriodTradeOrderDetailsItem()
                {
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        // This is the same once-only guard as in the message: a non-empty list is
                        // left as it is.
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<UInt16>
                            { 
                                global::Protocol.FieldNumbers.CreateTime,
		                        global::Protocol.FieldNumbers.OrigSerialNo,
		                        global::Protocol.FieldNumbers.SerialNo,
		                        global::Protocol.FieldNumbers.InternalAcctId,
		                        global::Protocol.FieldNumbers.RegID,
		                        global::Protocol.FieldNumbers.ExchID,
		                        global::Protocol.FieldNumbers.StkID,
		                        global::Protocol.FieldNumbers.BSType,
		                        global::Protocol.FieldNumbers.OrderPrice,
		                        global::Protocol.FieldNumbers.OrderQty,
		                        global::Protocol.FieldNumbers.OrderTime,
		                        global::Protocol.FieldNumbers.StatusCode,
		                        global::Protocol.FieldNumbers.ErrCode,
		                        global::Protocol.FieldNumbers.ErrMsg,
                            });
                        }
                    }
                }

                /// <summary>
                /// Item properties follow the message's pattern: the field number doubles as the
                /// DataContract Order, and the getter's explicit cast throws if the stored entry
                /// has another field type.
                /// </summary>
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.CreateTime, EmitDefaultValue = false)]
                public Int64Field CreateTime
                {
                    get { return (Int64Field)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.CreateTime]); }
                    set { SetStaticFieldValue<Int64>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.CreateTime, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrigSerialNo, EmitDefaultValue = false)]
                public Int64Field OrigSerialNo
                {
                    get { return (Int64Field)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrigSerialNo]); }
                    set { SetStaticFieldValue<Int64>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrigSerialNo, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.SerialNo, EmitDefaultValue = false)]
                public Int64Field SerialNo
                {
                    get { return (Int64Field)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.SerialNo]); }
                    set { SetStaticFieldValue<Int64>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.SerialNo, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.InternalAcctId, EmitDefaultValue = false)]
                public Int64Field InternalAcctId
                {
                    get { return (Int64Field)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.InternalAcctId]); }
                    set { SetStaticFieldValue<Int64>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.InternalAcctId, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.RegID, EmitDefaultValue = false)]
                public StringField RegID
                {
                    get { return (StringField)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.RegID]); }
                    set { SetStaticFieldValue<string>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.RegID, value); }
                }
                /// <summary>
                /// ExchID and BSType each hold a single char set through
                /// SetStaticFieldValue&lt;char&gt;, so they cannot hold a multi-character value.
                /// StkID is a string.
                /// </summary>
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.ExchID, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    get { return (CharField)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.ExchID]); }
                    set { SetStaticFieldValue<char>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.ExchID, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.StkID, EmitDefaultValue = false)]
                public StringField StkID
                {
                    get { return (StringField)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.StkID]); }
                    set { SetStaticFieldValue<string>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.StkID, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.BSType, EmitDefaultValue = false)]
                public CharField BSType
                {
                    get { return (CharField)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.BSType]); }
                    set { SetStaticFieldValue<char>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.BSType, value); }
                }
                /// <summary>
                /// OrderPrice is a double and so carries binary floating-point rounding; for
                /// example, 0.1 is not held exactly. OrderQty is a 64-bit integer.
                /// </summary>
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrderPrice, EmitDefaultValue = false)]
                public DoubleField OrderPrice
                {
                    get { return (DoubleField)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrderPrice]); }
                    set { SetStaticFieldValue<Double>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrderPrice, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrderQty, EmitDefaultValue = false)]
                public Int64Field OrderQty
                {
                    get { return (Int64Field)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrderQty]); }
                    set { SetStaticFieldValue<Int64>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrderQty, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrderTime, EmitDefaultValue = false)]
                public Int64Field OrderTime
                {
                    get { return (Int64Field)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrderTime]); }
                    set { SetStaticFieldValue<Int64>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.OrderTime, value); }
                }
                /// <summary>
                /// StatusCode, ErrCode and ErrMsg are strings. With EmitDefaultValue = false, any
                /// of them left at its default value is left out of DataContract output.
                /// </summary>
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.StatusCode, EmitDefaultValue = false)]
                public StringField StatusCode
                {
                    get { return (StringField)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.StatusCode]); }
                    set { SetStaticFieldValue<string>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.StatusCode, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.ErrCode, EmitDefaultValue = false)]
                public StringField ErrCode
                {
                    get { return (StringField)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.ErrCode]); }
                    set { SetStaticFieldValue<string>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.ErrCode, value); }
                }
                [DataMember(Order = PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.ErrMsg, EmitDefaultValue = false)]
                public StringField ErrMsg
                {
                    get { return (StringField)(StaticFields[PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.ErrMsg]); }
                    set { SetStaticFieldValue<string>(PeriodTradeOrderDetails.PeriodTradeOrderDetailsItem.FieldNumbers.ErrMsg, value); }
                }
                /// <summary>
                /// Passes the outer group's TAGNUM, so each item is built on the
                /// PeriodTradeOrderDetails tag.
                /// </summary>
                public PeriodTradeOrderDetailsItem()
                    : base(TAGNUM)
                {
                }

                /// <summary>
                /// Creates a new PeriodTradeOrderDetailsItem 
                /// </summary>
                protected override object NewObject()
                {
                    // Returns a fresh item from the parameterless constructor, which carries the
                    // same group tag.
                    return new PeriodTradeOrderDetailsItem();
                }
            }
        }
    }
}
