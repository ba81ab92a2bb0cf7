/*
 * Defines a reply message that contributes an empty tag set after the base tags. Its static
 * constructor fills the list once under a lock, and the constructor and NewObject produce
 * instances stamped with MSGCODE.
 */
namespace Protocol {
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
    public sealed class TRDPreTradeOrderANS : Protocol.BusinessMessage<Protocol.TRDPreTradeOrderANS> {
        
        public const uint MSGCODE = 40032;
        
        static TRDPreTradeOrderANS() {
            // The lock and the Count check ensure the base tags are registered only once, and only
            // into an empty list.
            lock (((System.Collections.ICollection)(QUABETRO.Component<Protocol.TRDPreTradeOrderANS>.FieldTagNums)).SyncRoot) {
                if ((QUABETRO.Component<Protocol.TRDPreTradeOrderANS>.FieldTagNums.Count == 0)) {
                    QUABETRO.Component<Protocol.TRDPreTradeOrderANS>.FieldTagNums.AddRange(Protocol.BusinessMessage<Protocol.TRDPreTradeOrderANS>.GetBaseFieldTags());
                    QUABETRO.Component<Protocol.TRDPreTradeOrderANS>.FieldTagNums.AddRange(new System.Collections.Generic.List<ushort>(
                            new ushort[0]));
                }
            }
        }
        
        public TRDPreTradeOrderANS() : 
                base(Protocol.TRDPreTradeOrderANS.MSGCODE) {
        }
        
        protected override object NewObject() {
            return new Protocol.TRDPreTradeOrderANS();
        }
    }
}
