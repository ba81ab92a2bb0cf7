/*
 * Defines an answer message that returns a repeating group of margin records, one per instrument.
 * The message adds one group field after its base tags. Each item carries ExchID, StkID,
 * F_productId, FeeType and F_hedgeFlag, then four doubles (MarginRate, HedgingMarginRate,
 * ArbMarginRate and MarginAmt), and finally a BSType char. The message, the group and the item
 * each keep a tag list filled in a static constructor. The group's static item field causes the
 * item's list to be built when the group type initializes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class GWQRYFutureSyncMarginANS : BusinessMessage<GWQRYFutureSyncMarginANS>
	{
		/// <summary>
		/// 0x00102CDA is one above the request class's 0x00102CD9.
		/// </summary>
		public const uint MSGCODE = 0x00102CDA;
		static GWQRYFutureSyncMarginANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// Only the group tag is listed at message level; the item fields are listed in
					// the item's own static constructor.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.FutureSyncMarginInfo,
					});
				}
			}
		}
		public GWQRYFutureSyncMarginANS() : base(MSGCODE) {}
		protected override object NewObject() { return new GWQRYFutureSyncMarginANS(); }
		
		#region Field Tags
		#region Base Fields
		#endregion
		
		#region Namespace Fields
		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public FutureSyncMarginInfo FutureSyncMarginInfoGroup
		{
			get { return (FutureSyncMarginInfo) StaticFields[5]; }
			// The group is placed straight into slot 5 rather than going through
			// SetStaticFieldValue like the scalar properties.
			set { StaticFields[5] = value; }
		}
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class FutureSyncMarginInfo : QUABETRO.Group<FutureSyncMarginInfo.FutureSyncMarginInfoItem>
		{
			public FutureSyncMarginInfo() : base(TAGNUM) {}
			protected override object NewObject() { return new FutureSyncMarginInfo(); }
			public static readonly Tag TAGNUM = FieldNumbers.FutureSyncMarginInfo;
			/// <summary>
			/// Initializing this field runs the item's static constructor. Since the group
			/// constructor reads TAGNUM, this happens no later than the creation of the first
			/// group.
			/// </summary>
			static FutureSyncMarginInfoItem item = new FutureSyncMarginInfoItem();
			
			#region Field Tags
			#region Base Fields
			#endregion
			
			#region Namespace Fields
			#endregion
			#endregion
			
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class FutureSyncMarginInfoItem : QUABETRO.GroupItem<FutureSyncMarginInfoItem>
			{
				static FutureSyncMarginInfoItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						// There are no base tags here, so these 10 tags line up with Orders 0 to
						// 9. The first five match the commission item's tags and the last five
						// differ.
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.ExchID,
								FieldNumbers.StkID,
								FieldNumbers.F_productId,
								FieldNumbers.FeeType,
								FieldNumbers.F_hedgeFlag,
								FieldNumbers.MarginRate,
								FieldNumbers.HedgingMarginRate,
								FieldNumbers.ArbMarginRate,
								FieldNumbers.MarginAmt,
								FieldNumbers.BSType,
							});
						}
					}
				}
				#region Field Tags
				#region Base Fields
				#endregion
				
				#region Namespace Fields
				[DataMember(EmitDefaultValue = false, Order = 0)] 
				public CharField ExchID
				{
					get { return (CharField) StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 1)] 
				public StringField StkID
				{
					get { return (StringField) StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 2)] 
				public StringField F_productId
				{
					get { return (StringField) StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 3)] 
				public CharField FeeType
				{
					get { return (CharField) StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 4)] 
				public StringField F_hedgeFlag
				{
					get { return (StringField) StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 5)] 
				public DoubleField MarginRate
				{
					get { return (DoubleField) StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 6)] 
				public DoubleField HedgingMarginRate
				{
					get { return (DoubleField) StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 7)] 
				public DoubleField ArbMarginRate
				{
					get { return (DoubleField) StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 8)] 
				public DoubleField MarginAmt
				{
					get { return (DoubleField) StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 9)] 
				public CharField BSType
				{
					get { return (CharField) StaticFields[9]; }
					set { SetStaticFieldValue(9, value); }
				}
				#endregion
				#endregion
				/// <summary>
				/// NewObject returns a fresh item, following the same factory pattern as the group
				/// and message classes.
				/// </summary>
				public FutureSyncMarginInfoItem() : base(TAGNUM) {}
				protected override object NewObject() { return new FutureSyncMarginInfoItem(); }
			}
		}
		#endregion
		#endregion
	}
}
