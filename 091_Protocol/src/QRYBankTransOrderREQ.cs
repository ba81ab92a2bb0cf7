/*
 * Defines a query request whose fields are InternalAcctId, TradePwd, ContractNo, QueryFlag,
 * BeginDate, EndDate, PageNo and MaxRowsPerPage. The static constructor fills the type's shared
 * tag list once, with the base tags first and then these eight tags. The properties read slots 5
 * to 12 in the same order as the tags, with matching DataMember Order values, and the setters
 * store typed values through SetStaticFieldValue.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class QRYBankTransOrderREQ : BusinessMessage<QRYBankTransOrderREQ>
    {
        /// <summary>
        /// Being a const, the value is copied into any assembly that references it when that
        /// assembly is built.
        /// </summary>
        public const uint MSGCODE = 0x105b9;

        /// <summary>
        /// Runs once per closed type. It locks the list's SyncRoot and adds tags only when the list
        /// is empty, so no tag is registered twice.
        /// </summary>
        static QRYBankTransOrderREQ()
        {
            lock (((ICollection) Component<QRYBankTransOrderREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYBankTransOrderREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYBankTransOrderREQ>.FieldTagNums.AddRange(BusinessMessage<QRYBankTransOrderREQ>.GetBaseFieldTags());
                    // The tags map in order to slots 5 through 12. For example, QueryFlag is
                    // fourth here, so it uses slot 8, and MaxRowsPerPage is eighth, so it uses
                    // slot 12.
                    Component<QRYBankTransOrderREQ>.FieldTagNums.AddRange(new ushort[] { FieldNumbers.InternalAcctId, FieldNumbers.TradePwd, FieldNumbers.ContractNo, FieldNumbers.QueryFlag, FieldNumbers.BeginDate, FieldNumbers.EndDate, FieldNumbers.PageNo, FieldNumbers.MaxRowsPerPage });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYBankTransOrderREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh, empty request of this exact type for code working through the base.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYBankTransOrderREQ();
        }

        [DataMember(Order=5, EmitDefaultValue=false)]
        public Int64Field InternalAcctId
        {
            get
            {
                return (Int64Field) this.StaticFields[5];
            }
            set
            {
                this.SetStaticFieldValue<long>(5, value);
            }
        }

        /// <summary>
        /// Stored as a string at slot 6. With EmitDefaultValue=false, a null value is left out of
        /// the serialized output.
        /// </summary>
        [DataMember(Order=6, EmitDefaultValue=false)]
        public StringField TradePwd
        {
            get
            {
                return (StringField) this.StaticFields[6];
            }
            set
            {
                this.SetStaticFieldValue<string>(6, value);
            }
        }

        [DataMember(Order=7, EmitDefaultValue=false)]
        public StringField ContractNo
        {
            get
            {
                return (StringField) this.StaticFields[7];
            }
            set
            {
                this.SetStaticFieldValue<string>(7, value);
            }
        }

        /// <summary>
        /// BeginDate and EndDate use adjacent slots 9 and 10, and both are stored as long.
        /// </summary>
        [DataMember(Order=9, EmitDefaultValue=false)]
        public Int64Field BeginDate
        {
            get
            {
                return (Int64Field) this.StaticFields[9];
            }
            set
            {
                this.SetStaticFieldValue<long>(9, value);
            }
        }

        [DataMember(Order=10, EmitDefaultValue=false)]
        public Int64Field EndDate
        {
            get
            {
                return (Int64Field) this.StaticFields[10];
            }
            set
            {
                this.SetStaticFieldValue<long>(10, value);
            }
        }

        /// <summary>
        /// PageNo and MaxRowsPerPage are both stored as int, at slots 11 and 12.
        /// </summary>
        [DataMember(Order=11, EmitDefaultValue=false)]
        public Int32Field PageNo
        {
            get
            {
                return (Int32Field) this.StaticFields[11];
            }
            set
            {
                this.SetStaticFieldValue<int>(11, value);
            }
        }

        /// <summary>
        /// Declared after PageNo but placed by its Order value 8, so it serializes before
        /// BeginDate. It is stored as a char.
        /// </summary>
        [DataMember(Order=8, EmitDefaultValue=false)]
        public CharField QueryFlag
        {
            get
            {
                return (CharField) this.StaticFields[8];
            }
            set
            {
                this.SetStaticFieldValue<char>(8, value);
            }
        }

        [DataMember(Order=12, EmitDefaultValue=false)]
        public Int32Field MaxRowsPerPage
        {
            get
            {
                return (Int32Field) this.StaticFields[12];
            }
            set
            {
                this.SetStaticFieldValue<int>(12, value);
            }
        }
    }
}
