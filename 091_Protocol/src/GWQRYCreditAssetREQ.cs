/*
 * Defines the request message for credit asset queries. It carries three string fields, AcctID,
 * CurrencyID and ThirdSystemId, in StaticFields slots 5 to 7, right after the base message's
 * fields. The static constructor registers the matching tags once, under a lock, in that order,
 * and the properties cast each slot to StringField.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYCreditAssetREQ : BusinessMessage<GWQRYCreditAssetREQ>
    {
        /// <summary>
        /// Passed to the base constructor so that each instance carries this code.
        /// </summary>
        public const uint MSGCODE = 1062003;

        static GWQRYCreditAssetREQ()
        {
            lock ( ((ICollection)FieldTagNums).SyncRoot )
            {
                // The tags are only filled in when the list is empty, which keeps them from being
                // added twice.
                if ( FieldTagNums.Count == 0 )
                {
                    // The base tags go first, and the three request tags follow in slot order 5,
                    // 6, 7.
                    FieldTagNums.AddRange( BusinessMessage<GWQRYCreditAssetREQ>.GetBaseFieldTags() );
                    FieldTagNums.AddRange( new List<ushort>()
                    {
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.ThirdSystemId
                    } );
                }
            }
        }

        public GWQRYCreditAssetREQ() : 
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
            return new GWQRYCreditAssetREQ();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField AcctID
        {
            get
            {
                // A hard cast, so a slot that holds another field type throws
                // InvalidCastException.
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

    }
}
