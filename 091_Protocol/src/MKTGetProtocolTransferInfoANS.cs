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
    ///     Message "MKTGetProtocolTransferInfoANS" is generated from Message "MKTGetProtocolTransferInfoANS".
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class MKTGetProtocolTransferInfoANS : BusinessMessage<MKTGetProtocolTransferInfoANS>
    {
        /// <summary>
        ///     The message code of message "MKTGetProtocolTransferInfoANS" is 80096.
        /// </summary>
        public new const uint MSGCODE = 80096;

        /// <summary>
        ///     Initialize all first-level fields' DMP tags.
        /// </summary>
        static MKTGetProtocolTransferInfoANS()
        {
            // The lock and the empty-list check together make the tag list fill once even if
            // several message types share the same underlying list; without the count check a
            // second run would append every tag again and duplicate them.
            lock (((ICollection) FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go first so their positions match the slots the base class reads,
                    // and the group tag follows at slot 5, which the property below indexes.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Adding a top-level field means appending its tag here and giving it the next
                    // slot index and a matching DataMember Order.
                    FieldTagNums.AddRange(new List<ushort>
                                              {
                                                  FieldNumbers.ProtocolTransferInfo,
                                              });
                }
            }
        }

        /// <summary>
        ///     Constructor of message "MKTGetProtocolTransferInfoANS".
        /// </summary>
        public MKTGetProtocolTransferInfoANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        ///     The factory method to create a new instance of message "MKTGetProtocolTransferInfoANS"
        /// </summary>
        /// <returns>The instance of message "MKTGetProtocolTransferInfoANS"</returns>
        protected override Object NewObject()
        {
            return new MKTGetProtocolTransferInfoANS();
        }

        /// <summary>
        ///     The field "ProtocolTransferInfo" is a/an "" type group of message "MKTGetProtocolTransferInfoANS"
        /// </summary>
        /// <remarks>Group</remarks>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public ProtocolTransferInfo ProtocolTransferInfoGroup
        {
            // Slot 5 must stay in step with the tag order above; a mismatch returns the wrong
            // field or fails the cast.
            get { return (ProtocolTransferInfo) StaticFields[5]; }
            // The group is stored directly rather than through SetStaticFieldValue, so it holds
            // whatever instance is assigned, including null.
            set { StaticFields[5] = value; }
        }


        /// <summary>
        /// A repeating group whose items share the group tag; each item is one order-transfer
        /// record.
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class ProtocolTransferInfo : Group<ProtocolTransferInfo.ProtocolTransferInfoItem>
        {
            /// <summary>
            ///     The tag of group "ProtocolTransferInfo".
            /// </summary>
            public static readonly Tag TAGNUM = (Tag) FieldNumbers.ProtocolTransferInfo;

            /// <summary>
            /// Every group instance carries the fixed ProtocolTransferInfo tag so it can be matched
            /// against the message's tag list.
            /// </summary>
            public ProtocolTransferInfo()
                : base(TAGNUM)
            {
            }

            /// <summary>
            ///     The factory method to create a new instance of group "ProtocolTransferInfo"
            /// </summary>
            /// <returns>The instance of group "ProtocolTransferInfo"</returns>
            protected override Object NewObject()
            {
                // Returns a fresh empty group, so copies created through the factory start with no
                // items.
                return new ProtocolTransferInfo();
            }

            /// <summary>
            /// Creating one item at type load forces the item's static constructor, so its tag
            /// lists are filled before any group is parsed.
            /// </summary>
            private static ProtocolTransferInfoItem item = new ProtocolTransferInfoItem();


            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class ProtocolTransferInfoItem : GroupItem<ProtocolTransferInfoItem>
            {
                /// <summary>
                ///     Initialize all first-level fields' DMP tags.
                /// </summary>
                static ProtocolTransferInfoItem()
                {
                    // Same fill-once rule as the message: the lock plus the count check keep tags
                    // from being appended twice.
                    lock (((ICollection) FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // The order of these tags fixes the slot indexes 0 to 8 used by the
                            // properties below; inserting one shifts every later slot.
                            FieldTagNums.AddRange(new List<ushort>
                                                      {
                                                          FieldNumbers.StkID,
                                                          FieldNumbers.DeskId,
                                                          FieldNumbers.OrderType,
                                                          FieldNumbers.OrderQty,
                                                          FieldNumbers.OrderPrice,
                                                          FieldNumbers.AppointNo,
                                                          FieldNumbers.OrderTime,
                                                          FieldNumbers.StatusCode,
                                                          FieldNumbers.memo,
                                                      });
                        }

                        // Every item field, memo included, is listed as required, so a record
                        // missing any of them is treated as incomplete.
                        if (StaticRequireFieldTagNums.Count == 0)
                        {
                            // The list is replaced rather than appended to, so only this one set
                            // of required tags stays.
                            StaticRequireFieldTagNums = new List<ushort>
                                                            {
                                                                FieldNumbers.StkID,
                                                                FieldNumbers.DeskId,
                                                                FieldNumbers.OrderType,
                                                                FieldNumbers.OrderQty,
                                                                FieldNumbers.OrderPrice,
                                                                FieldNumbers.AppointNo,
                                                                FieldNumbers.OrderTime,
                                                                FieldNumbers.StatusCode,
                                                                FieldNumbers.memo,
                                                            };
                        }
                    }
                }

                /// <summary>
                ///     The field "StkID" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField StkID
                {
                    // StkID is slot 0; index and Order must match its position in the tag list.
                    get { return (StringField) StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                /// <summary>
                ///     The field "DeskId" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField DeskId
                {
                    get { return (StringField) StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                /// <summary>
                ///     The field "OrderType" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField OrderType
                {
                    get { return (StringField) StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                /// <summary>
                ///     The field "OrderQty" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public Int64Field OrderQty
                {
                    // Quantity is 64-bit, so volumes beyond the 32-bit range are kept.
                    get { return (Int64Field) StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                /// <summary>
                ///     The field "OrderPrice" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public DoubleField OrderPrice
                {
                    // Price is a double, so decimal prices are subject to binary rounding.
                    get { return (DoubleField) StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                /// <summary>
                ///     The field "AppointNo" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 5)]
                public StringField AppointNo
                {
                    get { return (StringField) StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                /// <summary>
                ///     The field "OrderTime" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 6)]
                public Int64Field OrderTime
                {
                    // OrderTime is held as a 64-bit integer, not a date type; its encoding is set
                    // by the sender.
                    get { return (Int64Field) StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                /// <summary>
                ///     The field "StatusCode" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 7)]
                public StringField StatusCode
                {
                    get { return (StringField) StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                /// <summary>
                ///     The field "memo" is a/an "" type tag-value field of message ""
                /// </summary>
                /// <remarks>Tag-Value</remarks>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public StringField memo
                {
                    // memo is the last slot, 8; new fields belong after it to keep earlier indexes
                    // stable.
                    get { return (StringField) StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }


                /// <summary>
                /// Items carry their parent group's tag, which ties them to ProtocolTransferInfo.
                /// </summary>
                public ProtocolTransferInfoItem()
                    : base(ProtocolTransferInfo.TAGNUM)
                {
                }

                /// <summary>
                ///     The factory method to create a new instance of type "ProtocolTransferInfoItem"
                /// </summary>
                /// <returns>The instance of type "ProtocolTransferInfoItem"</returns>
                protected override Object NewObject()
                {
                    return new ProtocolTransferInfoItem();
                }
            }
        }
    }
}
