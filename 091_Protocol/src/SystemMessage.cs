/*
 * Defines protocol message types as data contracts on a generic BusinessMessage base, with one
 * repeating group type nested in GWThirdSystemsANS. Each message passes its MSGCODE to the base
 * constructor and fills its inherited FieldTagNums list in a static constructor: first the base
 * tags, then its own tags. Typed properties read and write numbered slots of StaticFields,
 * starting at slot 5 and following the same order as those tags. The group GWThirdSystemsANS
 * carries uses items with their own tag list and slots from 0. NewObject overrides return a fresh
 * instance of the concrete type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol {
    /// <summary>
    /// Message with no fields of its own, so all of its content comes from the base tags and its
    /// MSGCODE.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class NetHeartbeat : BusinessMessage<NetHeartbeat>
    {
		/// <summary>
		/// The lock on the list's SyncRoot makes the emptiness check and the fill one step for any
		/// code that locks the same object. The Count == 0 test keeps an already filled list from
		/// getting the base tags a second time.
		/// </summary>
		static NetHeartbeat()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// An empty initializer, so this type adds no tags beyond those from
					// GetBaseFieldTags.
					FieldTagNums.AddRange(new List<ushort> {

					});
				}
			}
		}

		/// <summary>
		/// Every instance gets MSGCODE through the base constructor, so the code cannot be set per
		/// instance.
		/// </summary>
		public NetHeartbeat() : base(MSGCODE)
		{
		}

		/// <summary>
		/// Returns an empty instance built through the public constructor, so it carries this
		/// type's MSGCODE rather than the base type's.
		/// </summary>
		protected override object NewObject()
		{
			return new NetHeartbeat();
		}
        /// <summary>
        /// A const, so it is compiled into every caller that reads it, and changing it means
        /// rebuilding those callers too.
        /// </summary>
        public const uint MSGCODE = 99994u;
	}
    /// <summary>
    /// Same shape as NetHeartbeat: no own tags and no properties. Only MSGCODE tells the two apart.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class BizAckMsg : BusinessMessage<BizAckMsg>
    {
		static BizAckMsg()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {

					});
				}
			}
		}

		public BizAckMsg() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new BizAckMsg();
		}
        public const uint MSGCODE = 99996u;
	}
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class GWSeqNo : BusinessMessage<GWSeqNo>
    {
		/// <summary>
		/// Adds one own tag, SequenceNo, which the property below reads and writes at slot 5.
		/// </summary>
		static GWSeqNo()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.SequenceNo,
					});
				}
			}
		}

		public GWSeqNo() : base(MSGCODE)
		{
		}

        /// <summary>
        /// The StaticFields index and the DataMember Order are both 5. With EmitDefaultValue false,
        /// the serializer leaves the member out while it holds its default value.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
		public Int32Field SequenceNo
		{
		    // The explicit cast throws InvalidCastException if slot 5 holds an object of another
		    // type. A null slot comes back as null.
		    get {return (Int32Field)StaticFields[5];} 
		    // Writes go through SetStaticFieldValue with the same index the getter reads.
		    set { SetStaticFieldValue(5, value);}
		}
		protected override object NewObject()
		{
			return new GWSeqNo();
		}
        public const uint MSGCODE = 1020017u;
	}
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class GWThirdSystemsANS : BusinessMessage<GWThirdSystemsANS>
    {
		/// <summary>
		/// Registers the group's tag, the same FieldNumbers value that GWThirdSystems.TAGNUM is
		/// built from.
		/// </summary>
		static GWThirdSystemsANS()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.GWThirdSystems,
					});
				}
			}
		}

		public GWThirdSystemsANS() : base(MSGCODE)
		{
		}

        /// <summary>
        /// Holds the whole repeating group in slot 5, not a single scalar value.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
		public GWThirdSystems GWThirdSystemsGroup
		{
		    get {return (GWThirdSystems)StaticFields[5];} 
		    // Stores the group object straight into slot 5, not through SetStaticFieldValue as the
		    // scalar properties in this document do.
		    set { StaticFields[5] = value;}
		}
		protected override object NewObject()
		{
			return new GWThirdSystemsANS();
		}
        /// <summary>
        /// A repeating group whose element type is GWThirdSystemsItem, nested so that its tag and
        /// item type are kept with the message that carries it.
        /// </summary>
        [DataContract(Namespace = "http://schemas.example/Protocol")]
        public sealed class GWThirdSystems : Group<GWThirdSystems.GWThirdSystemsItem>
        {
            /// <summary>
            /// The group identifies itself to the base by TAGNUM, the tag also listed in the
            /// message's FieldTagNums.
            /// </summary>
            public GWThirdSystems() : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new GWThirdSystems();
            }

            /// <summary>
            /// Converts the numeric field number to Tag once. Both the group and each item
            /// constructor use this same value.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.GWThirdSystems;
            private static GWThirdSystemsItem item = new GWThirdSystemsItem();
            [DataContract(Namespace = "http://schemas.example/Protocol")]
            public sealed class GWThirdSystemsItem : GroupItem<GWThirdSystemsItem>
            {
                /// <summary>
                /// Unlike the message types, the item list leaves out GetBaseFieldTags and holds
                /// only the two item tags, ThirdSystemId and TradeDate.
                /// </summary>
                static GWThirdSystemsItem()
                {
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.ThirdSystemId,
						FieldNumbers.TradeDate,
					});
                        }
                    }
                }

                /// <summary>
                /// Item slots start at 0, not 5, because no base tags come before them.
                /// ThirdSystemId is slot 0 and TradeDate is slot 1.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField ThirdSystemId
                {
                    get { return (StringField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 1)]
                public Int32Field TradeDate
                {
                    get { return (Int32Field)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                /// <summary>
                /// Each item is created with its group's tag, so items and group agree on which
                /// field they belong to.
                /// </summary>
                public GWThirdSystemsItem() : base(GWThirdSystems.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new GWThirdSystemsItem();
                }
            }
        }
        public const uint MSGCODE = 1020020u;
	}
    /// <summary>
    /// Request carrying a single ThirdSystemId, in slot 5.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class GWThirdSystemStatusREQ : BusinessMessage<GWThirdSystemStatusREQ>
    {
		/// <summary>
		/// Own tags are ThirdSystemId only. The property below uses slot 5 for it.
		/// </summary>
		static GWThirdSystemStatusREQ()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.ThirdSystemId,
					});
				}
			}
		}

		public GWThirdSystemStatusREQ() : base(MSGCODE)
		{
		}

        [DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField ThirdSystemId
		{
		    get {return (StringField)StaticFields[5];} 
		    set { SetStaticFieldValue(5, value);}
		}
		protected override object NewObject()
		{
			return new GWThirdSystemStatusREQ();
		}
        public const uint MSGCODE = 1020021u;
	}
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class GWThirdSystemStatusANS : BusinessMessage<GWThirdSystemStatusANS>
    {
		/// <summary>
		/// Own tags in order are ThirdSystemId, TradeDate and SysStatus, in slots 5, 6 and 7. For
		/// example, SysStatus is the third listed tag and lives in slot 5 + 2 = 7.
		/// </summary>
		static GWThirdSystemStatusANS()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.ThirdSystemId,
						FieldNumbers.TradeDate,
						FieldNumbers.SysStatus,
					});
				}
			}
		}

		public GWThirdSystemStatusANS() : base(MSGCODE)
		{
		}

        /// <summary>
        /// ThirdSystemId here is the same tag as in the request, but it lives in this class's own
        /// slot 5.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField ThirdSystemId
		{
		    get {return (StringField)StaticFields[5];} 
		    set { SetStaticFieldValue(5, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 6)]
		public Int32Field TradeDate
		{
		    get {return (Int32Field)StaticFields[6];} 
		    set { SetStaticFieldValue(6, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 7)]
		public Int32Field SysStatus
		{
		    get {return (Int32Field)StaticFields[7];} 
		    set { SetStaticFieldValue(7, value);}
		}
		protected override object NewObject()
		{
			return new GWThirdSystemStatusANS();
		}
        public const uint MSGCODE = 1020022u;
	}
    /// <summary>
    /// Request and answer of this pair list the same two tags and use the same slots 5 and 6. They
    /// differ only in MSGCODE.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class GWOrderExecutionSubcriptionREQ : BusinessMessage<GWOrderExecutionSubcriptionREQ>
    {
		static GWOrderExecutionSubcriptionREQ()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.ThirdSystemId,
						FieldNumbers.SequenceNo,
					});
				}
			}
		}

		public GWOrderExecutionSubcriptionREQ() : base(MSGCODE)
		{
		}

        [DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField ThirdSystemId
		{
		    get {return (StringField)StaticFields[5];} 
		    set { SetStaticFieldValue(5, value);}
		}
        /// <summary>
        /// Slot 6, after ThirdSystemId in slot 5, matching the order of the tag list above.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
		public Int32Field SequenceNo
		{
		    get {return (Int32Field)StaticFields[6];} 
		    set { SetStaticFieldValue(6, value);}
		}
		protected override object NewObject()
		{
			return new GWOrderExecutionSubcriptionREQ();
		}
        public const uint MSGCODE = 1020023u;
	}
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class GWOrderExecutionSubcriptionANS : BusinessMessage<GWOrderExecutionSubcriptionANS>
    {
		/// <summary>
		/// Mirrors the request's tag list exactly, so both sides use ThirdSystemId at 5 and
		/// SequenceNo at 6.
		/// </summary>
		static GWOrderExecutionSubcriptionANS()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.ThirdSystemId,
						FieldNumbers.SequenceNo,
					});
				}
			}
		}

		public GWOrderExecutionSubcriptionANS() : base(MSGCODE)
		{
		}

        [DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField ThirdSystemId
		{
		    get {return (StringField)StaticFields[5];} 
		    set { SetStaticFieldValue(5, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 6)]
		public Int32Field SequenceNo
		{
		    get {return (Int32Field)StaticFields[6];} 
		    set { SetStaticFieldValue(6, value);}
		}
		protected override object NewObject()
		{
			return new GWOrderExecutionSubcriptionANS();
		}
        public const uint MSGCODE = 1020024u;
	}
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class GWAcctLogonStatusREQ : BusinessMessage<GWAcctLogonStatusREQ>
    {
		/// <summary>
		/// Own tags ThirdSystemId, AcctID and AcctPwd map to slots 5, 6 and 7, in listed order.
		/// </summary>
		static GWAcctLogonStatusREQ()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.ThirdSystemId,
						FieldNumbers.AcctID,
						FieldNumbers.AcctPwd,
					});
				}
			}
		}

		public GWAcctLogonStatusREQ() : base(MSGCODE)
		{
		}

        [DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField ThirdSystemId
		{
		    get {return (StringField)StaticFields[5];} 
		    set { SetStaticFieldValue(5, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField AcctID
		{
		    get {return (StringField)StaticFields[6];} 
		    set { SetStaticFieldValue(6, value);}
		}
        /// <summary>
        /// The password is kept as a StringField in slot 7 like the other strings, with no separate
        /// handling in this class.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField AcctPwd
		{
		    get {return (StringField)StaticFields[7];} 
		    set { SetStaticFieldValue(7, value);}
		}
		protected override object NewObject()
		{
			return new GWAcctLogonStatusREQ();
		}
        public const uint MSGCODE = 1020025u;
	}
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class GWAcctLogonStatusANS : BusinessMessage<GWAcctLogonStatusANS>
    {
		/// <summary>
		/// The answer carries only StatusCode, in slot 5.
		/// </summary>
		static GWAcctLogonStatusANS()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.StatusCode,
					});
				}
			}
		}

		public GWAcctLogonStatusANS() : base(MSGCODE)
		{
		}

        /// <summary>
        /// StatusCode is a StringField, not a numeric field, so callers compare it as text.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField StatusCode
		{
		    get {return (StringField)StaticFields[5];} 
		    set { SetStaticFieldValue(5, value);}
		}
		protected override object NewObject()
		{
			return new GWAcctLogonStatusANS();
		}
        public const uint MSGCODE = 1020026u;
	}
    [DataContract(Namespace = "http://schemas.example/Protocol")]
    public sealed class GWUserLoginREQ : BusinessMessage<GWUserLoginREQ>
    {
		/// <summary>
		/// Registers thirteen own tags, from InternalAcctId to NoUpdateUsableFlag. The properties
		/// below occupy slots 5 through 17 in that same order.
		/// </summary>
		static GWUserLoginREQ()
		{
			lock (((ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.InternalAcctId,
						FieldNumbers.ThirdSystemId,
						FieldNumbers.AcctID,
						FieldNumbers.CurrencyID,
						FieldNumbers.TradePwd,
						FieldNumbers.LocalDatetime,
						FieldNumbers.AcctAttribute,
						FieldNumbers.CertificateType,
						FieldNumbers.CertificatePwd,
						FieldNumbers.CertificateText,
						FieldNumbers.CertificateExtendText,
						FieldNumbers.LoginMode,
						FieldNumbers.NoUpdateUsableFlag,
					});
				}
			}
		}

		public GWUserLoginREQ() : base(MSGCODE)
		{
		}

        /// <summary>
        /// InternalAcctId is an Int64Field in slot 5, while ThirdSystemId and AcctID that follow
        /// are strings.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
		public Int64Field InternalAcctId
		{
		    get {return (Int64Field)StaticFields[5];} 
		    set { SetStaticFieldValue(5, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField ThirdSystemId
		{
		    get {return (StringField)StaticFields[6];} 
		    set { SetStaticFieldValue(6, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField AcctID
		{
		    get {return (StringField)StaticFields[7];} 
		    set { SetStaticFieldValue(7, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField CurrencyID
		{
		    get {return (StringField)StaticFields[8];} 
		    set { SetStaticFieldValue(8, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 9)]
		public StringField TradePwd
		{
		    get {return (StringField)StaticFields[9];} 
		    set { SetStaticFieldValue(9, value);}
		}
        /// <summary>
        /// LocalDatetime is slot 10, the sixth own tag: 5 + 5 = 10. It is held as an Int64Field.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]
		public Int64Field LocalDatetime
		{
		    get {return (Int64Field)StaticFields[10];} 
		    set { SetStaticFieldValue(10, value);}
		}
        /// <summary>
        /// AcctAttribute and LoginMode use CharField, so each holds one character, not a string.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 11)]
		public CharField AcctAttribute
		{
		    get {return (CharField)StaticFields[11];} 
		    set { SetStaticFieldValue(11, value);}
		}
        /// <summary>
        /// CertificateType is an Int16Field in slot 12. Slots 13 to 15 hold the three certificate
        /// strings that follow it in the tag list.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 12)]
		public Int16Field CertificateType
		{
		    get {return (Int16Field)StaticFields[12];} 
		    set { SetStaticFieldValue(12, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 13)]
		public StringField CertificatePwd
		{
		    get {return (StringField)StaticFields[13];} 
		    set { SetStaticFieldValue(13, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 14)]
		public StringField CertificateText
		{
		    get {return (StringField)StaticFields[14];} 
		    set { SetStaticFieldValue(14, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 15)]
		public StringField CertificateExtendText
		{
		    get {return (StringField)StaticFields[15];} 
		    set { SetStaticFieldValue(15, value);}
		}
        [DataMember(EmitDefaultValue = false, Order = 16)]
		public CharField LoginMode
		{
		    get {return (CharField)StaticFields[16];} 
		    set { SetStaticFieldValue(16, value);}
		}
        /// <summary>
        /// NoUpdateUsableFlag is the last own tag, at slot 17, and is stored as an Int16Field, not
        /// a CharField.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 17)]
		public Int16Field NoUpdateUsableFlag
		{
		    get {return (Int16Field)StaticFields[17];} 
		    set { SetStaticFieldValue(17, value);}
		}
		protected override object NewObject()
		{
			return new GWUserLoginREQ();
		}
        /// <summary>
        /// This code is in a different range from the 1020017 to 1020026 codes above. It is passed
        /// to the base constructor just as the others are.
        /// </summary>
        public const uint MSGCODE = 1030001u;
	}
}
