/******************************************
created by Message compiler
******************************************/

using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol {
	/// <summary>
	/// Defines a message with code 35007 that carries one repeating group. Each item in the group
	/// holds twelve typed fields: Int64, char, string and double values. The static constructors
	/// build the ordered tag lists for the message and for the item type, and every property reads
	/// or writes a slot of StaticFields by index. The group and its items share one tag, TAGNUM.
	/// The group's static `item` field creates an item when the group type initializes, which also
	/// runs the item class's static constructor.
	/// </summary>
	[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class FutureSyncMarginDiffANS : BusinessMessage<FutureSyncMarginDiffANS> {

		/// <summary>
		/// The code of this message; the constructor passes it to the base.
		/// </summary>
		public const uint MSGCODE = 35007;

		/// <summary>
		/// Fills the message's tag list, but only while it is still empty, so a second run adds no
		/// duplicate tags. The lock on SyncRoot keeps the empty check and both AddRange calls
		/// together for any other code that locks the same root.
		/// </summary>
		static FutureSyncMarginDiffANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					// The base tags are appended before this message's own group tag, and the
					// group property below uses slot 5, not slot 0.
					FieldTagNums.AddRange(BusinessMessage<FutureSyncMarginDiffANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>()
					{
						FieldNumbers.FutureSyncMarginDiffInfo
					});
				}
			}
		}

		/// <summary>
		/// Builds an empty message stamped with MSGCODE.
		/// </summary>
		public FutureSyncMarginDiffANS() : base(MSGCODE) {}

		/// <summary>
		/// Hands the generic base a fresh, empty instance of this exact class.
		/// </summary>
		protected sealed override object NewObject() { return new FutureSyncMarginDiffANS(); }

		/// <summary>
		/// The group sits in slot 5. The getter casts the stored object, so an unset slot reads as
		/// null and any other type throws InvalidCastException. Unlike the item fields, this setter
		/// writes the slot directly instead of calling SetStaticFieldValue. With EmitDefaultValue =
		/// false, a null group is left out of data contract output.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
		public FutureSyncMarginDiffInfo FutureSyncMarginDiffInfoGroup
		{
			get {return (FutureSyncMarginDiffInfo)StaticFields[5];}
			set {StaticFields[5] = value;}
		}
		/// <summary>
		/// Repeating group of FutureSyncMarginDiffInfoItem rows, constructed with TAGNUM, which its
		/// items also pass to their base.
		/// </summary>
		[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class FutureSyncMarginDiffInfo : Group<FutureSyncMarginDiffInfo.FutureSyncMarginDiffInfoItem> {
			public FutureSyncMarginDiffInfo() : base(TAGNUM) {}

			protected sealed override object NewObject() { return new FutureSyncMarginDiffInfo(); }

			/// <summary>
			/// TAGNUM must stay declared above `item`. Static initializers run in text order, and
			/// the item constructor passes TAGNUM to its base, so moving it below would hand the
			/// base an unset tag.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.FutureSyncMarginDiffInfo;

			/// <summary>
			/// Creating this instance during the group's type initialization runs the item class's
			/// static constructor, which fills the item tag list.
			/// </summary>
			static readonly FutureSyncMarginDiffInfoItem item = new FutureSyncMarginDiffInfoItem();
			[System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class FutureSyncMarginDiffInfoItem : GroupItem<FutureSyncMarginDiffInfoItem> {

				/// <summary>
				/// Builds the item tag list: twelve tags with no base tags in front, so the
				/// properties below use slots 0 to 11 in the same order as these tags. Change a tag
				/// here only together with the matching slot index and DataMember Order.
				/// </summary>
				static FutureSyncMarginDiffInfoItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<UInt16>()
							{
								FieldNumbers.InternalAcctId, 
								FieldNumbers.ExchID, 
								FieldNumbers.StkID, 
								FieldNumbers.FeeType, 
								FieldNumbers.F_hedgeFlag, 
								FieldNumbers.MarginRate, 
								FieldNumbers.MarginAmt, 
								FieldNumbers.LastModifyTime, 
								FieldNumbers.F_productId, 
								FieldNumbers.HedgingMarginRate, 
								FieldNumbers.ArbMarginRate, 
								FieldNumbers.BSType
							});
						}
					}
				}
							
				/// <summary>
				/// Every item property follows one pattern. The getter casts StaticFields[i] to the
				/// field type, so an unset slot gives null. The setter stores the value through
				/// SetStaticFieldValue(i, value). An unset field is dropped from data contract
				/// output because EmitDefaultValue is false.
				/// </summary>
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
				public Int64Field InternalAcctId
				{
					get {return (Int64Field)(StaticFields[0]);}
					set { SetStaticFieldValue(0, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
				public CharField ExchID
				{
					get {return (CharField)(StaticFields[1]);}
					set { SetStaticFieldValue(1, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
				public StringField StkID
				{
					get {return (StringField)(StaticFields[2]);}
					set { SetStaticFieldValue(2, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
				public CharField FeeType
				{
					get {return (CharField)(StaticFields[3]);}
					set { SetStaticFieldValue(3, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField F_hedgeFlag
				{
					get {return (StringField)(StaticFields[4]);}
					set { SetStaticFieldValue(4, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
				public DoubleField MarginRate
				{
					get {return (DoubleField)(StaticFields[5]);}
					set { SetStaticFieldValue(5, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
				public DoubleField MarginAmt
				{
					get {return (DoubleField)(StaticFields[6]);}
					set { SetStaticFieldValue(6, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
				public Int64Field LastModifyTime
				{
					get {return (Int64Field)(StaticFields[7]);}
					set { SetStaticFieldValue(7, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
				public StringField F_productId
				{
					get {return (StringField)(StaticFields[8]);}
					set { SetStaticFieldValue(8, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
				public DoubleField HedgingMarginRate
				{
					get {return (DoubleField)(StaticFields[9]);}
					set { SetStaticFieldValue(9, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
				public DoubleField ArbMarginRate
				{
					get {return (DoubleField)(StaticFields[10]);}
					set { SetStaticFieldValue(10, value);}
				}
				
				[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 11)]
				public CharField BSType
				{
					get {return (CharField)(StaticFields[11]);}
					set { SetStaticFieldValue(11, value);}
				}
				

				/// <summary>
				/// The item uses the enclosing group's TAGNUM rather than a tag of its own.
				/// </summary>
				public FutureSyncMarginDiffInfoItem() : base(TAGNUM) { }
				protected sealed override object NewObject() { return new FutureSyncMarginDiffInfoItem(); }
			}
		}
	}
}
