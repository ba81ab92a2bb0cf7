/*
 * Describes a request message with eleven fields of its own, each exposed as a typed property over
 * a slot in StaticFields. The static constructor builds the type's tag list once, adding the base
 * tags first and then the eleven field tags. The constructor stamps each instance with MSGCODE.
 * Getters cast their slot to the field class, and setters pass a typed value to
 * SetStaticFieldValue with the same slot index.
 */
namespace Protocol {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
    public sealed class GWSetOptionExeAgreementREQ : Protocol.BusinessMessage<Protocol.GWSetOptionExeAgreementREQ> {
        
        /// <summary>
        /// The parameterless constructor passes this code to the base constructor, so every
        /// instance carries it, including those made by NewObject.
        /// </summary>
        public const uint MSGCODE = 1040093;
        
        static GWSetOptionExeAgreementREQ() {
            lock (((System.Collections.ICollection)(QUABETRO.Component<Protocol.GWSetOptionExeAgreementREQ>.FieldTagNums)).SyncRoot) {
                // The fill runs only while the list is empty, so tags are never duplicated. The
                // lock makes the check and both AddRange calls one step for concurrent threads.
                if ((QUABETRO.Component<Protocol.GWSetOptionExeAgreementREQ>.FieldTagNums.Count == 0)) {
                    QUABETRO.Component<Protocol.GWSetOptionExeAgreementREQ>.FieldTagNums.AddRange(Protocol.BusinessMessage<Protocol.GWSetOptionExeAgreementREQ>.GetBaseFieldTags());
                    // These tags are in the same order as the property slots below: InternalAcctId
                    // is read at index 5 and OrderQty at 15. Inserting or reordering a tag here
                    // means shifting those indexes and the DataMember Order values to match.
                    QUABETRO.Component<Protocol.GWSetOptionExeAgreementREQ>.FieldTagNums.AddRange(new System.Collections.Generic.List<ushort>(
                            new ushort[] {
                                    Protocol.FieldNumbers.InternalAcctId,
                                    Protocol.FieldNumbers.AcctID,
                                    Protocol.FieldNumbers.CurrencyID,
                                    Protocol.FieldNumbers.ThirdSystemId,
                                    Protocol.FieldNumbers.ActionFlag,
                                    Protocol.FieldNumbers.AppointNo,
                                    Protocol.FieldNumbers.ExchID,
                                    Protocol.FieldNumbers.StkID,
                                    Protocol.FieldNumbers.StrategyId,
                                    Protocol.FieldNumbers.ParValue,
                                    Protocol.FieldNumbers.OrderQty}));
                }
            }
        }
        
        public GWSetOptionExeAgreementREQ() : 
                base(Protocol.GWSetOptionExeAgreementREQ.MSGCODE) {
        }
        
        /// <summary>
        /// Returns an instance built by the parameterless constructor, so base-class code that
        /// calls this gets the concrete request type with MSGCODE already set.
        /// </summary>
        protected override object NewObject() {
            return new Protocol.GWSetOptionExeAgreementREQ();
        }
        
        /// <summary>
        /// With EmitDefaultValue=false, the data-contract serializer skips this member while it is
        /// null. Order=5 equals the slot index, so the serialized order follows the tag list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.Int64Field InternalAcctId {
            get {
                // The reference cast returns null for a null slot and throws InvalidCastException
                // if the slot holds a different field class.
                return ((QUABETRO.Int64Field)(this.StaticFields[5]));
            }
            set {
                // The Int64 type argument pairs with the Int64Field cast in the getter, so keep
                // the two in step when changing this field's type.
                base.SetStaticFieldValue<System.Int64>(5, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public QUABETRO.StringField AcctID {
            get {
                return ((QUABETRO.StringField)(this.StaticFields[6]));
            }
            set {
                base.SetStaticFieldValue<System.String>(6, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public QUABETRO.StringField CurrencyID {
            get {
                return ((QUABETRO.StringField)(this.StaticFields[7]));
            }
            set {
                base.SetStaticFieldValue<System.String>(7, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public QUABETRO.StringField ThirdSystemId {
            get {
                return ((QUABETRO.StringField)(this.StaticFields[8]));
            }
            set {
                base.SetStaticFieldValue<System.String>(8, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public QUABETRO.CharField ActionFlag {
            get {
                return ((QUABETRO.CharField)(this.StaticFields[9]));
            }
            set {
                base.SetStaticFieldValue<System.Char>(9, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public QUABETRO.StringField AppointNo {
            get {
                return ((QUABETRO.StringField)(this.StaticFields[10]));
            }
            set {
                base.SetStaticFieldValue<System.String>(10, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public QUABETRO.CharField ExchID {
            get {
                return ((QUABETRO.CharField)(this.StaticFields[11]));
            }
            set {
                base.SetStaticFieldValue<System.Char>(11, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public QUABETRO.StringField StkID {
            get {
                return ((QUABETRO.StringField)(this.StaticFields[12]));
            }
            set {
                base.SetStaticFieldValue<System.String>(12, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public QUABETRO.StringField StrategyId {
            get {
                return ((QUABETRO.StringField)(this.StaticFields[13]));
            }
            set {
                base.SetStaticFieldValue<System.String>(13, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public QUABETRO.DoubleField ParValue {
            get {
                return ((QUABETRO.DoubleField)(this.StaticFields[14]));
            }
            set {
                base.SetStaticFieldValue<System.Double>(14, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public QUABETRO.Int64Field OrderQty {
            get {
                return ((QUABETRO.Int64Field)(this.StaticFields[15]));
            }
            set {
                base.SetStaticFieldValue<System.Int64>(15, value);
            }
        }
    }
}
