/*
 * Defines the request message with code 10011, which carries paging values, search text, login
 * filters, two pairs of 64-bit start and end values, a branch and two 16-bit status filters. The
 * static constructor fills the shared tag list once, with the base tags first and then the 12 own
 * tags. Each own tag's list order matches its property's slot, from 5 to 0x10.
 */
namespace Protocol
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using QUABETRO;

    [DataContract(Namespace="http://hts.dorsanex.example/Protocol")]
    public sealed class QRYLoginClientInfoREQ : BusinessMessage<QRYLoginClientInfoREQ>
    {
        #region Const
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 10011U;
        #endregion

        #region Static Constructor
        /// <summary>
        /// Runs once, before first use of the type, so the tag list exists before any request is
        /// built.
        /// </summary>
        static QRYLoginClientInfoREQ()
        {
            // Taking the list's SyncRoot lock keeps other code that locks the same object out
            // while the list is filled.
            lock (((ICollection)Component<QRYLoginClientInfoREQ>.FieldTagNums).SyncRoot)
            {
                // Any entries already present skip the whole fill, which prevents the tags from
                // being duplicated.
                if (Component<QRYLoginClientInfoREQ>.FieldTagNums.Count == 0)
                {
                    // Base tags come first. Then PageSize is the first own tag at slot 5, and
                    // PermissionStatus is the twelfth at slot 0x10, which is 16.
                    Component<QRYLoginClientInfoREQ>.FieldTagNums.AddRange(QRYLoginClientInfoREQ.GetBaseFieldTags());
                    Component<QRYLoginClientInfoREQ>.FieldTagNums.AddRange(new List<ushort> { 
                        FieldNumbers.PageSize, FieldNumbers.PageNum, FieldNumbers.SearchText, FieldNumbers.LoginName, FieldNumbers.LoginID, FieldNumbers.OpenStartDate, FieldNumbers.OpenEndDate, FieldNumbers.LastLoginStartDate, FieldNumbers.LastLoginEndDate, FieldNumbers.BranchId, 
                        FieldNumbers.LoginStatus, FieldNumbers.PermissionStatus
                     });
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYLoginClientInfoREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new empty request of this concrete type for the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYLoginClientInfoREQ();
        }

        /// <summary>
        /// With EmitDefaultValue=false, DataContractSerializer omits a null field. Order=5 matches
        /// slot 5.
        /// </summary>
        [DataMember(Order=5, EmitDefaultValue=false)]
        public Int32Field PageSize
        {
            get
            {
                return (Int32Field)base.StaticFields[5];
            }
            set
            {
                base.SetStaticFieldValue<int>(5, value);
            }
        }

        [DataMember(Order=6, EmitDefaultValue=false)]
        public Int32Field PageNum
        {
            get
            {
                return (Int32Field)base.StaticFields[6];
            }
            set
            {
                base.SetStaticFieldValue<int>(6, value);
            }
        }

        [DataMember(Order=7, EmitDefaultValue=false)]
        public StringField SearchText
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

        [DataMember(Order=8, EmitDefaultValue=false)]
        public StringField LoginName
        {
            get
            {
                return (StringField)base.StaticFields[8];
            }
            set
            {
                base.SetStaticFieldValue<string>(8, value);
            }
        }

        [DataMember(Order=9, EmitDefaultValue=false)]
        public StringField LoginID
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

        /// <summary>
        /// The open and last-login bounds each take two consecutive 64-bit slots: 10 and 11, then
        /// 12 and 13.
        /// </summary>
        [DataMember(Order=10, EmitDefaultValue=false)]
        public Int64Field OpenStartDate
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
        public Int64Field OpenEndDate
        {
            get
            {
                return (Int64Field)base.StaticFields[11];
            }
            set
            {
                base.SetStaticFieldValue<long>(11, value);
            }
        }

        [DataMember(Order=12, EmitDefaultValue=false)]
        public Int64Field LastLoginStartDate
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

        [DataMember(Order=13, EmitDefaultValue=false)]
        public Int64Field LastLoginEndDate
        {
            get
            {
                return (Int64Field)base.StaticFields[13];
            }
            set
            {
                base.SetStaticFieldValue<long>(13, value);
            }
        }

        [DataMember(Order=14, EmitDefaultValue=false)]
        public StringField BranchId
        {
            get
            {
                return (StringField)base.StaticFields[14];
            }
            set
            {
                base.SetStaticFieldValue<string>(14, value);
            }
        }

        /// <summary>
        /// A 16-bit filter in slot 15, the 11th own tag.
        /// </summary>
        [DataMember(Order=15, EmitDefaultValue=false)]
        public Int16Field LoginStatus
        {
            get
            {
                return (Int16Field)base.StaticFields[15];
            }
            set
            {
                base.SetStaticFieldValue<short>(15, value);
            }
        }

        /// <summary>
        /// 0x10 is 16, the last own slot. A field added after it would take slot 17, with its tag
        /// appended at the end of the list.
        /// </summary>
        [DataMember(Order=0x10, EmitDefaultValue=false)]
        public Int16Field PermissionStatus
        {
            get
            {
                return (Int16Field)base.StaticFields[0x10];
            }
            set
            {
                base.SetStaticFieldValue<short>(0x10, value);
            }
        }
    }
}
