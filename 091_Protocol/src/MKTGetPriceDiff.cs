/*
 * Defines the request and answer messages for fetching price difference rates. The request holds
 * only a QuotationSource string. The answer nests two levels of repeating groups: a PriceDiffSet
 * whose items each carry their own PriceDiffGroup list of price bands. Every message, group item
 * and nested item class fills its own tag list once in a static constructor, and each property
 * maps to the StaticFields slot given by its DataMember Order. The codes 89003 and 89004 pair the
 * request with its answer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 行情获取补差率请求
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class MKTGetPriceDiffReq : BusinessMessage<MKTGetPriceDiffReq>
    {
        /// <summary>
        /// Hides the base constant and is handed to the base constructor, so every request created
        /// here carries 89003.
        /// </summary>
        public new const uint MSGCODE = 89003;
        static MKTGetPriceDiffReq()
        {
            // The closed generic Component<MKTGetPriceDiffReq> gives this type its own tag list;
            // the lock with the Count check lets the fill happen only when the list is still
            // empty.
            lock(Component<MKTGetPriceDiffReq>.FieldTagNums.SyncRoot)
            {
                if(Component<MKTGetPriceDiffReq>.FieldTagNums.Count == 0)
                {
                    // Base tags are added first, and the own QuotationSource tag follows them.
                    Component<MKTGetPriceDiffReq>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<MKTGetPriceDiffReq>.FieldTagNums.AddRange(new List<ushort>{ 
					  FieldNumbers.QuotationSource
				    });
                }
            }
        }
        public MKTGetPriceDiffReq()
            : base(MSGCODE) {}
        /// <summary>
        /// Returns a new empty request of this exact sealed type for the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetPriceDiffReq();
        }
		
		/// <summary>
		/// Slot 5 matches Order = 5; the getter's cast throws if that slot holds a different field
		/// type.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public StringField QuotationSource
        {
            get{ return (StringField)StaticFields[5]; }
            set{ SetStaticFieldValue(5, value); }
        }
    }
    /// <summary>
    /// 行情获取补差率响应
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class MKTGetPriceDiffANS : BusinessMessage<MKTGetPriceDiffANS>
    {
        public new const uint MSGCODE = 89004;
        static MKTGetPriceDiffANS()
        {
            lock(Component<MKTGetPriceDiffANS>.FieldTagNums.SyncRoot)
            {
                if(Component<MKTGetPriceDiffANS>.FieldTagNums.Count == 0)
                {
                    // The answer registers the base tags and then just one tag, the outer
                    // PriceDiffSet group.
                    Component<MKTGetPriceDiffANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<MKTGetPriceDiffANS>.FieldTagNums.AddRange(new List<ushort>{ 
					  FieldNumbers.PriceDiffSet
				    });
                }
            }
        }
        public MKTGetPriceDiffANS()
            : base(MSGCODE) {}
        protected override object NewObject()
        {
            return new MKTGetPriceDiffANS();
        }
		
		/// <summary>
		/// The outer group object is kept whole in slot 5 of the answer.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
		public PriceDiffSet PriceDiffSetGroup
        {
            get{ return (PriceDiffSet)StaticFields[5]; }
            // The group is assigned straight into the slot rather than through SetStaticFieldValue
            // as the scalar properties are.
            set{ StaticFields[5] = value; }
        }
        
        [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
        public sealed class PriceDiffSet : Group<PriceDiffSet.PriceDiffSetItem>
        {
            /// <summary>
            /// Uses the PriceDiffSet field number, which matches the tag registered by the answer.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.PriceDiffSet;
            /// <summary>
            /// Building one item when this group type initializes runs PriceDiffSetItem's static
            /// constructor, so that tag list exists before items are used.
            /// </summary>
            static PriceDiffSetItem item = new PriceDiffSetItem();
            public PriceDiffSet()
                : base(TAGNUM) {}
            protected override object NewObject()
            {
                return new PriceDiffSet();
            }
            [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
            public sealed class PriceDiffSetItem : GroupItem<PriceDiffSetItem>
            {
                static PriceDiffSetItem()
                {
                    lock(Component<PriceDiffSetItem>.FieldTagNums.SyncRoot)
                    {
                        if(Component<PriceDiffSetItem>.FieldTagNums.Count == 0)
                        {
                            // With no base tags, Version takes slot 0 and the nested
                            // PriceDiffGroup tag comes last at slot 6, matching the accessors
                            // below.
                            Component<PriceDiffSetItem>.FieldTagNums.AddRange(new List<ushort>{ 
							  FieldNumbers.Version
							,FieldNumbers.ExchID
							,FieldNumbers.PriceDiffCode
							,FieldNumbers.MinOrderPrice
							,FieldNumbers.MaxOrderPrice
							,FieldNumbers.StartPrice
							,FieldNumbers.PriceDiffGroup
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
                public StringField PriceDiffCode
                {
                get{ return (StringField)StaticFields[2]; }
                set{ SetStaticFieldValue(2, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
                public DoubleField MinOrderPrice
                {
                get{ return (DoubleField)StaticFields[3]; }
                set{ SetStaticFieldValue(3, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
                public DoubleField MaxOrderPrice
                {
                get{ return (DoubleField)StaticFields[4]; }
                set{ SetStaticFieldValue(4, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
                public DoubleField StartPrice
                {
                get{ return (DoubleField)StaticFields[5]; }
                set{ SetStaticFieldValue(5, value); }
                }
				
				/// <summary>
				/// Each outer item holds its own inner group, so one answer can carry a list of
				/// bands for every price difference code.
				/// </summary>
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
				public PriceDiffGroup PriceDiffGroupGroup
                {
                    get{ return (PriceDiffGroup)StaticFields[6]; }
                    // Stores the inner group object directly into slot 6, bypassing
                    // SetStaticFieldValue.
                    set{ StaticFields[6] = value; }
                }

                /// <summary>
                /// The name TAGNUM is found in the enclosing PriceDiffSet class here, since the
                /// nested PriceDiffGroup's TAGNUM is not in scope at this level.
                /// </summary>
                public PriceDiffSetItem()
                    : base(TAGNUM) {}
                protected override object NewObject()
                {
                    return new PriceDiffSetItem();
                }
				
				[global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
				public sealed class PriceDiffGroup : Group<PriceDiffGroup.PriceDiffGroupItem>
				{
					/// <summary>
					/// This inner TAGNUM hides the outer PriceDiffSet.TAGNUM for code nested inside
					/// PriceDiffGroup.
					/// </summary>
					public static readonly Tag TAGNUM = (Tag)FieldNumbers.PriceDiffGroup;
					/// <summary>
					/// Creating one inner item while this type initializes runs
					/// PriceDiffGroupItem's static constructor and fills its tag list.
					/// </summary>
					static PriceDiffGroupItem item = new PriceDiffGroupItem();
					public PriceDiffGroup()
						: base(TAGNUM) {}
					protected override object NewObject()
					{
						return new PriceDiffGroup();
					}
					[global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
					public sealed class PriceDiffGroupItem : GroupItem<PriceDiffGroupItem>
					{
						static PriceDiffGroupItem()
						{
							lock(Component<PriceDiffGroupItem>.FieldTagNums.SyncRoot)
							{
								if(Component<PriceDiffGroupItem>.FieldTagNums.Count == 0)
								{
									// Four tags in this order give GroupId slot 0, GroupEndPrice
									// slot 1, GroupStartPrice slot 2 and PriceDiffUnit slot 3.
									Component<PriceDiffGroupItem>.FieldTagNums.AddRange(new List<ushort>{ 
									  FieldNumbers.GroupId
									,FieldNumbers.GroupEndPrice
									,FieldNumbers.GroupStartPrice
									,FieldNumbers.PriceDiffUnit
									        });
								}
							}
						}
						
						[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
						public Int32Field GroupId
						{
						get{ return (Int32Field)StaticFields[0]; }
						set{ SetStaticFieldValue(0, value); }
						}

						[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
						public DoubleField GroupEndPrice
						{
						get{ return (DoubleField)StaticFields[1]; }
						set{ SetStaticFieldValue(1, value); }
						}

						/// <summary>
						/// The start price sits after the end price, at slot 2, because the tag
						/// list and the Order values put it there.
						/// </summary>
						[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
						public DoubleField GroupStartPrice
						{
						get{ return (DoubleField)StaticFields[2]; }
						set{ SetStaticFieldValue(2, value); }
						}

						[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
						public DoubleField PriceDiffUnit
						{
						get{ return (DoubleField)StaticFields[3]; }
						set{ SetStaticFieldValue(3, value); }
						}
					
						/// <summary>
						/// TAGNUM resolves to PriceDiffGroup.TAGNUM, the nearest enclosing
						/// declaration, so inner items carry the inner group's tag, not the outer
						/// one.
						/// </summary>
						public PriceDiffGroupItem()
						    : base(TAGNUM) {}
						protected override object NewObject()
						{
						    return new PriceDiffGroupItem();
						}
					}
				}
            }
        }
    }
}
