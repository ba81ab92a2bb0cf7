 /*
  * Defines the request with code 40019, which adds three fields to the base fields: an account id
  * and an original serial number as 64-bit integers, and a status code as a string. The static
  * constructor registers these tags once after the base tags. Each property reads or writes its
  * value in StaticFields under the matching tag.
  */
 using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed partial class ChangePeriodOrderStatusREQ : BusinessMessage <ChangePeriodOrderStatusREQ>
    {
        public new const UInt32 MSGCODE = 40019;



        static ChangePeriodOrderStatusREQ()
        {
            lock (((ICollection)FieldTagNums).SyncRoot) 
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go in first, so this message's own tags follow them in the list.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> 
                    { 
                        global::Protocol.FieldNumbers.InternalAcctId, 
                        global::Protocol.FieldNumbers.OrigSerialNo, 
                        global::Protocol.FieldNumbers.StatusCode, 
                    });
                }
            }
        }

        public ChangePeriodOrderStatusREQ()
            : base(MSGCODE)
        {

        }

        /// <summary>
        /// Creates a new ChangePeriodOrderStatusREQ 
        /// </summary>
        protected override object NewObject()
        {
            return new ChangePeriodOrderStatusREQ();
        }


        /// <summary>
        /// Order takes the field number, which must be a compile-time constant to appear in an
        /// attribute. EmitDefaultValue = false leaves the member out of DataContract output when it
        /// holds its default value.
        /// </summary>
        [DataMember(Order = ChangePeriodOrderStatusREQ.FieldNumbers.InternalAcctId, EmitDefaultValue = false)]
        public Int64Field InternalAcctId
        {
            // The explicit cast throws InvalidCastException if the stored entry is not an
            // Int64Field.
            get { return (Int64Field)(StaticFields[ChangePeriodOrderStatusREQ.FieldNumbers.InternalAcctId]); }
            set { SetStaticFieldValue<Int64>(ChangePeriodOrderStatusREQ.FieldNumbers.InternalAcctId, value); }
        }
        [DataMember(Order = ChangePeriodOrderStatusREQ.FieldNumbers.OrigSerialNo, EmitDefaultValue = false)]
        public Int64Field OrigSerialNo
        {
            get { return (Int64Field)(StaticFields[ChangePeriodOrderStatusREQ.FieldNumbers.OrigSerialNo]); }
            set { SetStaticFieldValue<Int64>(ChangePeriodOrderStatusREQ.FieldNumbers.OrigSerialNo, value); }
        }
        [DataMember(Order = ChangePeriodOrderStatusREQ.FieldNumbers.StatusCode, EmitDefaultValue = false)]
        public StringField StatusCode
        {
            get { return (StringField)(StaticFields[ChangePeriodOrderStatusREQ.FieldNumbers.StatusCode]); }
            set { SetStaticFieldValue<string>(ChangePeriodOrderStatusREQ.FieldNumbers.StatusCode, value); }
        }
    }
}
