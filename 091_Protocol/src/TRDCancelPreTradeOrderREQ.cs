/*
 * Defines a request whose only field of its own is a repeating group of items, each holding an
 * InternalAcctId and a SerialNo. The message's static constructor registers the base tags plus the
 * group's tag. The nested item type registers its two tags without base tags, which is why item
 * slots start at 0 while the message's group sits at slot 5. The group and its items are both
 * constructed with the same TAGNUM.
 */
namespace Protocol {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
    public sealed class TRDCancelPreTradeOrderREQ : Protocol.BusinessMessage<Protocol.TRDCancelPreTradeOrderREQ> {
        
        public const uint MSGCODE = 40033;
        
        static TRDCancelPreTradeOrderREQ() {
            lock (((System.Collections.ICollection)(QUABETRO.Component<Protocol.TRDCancelPreTradeOrderREQ>.FieldTagNums)).SyncRoot) {
                if ((QUABETRO.Component<Protocol.TRDCancelPreTradeOrderREQ>.FieldTagNums.Count == 0)) {
                    QUABETRO.Component<Protocol.TRDCancelPreTradeOrderREQ>.FieldTagNums.AddRange(Protocol.BusinessMessage<Protocol.TRDCancelPreTradeOrderREQ>.GetBaseFieldTags());
                    // Only the group's tag is added here, so the whole repeating block occupies
                    // the single slot read by CancelPreOrdersGroup.
                    QUABETRO.Component<Protocol.TRDCancelPreTradeOrderREQ>.FieldTagNums.AddRange(new System.Collections.Generic.List<ushort>(
                            new ushort[] {
                                    Protocol.FieldNumbers.CancelPreOrders}));
                }
            }
        }
        
        public TRDCancelPreTradeOrderREQ() : 
                base(Protocol.TRDCancelPreTradeOrderREQ.MSGCODE) {
        }
        
        protected override object NewObject() {
            return new Protocol.TRDCancelPreTradeOrderREQ();
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public Protocol.TRDCancelPreTradeOrderREQ.CancelPreOrders CancelPreOrdersGroup {
            get {
                return ((Protocol.TRDCancelPreTradeOrderREQ.CancelPreOrders)(this.StaticFields[5]));
            }
            set {
                // Unlike the scalar setters, this stores the group object itself in the slot.
                // Later changes to the assigned group are seen through the message, and assigning
                // null clears the slot.
                this.StaticFields[5] = value;
            }
        }
        
        [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
        public sealed class CancelPreOrders : QUABETRO.Group<Protocol.TRDCancelPreTradeOrderREQ.CancelPreOrders.CancelPreOrdersItem> {
            
            /// <summary>
            /// Converted from the CancelPreOrders field number. Both the group and every item pass
            /// it to their base constructors.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = ((QUABETRO.Tag)(Protocol.FieldNumbers.CancelPreOrders));
            /// <summary>
            /// Constructing an item here runs CancelPreOrdersItem's static constructor, so the item
            /// tag list is filled when this static field is initialized.
            /// </summary>
            static CancelPreOrdersItem item = new CancelPreOrdersItem();
            
            public CancelPreOrders() : 
                    base(TAGNUM) {
            }
            
            protected override object NewObject() {
                return new CancelPreOrders();
            }
            
            [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
            public sealed class CancelPreOrdersItem : QUABETRO.GroupItem<CancelPreOrdersItem> {
                
                static CancelPreOrdersItem() {
                    lock (((System.Collections.ICollection)(QUABETRO.Component<CancelPreOrdersItem>.FieldTagNums)).SyncRoot) {
                        // Items do not add GetBaseFieldTags, so their list holds only these two
                        // tags, and the properties below use slots 0 and 1.
                        if ((QUABETRO.Component<CancelPreOrdersItem>.FieldTagNums.Count == 0)) {
                            QUABETRO.Component<CancelPreOrdersItem>.FieldTagNums.AddRange(new System.Collections.Generic.List<ushort>(
                                    new ushort[] {
                                            Protocol.FieldNumbers.InternalAcctId,
                                            Protocol.FieldNumbers.SerialNo}));
                        }
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
                public QUABETRO.Int64Field InternalAcctId {
                    get {
                        return ((QUABETRO.Int64Field)(this.StaticFields[0]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Int64>(0, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
                public QUABETRO.Int64Field SerialNo {
                    get {
                        return ((QUABETRO.Int64Field)(this.StaticFields[1]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Int64>(1, value);
                    }
                }
                
                /// <summary>
                /// Inside the nested class, TAGNUM resolves to the enclosing group's field, so each
                /// item is tagged with the group's number rather than a tag of its own.
                /// </summary>
                public CancelPreOrdersItem() : 
                        base(TAGNUM) {
                }
                
                protected override object NewObject() {
                    return new CancelPreOrdersItem();
                }
            }
        }
    }
}
