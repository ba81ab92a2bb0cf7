/*
 * Defines a bank-transfer execution answer message whose layout comes from the tag list built in
 * the static constructor: the base message tags first, then nineteen transfer-specific tags. The
 * static constructor fills that per-type list once, under a lock, and the instance constructor
 * stamps every message with MSGCODE. Each typed property reads and writes one slot of
 * StaticFields. Its slot number equals its DataMember Order and follows the order of the appended
 * tags, from SequenceNo at 5 to NoUpdateUsableFlag at 23. Adding, removing or reordering a tag
 * means keeping the tag list, slot numbers and Order values in step.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using QUABETRO;   // for Tag, Field, Message, etc.
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWBankTransExecutionANS : BusinessMessage<GWBankTransExecutionANS>
    {
        /// <summary>
        /// Code handed to the base constructor to identify this message type; it differs from the
        /// codes of the other messages shown here.
        /// </summary>
        public const uint MSGCODE = 1040016;

        static GWBankTransExecutionANS()
        {
            // Locking the list's SyncRoot serializes the fill with any other code that locks the
            // same object. The count check inside the lock lets the fill happen only on an empty
            // list, so the tags are never appended a second time.
            lock (((ICollection)Component<GWBankTransExecutionANS>.FieldTagNums).SyncRoot)
            {
                if (0 == Component<GWBankTransExecutionANS>.FieldTagNums.Count)
                {
                    // Base tags go in first so the transfer tags land after them, which is why the
                    // property slots below begin at 5 rather than 0.
                    Component<GWBankTransExecutionANS>.FieldTagNums.AddRange(BusinessMessage<GWBankTransExecutionANS>.GetBaseFieldTags());
                    // The nineteen transfer tags, in exactly the order of the properties
                    // SequenceNo through NoUpdateUsableFlag; reordering this list without
                    // renumbering the properties would pair tags with the wrong slots.
                    Component<GWBankTransExecutionANS>.FieldTagNums.AddRange(new List<ushort>()
					{
                        FieldNumbers.SequenceNo,
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.Sponsor,
                        FieldNumbers.BankID,
                        FieldNumbers.BankName,
                        FieldNumbers.SaveFetchFlag,
                        FieldNumbers.BankBalance,
                        FieldNumbers.orderAmt,
                        FieldNumbers.OrigSerialNo,
                        FieldNumbers.BankSerialNo,
                        FieldNumbers.ContractNo,
                        FieldNumbers.KnockTime,
                        FieldNumbers.OrderTime,
                        FieldNumbers.TransStatus,
                        FieldNumbers.memo,
                        FieldNumbers.NoUpdateUsableFlag
					});
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Every instance receives MSGCODE through the base constructor, so a default-constructed
        /// message already carries its type code.
        /// </summary>
        public GWBankTransExecutionANS()
            : base(MSGCODE)
        { }

        #endregion Constructors

        /// <summary>
        /// Hands the generic base a new, empty instance of this concrete type.
        /// </summary>
        protected override object NewObject()
        {
            return new GWBankTransExecutionANS();
        }

        #region Field

        /// <summary>
        /// EmitDefaultValue = false makes DataContract serialization omit a field that is still
        /// null, and Order 5 matches the StaticFields slot the accessors use; every property below
        /// follows the same pattern with its own number.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public Int32Field SequenceNo
        {
            get { return (Int32Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue(5, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)this.StaticFields[6]; }
            set { this.SetStaticFieldValue(6, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField ThirdSystemId
        {
            get { return (StringField)this.StaticFields[7]; }
            set { this.SetStaticFieldValue(7, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public StringField AcctID
        {
            get { return (StringField)this.StaticFields[8]; }
            set { this.SetStaticFieldValue(8, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public StringField CurrencyID
        {
            get { return (StringField)this.StaticFields[9]; }
            set { this.SetStaticFieldValue(9, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public Int16Field Sponsor
        {
            get { return (Int16Field)this.StaticFields[10]; }
            set { this.SetStaticFieldValue(10, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 11)]
        public StringField BankID
        {
            get { return (StringField)this.StaticFields[11]; }
            set { this.SetStaticFieldValue(11, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 12)]
        public StringField BankName
        {
            get { return (StringField)this.StaticFields[12]; }
            set { this.SetStaticFieldValue(12, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 13)]
        public Int16Field SaveFetchFlag
        {
            get { return (Int16Field)this.StaticFields[13]; }
            set { this.SetStaticFieldValue(13, value); }
        }

        /// <summary>
        /// Balance and order amount are carried as double fields in slots 14 and 15.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 14)]
        public DoubleField BankBalance
        {
            get { return (DoubleField)this.StaticFields[14]; }
            set { this.SetStaticFieldValue(14, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 15)]
        public DoubleField orderAmt
        {
            get { return (DoubleField)this.StaticFields[15]; }
            set { this.SetStaticFieldValue(15, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 16)]
        public Int64Field OrigSerialNo
        {
            get { return (Int64Field)this.StaticFields[16]; }
            set { this.SetStaticFieldValue(16, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 17)]
        public Int64Field BankSerialNo
        {
            get { return (Int64Field)this.StaticFields[17]; }
            set { this.SetStaticFieldValue(17, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 18)]
        public StringField ContractNo
        {
            get { return (StringField)this.StaticFields[18]; }
            set { this.SetStaticFieldValue(18, value); }
        }

        /// <summary>
        /// KnockTime and OrderTime are both 64-bit integer fields, at slots 19 and 20.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 19)]
        public Int64Field KnockTime
        {
            get { return (Int64Field)this.StaticFields[19]; }
            set { this.SetStaticFieldValue(19, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 20)]
        public Int64Field OrderTime
        {
            get { return (Int64Field)this.StaticFields[20]; }
            set { this.SetStaticFieldValue(20, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 21)]
        public Int16Field TransStatus
        {
            get { return (Int16Field)this.StaticFields[21]; }
            set { this.SetStaticFieldValue(21, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 22)]
        public StringField memo
        {
            get { return (StringField)this.StaticFields[22]; }
            set { this.SetStaticFieldValue(22, value); }
        }

        /// <summary>
        /// Last slot, 23; a new field would take slot and Order 24 together with a tag appended
        /// after NoUpdateUsableFlag.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 23)]
        public Int16Field NoUpdateUsableFlag
        {
            get { return (Int16Field)this.StaticFields[23]; }
            set { this.SetStaticFieldValue(23, value); }
        }

        #endregion Field
    }
}
