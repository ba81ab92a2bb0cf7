/*
 * Defines a reply message whose tag list holds only the base message tags. The list is filled once
 * under a lock, and each instance is built with MSGCODE, including the new instances that
 * NewObject returns.
 */
namespace Protocol {
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
    public sealed class GWTRDTransJSCashANS : Protocol.BusinessMessage<Protocol.GWTRDTransJSCashANS> {
        
        public const uint MSGCODE = 1040092;
        
        static GWTRDTransJSCashANS() {
            // The lock on SyncRoot plus the empty-list check keep concurrent or repeated runs from
            // adding the base tags a second time.
            lock (((System.Collections.ICollection)(QUABETRO.Component<Protocol.GWTRDTransJSCashANS>.FieldTagNums)).SyncRoot) {
                if ((QUABETRO.Component<Protocol.GWTRDTransJSCashANS>.FieldTagNums.Count == 0)) {
                    QUABETRO.Component<Protocol.GWTRDTransJSCashANS>.FieldTagNums.AddRange(Protocol.BusinessMessage<Protocol.GWTRDTransJSCashANS>.GetBaseFieldTags());
                    QUABETRO.Component<Protocol.GWTRDTransJSCashANS>.FieldTagNums.AddRange(new System.Collections.Generic.List<ushort>(
                            new ushort[0]));
                }
            }
        }
        
        public GWTRDTransJSCashANS() : 
                base(Protocol.GWTRDTransJSCashANS.MSGCODE) {
        }
        
        protected override object NewObject() {
            return new Protocol.GWTRDTransJSCashANS();
        }
    }
}
