/*
 * Defines answer message 1062022, which pairs with request 1062021 below. The message itself has
 * one property, a group in slot 5, after the base tags. Each row of the group is an item that
 * registers twenty tags of its own, with no base tags, and maps them to slots 0 to 19. Those slots
 * hold string, char, Int64, double and Int16 fields. Every item is built with the group's TAGNUM.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.vendor.example/Protocol")]
	public sealed class GWQRYOptionStockPositionANS : BusinessMessage<global::Protocol.GWQRYOptionStockPositionANS>
	{
		public GWQRYOptionStockPositionANS() : base(MSGCODE) {}

		public const uint MSGCODE = 1062022;

		static GWQRYOptionStockPositionANS()
		{
			// The base tags go first and the group tag is appended after them, matching slot 5
			// below. The Count check prevents a second append.
			lock(Component<GWQRYOptionStockPositionANS>.FieldTagNums.SyncRoot)
			{
				if(Component<GWQRYOptionStockPositionANS>.FieldTagNums.Count == 0)
				{
					Component<GWQRYOptionStockPositionANS>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<GWQRYOptionStockPositionANS>.FieldTagNums.AddRange(new List<ushort>()
					{
						FieldNumbers.GWOptionStockPositionGroup
					});
				}
			}
		}

		protected override object NewObject()
		{
			return new GWQRYOptionStockPositionANS();
		}


		#region public properties

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public GWOptionStockPositionGroup GWOptionStockPositionGroupGroup
		{
			get { return StaticFields[5] as GWOptionStockPositionGroup; }
			// The group is stored in slot 5 directly rather than through SetStaticFieldValue.
			set { StaticFields[5] = value; }
		}
		
		#endregion


		/// <summary>
		/// A repeating group whose elements are the nested item type. Its tag comes from TAGNUM.
		/// </summary>
		[DataContract(Namespace = "http://hts.vendor.example/Protocol")]
		public sealed class GWOptionStockPositionGroup : Group<GWOptionStockPositionGroup.GWOptionStockPositionGroupItem>
		{
			public GWOptionStockPositionGroup() : base(TAGNUM) {}

			public static readonly Tag TAGNUM = FieldNumbers.GWOptionStockPositionGroup;

			/// <summary>
			/// Creating this instance runs the item class's static constructor, so the item tag
			/// list is filled.
			/// </summary>
			private static GWOptionStockPositionGroupItem item = new GWOptionStockPositionGroupItem();

			protected override object NewObject()
			{
				return new GWOptionStockPositionGroup();
			}

			[DataContract(Namespace = "http://hts.vendor.example/Protocol")]
			public sealed class GWOptionStockPositionGroupItem : GroupItem<GWOptionStockPositionGroupItem>
			{
				/// <summary>
				/// The twenty tags listed here define slots 0 through 19 in order. For example,
				/// ThirdSystemId is slot 0 and OptionUsedAssureFlag is slot 19. Changing the list
				/// means changing the property indexes.
				/// </summary>
				static GWOptionStockPositionGroupItem()
				{
					lock(Component<GWOptionStockPositionGroupItem>.FieldTagNums.SyncRoot)
					{
						if(Component<GWOptionStockPositionGroupItem>.FieldTagNums.Count == 0)
						{
							Component<GWOptionStockPositionGroupItem>.FieldTagNums.AddRange(new List<ushort>()
							{
								FieldNumbers.ThirdSystemId,
								FieldNumbers.AcctID,
								FieldNumbers.StkID,
								FieldNumbers.StkName,
								FieldNumbers.BSType,
								FieldNumbers.CurrentQty,
								FieldNumbers.YDUsableQty,
								FieldNumbers.TDUsableQty,
								FieldNumbers.YDCloseFrozenQty,
								FieldNumbers.TDCloseFrozenQty,
								FieldNumbers.CostPrice,
								FieldNumbers.NewPrice,
								FieldNumbers.FloatPnL,
								FieldNumbers.MarginUsedAmt,
								FieldNumbers.RegID,
								FieldNumbers.ExchID,
								FieldNumbers.F_hedgeFlag,
								FieldNumbers.PrevSettlementPrice,
								FieldNumbers.TDOpenAvgPrice,
								FieldNumbers.OptionUsedAssureFlag
							});
						}
					}
				}

				#region public properties

				[DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField ThirdSystemId
				{
					get { return StaticFields[0] as StringField; }
					set { SetStaticFieldValue(0, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField AcctID
				{
					get { return StaticFields[1] as StringField; }
					set { SetStaticFieldValue(1, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 2)]
				public StringField StkID
				{
					get { return StaticFields[2] as StringField; }
					set { SetStaticFieldValue(2, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField StkName
				{
					get { return StaticFields[3] as StringField; }
					set { SetStaticFieldValue(3, value); }
				}

				/// <summary>
				/// BSType is a CharField, so it holds a single character rather than a string.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public CharField BSType
				{
					get { return StaticFields[4] as CharField; }
					set { SetStaticFieldValue(4, value); }
				}

				/// <summary>
				/// Slots 5 to 9 are all Int64Field quantities. Reading one as a different field
				/// type through `as` gives null.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public Int64Field CurrentQty
				{
					get { return StaticFields[5] as Int64Field; }
					set { SetStaticFieldValue(5, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 6)]
				public Int64Field YDUsableQty
				{
					get { return StaticFields[6] as Int64Field; }
					set { SetStaticFieldValue(6, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 7)]
				public Int64Field TDUsableQty
				{
					get { return StaticFields[7] as Int64Field; }
					set { SetStaticFieldValue(7, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 8)]
				public Int64Field YDCloseFrozenQty
				{
					get { return StaticFields[8] as Int64Field; }
					set { SetStaticFieldValue(8, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 9)]
				public Int64Field TDCloseFrozenQty
				{
					get { return StaticFields[9] as Int64Field; }
					set { SetStaticFieldValue(9, value); }
				}

				/// <summary>
				/// Slots 10 to 13 are DoubleField values.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 10)]
				public DoubleField CostPrice
				{
					get { return StaticFields[10] as DoubleField; }
					set { SetStaticFieldValue(10, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 11)]
				public DoubleField NewPrice
				{
					get { return StaticFields[11] as DoubleField; }
					set { SetStaticFieldValue(11, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 12)]
				public DoubleField FloatPnL
				{
					get { return StaticFields[12] as DoubleField; }
					set { SetStaticFieldValue(12, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 13)]
				public DoubleField MarginUsedAmt
				{
					get { return StaticFields[13] as DoubleField; }
					set { SetStaticFieldValue(13, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 14)]
				public StringField RegID
				{
					get { return StaticFields[14] as StringField; }
					set { SetStaticFieldValue(14, value); }
				}

				/// <summary>
				/// ExchID is a CharField, while RegID in slot 14 and F_hedgeFlag in slot 16 are
				/// StringFields.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 15)]
				public CharField ExchID
				{
					get { return StaticFields[15] as CharField; }
					set { SetStaticFieldValue(15, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 16)]
				public StringField F_hedgeFlag
				{
					get { return StaticFields[16] as StringField; }
					set { SetStaticFieldValue(16, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 17)]
				public DoubleField PrevSettlementPrice
				{
					get { return StaticFields[17] as DoubleField; }
					set { SetStaticFieldValue(17, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 18)]
				public DoubleField TDOpenAvgPrice
				{
					get { return StaticFields[18] as DoubleField; }
					set { SetStaticFieldValue(18, value); }
				}

				/// <summary>
				/// This is the only Int16Field in the item.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 19)]
				public Int16Field OptionUsedAssureFlag
				{
					get { return StaticFields[19] as Int16Field; }
					set { SetStaticFieldValue(19, value); }
				}
				
				#endregion

				/// <summary>
				/// Passes the parent group's TAGNUM, so every item carries the group tag.
				/// </summary>
				public GWOptionStockPositionGroupItem() : base(GWOptionStockPositionGroup.TAGNUM) {}

				protected override object NewObject()
				{
					return new GWOptionStockPositionGroupItem();
				}
			}
		}
	}
}
