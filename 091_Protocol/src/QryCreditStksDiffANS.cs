/******************************************
created by Message compiler
******************************************/

using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol {
	/// <summary>
	/// Defines a message with code 35006 that holds three optional repeating groups. Their item
	/// types share five leading fields: a string, an Int64, a char and two strings. After those,
	/// each adds an Int16 flag and a double rate, and the third also adds an Int64 quantity. The
	/// static constructors fill ordered tag lists for the message and for each item type, and every
	/// property maps to a StaticFields slot by index. Each group builds its items with its own
	/// TAGNUM, and each group's static `item` field starts that item type's initialization.
	/// </summary>
	[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QryCreditStksDiffANS : BusinessMessage<QryCreditStksDiffANS> {

		/// <summary>
		/// The code of this message; the constructor passes it to the base.
		/// </summary>
		public const uint MSGCODE = 35006;

		/// <summary>
		/// Appends the base tags and then the three group tags, in the same order as slots 5, 6 and
		/// 7 below. This happens only while the list is empty. The lock keeps the check and both
		/// appends together for code sharing SyncRoot.
		/// </summary>
		static QryCreditStksDiffANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(BusinessMessage<QryCreditStksDiffANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>()
					{
						FieldNumbers.CreditAssureStksDiffGroup,
						FieldNumbers.CreditCashStksDiffGroup,
						FieldNumbers.CreditShareStksDiffGroup
					});
				}
			}
		}

		/// <summary>
		/// Builds an empty message stamped with MSGCODE.
		/// </summary>
		public QryCreditStksDiffANS() : base(MSGCODE) {}

		/// <summary>
		/// Returns a new, empty QryCreditStksDiffANS to the generic base.
		/// </summary>
		protected sealed override object NewObject() { return new QryCreditStksDiffANS(); }

		/// <summary>
		/// Slot 5 holds the assure group. An unset slot reads as null, which EmitDefaultValue =
		/// false leaves out when serializing. A slot holding another type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
		public CreditAssureStksDiffGroup CreditAssureStksDiffGroupGroup
		{
			get {return (CreditAssureStksDiffGroup)StaticFields[5];}
			set {StaticFields[5] = value;}
		}
		/// <summary>
		/// Slot 6 follows the second group tag appended after the base tags. The setter writes the
		/// slot directly, like the other group slots.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
		public CreditCashStksDiffGroup CreditCashStksDiffGroupGroup
		{
			get {return (CreditCashStksDiffGroup)StaticFields[6];}
			set {StaticFields[6] = value;}
		}
		/// <summary>
		/// Slot 7 is the last slot. A fourth group would need both a new tag at the end of the
		/// static constructor's list and slot 8 here.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
		public CreditShareStksDiffGroup CreditShareStksDiffGroupGroup
		{
			get {return (CreditShareStksDiffGroup)StaticFields[7];}
			set {StaticFields[7] = value;}
		}
		/// <summary>
		/// First repeating group, whose items share its TAGNUM. The cash and share groups below
		/// repeat this layout with their own tags.
		/// </summary>
		[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class CreditAssureStksDiffGroup : Group<CreditAssureStksDiffGroup.CreditAssureStksDiffGroupItem> {
			public CreditAssureStksDiffGroup() : base(TAGNUM) {}

			protected sealed override object NewObject() { return new CreditAssureStksDiffGroup(); }

			/// <summary>
			/// Keep TAGNUM above `item`. Static fields initialize in text order, and constructing
			/// `item` reads TAGNUM.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.CreditAssureStksDiffGroup;

			/// <summary>
			/// Creating this item while the group type initializes runs
			/// CreditAssureStksDiffGroupItem's static constructor, which fills that item's tag
			/// list.
			/// </summary>
			static readonly CreditAssureStksDiffGroupItem item = new CreditAssureStksDiffGroupItem();
			[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class CreditAssureStksDiffGroupItem : GroupItem<CreditAssureStksDiffGroupItem> {

				/// <summary>
				/// Seven tags with no base tags in front, so the item properties use slots 0 to 6
				/// in exactly this order.
				/// </summary>
				static CreditAssureStksDiffGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<UInt16>()
							{
								FieldNumbers.ThirdSystemId, 
								FieldNumbers.InternalAcctId, 
								FieldNumbers.ExchID, 
								FieldNumbers.StkID, 
								FieldNumbers.StkName, 
								FieldNumbers.CreditAssureFlag, 
								FieldNumbers.CreditAssureRate
							});
						}
					}
				}
							
				/// <summary>
				/// Each getter casts its slot and returns null when the slot is unset. Each setter
				/// goes through SetStaticFieldValue with the same index. Slot and DataMember Order
				/// stay equal throughout.
				/// </summary>
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField ThirdSystemId
				{
					get {return (StringField)(StaticFields[0]);}
					set { SetStaticFieldValue(0, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
				public Int64Field InternalAcctId
				{
					get {return (Int64Field)(StaticFields[1]);}
					set { SetStaticFieldValue(1, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
				public CharField ExchID
				{
					get {return (CharField)(StaticFields[2]);}
					set { SetStaticFieldValue(2, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField StkID
				{
					get {return (StringField)(StaticFields[3]);}
					set { SetStaticFieldValue(3, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField StkName
				{
					get {return (StringField)(StaticFields[4]);}
					set { SetStaticFieldValue(4, value);}
				}
				
				/// <summary>
				/// The flag is an Int16Field, while ExchID uses CharField. Storing a field of the
				/// wrong type in slot 5 makes this getter's cast throw.
				/// </summary>
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
				public Int16Field CreditAssureFlag
				{
					get {return (Int16Field)(StaticFields[5]);}
					set { SetStaticFieldValue(5, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
				public DoubleField CreditAssureRate
				{
					get {return (DoubleField)(StaticFields[6]);}
					set { SetStaticFieldValue(6, value);}
				}
				

				/// <summary>
				/// Items take the enclosing group's TAGNUM.
				/// </summary>
				public CreditAssureStksDiffGroupItem() : base(TAGNUM) { }
				protected sealed override object NewObject() { return new CreditAssureStksDiffGroupItem(); }
			}
		}

		/// <summary>
		/// Same shape as the assure group; only the group tag and the item's last two tags differ.
		/// </summary>
		[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class CreditCashStksDiffGroup : Group<CreditCashStksDiffGroup.CreditCashStksDiffGroupItem> {
			public CreditCashStksDiffGroup() : base(TAGNUM) {}

			protected sealed override object NewObject() { return new CreditCashStksDiffGroup(); }

			/// <summary>
			/// Declared before `item` so the item constructor sees it already set.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.CreditCashStksDiffGroup;

			/// <summary>
			/// Forces CreditCashStksDiffGroupItem's static constructor to run when this group type
			/// initializes.
			/// </summary>
			static readonly CreditCashStksDiffGroupItem item = new CreditCashStksDiffGroupItem();
			[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class CreditCashStksDiffGroupItem : GroupItem<CreditCashStksDiffGroupItem> {

				/// <summary>
				/// Seven tags filling slots 0 to 6, and only while the list is empty. The first
				/// five tags are the same as the assure item's.
				/// </summary>
				static CreditCashStksDiffGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<UInt16>()
							{
								FieldNumbers.ThirdSystemId, 
								FieldNumbers.InternalAcctId, 
								FieldNumbers.ExchID, 
								FieldNumbers.StkID, 
								FieldNumbers.StkName, 
								FieldNumbers.CreditCashFlag, 
								FieldNumbers.CreditCashMarginRate
							});
						}
					}
				}
							
				/// <summary>
				/// Slots 0 to 4 mirror the assure item's fields. Slots 5 and 6 hold the cash flag
				/// and margin rate.
				/// </summary>
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField ThirdSystemId
				{
					get {return (StringField)(StaticFields[0]);}
					set { SetStaticFieldValue(0, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
				public Int64Field InternalAcctId
				{
					get {return (Int64Field)(StaticFields[1]);}
					set { SetStaticFieldValue(1, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
				public CharField ExchID
				{
					get {return (CharField)(StaticFields[2]);}
					set { SetStaticFieldValue(2, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField StkID
				{
					get {return (StringField)(StaticFields[3]);}
					set { SetStaticFieldValue(3, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField StkName
				{
					get {return (StringField)(StaticFields[4]);}
					set { SetStaticFieldValue(4, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
				public Int16Field CreditCashFlag
				{
					get {return (Int16Field)(StaticFields[5]);}
					set { SetStaticFieldValue(5, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
				public DoubleField CreditCashMarginRate
				{
					get {return (DoubleField)(StaticFields[6]);}
					set { SetStaticFieldValue(6, value);}
				}
				

				/// <summary>
				/// Built with CreditCashStksDiffGroup's TAGNUM.
				/// </summary>
				public CreditCashStksDiffGroupItem() : base(TAGNUM) { }
				protected sealed override object NewObject() { return new CreditCashStksDiffGroupItem(); }
			}
		}

		/// <summary>
		/// Third group, whose items carry one field more than the other two item types.
		/// </summary>
		[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class CreditShareStksDiffGroup : Group<CreditShareStksDiffGroup.CreditShareStksDiffGroupItem> {
			public CreditShareStksDiffGroup() : base(TAGNUM) {}

			protected sealed override object NewObject() { return new CreditShareStksDiffGroup(); }

			/// <summary>
			/// Must precede `item` in the text because of the static initialization order.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.CreditShareStksDiffGroup;

			/// <summary>
			/// Runs CreditShareStksDiffGroupItem's static constructor as part of this group's type
			/// initialization.
			/// </summary>
			static readonly CreditShareStksDiffGroupItem item = new CreditShareStksDiffGroupItem();
			[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class CreditShareStksDiffGroupItem : GroupItem<CreditShareStksDiffGroupItem> {

				/// <summary>
				/// Eight tags. The extra CreditShareQty comes last and so maps to slot 7.
				/// </summary>
				static CreditShareStksDiffGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<UInt16>()
							{
								FieldNumbers.ThirdSystemId, 
								FieldNumbers.InternalAcctId, 
								FieldNumbers.ExchID, 
								FieldNumbers.StkID, 
								FieldNumbers.StkName, 
								FieldNumbers.CreditShareFlag, 
								FieldNumbers.CreditShareMarginRate, 
								FieldNumbers.CreditShareQty
							});
						}
					}
				}
							
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField ThirdSystemId
				{
					get {return (StringField)(StaticFields[0]);}
					set { SetStaticFieldValue(0, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
				public Int64Field InternalAcctId
				{
					get {return (Int64Field)(StaticFields[1]);}
					set { SetStaticFieldValue(1, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
				public CharField ExchID
				{
					get {return (CharField)(StaticFields[2]);}
					set { SetStaticFieldValue(2, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField StkID
				{
					get {return (StringField)(StaticFields[3]);}
					set { SetStaticFieldValue(3, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField StkName
				{
					get {return (StringField)(StaticFields[4]);}
					set { SetStaticFieldValue(4, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
				public Int16Field CreditShareFlag
				{
					get {return (Int16Field)(StaticFields[5]);}
					set { SetStaticFieldValue(5, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
				public DoubleField CreditShareMarginRate
				{
					get {return (DoubleField)(StaticFields[6]);}
					set { SetStaticFieldValue(6, value);}
				}
				
				/// <summary>
				/// Slot 7 exists only in this item type. It must stay paired with the last tag
				/// listed in the static constructor.
				/// </summary>
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
				public Int64Field CreditShareQty
				{
					get {return (Int64Field)(StaticFields[7]);}
					set { SetStaticFieldValue(7, value);}
				}
				

				/// <summary>
				/// Built with CreditShareStksDiffGroup's TAGNUM.
				/// </summary>
				public CreditShareStksDiffGroupItem() : base(TAGNUM) { }
				protected sealed override object NewObject() { return new CreditShareStksDiffGroupItem(); }
			}
		}
	}
}
