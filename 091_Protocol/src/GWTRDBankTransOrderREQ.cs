/*
 * Defines a bank-transfer order request message stamped with MSGCODE. The static constructor
 * appends fourteen request tags after the base tags, once per type and under a lock. Each property
 * reads or writes the StaticFields slot equal to its DataMember Order, running from InternalAcctId
 * at 5 to TradePwd at 18 in the same order as those tags. Three of the fields are password strings
 * (BankPwd, AcctPwd, TradePwd), stored like any other StringField. NewObject, placed last,
 * supplies fresh instances of this type to the generic base.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using QUABETRO;   // for Tag, Field, Message, etc.
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWTRDBankTransOrderREQ : BusinessMessage<GWTRDBankTransOrderREQ>
    {
        public const uint MSGCODE = 1040011;

        static GWTRDBankTransOrderREQ()
        {
            // The lock plus the empty check keep the fourteen tags from being appended a second
            // time.
            lock (((ICollection)Component<GWTRDBankTransOrderREQ>.FieldTagNums).SyncRoot)
            {
                if (0 == Component<GWTRDBankTransOrderREQ>.FieldTagNums.Count)
                {
                    // Base tags first, so InternalAcctId, the first request tag, maps to slot 5.
                    Component<GWTRDBankTransOrderREQ>.FieldTagNums.AddRange(BusinessMessage<GWTRDBankTransOrderREQ>.GetBaseFieldTags());
                    // Tag order here fixes the slot numbers below; ThirdSystemId comes late in
                    // this request, at slot 16, rather than near the front as in the other
                    // messages.
                    Component<GWTRDBankTransOrderREQ>.FieldTagNums.AddRange(new List<ushort>()
					{
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.BankID,
                        FieldNumbers.BankName,
                        FieldNumbers.BankAcctID,
                        FieldNumbers.SaveFetchFlag,
                        FieldNumbers.orderAmt,
                        FieldNumbers.BankPwd,
                        FieldNumbers.AcctPwd,
                        FieldNumbers.OrigSerialNo,
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.OrderTime,
                        FieldNumbers.TradePwd
					});
                }
            }
        }

        #region Constructors

        public GWTRDBankTransOrderREQ()
            : base(MSGCODE)
        { }

        #endregion Constructors

        #region Field

        /// <summary>
        /// EmitDefaultValue = false leaves an unset field out of DataContract output; each Order
        /// value equals the slot its accessors use.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue(5, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField AcctID
        {
            get { return (StringField)this.StaticFields[6]; }
            set { this.SetStaticFieldValue(6, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField CurrencyID
        {
            get { return (StringField)this.StaticFields[7]; }
            set { this.SetStaticFieldValue(7, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public StringField BankID
        {
            get { return (StringField)this.StaticFields[8]; }
            set { this.SetStaticFieldValue(8, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public StringField BankName
        {
            get { return (StringField)this.StaticFields[9]; }
            set { this.SetStaticFieldValue(9, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public StringField BankAcctID
        {
            get { return (StringField)this.StaticFields[10]; }
            set { this.SetStaticFieldValue(10, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 11)]
        public Int16Field SaveFetchFlag
        {
            get { return (Int16Field)this.StaticFields[11]; }
            set { this.SetStaticFieldValue(11, value); }
        }

        /// <summary>
        /// The order amount is a double field at slot 12, between SaveFetchFlag and the password
        /// fields.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 12)]
        public DoubleField orderAmt
        {
            get { return (DoubleField)this.StaticFields[12]; }
            set { this.SetStaticFieldValue(12, value); }
        }

        /// <summary>
        /// The password fields sit at slots 13, 14 and 18; like the other fields, any that stays
        /// unset is omitted when serialized.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 13)]
        public StringField BankPwd
        {
            get { return (StringField)this.StaticFields[13]; }
            set { this.SetStaticFieldValue(13, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 14)]
        public StringField AcctPwd
        {
            get { return (StringField)this.StaticFields[14]; }
            set { this.SetStaticFieldValue(14, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 15)]
        public Int64Field OrigSerialNo
        {
            get { return (Int64Field)this.StaticFields[15]; }
            set { this.SetStaticFieldValue(15, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 16)]
        public StringField ThirdSystemId
        {
            get { return (StringField)this.StaticFields[16]; }
            set { this.SetStaticFieldValue(16, value); }
        }

        /// <summary>
        /// OrderTime is a 64-bit integer field at slot 17.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 17)]
        public Int64Field OrderTime
        {
            get { return (Int64Field)this.StaticFields[17]; }
            set { this.SetStaticFieldValue(17, value); }
        }

        /// <summary>
        /// Last slot, 18, matching TradePwd's place as the final tag appended.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 18)]
        public StringField TradePwd
        {
            get { return (StringField)this.StaticFields[18]; }
            set { this.SetStaticFieldValue(18, value); }
        }

        #endregion Field

        /// <summary>
        /// Hands the generic base a new, empty request of this concrete type.
        /// </summary>
        protected override object NewObject()
        {
            return new GWTRDBankTransOrderREQ();
        }



    }
}
