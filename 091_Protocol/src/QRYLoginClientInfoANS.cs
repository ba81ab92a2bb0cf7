/*
 * Defines the answer message with code 10012, which carries a 32-bit total count and one repeating
 * group of records with 25 fields each. The static constructor registers the message's field tags
 * once, with the base tags first and then the count and group tags, in the same order as the slot
 * numbers the properties use. Each property reads and writes one numbered slot of the inherited
 * StaticFields store. The nested group is tagged with the LoginClientInfo field number. Each item
 * in the group keeps its own 25 tags in slots 0 to 0x18.
 */
namespace Protocol
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using QUABETRO;

    [DataContract(Namespace="http://hts.dorsanex.example/Protocol")]
    public sealed class QRYLoginClientInfoANS : BusinessMessage<QRYLoginClientInfoANS>
    {
        #region Const
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 10012U;
        #endregion

        #region Static Constructor
        /// <summary>
        /// C# runs a static constructor at most once, before the first instance is created or a
        /// static member is used, so the tag list is in place before any message of this type is
        /// built.
        /// </summary>
        static QRYLoginClientInfoANS()
        {
            // The lock is on the list's SyncRoot, so other code that locks the same object cannot
            // read or change the list while this block fills it.
            lock (((ICollection)Component<QRYLoginClientInfoANS>.FieldTagNums).SyncRoot)
            {
                // The list is filled only while it is empty, so a list that already holds entries
                // is left as it is and no tag is appended twice.
                if (Component<QRYLoginClientInfoANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go first so that this message's own tags come after them, in the
                    // order of the slots they match: TotalCount at slot 5, then the group at slot
                    // 6.
                    Component<QRYLoginClientInfoANS>.FieldTagNums.AddRange(QRYLoginClientInfoANS.GetBaseFieldTags());
                    // The group's tag appears here as an ordinary field tag, and the nested
                    // LoginClientInfo class uses the same number as its TAGNUM.
                    Component<QRYLoginClientInfoANS>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.TotalCount, FieldNumbers.LoginClientInfo });
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYLoginClientInfoANS() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Gives the generic base a fresh, empty instance of this concrete type.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYLoginClientInfoANS();
        }

        /// <summary>
        /// EmitDefaultValue=false makes DataContractSerializer leave the element out when the
        /// property is null. Order=5 matches the slot the accessors use.
        /// </summary>
        [DataMember(Order=5, EmitDefaultValue=false)]
        public Int32Field TotalCount
        {
            get
            {
                // If slot 5 is null, this returns null. If the slot holds any other type, the cast
                // throws InvalidCastException.
                return (Int32Field)base.StaticFields[5];
            }
            set
            {
                // The scalar field is written through SetStaticFieldValue with its int type
                // argument, unlike the group property below.
                base.SetStaticFieldValue<int>(5, value);
            }
        }

        [DataMember(Order=6, EmitDefaultValue=false)]
        public LoginClientInfo LoginClientInfoGroup
        {
            get
            {
                // The slot holds the group object itself, cast back to the nested group type.
                return (LoginClientInfo)base.StaticFields[6];
            }
            set
            {
                // The group instance is stored straight into slot 6, without going through
                // SetStaticFieldValue as the scalar fields do.
                base.StaticFields[6] = value;
            }
        }

        /// <summary>
        /// Repeating-group container whose elements are LoginClientInfoItem. The group and every
        /// item it creates are tagged with the same TAGNUM.
        /// </summary>
        [DataContract(Namespace="http://hts.dorsanex.example/Protocol")]
        public sealed class LoginClientInfo : Group<QRYLoginClientInfoANS.LoginClientInfo.LoginClientInfoItem>
        {
            #region Tag
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.LoginClientInfo;
            /// <summary>
            /// Building this instance when the group's statics are set up also runs
            /// LoginClientInfoItem's static constructor, because creating an instance triggers it.
            /// </summary>
            private static QRYLoginClientInfoANS.LoginClientInfo.LoginClientInfoItem item = new QRYLoginClientInfoANS.LoginClientInfo.LoginClientInfoItem();
            #endregion

            /// <summary>
            /// The group registers under the LoginClientInfo field number, the same tag the parent
            /// message lists for slot 6.
            /// </summary>
            public LoginClientInfo() : base(TAGNUM)
            {
            }

            /// <summary>
            /// Returns a new empty group of this exact type for the Group base.
            /// </summary>
            protected override object NewObject()
            {
                return new QRYLoginClientInfoANS.LoginClientInfo();
            }

            [DataContract(Namespace="http://hts.dorsanex.example/Protocol")]
            public sealed class LoginClientInfoItem : GroupItem<QRYLoginClientInfoANS.LoginClientInfo.LoginClientInfoItem>
            {
                #region Static Constructor
                /// <summary>
                /// Unlike the message classes, the item does not call GetBaseFieldTags. Its list
                /// therefore holds only its own 25 tags, at positions 0 to 24, which match slots 0
                /// to 0x18.
                /// </summary>
                static LoginClientInfoItem()
                {
                    lock (((ICollection)Component<QRYLoginClientInfoANS.LoginClientInfo.LoginClientInfoItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<QRYLoginClientInfoANS.LoginClientInfo.LoginClientInfoItem>.FieldTagNums.Count == 0)
                        {
                            // The order here must follow the slot numbers below. For example, memo
                            // is the 17th tag and uses slot 0x10, which is 16. AcctCount is the
                            // 20th tag and uses 0x13, which is 19, and LoginName follows at 20.
                            Component<QRYLoginClientInfoANS.LoginClientInfo.LoginClientInfoItem>.FieldTagNums.AddRange(new List<ushort> { 
                                FieldNumbers.AuthCode, FieldNumbers.LoginID, FieldNumbers.LoginPwd, FieldNumbers.Email, FieldNumbers.MobilePhone, FieldNumbers.Telephone, FieldNumbers.PreReserveMsg, FieldNumbers.Address, FieldNumbers.OpenDate, FieldNumbers.LastLoginIP, 
                                FieldNumbers.LastLoginDate, FieldNumbers.AuthService, FieldNumbers.ExpireDate, FieldNumbers.AcctIdNum, FieldNumbers.LoginStatus, FieldNumbers.FirstFlag, FieldNumbers.memo, FieldNumbers.ClientType, FieldNumbers.AuthCodeType, FieldNumbers.AcctCount, 
                                FieldNumbers.LoginName, FieldNumbers.BranchId, FieldNumbers.PermissionStatus, FieldNumbers.AuthSign, FieldNumbers.PermitFlag
                             });
                        }
                    }
                }
                #endregion

                /// <summary>
                /// An item has no tag of its own; it takes the enclosing group's TAGNUM.
                /// </summary>
                public LoginClientInfoItem() : base(QRYLoginClientInfoANS.LoginClientInfo.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new QRYLoginClientInfoANS.LoginClientInfo.LoginClientInfoItem();
                }

                /// <summary>
                /// Item slots start at 0, whereas the message's own fields start at 5 after the
                /// base tags.
                /// </summary>
                [DataMember(Order=0, EmitDefaultValue=false)]
                public StringField AuthCode
                {
                    get
                    {
                        return (StringField)base.StaticFields[0];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(0, value);
                    }
                }

                [DataMember(Order=1, EmitDefaultValue=false)]
                public StringField LoginID
                {
                    get
                    {
                        return (StringField)base.StaticFields[1];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(1, value);
                    }
                }

                [DataMember(Order=2, EmitDefaultValue=false)]
                public StringField LoginPwd
                {
                    get
                    {
                        return (StringField)base.StaticFields[2];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(2, value);
                    }
                }

                [DataMember(Order=3, EmitDefaultValue=false)]
                public StringField Email
                {
                    get
                    {
                        return (StringField)base.StaticFields[3];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(3, value);
                    }
                }

                [DataMember(Order=4, EmitDefaultValue=false)]
                public StringField MobilePhone
                {
                    get
                    {
                        return (StringField)base.StaticFields[4];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(4, value);
                    }
                }

                [DataMember(Order=5, EmitDefaultValue=false)]
                public StringField Telephone
                {
                    get
                    {
                        return (StringField)base.StaticFields[5];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(5, value);
                    }
                }

                [DataMember(Order=6, EmitDefaultValue=false)]
                public StringField PreReserveMsg
                {
                    get
                    {
                        return (StringField)base.StaticFields[6];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(6, value);
                    }
                }

                [DataMember(Order=7, EmitDefaultValue=false)]
                public StringField Address
                {
                    get
                    {
                        return (StringField)base.StaticFields[7];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(7, value);
                    }
                }

                /// <summary>
                /// This is a 64-bit field written with SetStaticFieldValue&lt;long&gt;. Nothing
                /// here fixes how the value encodes a date.
                /// </summary>
                [DataMember(Order=8, EmitDefaultValue=false)]
                public Int64Field OpenDate
                {
                    get
                    {
                        return (Int64Field)base.StaticFields[8];
                    }
                    set
                    {
                        base.SetStaticFieldValue<long>(8, value);
                    }
                }

                [DataMember(Order=9, EmitDefaultValue=false)]
                public StringField LastLoginIP
                {
                    get
                    {
                        return (StringField)base.StaticFields[9];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(9, value);
                    }
                }

                [DataMember(Order=10, EmitDefaultValue=false)]
                public Int64Field LastLoginDate
                {
                    get
                    {
                        return (Int64Field)base.StaticFields[10];
                    }
                    set
                    {
                        base.SetStaticFieldValue<long>(10, value);
                    }
                }

                [DataMember(Order=11, EmitDefaultValue=false)]
                public StringField AuthService
                {
                    get
                    {
                        return (StringField)base.StaticFields[11];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(11, value);
                    }
                }

                [DataMember(Order=12, EmitDefaultValue=false)]
                public Int64Field ExpireDate
                {
                    get
                    {
                        return (Int64Field)base.StaticFields[12];
                    }
                    set
                    {
                        base.SetStaticFieldValue<long>(12, value);
                    }
                }

                /// <summary>
                /// A 16-bit field, so it holds only values from -32768 to 32767.
                /// </summary>
                [DataMember(Order=13, EmitDefaultValue=false)]
                public Int16Field AcctIdNum
                {
                    get
                    {
                        return (Int16Field)base.StaticFields[13];
                    }
                    set
                    {
                        base.SetStaticFieldValue<short>(13, value);
                    }
                }

                [DataMember(Order=14, EmitDefaultValue=false)]
                public Int16Field LoginStatus
                {
                    get
                    {
                        return (Int16Field)base.StaticFields[14];
                    }
                    set
                    {
                        base.SetStaticFieldValue<short>(14, value);
                    }
                }

                /// <summary>
                /// A single UTF-16 char, written with SetStaticFieldValue&lt;char&gt;.
                /// </summary>
                [DataMember(Order=15, EmitDefaultValue=false)]
                public CharField FirstFlag
                {
                    get
                    {
                        return (CharField)base.StaticFields[15];
                    }
                    set
                    {
                        base.SetStaticFieldValue<char>(15, value);
                    }
                }

                /// <summary>
                /// The slot and Order are written in hex from here on: 0x10 is 16. They must stay
                /// equal to each other and to the tag's position in the static list.
                /// </summary>
                [DataMember(Order=0x10, EmitDefaultValue=false)]
                public StringField memo
                {
                    get
                    {
                        return (StringField)base.StaticFields[0x10];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(0x10, value);
                    }
                }

                [DataMember(Order=0x11, EmitDefaultValue=false)]
                public Int16Field ClientType
                {
                    get
                    {
                        return (Int16Field)base.StaticFields[0x11];
                    }
                    set
                    {
                        base.SetStaticFieldValue<short>(0x11, value);
                    }
                }

                [DataMember(Order=0x12, EmitDefaultValue=false)]
                public CharField AuthCodeType
                {
                    get
                    {
                        return (CharField)base.StaticFields[0x12];
                    }
                    set
                    {
                        base.SetStaticFieldValue<char>(0x12, value);
                    }
                }

                [DataMember(Order=0x13, EmitDefaultValue=false)]
                public Int16Field AcctCount
                {
                    get
                    {
                        return (Int16Field)base.StaticFields[0x13];
                    }
                    set
                    {
                        base.SetStaticFieldValue<short>(0x13, value);
                    }
                }

                /// <summary>
                /// The numbers switch back to decimal here, and 20 follows 0x13, which is 19, with
                /// no gap.
                /// </summary>
                [DataMember(Order=20, EmitDefaultValue=false)]
                public StringField LoginName
                {
                    get
                    {
                        return (StringField)base.StaticFields[20];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(20, value);
                    }
                }

                [DataMember(Order=21, EmitDefaultValue=false)]
                public StringField BranchId
                {
                    get
                    {
                        return (StringField)base.StaticFields[21];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(21, value);
                    }
                }

                /// <summary>
                /// 0x16 is 22, which comes right after BranchId at 21.
                /// </summary>
                [DataMember(Order=0x16, EmitDefaultValue=false)]
                public Int16Field PermissionStatus
                {
                    get
                    {
                        return (Int16Field)base.StaticFields[0x16];
                    }
                    set
                    {
                        base.SetStaticFieldValue<short>(0x16, value);
                    }
                }

                [DataMember(Order=0x17, EmitDefaultValue=false)]
                public CharField AuthSign
                {
                    get
                    {
                        return (CharField)base.StaticFields[0x17];
                    }
                    set
                    {
                        base.SetStaticFieldValue<char>(0x17, value);
                    }
                }

                /// <summary>
                /// This is the last slot: 0x18 is 24, matching PermitFlag as the 25th and final
                /// entry of the item's tag list.
                /// </summary>
                [DataMember(Order=0x18, EmitDefaultValue=false)]
                public CharField PermitFlag
                {
                    get
                    {
                        return (CharField)base.StaticFields[0x18];
                    }
                    set
                    {
                        base.SetStaticFieldValue<char>(0x18, value);
                    }
                }
            }
        }
    }
}
