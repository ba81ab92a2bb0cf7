/*
 * Defines the request message with code 80065, which sends a quotation source and a StkID string.
 * Its static constructor adds those two tags after the base tags, and the two properties read and
 * write StaticFields slots 5 and 6.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class MKTGetBidAskREQ : BusinessMessage<MKTGetBidAskREQ>
    {
        /// <summary>
        /// Paired with the answer's 80066 and passed to the base by the constructor below.
        /// </summary>
        public const uint MSGCODE = 80065;
        /// <summary>
        /// Fills the tag list once under the SyncRoot lock, with base tags first and then
        /// QuotationSource and StkID.
        /// </summary>
        static MKTGetBidAskREQ()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                   
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.QuotationSource,
FieldNumbers.StkID,

                    });
                }
            }
        }

        public MKTGetBidAskREQ()
            : base(MSGCODE)
        {
        }
        #region "数据字段"

       
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public StringField QuotationSource
        {
            get { return (StringField)StaticFields[5]; }
            set { SetStaticFieldValue(5, (Field<String>)value); }
        }

        /// <summary>
        /// Slot 6 holds a plain string field here, whereas slot 6 of the answer message holds the
        /// whole group object.
        /// </summary>
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField StkID
        {
            get { return (StringField)StaticFields[6]; }
            set { SetStaticFieldValue(6, (Field<String>)value); }
        }
        #endregion
        /// <summary>
        /// Returns a fresh request with code 80065 and unset slots.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetBidAskREQ();
        }
    }
}
