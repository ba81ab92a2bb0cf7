/*
 * Defines serializable request and answer message types that all follow one pattern. Each message
 * class fills its static FieldTagNums list once, under a lock, with the base tags from
 * GetBaseFieldTags first and then its own tags. It exposes each field as a typed property over a
 * numbered StaticFields slot. Answers that carry repeated rows keep a nested Group subclass in one
 * slot, and that group's nested item class lists only its own tags and numbers its slots from 0.
 * Every class overrides NewObject to return a fresh empty instance of its own concrete type, and
 * every property is a data member that is left out of the output when it holds its default value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// Answer message with a single group slot, SplitPositionGroup, whose items each hold one fund
	/// row with market, code, name and two quantities.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class QRYSplitLOFPositionANS : BusinessMessage<QRYSplitLOFPositionANS>
	{
		/// <summary>
		/// The constructor passes this to base. "new" hides the base MSGCODE, so code that reads it
		/// through the base type sees the base value, not this one.
		/// </summary>
		public new const UInt32 MSGCODE = 67004;

		/// <summary>
		/// Runs once per closed type, before first use. It builds the tag list that the slot
		/// numbers below depend on.
		/// </summary>
		static QRYSplitLOFPositionANS()
		{
			// Locking the collection's SyncRoot keeps two threads from filling the shared list at
			// the same time.
			lock (((ICollection) FieldTagNums).SyncRoot) {
				// The list is filled only while it is empty, so a second run of this block adds no
				// duplicate tags.
				if (FieldTagNums.Count == 0) {
					// Base tags go first and this message's tags follow. The slot indices and
					// DataMember orders of the properties below start at 5 and follow that order.
					FieldTagNums.AddRange(BusinessMessage<QRYSplitLOFPositionANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.SplitPosition
					});
				}
			}
		}

		/// <summary>
		/// Builds an empty message stamped with MSGCODE.
		/// </summary>
		public QRYSplitLOFPositionANS() : base(MSGCODE)
		{
		}

		/// <summary>
		/// Returns a new empty instance of this exact type. Nothing is copied from the current
		/// object.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYSplitLOFPositionANS();
		}

		/// <summary>
		/// With EmitDefaultValue = false, DataContractSerializer omits this member while it is
		/// null, so a message with no rows sends no group.
		/// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public QRYSplitLOFPositionANS.SplitPosition SplitPositionGroup
		{
			get
			{
				// The explicit cast returns null for an empty slot and throws InvalidCastException
				// if the slot holds some other type.
				return (QRYSplitLOFPositionANS.SplitPosition) StaticFields[5];
			}
			set
			{
				// The group object is stored straight into the slot, while the scalar properties
				// in this file go through SetStaticFieldValue.
				StaticFields[5] = value;
			}
		}

		/// <summary>
		/// Repeating group of SplitPositionItem rows. It is identified by the same tag that the
		/// outer message lists for this slot.
		/// </summary>
		[DataContract(Namespace="http://trading.example/Protocol")]
		public sealed class SplitPosition : Group<QRYSplitLOFPositionANS.SplitPosition.SplitPositionItem>
		{
			public SplitPosition() : base(TAGNUM)
			{
			}

			protected override object NewObject()
			{
				return new QRYSplitLOFPositionANS.SplitPosition();
			}

			/// <summary>
			/// Shared by the group constructor and by every SplitPositionItem constructor, so items
			/// and their group carry the same tag.
			/// </summary>
			public static readonly Tag TAGNUM = (Tag) FieldNumbers.SplitPosition;
			/// <summary>
			/// Static initializers run in textual order, so TAGNUM is already set when this item is
			/// built. Building the item also runs SplitPositionItem's static constructor. If these
			/// two lines were swapped, the item constructor would read TAGNUM before it was
			/// assigned.
			/// </summary>
			private static SplitPositionItem item = new SplitPositionItem();

			/// <summary>
			/// One row of the SplitPosition group. Its five fields occupy slots 0 to 4, in the
			/// order of the tags below.
			/// </summary>
			[DataContract(Namespace="http://trading.example/Protocol")]
			public sealed class SplitPositionItem : GroupItem<QRYSplitLOFPositionANS.SplitPosition.SplitPositionItem>
			{
				/// <summary>
				/// Unlike the message classes, an item adds no base tags, so its slots start at 0
				/// rather than 5.
				/// </summary>
				static SplitPositionItem()
				{
					lock (((ICollection) FieldTagNums).SyncRoot) {
						if (FieldTagNums.Count == 0) {
							FieldTagNums.AddRange(new List<UInt16>
							{
								FieldNumbers.FundMarketID,
								FieldNumbers.FundCode,
								FieldNumbers.FundName,
								FieldNumbers.CurrentQty,
								FieldNumbers.UsableQty
							});
						}
					}
				}

				[DataMember(Order = 0, EmitDefaultValue = false)]
				public CharField FundMarketID
				{
					get
					{
						return (CharField) StaticFields[0];
					}
					set
					{
						// Scalar setters pass the slot index and value to SetStaticFieldValue
						// instead of writing StaticFields directly.
						SetStaticFieldValue(0, value);
					}
				}

				[DataMember(Order = 1, EmitDefaultValue = false)]
				public StringField FundCode
				{
					get
					{
						return (StringField) StaticFields[1];
					}
					set
					{
						SetStaticFieldValue(1, value);
					}
				}

				[DataMember(Order = 2, EmitDefaultValue = false)]
				public StringField FundName
				{
					get
					{
						return (StringField) StaticFields[2];
					}
					set
					{
						SetStaticFieldValue(2, value);
					}
				}

				[DataMember(Order = 3, EmitDefaultValue = false)]
				public Int64Field CurrentQty
				{
					get
					{
						// The quantities are Int64Field values and are read with the same
						// null-or-cast rule as the other getters.
						return (Int64Field) StaticFields[3];
					}
					set
					{
						SetStaticFieldValue(3, value);
					}
				}

				[DataMember(Order = 4, EmitDefaultValue = false)]
				public Int64Field UsableQty
				{
					get
					{
						return (Int64Field) StaticFields[4];
					}
					set
					{
						SetStaticFieldValue(4, value);
					}
				}

				/// <summary>
				/// Items take the parent group's tag rather than a tag of their own.
				/// </summary>
				public SplitPositionItem() : base(SplitPosition.TAGNUM)
				{
				}

				protected override object NewObject()
				{
					return new QRYSplitLOFPositionANS.SplitPosition.SplitPositionItem();
				}
			}
		}
	}

	/// <summary>
	/// Request carrying only an account id in slot 5. It pairs by name with QRYSplitMainFundANS.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class QRYSplitMainFundREQ : BusinessMessage<QRYSplitMainFundREQ>
	{
		/// <summary>
		/// Hides the base MSGCODE the same way as the first class. The constructor stamps the
		/// message with this value.
		/// </summary>
		public new const UInt32 MSGCODE = 67005;

		static QRYSplitMainFundREQ()
		{
			lock (((ICollection) FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<QRYSplitMainFundREQ>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.InternalAcctId
					});
				}
			}
		}

		public QRYSplitMainFundREQ() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYSplitMainFundREQ();
		}

		/// <summary>
		/// Slot 5 is the first slot after the base tags and matches the single tag added in the
		/// static constructor.
		/// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public Int64Field InternalAcctId
		{
			get
			{
				return (Int64Field) StaticFields[5];
			}
			set
			{
				SetStaticFieldValue(5, value);
			}
		}
	}

	/// <summary>
	/// Answer whose only field is a group of rows, each holding a fund's market id, code and name.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class QRYSplitMainFundANS : BusinessMessage<QRYSplitMainFundANS>
	{
		public new const UInt32 MSGCODE = 67006;

		static QRYSplitMainFundANS()
		{
			lock (((ICollection) FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<QRYSplitMainFundANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.SplitMainFund
					});
				}
			}
		}

		public QRYSplitMainFundANS() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYSplitMainFundANS();
		}

		[DataMember(Order = 5, EmitDefaultValue = false)]
		public QRYSplitMainFundANS.SplitMainFund SplitMainFundGroup
		{
			get
			{
				return (QRYSplitMainFundANS.SplitMainFund) StaticFields[5];
			}
			set
			{
				// The group is written straight into slot 5, without SetStaticFieldValue.
				StaticFields[5] = value;
			}
		}

		/// <summary>
		/// Same group layout as SplitPosition, but with three fields per item instead of five.
		/// </summary>
		[DataContract(Namespace="http://trading.example/Protocol")]
		public sealed class SplitMainFund : Group<QRYSplitMainFundANS.SplitMainFund.SplitMainFundItem>
		{
			public SplitMainFund() : base(TAGNUM)
			{
			}

			protected override object NewObject()
			{
				return new QRYSplitMainFundANS.SplitMainFund();
			}

			public static readonly Tag TAGNUM = (Tag) FieldNumbers.SplitMainFund;
			/// <summary>
			/// Declared after TAGNUM, so SplitMainFundItem's constructor sees the tag already
			/// assigned. Building it also runs the item's static constructor.
			/// </summary>
			private static SplitMainFundItem item = new SplitMainFundItem();

			[DataContract(Namespace="http://trading.example/Protocol")]
			public sealed class SplitMainFundItem : GroupItem<QRYSplitMainFundANS.SplitMainFund.SplitMainFundItem>
			{
				/// <summary>
				/// Three tags map to slots 0, 1 and 2, matching FundMarketID, FundCode and FundName
				/// below.
				/// </summary>
				static SplitMainFundItem()
				{
					lock (((ICollection) FieldTagNums).SyncRoot) {
						if (FieldTagNums.Count == 0) {
							FieldTagNums.AddRange(new List<UInt16>
							{
								FieldNumbers.FundMarketID,
								FieldNumbers.FundCode,
								FieldNumbers.FundName
							});
						}
					}
				}

				[DataMember(Order = 0, EmitDefaultValue = false)]
				public CharField FundMarketID
				{
					get
					{
						return (CharField) StaticFields[0];
					}
					set
					{
						SetStaticFieldValue(0, value);
					}
				}

				[DataMember(Order = 1, EmitDefaultValue = false)]
				public StringField FundCode
				{
					get
					{
						return (StringField) StaticFields[1];
					}
					set
					{
						SetStaticFieldValue(1, value);
					}
				}

				[DataMember(Order = 2, EmitDefaultValue = false)]
				public StringField FundName
				{
					get
					{
						return (StringField) StaticFields[2];
					}
					set
					{
						SetStaticFieldValue(2, value);
					}
				}

				public SplitMainFundItem() : base(SplitMainFund.TAGNUM)
				{
				}

				protected override object NewObject()
				{
					return new QRYSplitMainFundANS.SplitMainFund.SplitMainFundItem();
				}
			}
		}
	}

	/// <summary>
	/// Request keyed by account id, fund market id and fund code, held in slots 5, 6 and 7 in that
	/// order.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class QRYLOFSplitMergeParamsInfoREQ : BusinessMessage<QRYLOFSplitMergeParamsInfoREQ>
	{
		public new const UInt32 MSGCODE = 67007;

		static QRYLOFSplitMergeParamsInfoREQ()
		{
			lock (((ICollection) FieldTagNums).SyncRoot) {
				// The same guard as the other classes keeps the three tags from being appended
				// twice.
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<QRYLOFSplitMergeParamsInfoREQ>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.InternalAcctId,
						FieldNumbers.FundMarketID,
						FieldNumbers.FundCode
					});
				}
			}
		}

		public QRYLOFSplitMergeParamsInfoREQ() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYLOFSplitMergeParamsInfoREQ();
		}

		[DataMember(Order = 5, EmitDefaultValue = false)]
		public Int64Field InternalAcctId
		{
			get
			{
				return (Int64Field) StaticFields[5];
			}
			set
			{
				SetStaticFieldValue(5, value);
			}
		}

		[DataMember(Order = 6, EmitDefaultValue = false)]
		public CharField FundMarketID
		{
			get
			{
				return (CharField) StaticFields[6];
			}
			set
			{
				SetStaticFieldValue(6, value);
			}
		}

		[DataMember(Order = 7, EmitDefaultValue = false)]
		public StringField FundCode
		{
			get
			{
				return (StringField) StaticFields[7];
			}
			set
			{
				SetStaticFieldValue(7, value);
			}
		}
	}

	/// <summary>
	/// Answer with a fund's own scalar fields in slots 5 to 11 and a SubFund group in slot 12. Each
	/// SubFund item repeats the same seven fields for one sub-fund.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class QRYLOFSplitMergeParamsInfoANS : BusinessMessage<QRYLOFSplitMergeParamsInfoANS>
	{
		public new const UInt32 MSGCODE = 67008;

		static QRYLOFSplitMergeParamsInfoANS()
		{
			lock (((ICollection) FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<QRYLOFSplitMergeParamsInfoANS>.GetBaseFieldTags());
					// Eight tags after the base tags map to slots 5 through 12. FundMarketID is at
					// 5 and SubFund at 12, so any tag inserted here shifts every later slot
					// number.
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.FundMarketID,
						FieldNumbers.FundCode,
						FieldNumbers.FundName,
						FieldNumbers.SplitMergeRate,
						FieldNumbers.MinSplitMergeQty,
						FieldNumbers.NewPrice,
						FieldNumbers.SplitStatus,
						FieldNumbers.SubFund
					});
				}
			}
		}

		public QRYLOFSplitMergeParamsInfoANS() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYLOFSplitMergeParamsInfoANS();
		}

		[DataMember(Order = 5, EmitDefaultValue = false)]
		public CharField FundMarketID
		{
			get
			{
				return (CharField) StaticFields[5];
			}
			set
			{
				SetStaticFieldValue(5, value);
			}
		}

		[DataMember(Order = 6, EmitDefaultValue = false)]
		public StringField FundCode
		{
			get
			{
				return (StringField) StaticFields[6];
			}
			set
			{
				SetStaticFieldValue(6, value);
			}
		}

		[DataMember(Order = 7, EmitDefaultValue = false)]
		public StringField FundName
		{
			get
			{
				return (StringField) StaticFields[7];
			}
			set
			{
				SetStaticFieldValue(7, value);
			}
		}

		/// <summary>
		/// The rate and the price are DoubleField values, while the minimum quantity is an
		/// Int64Field.
		/// </summary>
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public DoubleField SplitMergeRate
		{
			get
			{
				return (DoubleField) StaticFields[8];
			}
			set
			{
				SetStaticFieldValue(8, value);
			}
		}

		[DataMember(Order = 9, EmitDefaultValue = false)]
		public Int64Field MinSplitMergeQty
		{
			get
			{
				return (Int64Field) StaticFields[9];
			}
			set
			{
				SetStaticFieldValue(9, value);
			}
		}

		[DataMember(Order = 10, EmitDefaultValue = false)]
		public DoubleField NewPrice
		{
			get
			{
				return (DoubleField) StaticFields[10];
			}
			set
			{
				SetStaticFieldValue(10, value);
			}
		}

		[DataMember(Order = 11, EmitDefaultValue = false)]
		public CharField SplitStatus
		{
			get
			{
				return (CharField) StaticFields[11];
			}
			set
			{
				SetStaticFieldValue(11, value);
			}
		}

		[DataMember(Order = 12, EmitDefaultValue = false)]
		public QRYLOFSplitMergeParamsInfoANS.SubFund SubFundGroup
		{
			get
			{
				return (QRYLOFSplitMergeParamsInfoANS.SubFund) StaticFields[12];
			}
			set
			{
				// Like the other group properties, this setter stores into slot 12 directly.
				StaticFields[12] = value;
			}
		}

		/// <summary>
		/// Repeating group of sub-fund rows, tagged with the SubFund tag that the parent lists
		/// last.
		/// </summary>
		[DataContract(Namespace="http://trading.example/Protocol")]
		public sealed class SubFund : Group<QRYLOFSplitMergeParamsInfoANS.SubFund.SubFundItem>
		{
			public SubFund() : base(TAGNUM)
			{
			}

			protected override object NewObject()
			{
				return new QRYLOFSplitMergeParamsInfoANS.SubFund();
			}

			public static readonly Tag TAGNUM = (Tag) FieldNumbers.SubFund;
			/// <summary>
			/// Built after TAGNUM is set, and its construction runs SubFundItem's static
			/// constructor.
			/// </summary>
			private static SubFundItem item = new SubFundItem();

			[DataContract(Namespace="http://trading.example/Protocol")]
			public sealed class SubFundItem : GroupItem<QRYLOFSplitMergeParamsInfoANS.SubFund.SubFundItem>
			{
				/// <summary>
				/// Seven tags give slots 0 to 6. These are the parent's scalar fields shifted down
				/// by 5, because items have no base tags.
				/// </summary>
				static SubFundItem()
				{
					lock (((ICollection) FieldTagNums).SyncRoot) {
						if (FieldTagNums.Count == 0) {
							FieldTagNums.AddRange(new List<UInt16>
							{
								FieldNumbers.FundMarketID,
								FieldNumbers.FundCode,
								FieldNumbers.FundName,
								FieldNumbers.SplitMergeRate,
								FieldNumbers.MinSplitMergeQty,
								FieldNumbers.NewPrice,
								FieldNumbers.SplitStatus
							});
						}
					}
				}

				[DataMember(Order = 0, EmitDefaultValue = false)]
				public CharField FundMarketID
				{
					get
					{
						return (CharField) StaticFields[0];
					}
					set
					{
						SetStaticFieldValue(0, value);
					}
				}

				[DataMember(Order = 1, EmitDefaultValue = false)]
				public StringField FundCode
				{
					get
					{
						return (StringField) StaticFields[1];
					}
					set
					{
						SetStaticFieldValue(1, value);
					}
				}

				[DataMember(Order = 2, EmitDefaultValue = false)]
				public StringField FundName
				{
					get
					{
						return (StringField) StaticFields[2];
					}
					set
					{
						SetStaticFieldValue(2, value);
					}
				}

				/// <summary>
				/// Slot 3 here carries the same field as slot 8 in the parent message. This works
				/// because the item's slots start at 0.
				/// </summary>
				[DataMember(Order = 3, EmitDefaultValue = false)]
				public DoubleField SplitMergeRate
				{
					get
					{
						return (DoubleField) StaticFields[3];
					}
					set
					{
						SetStaticFieldValue(3, value);
					}
				}

				[DataMember(Order = 4, EmitDefaultValue = false)]
				public Int64Field MinSplitMergeQty
				{
					get
					{
						return (Int64Field) StaticFields[4];
					}
					set
					{
						SetStaticFieldValue(4, value);
					}
				}

				[DataMember(Order = 5, EmitDefaultValue = false)]
				public DoubleField NewPrice
				{
					get
					{
						return (DoubleField) StaticFields[5];
					}
					set
					{
						SetStaticFieldValue(5, value);
					}
				}

				[DataMember(Order = 6, EmitDefaultValue = false)]
				public CharField SplitStatus
				{
					get
					{
						return (CharField) StaticFields[6];
					}
					set
					{
						SetStaticFieldValue(6, value);
					}
				}

				/// <summary>
				/// Items take the SubFund group's tag, the same one the parent message stores in
				/// slot 12.
				/// </summary>
				public SubFundItem() : base(SubFund.TAGNUM)
				{
				}

				protected override object NewObject()
				{
					return new QRYLOFSplitMergeParamsInfoANS.SubFund.SubFundItem();
				}
			}
		}
	}

	/// <summary>
	/// Request that adds QueryType in slot 8 to the account, market and code fields used by the
	/// params request.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class QRYLOFSplitQtyREQ : BusinessMessage<QRYLOFSplitQtyREQ>
	{
		public new const UInt32 MSGCODE = 67009;

		static QRYLOFSplitQtyREQ()
		{
			lock (((ICollection) FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<QRYLOFSplitQtyREQ>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.InternalAcctId,
						FieldNumbers.FundMarketID,
						FieldNumbers.FundCode,
						FieldNumbers.QueryType
					});
				}
			}
		}

		public QRYLOFSplitQtyREQ() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYLOFSplitQtyREQ();
		}

		[DataMember(Order = 5, EmitDefaultValue = false)]
		public Int64Field InternalAcctId
		{
			get
			{
				return (Int64Field) StaticFields[5];
			}
			set
			{
				SetStaticFieldValue(5, value);
			}
		}

		[DataMember(Order = 6, EmitDefaultValue = false)]
		public CharField FundMarketID
		{
			get
			{
				return (CharField) StaticFields[6];
			}
			set
			{
				SetStaticFieldValue(6, value);
			}
		}

		[DataMember(Order = 7, EmitDefaultValue = false)]
		public StringField FundCode
		{
			get
			{
				return (StringField) StaticFields[7];
			}
			set
			{
				SetStaticFieldValue(7, value);
			}
		}

		/// <summary>
		/// A CharField in the last slot. Its allowed values are not checked here.
		/// </summary>
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public CharField QueryType
		{
			get
			{
				return (CharField) StaticFields[8];
			}
			set
			{
				SetStaticFieldValue(8, value);
			}
		}
	}

	/// <summary>
	/// Answer with a single scalar in slot 5 and no group.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class QRYLOFSplitQtyANS : BusinessMessage<QRYLOFSplitQtyANS>
	{
		public new const UInt32 MSGCODE = 67010;

		static QRYLOFSplitQtyANS()
		{
			lock (((ICollection) FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<QRYLOFSplitQtyANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.UsableQty
					});
				}
			}
		}

		public QRYLOFSplitQtyANS() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYLOFSplitQtyANS();
		}

		/// <summary>
		/// Returns null when the answer carries no quantity, so callers must handle that before
		/// reading the value.
		/// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public Int64Field UsableQty
		{
			get
			{
				return (Int64Field) StaticFields[5];
			}
			set
			{
				SetStaticFieldValue(5, value);
			}
		}
	}

	/// <summary>
	/// Request carrying only an account id, with a code outside the 67004 to 67010 run used by the
	/// other classes here.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class QRYTransJSCashREQ : BusinessMessage<QRYTransJSCashREQ>
	{
		public new const UInt32 MSGCODE = 67091;

		static QRYTransJSCashREQ()
		{
			lock (((ICollection) FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<QRYTransJSCashREQ>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.InternalAcctId
					});
				}
			}
		}

		public QRYTransJSCashREQ() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYTransJSCashREQ();
		}

		/// <summary>
		/// Same single-slot layout as QRYSplitMainFundREQ: slot 5 follows the base tags.
		/// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public Int64Field InternalAcctId
		{
			get
			{
				return (Int64Field) StaticFields[5];
			}
			set
			{
				SetStaticFieldValue(5, value);
			}
		}
	}
}
