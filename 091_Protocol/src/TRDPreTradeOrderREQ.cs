/*
 * Defines a request carrying Source and Channel flags plus a repeating group of order details,
 * each item holding sixteen fields for one order. The message's static constructor registers the
 * base tags followed by three tags of its own. The item's static constructor registers its sixteen
 * tags alone, so message properties use slots 5 to 7 and item properties use 0 to 15. Scalar
 * setters go through SetStaticFieldValue with a matching type argument, while the group setter
 * stores the group object directly. Items and their group are built with one shared TAGNUM.
 */
namespace Protocol {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
    public sealed class TRDPreTradeOrderREQ : Protocol.BusinessMessage<Protocol.TRDPreTradeOrderREQ> {
        
        /// <summary>
        /// Set on each instance through the base constructor. Instances from NewObject get it too,
        /// because they use the same parameterless constructor.
        /// </summary>
        public const uint MSGCODE = 40031;
        
        static TRDPreTradeOrderREQ() {
            lock (((System.Collections.ICollection)(QUABETRO.Component<Protocol.TRDPreTradeOrderREQ>.FieldTagNums)).SyncRoot) {
                // The Count check keeps a second run, or an already-filled list, from duplicating
                // tags. The lock covers the check and both adds together.
                if ((QUABETRO.Component<Protocol.TRDPreTradeOrderREQ>.FieldTagNums.Count == 0)) {
                    QUABETRO.Component<Protocol.TRDPreTradeOrderREQ>.FieldTagNums.AddRange(Protocol.BusinessMessage<Protocol.TRDPreTradeOrderREQ>.GetBaseFieldTags());
                    // This order mirrors the slots: Source at 5, Channel at 6 and the group at 7,
                    // matching each DataMember Order value.
                    QUABETRO.Component<Protocol.TRDPreTradeOrderREQ>.FieldTagNums.AddRange(new System.Collections.Generic.List<ushort>(
                            new ushort[] {
                                    Protocol.FieldNumbers.Source,
                                    Protocol.FieldNumbers.Channel,
                                    Protocol.FieldNumbers.PreOrderDetails}));
                }
            }
        }
        
        public TRDPreTradeOrderREQ() : 
                base(Protocol.TRDPreTradeOrderREQ.MSGCODE) {
        }
        
