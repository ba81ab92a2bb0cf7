/*
 * Defines the request message with code 80085, carrying a quotation source, a security id, a trade
 * date and start and end sequence numbers in slots 5 to 9. The static constructor appends these
 * five tags after the base tags, in slot order, only while the tag list is still empty. Each
 * property reads its slot through a cast and writes it through SetStaticFieldValue.
 */
using System.Collections;
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
    public sealed class MKTGetTickREQ : BusinessMessage<MKTGetTickREQ>
    {
        public const uint MSGCODE = 80085;

        static MKTGetTickREQ()
        {
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    
                    FieldTagNums.AddRange(new List<ushort>
                    {
	                    FieldNumbers.QuotationSource,
                        FieldNumbers.StkID,
                        FieldNumbers.TradeDate,
                        FieldNumbers.StartSeqNo,
                        FieldNumbers.EndSeqNo
                    });
                }
            }
        }
        
        /// <summary>
        /// The code 80085 is passed to the base constructor, so each instance starts as this
        /// message type.
        /// </summary>
        public MKTGetTickREQ() : base(MSGCODE)
        {}
        
        /// <summary>
        /// Returns a new, empty request of this type for the base class's NewObject hook.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetTickREQ();
        }
        
        /// <summary>
        /// With EmitDefaultValue = false, the data contract serializer leaves this property out
        /// while its slot is null.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public StringField QuotationSource
        {
            set
            {
                SetStaticFieldValue(5, value);
            }
            get
            {
                return (StringField) StaticFields[5]; 
            }
        }
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField StkID
        {
            set
            {
                SetStaticFieldValue(6, value);
            }
            get
            {
                return (StringField) StaticFields[6]; 
            }
        }
        [DataMember(Order = 7, EmitDefaultValue = false)]
        public Int32Field TradeDate
        {
            set
            {
                SetStaticFieldValue(7, value);
            }
            get
            {
                return (Int32Field) StaticFields[7]; 
            }
        }
        /// <summary>
        /// Nothing in this class compares StartSeqNo with EndSeqNo; the two are stored
        /// independently in slots 8 and 9.
        /// </summary>
        [DataMember(Order = 8, EmitDefaultValue = false)]
        public Int32Field StartSeqNo
        {
            set
            {
                SetStaticFieldValue(8, value);
            }
            get
            {
                return (Int32Field) StaticFields[8]; 
            }
        }
        [DataMember(Order = 9, EmitDefaultValue = false)]
        public Int32Field EndSeqNo
        {
            set
            {
                SetStaticFieldValue(9, value);
            }
            get
            {
                return (Int32Field) StaticFields[9]; 
            }
        }
    }
}
