/*
 * Defines the request message for account cash log queries. Its five string fields, AcctID,
 * TradePwd, CurrencyID, BriefId and ThirdSystemId, sit in StaticFields slots 5 to 9, after the
 * base message's fields. The static constructor registers the matching tags once, under a lock, in
 * that same order, and every property casts its slot to StringField.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYAccountCashLogREQ : BusinessMessage<GWQRYAccountCashLogREQ>
    {
        /// <summary>
        /// Stamped on each instance by the constructor below.
        /// </summary>
        public const uint MSGCODE = 1062005;

        static GWQRYAccountCashLogREQ()
        {
            // Holds the list's SyncRoot while it checks the count and fills the list, so the two
            // steps happen together for callers using the same lock.
            lock ( ((ICollection)FieldTagNums).SyncRoot )
            {
                if ( FieldTagNums.Count == 0 )
                {
                    // The base tags come first, then the five request tags, listed in the order of
                    // slots 5 to 9.
                    FieldTagNums.AddRange( BusinessMessage<GWQRYAccountCashLogREQ>.GetBaseFieldTags() );
                    FieldTagNums.AddRange( new List<ushort>()
                    {
                        FieldNumbers.AcctID,
                        FieldNumbers.TradePwd,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.BriefId,
                        FieldNumbers.ThirdSystemId
                    } );
                }
            }
        }

        /// <summary>
        /// Sets only the message code. The fields are filled through the properties.
        /// </summary>
        public GWQRYAccountCashLogREQ() : 
            base(MSGCODE)
        {
        }

        /// <summary>
        /// 创建新的对象
        /// </summary>
        /// <returns>对象</returns>
        protected override object NewObject()
        {
            // Factory override that returns a fresh, empty request of this concrete type.
            return new GWQRYAccountCashLogREQ();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField AcctID
        {
            get
            {
                // A hard cast to StringField, so a slot that holds another field type throws.
                return (StringField)this.StaticFields[5];
            }
            set
            {
                this.SetStaticFieldValue<string>(5, value);
            }
        }

        /// <summary>
        /// EmitDefaultValue is false, so a null slot is left out of the serialized data.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField TradePwd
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
        public StringField CurrencyID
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

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public StringField BriefId
        {
            get
            {
                return (StringField)this.StaticFields[8];
            }
            set
            {
                this.SetStaticFieldValue<string>(8, value);
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public StringField ThirdSystemId
        {
            get
            {
                return (StringField)this.StaticFields[9];
            }
            set
            {
                this.SetStaticFieldValue<string>(9, value);
            }
        }

    }
}
