/*
 * Defines the request and answer messages for fetching information about one instrument. The
 * request names a source, an exchange, an instrument and a category. The answer echoes the source,
 * exchange and instrument at the same slots, 5 to 7, and puts a repeating group of category
 * entries at slot 8. Each class fills its shared tag list once in a static constructor, base tags
 * first for the two messages. The answer code 87002 is the request code plus one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 债券信息获取请求
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class MKTGetStkInfomationReq : BusinessMessage<MKTGetStkInfomationReq>
    {
        /// <summary>
        /// Hides the base constant and is passed to the base constructor, so every instance is
        /// stamped with 87001.
        /// </summary>
        public new const uint MSGCODE = 87001;
        static MKTGetStkInfomationReq()
        {
            // Component<MKTGetStkInfomationReq> is its own closed generic type, so this list
            // belongs to this request alone; the empty check under the lock adds the tags only
            // once.
            lock(Component<MKTGetStkInfomationReq>.FieldTagNums.SyncRoot)
            {
                if(Component<MKTGetStkInfomationReq>.FieldTagNums.Count == 0)
                {
                    Component<MKTGetStkInfomationReq>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // These four tags follow the base tags in this order, matching slots 5 to 8 in
                    // the accessors below.
                    Component<MKTGetStkInfomationReq>.FieldTagNums.AddRange(new List<ushort>{ 
					  FieldNumbers.InfoSource
					,FieldNumbers.ExchID
					,FieldNumbers.StkID
					,FieldNumbers.CategoryName
				    });
                }
            }
        }
        public MKTGetStkInfomationReq()
            : base(MSGCODE) {}
        /// <summary>
        /// Returns a fresh empty request of this concrete type for the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetStkInfomationReq();
        }
		
		/// <summary>
		/// EmitDefaultValue = false lets the data contract serializer leave this member out while
		/// it is null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public StringField InfoSource
        {
            get{ return (StringField)StaticFields[5]; }
            set{ SetStaticFieldValue(5, value); }
        }
		
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public CharField ExchID
        {
            get{ return (CharField)StaticFields[6]; }
            set{ SetStaticFieldValue(6, value); }
        }
		
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public StringField StkID
        {
            get{ return (StringField)StaticFields[7]; }
            set{ SetStaticFieldValue(7, value); }
        }
		
		/// <summary>
		/// CategoryName takes slot 8 here; in the answer, slot 8 holds the category group instead.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
        public StringField CategoryName
        {
            get{ return (StringField)StaticFields[8]; }
            set{ SetStaticFieldValue(8, value); }
        }
    }
    /// <summary>
    /// 债券信息获取响应
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class MKTGetStkInfomationANS : BusinessMessage<MKTGetStkInfomationANS>
    {
        public new const uint MSGCODE = 87002;
        static MKTGetStkInfomationANS()
        {
            lock(Component<MKTGetStkInfomationANS>.FieldTagNums.SyncRoot)
            {
                if(Component<MKTGetStkInfomationANS>.FieldTagNums.Count == 0)
                {
                    Component<MKTGetStkInfomationANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // The first three tags repeat the request's, so the same properties sit at the
                    // same slots in both messages.
                    Component<MKTGetStkInfomationANS>.FieldTagNums.AddRange(new List<ushort>{ 
					  FieldNumbers.InfoSource
					,FieldNumbers.ExchID
					,FieldNumbers.StkID
					,FieldNumbers.StkInfomation
				    });
                }
            }
        }
        public MKTGetStkInfomationANS()
            : base(MSGCODE) {}
        protected override object NewObject()
        {
            return new MKTGetStkInfomationANS();
        }
		
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public StringField InfoSource
        {
            get{ return (StringField)StaticFields[5]; }
            set{ SetStaticFieldValue(5, value); }
        }
		
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public CharField ExchID
        {
            get{ return (CharField)StaticFields[6]; }
            set{ SetStaticFieldValue(6, value); }
        }
		
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public StringField StkID
        {
            get{ return (StringField)StaticFields[7]; }
            set{ SetStaticFieldValue(7, value); }
        }
		
		/// <summary>
		/// The whole category list lives in slot 8 as one group object.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
		public StkInfomation StkInfomationGroup
        {
            get{ return (StkInfomation)StaticFields[8]; }
            // Written straight into the slot instead of through SetStaticFieldValue as the scalar
            // properties are.
            set{ StaticFields[8] = value; }
        }
        
        [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
        public sealed class StkInfomation : Group<StkInfomation.StkInfomationItem>
        {
            /// <summary>
            /// Uses the StkInfomation field number, the same tag the answer registers for this
            /// group.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.StkInfomation;
            /// <summary>
            /// Building one item when this group type initializes runs the item's static
            /// constructor, so its tag list is ready.
            /// </summary>
            static StkInfomationItem item = new StkInfomationItem();
            public StkInfomation()
                : base(TAGNUM) {}
            protected override object NewObject()
            {
                return new StkInfomation();
            }
            [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
            public sealed class StkInfomationItem : GroupItem<StkInfomationItem>
            {
                static StkInfomationItem()
                {
                    lock(Component<StkInfomationItem>.FieldTagNums.SyncRoot)
                    {
                        if(Component<StkInfomationItem>.FieldTagNums.Count == 0)
                        {
                            // With no base tags, sortSerial is slot 0, CategoryName slot 1 and
                            // CategoryInfomation slot 2.
                            Component<StkInfomationItem>.FieldTagNums.AddRange(new List<ushort>{ 
							  FieldNumbers.sortSerial
							,FieldNumbers.CategoryName
							,FieldNumbers.CategoryInfomation
						        });
                        }
                    }
                }
				
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
                public Int32Field sortSerial
                {
                get{ return (Int32Field)StaticFields[0]; }
                set{ SetStaticFieldValue(0, value); }
                }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
                public StringField CategoryName
                {
                get{ return (StringField)StaticFields[1]; }
                set{ SetStaticFieldValue(1, value); }
                }

				/// <summary>
				/// Carries the category content as a LongBinaryField; the cast in the getter throws
				/// if the slot holds another field type.
				/// </summary>
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
                public LongBinaryField CategoryInfomation
                {
                get{ return (LongBinaryField)StaticFields[2]; }
                set{ SetStaticFieldValue(2, value); }
                }

                /// <summary>
                /// TAGNUM is found in the enclosing StkInfomation class, so each item carries the
                /// group's tag.
                /// </summary>
                public StkInfomationItem()
                    : base(TAGNUM) {}
                protected override object NewObject()
                {
                    return new StkInfomationItem();
                }
            }
        }
    }
}
