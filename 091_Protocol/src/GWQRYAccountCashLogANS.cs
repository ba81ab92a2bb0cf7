/*
 * Defines the answer message for account cash log queries. The message is made of the base
 * message's fields, a ThirdSystemId string and one repeating group of log entries. Each entry
 * holds ContractNo, InternalAcctId, AcctID, CurrencyID, OccurTime, BriefId and two amounts. The
 * message and the item each register their tags once, in a static constructor, and the properties
 * read and write StaticFields at the index that matches each tag's position and DataMember Order.
 * Both the group and its items are built with GroupAccountCashLog.TAGNUM, and the group's static
 * item field forces the item's tag list to be filled when the group type initializes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYAccountCashLogANS : BusinessMessage<GWQRYAccountCashLogANS>
    {
        /// <summary>
        /// Passed to the base constructor, so every instance built here is stamped with this code.
        /// </summary>
        public const uint MSGCODE = 1062006;

        static GWQRYAccountCashLogANS()
        {
            // Locks the list's SyncRoot so that the check and the fill act as one step for anyone
            // who locks the same root.
            lock ( ((ICollection)FieldTagNums).SyncRoot )
            {
                // If the list already has entries it is left alone, which keeps tags from being
                // listed twice.
                if ( FieldTagNums.Count == 0 )
                {
                    // The base tags come first, then ThirdSystemId and the group, in the same
                    // order as slots 5 and 6.
                    FieldTagNums.AddRange( BusinessMessage<GWQRYAccountCashLogANS>.GetBaseFieldTags() );
                    FieldTagNums.AddRange( new List<ushort>()
                    {
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.GroupAccountCashLog
                    } );
                }
            }
        }

        public GWQRYAccountCashLogANS() : 
            base(MSGCODE)
        {
        }

        /// <summary>
        /// 创建新的对象
        /// </summary>
        /// <returns>对象</returns>
        protected override object NewObject()
        {
            // Factory override that returns a fresh, empty message of this concrete type.
            return new GWQRYAccountCashLogANS();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField ThirdSystemId
        {
            get
            {
                // A hard cast, so a slot that holds another field type throws instead of returning
                // null.
                return (StringField)this.StaticFields[5];
            }
            set
            {
                this.SetStaticFieldValue<string>(5, value);
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public GroupAccountCashLog GroupAccountCashLogGroup
        {
            get
            {
                return (GroupAccountCashLog)this.StaticFields[6];
            }
            set
            {
                // Assigns the group directly into slot 6 rather than going through
                // SetStaticFieldValue.
                this.StaticFields[6] = value;
            }
        }

        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class GroupAccountCashLog : Group<GroupAccountCashLog.GroupAccountCashLogItem>
        {
            /// <summary>
            /// The same tag is used by the group constructor and by every GroupAccountCashLogItem.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.GroupAccountCashLog;

            public GroupAccountCashLog()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// 创建新的对象
            /// </summary>
            /// <returns>对象</returns>
            protected override object NewObject()
            {
                return new GroupAccountCashLog();
            }

            /// <summary>
            /// Creating one item here runs the item's static constructor early, so its tag list is
            /// filled before any entry is read.
            /// </summary>
            private static GroupAccountCashLogItem item = new GroupAccountCashLogItem();

            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class GroupAccountCashLogItem : GroupItem<GroupAccountCashLogItem>
            {
                /// <summary>
                /// Registers eight tags. Their order from ContractNo to PostAmt is the slot order
                /// from 0 to 7 used by the properties below.
                /// </summary>
                static GroupAccountCashLogItem()
                {
                    lock ( ((ICollection)FieldTagNums).SyncRoot )
                    {
                        if ( FieldTagNums.Count == 0 )
                        {
                            FieldTagNums.AddRange( new List<ushort>()
                            {
                                FieldNumbers.ContractNo,
                                FieldNumbers.InternalAcctId,
                                FieldNumbers.AcctID,
                                FieldNumbers.CurrencyID,
                                FieldNumbers.OccurTime,
                                FieldNumbers.BriefId,
                                FieldNumbers.ReckoningAmt,
                                FieldNumbers.PostAmt
                            } );
                        }
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField ContractNo
                {
                    get
                    {
                        return (StringField)this.StaticFields[0];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(0, value);
                    }
                }

                /// <summary>
                /// An Int64Field in slot 1, written through SetStaticFieldValue&lt;long&gt;.
                /// Reading it as another field type would fail the cast.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public Int64Field InternalAcctId
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[1];
                    }
                    set
                    {
                        this.SetStaticFieldValue<long>(1, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField AcctID
                {
                    get
                    {
                        return (StringField)this.StaticFields[2];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(2, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 3)]
                public StringField CurrencyID
                {
                    get
                    {
                        return (StringField)this.StaticFields[3];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(3, value);
                    }
                }

                /// <summary>
                /// Also an Int64Field. OccurTime and InternalAcctId are the only long slots in the
                /// item.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public Int64Field OccurTime
                {
                    get
                    {
                        return (Int64Field)this.StaticFields[4];
                    }
                    set
                    {
                        this.SetStaticFieldValue<long>(4, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 5)]
                public StringField BriefId
                {
                    get
                    {
                        return (StringField)this.StaticFields[5];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(5, value);
                    }
                }

                /// <summary>
                /// Slots 6 and 7 are the only double fields in the item.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 6)]
                public DoubleField ReckoningAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[6];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(6, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 7)]
                public DoubleField PostAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[7];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(7, value);
                    }
                }

                /// <summary>
                /// Binds the item to its group's tag rather than giving it a tag of its own.
                /// </summary>
                public GroupAccountCashLogItem()
                    : base(GroupAccountCashLog.TAGNUM)
                {
                }
                protected override object NewObject()
                {
                    return new GroupAccountCashLogItem();
                }
            }
        }

    }
}
