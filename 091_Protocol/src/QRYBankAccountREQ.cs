/*
 * Defines the request message for code 31001, carrying an internal account id, a trade password, a
 * currency id and a third-system id in StaticFields slots 5 to 8. Its static constructor registers
 * the base tags and then these four tags once. Its code pairs with QRYBankAccountANS, whose code
 * is one higher.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYBankAccountREQ : BusinessMessage<QRYBankAccountREQ>
    {
        public const uint MSGCODE = 31001;

        /// <summary>
        /// Each getter casts its slot, so the slot must hold the named field type or null; setters
        /// go through SetStaticFieldValue.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=5)] public QUABETRO.Int64Field InternalAcctId { get { return (Int64Field)this.StaticFields[5]; } set { this.SetStaticFieldValue(5, value); } }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=6)] public QUABETRO.StringField TradePwd { get { return (StringField)this.StaticFields[6]; } set { this.SetStaticFieldValue(6, value); } }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=7)] public QUABETRO.StringField CurrencyID { get { return (StringField)this.StaticFields[7]; } set { this.SetStaticFieldValue(7, value); } }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=8)] public QUABETRO.StringField ThirdSystemId { get { return (StringField)this.StaticFields[8]; } set { this.SetStaticFieldValue(8, value); } }


        static QRYBankAccountREQ()
        {
            // The empty-list check under the lock keeps the tags from being appended twice.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.TradePwd,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.ThirdSystemId
                    });
                }
            }
        }

        public QRYBankAccountREQ() : base(MSGCODE) { }
        /// <summary>
        /// Overrides the factory hook so the base class gets a new, empty request of this exact
        /// type.
        /// </summary>
        protected override object NewObject() { return new QRYBankAccountREQ(); }
    }
}
