/*
 * Defines an answer message that returns a repeating group of records, one per instrument. The
 * message adds one group field after its base tags. Each group item carries ExchID, StkID,
 * F_productId, FeeType and F_hedgeFlag, plus a Rate and a Fee double for each of OpenClose,
 * CloseToday and Delivery. The message, the group and the item each fill their own tag list in a
 * static constructor. The group's static item field creates an item when the group type
 * initializes, which runs the item's static constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class GWQRYFutureSyncCommisionANS : BusinessMessage<GWQRYFutureSyncCommisionANS>
	{
		/// <summary>
		/// 0x00102CDC is one above the request class's 0x00102CDB.
		/// </summary>
		public const uint MSGCODE = 0x00102CDC;
		static GWQRYFutureSyncCommisionANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// At message level the whole group counts as one tag. The fields inside each
					// item are listed in the item type's own static constructor.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.FutureSyncCommisionInfo,
					});
				}
			}
		}
		public GWQRYFutureSyncCommisionANS() : base(MSGCODE) {}
		protected override object NewObject() { return new GWQRYFutureSyncCommisionANS(); }
		
		#region Field Tags
		#region Base Fields
		#endregion
		
		#region Namespace Fields
		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public FutureSyncCommisionInfo FutureSyncCommisionInfoGroup
		{
			get { return (FutureSyncCommisionInfo) StaticFields[5]; }
			// Unlike the scalar properties, the group is stored straight into slot 5 rather than
			// passed through SetStaticFieldValue.
			set { StaticFields[5] = value; }
		}
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class FutureSyncCommisionInfo : QUABETRO.Group<FutureSyncCommisionInfo.FutureSyncCommisionInfoItem>
		{
			/// <summary>
			/// Every group is built with TAGNUM. This is the same FutureSyncCommisionInfo field
			/// number that the message lists among its own tags.
			/// </summary>
			public FutureSyncCommisionInfo() : base(TAGNUM) {}
			protected override object NewObject() { return new FutureSyncCommisionInfo(); }
			public static readonly Tag TAGNUM = FieldNumbers.FutureSyncCommisionInfo;
			/// <summary>
			/// The group constructor reads TAGNUM, so static field initialization, this field
			/// included, has run by the time the first group is built. Creating this item at that
			/// point runs the item's static constructor.
			/// </summary>
			static FutureSyncCommisionInfoItem item = new FutureSyncCommisionInfoItem();
			
			#region Field Tags
			#region Base Fields
			#endregion
			
			#region Namespace Fields
			#endregion
			#endregion
			
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class FutureSyncCommisionInfoItem : QUABETRO.GroupItem<FutureSyncCommisionInfoItem>
			{
				static FutureSyncCommisionInfoItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						// Items take no base tags, so the list holds only these 11 tags. Their
						// order matches the Order values 0 to 10 and the slots used by the
						// properties below.
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.ExchID,
								FieldNumbers.StkID,
								FieldNumbers.F_productId,
								FieldNumbers.FeeType,
								FieldNumbers.F_hedgeFlag,
								FieldNumbers.OpenCloseRate,
								FieldNumbers.OpenCloseFee,
								FieldNumbers.CloseTodayRate,
								FieldNumbers.CloseTodayFee,
								FieldNumbers.DeliveryRate,
								FieldNumbers.DeliveryFee,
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
					// ExchID and FeeType are CharFields and StkID and F_productId are
					// StringFields. Reading a slot that holds another field type makes the cast
					// throw.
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
				public DoubleField OpenCloseRate
				{
					get { return (DoubleField) StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 6)] 
				public DoubleField OpenCloseFee
				{
					get { return (DoubleField) StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 7)] 
				public DoubleField CloseTodayRate
				{
					get { return (DoubleField) StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 8)] 
				public DoubleField CloseTodayFee
				{
					get { return (DoubleField) StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 9)] 
				public DoubleField DeliveryRate
				{
					get { return (DoubleField) StaticFields[9]; }
					set { SetStaticFieldValue(9, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 10)] 
				public DoubleField DeliveryFee
				{
					get { return (DoubleField) StaticFields[10]; }
					set { SetStaticFieldValue(10, value); }
				}
				#endregion
				#endregion
				/// <summary>
				/// NewObject returns a fresh item of the same type, in the same way as the group
				/// and message classes.
				/// </summary>
				public FutureSyncCommisionInfoItem() : base(TAGNUM) {}
				protected override object NewObject() { return new FutureSyncCommisionInfoItem(); }
			}
		}
		#endregion
		#endregion
	}
}
