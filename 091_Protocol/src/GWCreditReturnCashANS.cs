/*
 * Defines a message type with code 1040054 whose ten fields sit in fixed slots of the base's
 * StaticFields store. The static constructor registers the base tags, then this message's own
 * tags, in the per-type FieldTagNums list. Each property reads or writes its slot by index. Slot
 * indices and DataMember Order values follow that tag list's order, from InternalAcctId at 5 to
 * CompactId at 14, so adding, removing or reordering a field means changing the tag, the index and
 * the Order together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol {
    [DataContract(Namespace = "http://protocol.example/Protocol")]
    public sealed class GWCreditReturnCashANS : BusinessMessage<GWCreditReturnCashANS> {

        /// <summary>
        /// Passed to the base constructor by every new instance, so each object of this class
        /// carries this code.
        /// </summary>
        public const uint MSGCODE = 1040054;

        /// <summary>
        /// Runs once for the closed type. FieldTagNums is a static of Component&lt;T&gt; and so is
        /// shared by everything using that closed type; the lock on its SyncRoot and the empty
        /// check keep the tags from being appended twice if the list is already filled.
        /// </summary>
        static GWCreditReturnCashANS() {
            lock (((ICollection)Component<GWCreditReturnCashANS>.FieldTagNums).SyncRoot) {
                if (Component<GWCreditReturnCashANS>.FieldTagNums.Count == 0) {
                    // The base tags go in ahead of this message's own, matching the properties
                    // below, whose slots start at 5 rather than 0.
                    Component<GWCreditReturnCashANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<GWCreditReturnCashANS>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.FactAssetsCash,
                        FieldNumbers.OrigSerialNo,
                        FieldNumbers.ContractNo,
                        FieldNumbers.ErrCode,
                        FieldNumbers.ErrMsg,
                        FieldNumbers.CompactId,
                    });
                }
            }
        }

        public GWCreditReturnCashANS() : base(MSGCODE) { }

        /// <summary>
        /// Returns a fresh, empty instance of this concrete type, so code working through the
        /// generic base can create one without naming the class.
        /// </summary>
        protected override object NewObject() {
            return new GWCreditReturnCashANS();
        }

        /// <summary>
        /// EmitDefaultValue = false makes DataContractSerializer skip the member while it is null,
        /// and Order fixes its place among serialized members. Here Order matches the slot index.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            // If the slot is empty this returns null; if it holds a field of another type, the
            // cast throws InvalidCastException.
            get { return (Int64Field)StaticFields[5]; }
            // Stores through SetStaticFieldValue rather than assigning the slot directly, passing
            // the value as its Field<Int64> base.
            set { SetStaticFieldValue(5, (Field<Int64>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField AcctID
        {
            get { return (StringField)StaticFields[6]; }
            set { SetStaticFieldValue(6, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField CurrencyID
        {
            get { return (StringField)StaticFields[7]; }
            set { SetStaticFieldValue(7, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public StringField ThirdSystemId
        {
            get { return (StringField)StaticFields[8]; }
            set { SetStaticFieldValue(8, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public DoubleField FactAssetsCash
        {
            // FactAssetsCash is the only Double field in this message, so its getter and setter
            // cast to the Double field types instead of the string or Int64 ones.
            get { return (DoubleField)StaticFields[9]; }
            set { SetStaticFieldValue(9, (Field<Double>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public Int64Field OrigSerialNo
        {
            get { return (Int64Field)StaticFields[10]; }
            set { SetStaticFieldValue(10, (Field<Int64>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public StringField ContractNo
        {
            get { return (StringField)StaticFields[11]; }
            set { SetStaticFieldValue(11, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 12)]
        public StringField ErrCode
        {
            get { return (StringField)StaticFields[12]; }
            set { SetStaticFieldValue(12, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 13)]
        public StringField ErrMsg
        {
            get { return (StringField)StaticFields[13]; }
            set { SetStaticFieldValue(13, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 14)]
        public StringField CompactId
        {
            get { return (StringField)StaticFields[14]; }
            set { SetStaticFieldValue(14, (Field<String>)value); }
        }
    }

}
