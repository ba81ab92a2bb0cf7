/*
 * Defines the answer message with code 80026: fund identity fields, a static version number, and a
 * repeating group of per-stock ETF component rows. Static constructors on the message and on the
 * row type register field tags and required tags under locks. Properties map to StaticFields slots
 * whose index equals their DataMember Order. The nested ETFListDetails group and each
 * ETFListDetailsItem row are built with the same tag, FieldNumbers.ETFListDetails, which is also
 * the last entry in the message's own tag list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using D = global::QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class MKTGetETFCodeDetailsANS: BusinessMessage<MKTGetETFCodeDetailsANS>
	{
		public const uint MSGCODE = 80026;
		static MKTGetETFCodeDetailsANS()
		{
			lock (D.Component<MKTGetETFCodeDetailsANS>.FieldTagNums.SyncRoot)
			{
				if (D.Component<MKTGetETFCodeDetailsANS>.FieldTagNums.Count == 0)
				{
					D.Component<MKTGetETFCodeDetailsANS>.FieldTagNums.AddRange(BusinessMessage<MKTGetETFCodeDetailsANS>.GetBaseFieldTags());
					// The message's own tags follow the base tags in slot order 5 to 10, ending
					// with the group tag.
					D.Component<MKTGetETFCodeDetailsANS>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.StockBasicInfoStaticVer, FieldNumbers.FundMarketID, FieldNumbers.FundID, FieldNumbers.StkID, FieldNumbers.FundName, FieldNumbers.ETFListDetails});
				}
				// This runs outside the Count check, so it runs whenever this constructor runs. It
				// marks fund market, fund ID, stock ID and fund name as required, while
				// StockBasicInfoStaticVer and the group are not added here.
				D.Component<MKTGetETFCodeDetailsANS>.StaticRequireFieldTagNums.AddRange(new List<ushort> { FieldNumbers.FundMarketID, FieldNumbers.FundID, FieldNumbers.StkID, FieldNumbers.FundName});
			}
		}
		
		public MKTGetETFCodeDetailsANS () : base(MKTGetETFCodeDetailsANS.MSGCODE) { }
		protected override object NewObject() { return new MKTGetETFCodeDetailsANS(); }
		
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public D::Int64Field StockBasicInfoStaticVer
		{
			get { return (D::Int64Field) this.StaticFields[5];  }
			set { this.SetStaticFieldValue(5, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public D::CharField FundMarketID
		{
			get { return (D::CharField) this.StaticFields[6];  }
			set { this.SetStaticFieldValue(6, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public D::StringField FundID
		{
			get { return (D::StringField) this.StaticFields[7];  }
			set { this.SetStaticFieldValue(7, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public D::StringField StkID
		{
			get { return (D::StringField) this.StaticFields[8];  }
			set { this.SetStaticFieldValue(8, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public D::StringField FundName
		{
			get { return (D::StringField) this.StaticFields[9];  }
			set { this.SetStaticFieldValue(9, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public ETFListDetails ETFListDetailsGroup
		{
			// The group is read and stored directly in StaticFields slot 10 rather than through
			// SetStaticFieldValue, as the scalar fields are. Assigning null leaves the slot null.
			get { return (ETFListDetails) this.StaticFields[10]; }
			set { this.StaticFields[10] = value; }
		}
		
		
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class ETFListDetails: D::Group<ETFListDetails.ETFListDetailsItem>
		{
			public ETFListDetails() : base(ETFListDetails.TAGNUM) {}
			/// <summary>
			/// Overrides the base factory to return a new, empty instance of this exact group type.
			/// </summary>
			protected override object NewObject() { return new ETFListDetails(); }
			
			/// <summary>
			/// Casts the shared field number to the tag type. Because it is static readonly, it is
			/// fixed when the type initializes, before either constructor that passes it can run.
			/// </summary>
			public static readonly D::Tag TAGNUM = (D::Tag)FieldNumbers.ETFListDetails;
			
			private static ETFListDetailsItem item = new ETFListDetailsItem();
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class ETFListDetailsItem: D::GroupItem<ETFListDetails.ETFListDetailsItem>
			{
				/// <summary>
				/// Registers the nine row tags in slot order 0 to 8 and, under a separate Count
				/// check, the same nine as required. Every row field is therefore required, while
				/// the message marks only four of its own.
				/// </summary>
				static ETFListDetailsItem()
				{
					lock (D.Component<ETFListDetailsItem>.FieldTagNums.SyncRoot)
					{
						if (D.Component<ETFListDetailsItem>.FieldTagNums.Count == 0)
						{
							D.Component<ETFListDetailsItem>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.StkID, FieldNumbers.StkName, FieldNumbers.ExecuteQty, FieldNumbers.ReplaceFlag, FieldNumbers.ETFApplyCashReplaceAmt, FieldNumbers.StkTradeFlag, FieldNumbers.ETFRedemptionCashReplaceAmt, FieldNumbers.StkExchID, FieldNumbers.PremiumRate});
						}
						if (D.Component<ETFListDetailsItem>.StaticRequireFieldTagNums.Count == 0)
						{
							// This assigns a new list instead of appending, so it replaces the
							// empty list the check found.
							D.Component<ETFListDetailsItem>.StaticRequireFieldTagNums = new List<ushort> {FieldNumbers.StkID, FieldNumbers.StkName, FieldNumbers.ExecuteQty, FieldNumbers.ReplaceFlag, FieldNumbers.ETFApplyCashReplaceAmt, FieldNumbers.StkTradeFlag, FieldNumbers.ETFRedemptionCashReplaceAmt, FieldNumbers.StkExchID, FieldNumbers.PremiumRate};
						}
					}
				}
				
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public D::StringField StkID
				{
					get { return (D::StringField) this.StaticFields[0];  }
					set { this.SetStaticFieldValue(0, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public D::StringField StkName
				{
					get { return (D::StringField) this.StaticFields[1];  }
					set { this.SetStaticFieldValue(1, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public D::Int32Field ExecuteQty
				{
					get { return (D::Int32Field) this.StaticFields[2];  }
					set { this.SetStaticFieldValue(2, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public D::CharField ReplaceFlag
				{
					get { return (D::CharField) this.StaticFields[3];  }
					set { this.SetStaticFieldValue(3, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public D::DoubleField ETFApplyCashReplaceAmt
				{
					get { return (D::DoubleField) this.StaticFields[4];  }
					set { this.SetStaticFieldValue(4, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public D::CharField StkTradeFlag
				{
					get { return (D::CharField) this.StaticFields[5];  }
					set { this.SetStaticFieldValue(5, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public D::DoubleField ETFRedemptionCashReplaceAmt
				{
					get { return (D::DoubleField) this.StaticFields[6];  }
					set { this.SetStaticFieldValue(6, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public D::CharField StkExchID
				{
					get { return (D::CharField) this.StaticFields[7];  }
					set { this.SetStaticFieldValue(7, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 8)]
				public D::DoubleField PremiumRate
				{
					get { return (D::DoubleField) this.StaticFields[8];  }
					set { this.SetStaticFieldValue(8, value); }
				}
				
				/// <summary>
				/// A row passes the group's tag to its base rather than a tag of its own.
				/// </summary>
				public ETFListDetailsItem() : base(ETFListDetails.TAGNUM) {}
				protected override object NewObject() { return new ETFListDetailsItem(); }
			}
		}
	}
}