        /// <summary>
        /// Returns a new request built through the parameterless constructor, so base-class code
        /// receives this concrete type with MSGCODE set.
        /// </summary>
        protected override object NewObject() {
            return new Protocol.TRDPreTradeOrderREQ();
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.CharField Source {
            get {
                return ((QUABETRO.CharField)(this.StaticFields[5]));
            }
            set {
                // Keep the Char type argument in step with the CharField cast in the getter;
                // Channel below follows the same pairing at slot 6.
                base.SetStaticFieldValue<System.Char>(5, value);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public QUABETRO.CharField Channel {
            get {
                return ((QUABETRO.CharField)(this.StaticFields[6]));
            }
            set {
                base.SetStaticFieldValue<System.Char>(6, value);
            }
        }
        
        /// <summary>
        /// Because EmitDefaultValue is false, a message with no group assigned leaves this member
        /// out of data-contract output entirely.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public Protocol.TRDPreTradeOrderREQ.PreOrderDetails PreOrderDetailsGroup {
            get {
                return ((Protocol.TRDPreTradeOrderREQ.PreOrderDetails)(this.StaticFields[7]));
            }
            set {
                // Stores the group reference itself, so items added to the group after assignment
                // are part of the message. Assigning null clears the slot.
                this.StaticFields[7] = value;
            }
        }
        
        [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
        public sealed class PreOrderDetails : QUABETRO.Group<Protocol.TRDPreTradeOrderREQ.PreOrderDetails.PreOrderDetailsItem> {
            
            /// <summary>
            /// Built from the PreOrderDetails field number, the same tag the message lists for slot
            /// 7. The group and all its items share it.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = ((QUABETRO.Tag)(Protocol.FieldNumbers.PreOrderDetails));
            /// <summary>
            /// Creating this instance runs PreOrderDetailsItem's static constructor, filling the
            /// item tag list when this static field is initialized.
            /// </summary>
            static PreOrderDetailsItem item = new PreOrderDetailsItem();
            
            public PreOrderDetails() : 
                    base(TAGNUM) {
            }
            
            /// <summary>
            /// Returns a new group built with TAGNUM, so base-class code gets this exact group
            /// type.
            /// </summary>
            protected override object NewObject() {
                return new PreOrderDetails();
            }
            
            [System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
            public sealed class PreOrderDetailsItem : QUABETRO.GroupItem<PreOrderDetailsItem> {
                
                static PreOrderDetailsItem() {
                    lock (((System.Collections.ICollection)(QUABETRO.Component<PreOrderDetailsItem>.FieldTagNums)).SyncRoot) {
                        // No base tags are added for items, so the first item tag, InternalAcctId,
                        // sits at slot 0 rather than 5.
                        if ((QUABETRO.Component<PreOrderDetailsItem>.FieldTagNums.Count == 0)) {
                            // These sixteen tags are in slot order, from InternalAcctId at 0
                            // through OptionUsedAssureFlag at 15. The properties below read the
                            // same positions, so edit the list and the indexes together.
                            QUABETRO.Component<PreOrderDetailsItem>.FieldTagNums.AddRange(new System.Collections.Generic.List<ushort>(
                                    new ushort[] {
                                            Protocol.FieldNumbers.InternalAcctId,
                                            Protocol.FieldNumbers.RegID,
                                            Protocol.FieldNumbers.F_hedgeFlag,
                                            Protocol.FieldNumbers.ExchID,
                                            Protocol.FieldNumbers.StkID,
                                            Protocol.FieldNumbers.BSType,
                                            Protocol.FieldNumbers.OCFlag,
                                            Protocol.FieldNumbers.MktOrderFlag,
                                            Protocol.FieldNumbers.OrderTypeFlag,
                                            Protocol.FieldNumbers.OrderTypeDetailFlag,
                                            Protocol.FieldNumbers.OrderPrice,
                                            Protocol.FieldNumbers.OrderQty,
                                            Protocol.FieldNumbers.F_MatchCondition,
                                            Protocol.FieldNumbers.F_OrderPriceType,
                                            Protocol.FieldNumbers.StopPrice,
                                            Protocol.FieldNumbers.OptionUsedAssureFlag}));
                        }
                    }
                }
                
                /// <summary>
                /// Order=0 equals the slot index, as it does for every item property here, so the
                /// serialized order matches the tag list.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
                public QUABETRO.Int64Field InternalAcctId {
                    get {
                        return ((QUABETRO.Int64Field)(this.StaticFields[0]));
                    }
                    set {
                        // Each item setter passes the type argument that matches its field class:
                        // Int64 here, String for StringField, Char for CharField, and Double and
                        // Int16 for the rest.
                        base.SetStaticFieldValue<System.Int64>(0, value);
                    }
                }
                
                /// <summary>
                /// RegID, F_hedgeFlag and StkID are strings, while ExchID between them is a single
                /// Char, as it is in GWSetOptionExeAgreementREQ.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
                public QUABETRO.StringField RegID {
                    get {
                        return ((QUABETRO.StringField)(this.StaticFields[1]));
                    }
                    set {
                        base.SetStaticFieldValue<System.String>(1, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
                public QUABETRO.StringField F_hedgeFlag {
                    get {
                        return ((QUABETRO.StringField)(this.StaticFields[2]));
                    }
                    set {
                        base.SetStaticFieldValue<System.String>(2, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
                public QUABETRO.CharField ExchID {
                    get {
                        // The cast yields null if slot 3 is null and throws InvalidCastException
                        // if another field class sits there.
                        return ((QUABETRO.CharField)(this.StaticFields[3]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Char>(3, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
                public QUABETRO.StringField StkID {
                    get {
                        return ((QUABETRO.StringField)(this.StaticFields[4]));
                    }
                    set {
                        base.SetStaticFieldValue<System.String>(4, value);
                    }
                }
                
                /// <summary>
                /// BSType, OCFlag and MktOrderFlag are one-character fields at slots 5 to 7.
                /// OrderTypeFlag and OrderTypeDetailFlag after them are strings.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
                public QUABETRO.CharField BSType {
                    get {
                        return ((QUABETRO.CharField)(this.StaticFields[5]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Char>(5, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
                public QUABETRO.CharField OCFlag {
                    get {
                        return ((QUABETRO.CharField)(this.StaticFields[6]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Char>(6, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
                public QUABETRO.CharField MktOrderFlag {
                    get {
                        return ((QUABETRO.CharField)(this.StaticFields[7]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Char>(7, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
                public QUABETRO.StringField OrderTypeFlag {
                    get {
                        return ((QUABETRO.StringField)(this.StaticFields[8]));
                    }
                    set {
                        base.SetStaticFieldValue<System.String>(8, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
                public QUABETRO.StringField OrderTypeDetailFlag {
                    get {
                        return ((QUABETRO.StringField)(this.StaticFields[9]));
                    }
                    set {
                        base.SetStaticFieldValue<System.String>(9, value);
                    }
                }
                
                /// <summary>
                /// OrderPrice and StopPrice are the item's two Double fields. OrderQty between them
                /// is a whole-number Int64.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
                public QUABETRO.DoubleField OrderPrice {
                    get {
                        return ((QUABETRO.DoubleField)(this.StaticFields[10]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Double>(10, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
                public QUABETRO.Int64Field OrderQty {
                    get {
                        return ((QUABETRO.Int64Field)(this.StaticFields[11]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Int64>(11, value);
                    }
                }
                
                /// <summary>
                /// F_MatchCondition and F_OrderPriceType are string fields at slots 12 and 13,
                /// ahead of StopPrice.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
                public QUABETRO.StringField F_MatchCondition {
                    get {
                        return ((QUABETRO.StringField)(this.StaticFields[12]));
                    }
                    set {
                        base.SetStaticFieldValue<System.String>(12, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
                public QUABETRO.StringField F_OrderPriceType {
                    get {
                        return ((QUABETRO.StringField)(this.StaticFields[13]));
                    }
                    set {
                        base.SetStaticFieldValue<System.String>(13, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
                public QUABETRO.DoubleField StopPrice {
                    get {
                        return ((QUABETRO.DoubleField)(this.StaticFields[14]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Double>(14, value);
                    }
                }
                
                /// <summary>
                /// OptionUsedAssureFlag is the item's only Int16 field and takes the last slot, 15.
                /// A new item field would go at 16, with its tag appended to the list above.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
                public QUABETRO.Int16Field OptionUsedAssureFlag {
                    get {
                        return ((QUABETRO.Int16Field)(this.StaticFields[15]));
                    }
                    set {
                        base.SetStaticFieldValue<System.Int16>(15, value);
                    }
                }
                
                /// <summary>
                /// TAGNUM resolves to the enclosing PreOrderDetails field, so every item is tagged
                /// with the group's number.
                /// </summary>
                public PreOrderDetailsItem() : 
                        base(TAGNUM) {
                }
                
                /// <summary>
                /// Gives base-class code a new item of this exact type, built through the
                /// constructor above so it carries TAGNUM.
                /// </summary>
                protected override object NewObject() {
                    return new PreOrderDetailsItem();
                }
            }
        }
    }
}
