/*
 * Defines the quotation request message with code 80075. Its static constructor adds seven tags
 * after the base tags, and seven properties map them, in order, onto StaticFields slots 5 to 11,
 * each slot number equal to its DataMember Order. The fields are a source, an authorization
 * string, StkID, a flag, a start and end sequence range, and a ReturnTAGs string.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class MKTGetQuotationREQ : BusinessMessage<MKTGetQuotationREQ>
    {
        /// <summary>
        /// Message code passed to the base by the parameterless constructor below.
        /// </summary>
        public const uint MSGCODE = 80075;
        static MKTGetQuotationREQ()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                // Adds tags only when the list is empty, so the seven tags are not appended twice.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                   
                    // The order here must match the slots below: QuotationSource is slot 5, and
                    // each later tag takes the next slot, ending with ReturnTAGs at slot 11.
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.QuotationSource,
FieldNumbers.AuthCode,
FieldNumbers.StkID,
FieldNumbers.Flag,
FieldNumbers.StartSeqNo,
FieldNumbers.EndSeqNo,
FieldNumbers.ReturnTAGs,

                    });
                }
            }
        }

        public MKTGetQuotationREQ()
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

       
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField AuthCode
        {
            get { return (StringField)StaticFields[6]; }
            set { SetStaticFieldValue(6, (Field<String>)value); }
        }

        [DataMember(Order = 7, EmitDefaultValue = false)]
        public StringField StkID
        {
            get { return (StringField)StaticFields[7]; }
            set { SetStaticFieldValue(7, (Field<String>)value); }
        }

       
        /// <summary>
        /// Slot 8, an Int32 field. The code gives no meaning to its values; it only stores them.
        /// </summary>
        [DataMember(Order = 8, EmitDefaultValue = false)]
        public Int32Field Flag
        {
            get { return (Int32Field)StaticFields[8]; }
            set { SetStaticFieldValue(8, (Field<Int32>)value); }
        }

       
        /// <summary>
        /// Slots 9 and 10 hold the start and end sequence numbers as Int32 fields. Nothing here
        /// checks that the start is at most the end.
        /// </summary>
        [DataMember(Order = 9, EmitDefaultValue = false)]
        public Int32Field StartSeqNo
        {
            get { return (Int32Field)StaticFields[9]; }
            set { SetStaticFieldValue(9, (Field<Int32>)value); }
        }

       
        [DataMember(Order = 10, EmitDefaultValue = false)]
        public Int32Field EndSeqNo
        {
            get { return (Int32Field)StaticFields[10]; }
            set { SetStaticFieldValue(10, (Field<Int32>)value); }
        }

       
        /// <summary>
        /// Slot 11 is a single string field, so any list of tags must be packed into one string by
        /// the caller.
        /// </summary>
        [DataMember(Order = 11, EmitDefaultValue = false)]
        public StringField ReturnTAGs
        {
            get { return (StringField)StaticFields[11]; }
            set { SetStaticFieldValue(11, (Field<String>)value); }
        }
        #endregion
        /// <summary>
        /// Returns a fresh request with code 80075 and all seven slots unset.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetQuotationREQ();
        }
    }
}
