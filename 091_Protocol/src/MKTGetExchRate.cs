/*
 * Defines the request and answer messages for fetching exchange rates; the request carries one
 * QuotationSource string. The answer carries a repeating group with one item per rate entry. Each
 * message class fills its shared tag list once in its static constructor, base tags first and then
 * its own tags. Each property reads or writes one slot of StaticFields, and the slot number
 * matches the DataMember Order value. The answer code 89002 is the request code 89001 plus one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 行情获取汇率信息请求
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class MKTGetExchRateReq : BusinessMessage<MKTGetExchRateReq>
    {
        /// <summary>
        /// Declared with new so it hides the base class constant, and passed to the base
        /// constructor to stamp every instance with this message code.
        /// </summary>
        public new const uint MSGCODE = 89001;
        /// <summary>
        /// FieldTagNums belongs to the closed generic Component&lt;MKTGetExchRateReq&gt;, so this
        /// list serves only this message type; the lock and the empty check keep the tags from
        /// being added twice.
        /// </summary>
        static MKTGetExchRateReq()
        {
            lock(Component<MKTGetExchRateReq>.FieldTagNums.SyncRoot)
            {
                if(Component<MKTGetExchRateReq>.FieldTagNums.Count == 0)
                {
                    // Base tags go in before this message's own tag, so QuotationSource comes
                    // after them in the list.
                    Component<MKTGetExchRateReq>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<MKTGetExchRateReq>.FieldTagNums.AddRange(new List<ushort>{ 
					  FieldNumbers.QuotationSource
				    });
                }
            }
        }
        /// <summary>
        /// Every instance is built with MSGCODE, so a parameterless construction is enough to get a
        /// correctly coded request.
        /// </summary>
        public MKTGetExchRateReq()
            : base(MSGCODE) {}
        /// <summary>
        /// Returns a fresh empty instance of this sealed type, so the base class gets this concrete
        /// type rather than a base type.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetExchRateReq();
        }
		
		/// <summary>
		/// EmitDefaultValue = false makes the data contract serializer skip this member when it
		/// holds null; the cast in the getter throws if slot 5 holds another field type.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public StringField QuotationSource
        {
            get{ return (StringField)StaticFields[5]; }
            set{ SetStaticFieldValue(5, value); }
        }
    }
    /// <summary>
    /// 行情获取汇率信息响应
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class MKTGetExchRateANS : BusinessMessage<MKTGetExchRateANS>
    {
        public new const uint MSGCODE = 89002;
        static MKTGetExchRateANS()
        {
            lock(Component<MKTGetExchRateANS>.FieldTagNums.SyncRoot)
            {
                if(Component<MKTGetExchRateANS>.FieldTagNums.Count == 0)
                {
                    // Same pattern as the request: base tags first, then the single ExchRateSet
                    // group tag.
                    Component<MKTGetExchRateANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<MKTGetExchRateANS>.FieldTagNums.AddRange(new List<ushort>{ 
					  FieldNumbers.ExchRateSet
				    });
                }
            }
        }
        public MKTGetExchRateANS()
            : base(MSGCODE) {}
        protected override object NewObject()
        {
            return new MKTGetExchRateANS();
        }
		
		/// <summary>
		/// The whole rate list sits in slot 5 as one group object.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
		public ExchRateSet ExchRateSetGroup
        {
            get{ return (ExchRateSet)StaticFields[5]; }
            // Unlike the scalar setters, this stores the group object straight into the slot
            // instead of going through SetStaticFieldValue.
            set{ StaticFields[5] = value; }
        }
        
        [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
        public sealed class ExchRateSet : Group<ExchRateSet.ExchRateSetItem>
        {
            /// <summary>
            /// The group's tag is the ExchRateSet field number, the same number registered in the
            /// answer's tag list.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.ExchRateSet;
            /// <summary>
            /// Creating one item while this group type initializes runs the item's static
            /// constructor, so the item tag list is filled by then.
            /// </summary>
            static ExchRateSetItem item = new ExchRateSetItem();
            public ExchRateSet()
                : base(TAGNUM) {}
            protected override object NewObject()
            {
                return new ExchRateSet();
            }
            [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
            public sealed class ExchRateSetItem : GroupItem<ExchRateSetItem>
            {
                static ExchRateSetItem()
                {
                    lock(Component<ExchRateSetItem>.FieldTagNums.SyncRoot)
                    {
                        if(Component<ExchRateSetItem>.FieldTagNums.Count == 0)
                        {
                            // The list has no base tags, so slots start at 0 and follow this
                            // order: Version at 0 through OccurTime at 6.
                            Component<ExchRateSetItem>.FieldTagNums.AddRange(new List<ushort>{ 
							  FieldNumbers.Version
							,FieldNumbers.ExchID
							,FieldNumbers.BuyExchRate
							,FieldNumbers.SellExchRate
							,FieldNumbers.ExchRate
							,FieldNumbers.CurrencyID
							,FieldNumbers.OccurTime
						        });
                        }
                    }
                }
				
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
                public StringField Version
                {
                get{ return (StringField)StaticFields[0]; }
                set{ SetStaticFieldValue(0, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
                public CharField ExchID
                {
                get{ return (CharField)StaticFields[1]; }
                set{ SetStaticFieldValue(1, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
                public DoubleField BuyExchRate
                {
                get{ return (DoubleField)StaticFields[2]; }
                set{ SetStaticFieldValue(2, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
                public DoubleField SellExchRate
                {
                get{ return (DoubleField)StaticFields[3]; }
                set{ SetStaticFieldValue(3, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
                public DoubleField ExchRate
                {
                get{ return (DoubleField)StaticFields[4]; }
                set{ SetStaticFieldValue(4, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
                public StringField CurrencyID
                {
                get{ return (StringField)StaticFields[5]; }
                set{ SetStaticFieldValue(5, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
                public Int64Field OccurTime
                {
                get{ return (Int64Field)StaticFields[6]; }
                set{ SetStaticFieldValue(6, value); }
                }

                /// <summary>
                /// TAGNUM here is found in the enclosing ExchRateSet class, so each item carries
                /// the group's tag.
                /// </summary>
                public ExchRateSetItem()
                    : base(TAGNUM) {}
                protected override object NewObject()
                {
                    return new ExchRateSetItem();
                }
            }
        }
    }
}
