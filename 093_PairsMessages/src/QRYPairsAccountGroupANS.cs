/*
 * Defines the answer to the pairs account group query. The message carries one repeating group,
 * and each item of that group describes an account group by number, name, stock and credit
 * internal account ids, and a sort serial. Each static constructor fills its type's tag list once;
 * for the message the base tags go first. The properties tie each tag to a fixed slot in
 * StaticFields. The nested group and its items share one tag number, and the group's static field
 * order makes sure that tag is assigned before any item is built.
 */
using QUABETRO;
using Protocol;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PairsMessages
{
    [DataContract(Namespace = Constant.NAMESPACE)]
    public sealed class QRYPairsAccountGroupANS : BusinessMessage<QRYPairsAccountGroupANS>
    {
        /// <summary>
        /// Message code of this answer. The matching query, QRYPairsAccountGroupREQ, uses 10036009,
        /// one below it.
        /// </summary>
        public const uint MSGCODE = 10036010;
        static QRYPairsAccountGroupANS()
        {
            // The Count check stops the list from being filled a second time. The lock keeps other
            // code that locks the same SyncRoot from seeing the list half filled.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go in first and the group tag after them. The group property reads
                    // slot 5, so the two must stay in step if tags are added here.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>()
                        {
                            FieldNumbers.PairsAccountGroups
                        });
                }
            }
        }
        public QRYPairsAccountGroupANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Gives the base type a new empty instance of this exact type.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYPairsAccountGroupANS();
        }

        /// <summary>
        /// 配对分组信息
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public PairsAccountGroups PairsAccountGroupsGroup
        {
            get
            {
                // The group is read and stored straight through slot 5 rather than through
                // SetStaticFieldValue, as the scalar fields are. The cast also succeeds when the
                // slot holds null.
                return (PairsAccountGroups)StaticFields[5];
            }
            set
            {
                StaticFields[5] = value;
            }
        }
        /// <summary>
        /// Repeating list of account group items, keyed by the PairsAccountGroups tag.
        /// </summary>
        [DataContract(Namespace = Constant.NAMESPACE)]
        public sealed class PairsAccountGroups : Group<PairsAccountGroups.PairsAccountGroupsItem>
        {
            public PairsAccountGroups()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new PairsAccountGroups();
            }

            /// <summary>
            /// This field must stay declared above item. Static initializers run in text order, and
            /// the item constructor reads this tag, so moving it below would give that first item a
            /// tag that is not yet assigned.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.PairsAccountGroups;
            /// <summary>
            /// Creating this instance during the group's type initialization runs the item's static
            /// constructor, so the item tag list is filled before the group is used.
            /// </summary>
            private static PairsAccountGroupsItem item = new PairsAccountGroupsItem();
            [DataContract(Namespace = Constant.NAMESPACE)]
            public sealed class PairsAccountGroupsItem : GroupItem<PairsAccountGroupsItem>
            {
                /// <summary>
                /// Items take no base tags. The five tags below sit in list order 0 to 4, the same
                /// StaticFields indices the properties read.
                /// </summary>
                static PairsAccountGroupsItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<UInt16>()
                        {
                            Protocol.FieldNumbers.GroupNo,
                            Protocol.FieldNumbers.GroupName,
                            Protocol.FieldNumbers.StockInternalAcctId,
                            Protocol.FieldNumbers.CreditInternalAcctId,
                            Protocol.FieldNumbers.sortSerial,
                        });
                        }
                    }
                }

                /// <summary>
                /// 分组号
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int32Field GroupNo
                {
                    get
                    {
                        return (Int32Field)StaticFields[0];
                    }
                    set
                    {
                        SetStaticFieldValue(0, value);
                    }
                }
                /// <summary>
                /// 分组名称
                /// </summary>
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField GroupName
                {
                    get
                    {
                        return (StringField)StaticFields[1];
                    }
                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }
                /// <summary>
                /// 股票账户ID
                /// </summary>
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public Int64Field StockInternalAcctId
                {
                    get
                    {
                        return (Int64Field)StaticFields[2];
                    }
                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }
                /// <summary>
                /// 信用账户ID
                /// </summary>
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public Int64Field CreditInternalAcctId
                {
                    get
                    {
                        return (Int64Field)StaticFields[3];
                    }
                    set
                    {
                        SetStaticFieldValue(3, value);
                    }
                }
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public Int32Field sortSerial
                {
                    get
                    {
                        return (Int32Field)StaticFields[4];
                    }
                    set
                    {
                        SetStaticFieldValue(4, value);
                    }
                }

                /// <summary>
                /// Each item carries the same tag as its group, read from
                /// PairsAccountGroups.TAGNUM.
                /// </summary>
                public PairsAccountGroupsItem()
                    : base(PairsAccountGroups.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new PairsAccountGroupsItem();
                }
            }
        }
    }
}
