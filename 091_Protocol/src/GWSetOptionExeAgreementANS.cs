/*
 * Defines a reply message with no fields beyond the base message tags. Its static constructor
 * fills this type's field-tag list once, and every instance is built with the fixed MSGCODE.
 * NewObject returns a new instance of this exact type for base-class code.
 */
namespace Protocol {
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
    public sealed class GWSetOptionExeAgreementANS : Protocol.BusinessMessage<Protocol.GWSetOptionExeAgreementANS> {
        
        public const uint MSGCODE = 1040094;
        
        static GWSetOptionExeAgreementANS() {
            // Locking the list's SyncRoot and checking Count together mean only one thread fills
            // the list, and only while it is still empty, so tags are never added twice.
            lock (((System.Collections.ICollection)(QUABETRO.Component<Protocol.GWSetOptionExeAgreementANS>.FieldTagNums)).SyncRoot) {
                if ((QUABETRO.Component<Protocol.GWSetOptionExeAgreementANS>.FieldTagNums.Count == 0)) {
                    QUABETRO.Component<Protocol.GWSetOptionExeAgreementANS>.FieldTagNums.AddRange(Protocol.BusinessMessage<Protocol.GWSetOptionExeAgreementANS>.GetBaseFieldTags());
                    QUABETRO.Component<Protocol.GWSetOptionExeAgreementANS>.FieldTagNums.AddRange(new System.Collections.Generic.List<ushort>(
                            new ushort[0]));
                }
            }
        }
        
        public GWSetOptionExeAgreementANS() : 
                base(Protocol.GWSetOptionExeAgreementANS.MSGCODE) {
        }
        
        protected override object NewObject() {
            return new Protocol.GWSetOptionExeAgreementANS();
        }
    }
}
