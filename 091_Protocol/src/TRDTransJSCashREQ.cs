 /*
  * Defines the request with code 47091, adding an account id, a currency id, a transfer type and a
  * transfer amount to the base fields. Its static constructor registers these four tags once,
  * after the base tags. Each property keeps its value in StaticFields under the matching tag.
  */
 using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed partial class TRDTransJSCashREQ : BusinessMessage <TRDTransJSCashREQ>
    {
        public new const UInt32 MSGCODE = 47091;



        static TRDTransJSCashREQ()
        {
            // Locking the list's SyncRoot keeps threads from filling it together, and the count
            // check below skips a list that is already filled.
            lock (((ICollection)FieldTagNums).SyncRoot) 
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go first, so this message's four tags follow them.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> 
                    { 
                        global::Protocol.FieldNumbers.InternalAcctId, 
                        global::Protocol.FieldNumbers.CurrencyID, 
                        global::Protocol.FieldNumbers.TransferType, 
                        global::Protocol.FieldNumbers.TransferAmt, 
                    });
                }
            }
        }

        public TRDTransJSCashREQ()
            : base(MSGCODE)
        {

        }

        /// <summary>
        /// Creates a new TRDTransJSCashREQ 
        /// </summary>
        protected override object NewObject()
        {
            return new TRDTransJSCashREQ();
        }


        /// <summary>
        /// Order takes the field number, which must be a compile-time constant in an attribute.
        /// EmitDefaultValue = false omits the member from DataContract output while it holds its
        /// default value.
        /// </summary>
        [DataMember(Order = TRDTransJSCashREQ.FieldNumbers.InternalAcctId, EmitDefaultValue = false)]
        public Int64Field InternalAcctId
        {
            // The explicit cast throws InvalidCastException if the entry under this tag is not an
            // Int64Field.
            get { return (Int64Field)(StaticFields[TRDTransJSCashREQ.FieldNumbers.InternalAcctId]); }
            set { SetStaticFieldValue<Int64>(TRDTransJSCashREQ.FieldNumbers.InternalAcctId, value); }
        }
        [DataMember(Order = TRDTransJSCashREQ.FieldNumbers.CurrencyID, EmitDefaultValue = false)]
        public StringField CurrencyID
        {
            get { return (StringField)(StaticFields[TRDTransJSCashREQ.FieldNumbers.CurrencyID]); }
            set { SetStaticFieldValue<string>(TRDTransJSCashREQ.FieldNumbers.CurrencyID, value); }
        }
        /// <summary>
        /// TransferType is a plain string, and this class does not check its value.
        /// </summary>
        [DataMember(Order = TRDTransJSCashREQ.FieldNumbers.TransferType, EmitDefaultValue = false)]
        public StringField TransferType
        {
            get { return (StringField)(StaticFields[TRDTransJSCashREQ.FieldNumbers.TransferType]); }
            set { SetStaticFieldValue<string>(TRDTransJSCashREQ.FieldNumbers.TransferType, value); }
        }
        /// <summary>
        /// TransferAmt is a double, so amounts carry binary floating-point rounding; for example,
        /// 0.1 cannot be held exactly.
        /// </summary>
        [DataMember(Order = TRDTransJSCashREQ.FieldNumbers.TransferAmt, EmitDefaultValue = false)]
        public DoubleField TransferAmt
        {
            get { return (DoubleField)(StaticFields[TRDTransJSCashREQ.FieldNumbers.TransferAmt]); }
            set { SetStaticFieldValue<Double>(TRDTransJSCashREQ.FieldNumbers.TransferAmt, value); }
        }
    }
}
