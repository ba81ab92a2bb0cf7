/*
 * Defines the answer message for credit asset queries. It has no repeating group: its fields are
 * three strings, AcctID, CurrencyID and ThirdSystemId, in slots 5 to 7, and five double amounts in
 * slots 8 to 12. The static constructor registers the base tags and then these eight tags once,
 * under a lock, in the same order as the slots and the DataMember Order values. Each property
 * casts its slot to the matching typed field.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYCreditAssetANS : BusinessMessage<GWQRYCreditAssetANS>
    {
        /// <summary>
        /// Every instance built with the constructor below carries this code.
        /// </summary>
        public const uint MSGCODE = 1062004;

        static GWQRYCreditAssetANS()
        {
            // The lock on SyncRoot keeps a concurrent check-and-fill of the shared list from
            // interleaving.
            lock ( ((ICollection)FieldTagNums).SyncRoot )
            {
                // An already filled list is left untouched, so tags are never duplicated.
                if ( FieldTagNums.Count == 0 )
                {
                    // The base tags first, then eight tags whose order has to match slots 5 to 12.
                    FieldTagNums.AddRange( BusinessMessage<GWQRYCreditAssetANS>.GetBaseFieldTags() );
                    FieldTagNums.AddRange( new List<ushort>()
                    {
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.CurrentCreditCashAmt,
                        FieldNumbers.CreditCashInterest,
                        FieldNumbers.CreditShareInterest,
                        FieldNumbers.CreditCashFee,
                        FieldNumbers.CreditShareFee
                    } );
                }
            }
        }

        public GWQRYCreditAssetANS() : 
            base(MSGCODE)
        {
        }

        /// <summary>
        /// 创建新的对象
        /// </summary>
        /// <returns>对象</returns>
        protected override object NewObject()
        {
            // Factory override that returns a fresh, empty answer of this concrete type.
            return new GWQRYCreditAssetANS();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField AcctID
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
        public StringField CurrencyID
        {
            get
            {
                return (StringField)this.StaticFields[6];
            }
            set
            {
                this.SetStaticFieldValue<string>(6, value);
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField ThirdSystemId
        {
            get
            {
                return (StringField)this.StaticFields[7];
            }
            set
            {
                this.SetStaticFieldValue<string>(7, value);
            }
        }

        /// <summary>
        /// Slots 8 to 12 are doubles and are written through SetStaticFieldValue&lt;double&gt;.
        /// Slots 5 to 7 are strings.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public DoubleField CurrentCreditCashAmt
        {
            get
            {
                return (DoubleField)this.StaticFields[8];
            }
            set
            {
                this.SetStaticFieldValue<double>(8, value);
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public DoubleField CreditCashInterest
        {
            get
            {
                return (DoubleField)this.StaticFields[9];
            }
            set
            {
                this.SetStaticFieldValue<double>(9, value);
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public DoubleField CreditShareInterest
        {
            get
            {
                return (DoubleField)this.StaticFields[10];
            }
            set
            {
                this.SetStaticFieldValue<double>(10, value);
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 11)]
        public DoubleField CreditCashFee
        {
            get
            {
                return (DoubleField)this.StaticFields[11];
            }
            set
            {
                this.SetStaticFieldValue<double>(11, value);
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 12)]
        public DoubleField CreditShareFee
        {
            get
            {
                return (DoubleField)this.StaticFields[12];
            }
            set
            {
                this.SetStaticFieldValue<double>(12, value);
            }
        }

    }
}
