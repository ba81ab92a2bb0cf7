/*
 * Defines the answer message with code 86016, which holds one repeating group, IndexDetail, with
 * ten fields per item. The message appends the IndexDetail tag after its base tags and exposes the
 * group at slot 5. The item class adds its ten tags in slot order 0 to 9, and each item property
 * reads and writes the slot equal to its Order value. The group's static item makes the item's tag
 * list fill when the group type is first used.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace="http://hts.example/Protocol")]
	public sealed class QRYStkIndexdetailANS : BusinessMessage<QRYStkIndexdetailANS>
	{
	
		public const uint MSGCODE = 86016U;
		
		static QRYStkIndexdetailANS()
		{
			lock (Component<QRYStkIndexdetailANS>.FieldTagNums.SyncRoot)
			{
			  	if (Component<QRYStkIndexdetailANS>.FieldTagNums.Count == 0)
			  	{
					Component<QRYStkIndexdetailANS>.FieldTagNums.AddRange(BusinessMessage<QRYStkIndexdetailANS>.GetBaseFieldTags());
				
					// IndexDetail is the only tag added after the base tags, matching the property
					// at slot 5.
					Component<QRYStkIndexdetailANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.IndexDetail, 
					});
				}
			}
		}
		
		public QRYStkIndexdetailANS(): base(MSGCODE)
		{
		}
		
		protected override object NewObject()
		{
			return new QRYStkIndexdetailANS();
		}
		
		[DataMember(Order=5, EmitDefaultValue=false)]
		public QRYStkIndexdetailANS.IndexDetail IndexDetailGroup
		{
			get { return (QRYStkIndexdetailANS.IndexDetail)StaticFields[5]; }
			set	{ StaticFields[5] = value; }
		}
		
		
		[DataContract(Namespace="http://hts.example/Protocol")]
		public sealed class IndexDetail : Group<QRYStkIndexdetailANS.IndexDetail.IndexDetailItem>
		{
			
			public static readonly Tag TAGNUM = FieldNumbers.IndexDetail;
			
            /// <summary>
            /// This has to follow TAGNUM, because the IndexDetailItem constructor reads
            /// IndexDetail.TAGNUM while this type is still being initialized.
            /// </summary>
            private static IndexDetail.IndexDetailItem item = new IndexDetail.IndexDetailItem();
			
			public IndexDetail(): base(TAGNUM)
			{
			}
			
			protected override object NewObject()
			{
				return new QRYStkIndexdetailANS.IndexDetail();
			}
			
			
			[DataContract(Namespace="http://hts.example/Protocol")]
			public sealed class IndexDetailItem : GroupItem<QRYStkIndexdetailANS.IndexDetail.IndexDetailItem>
			{
				
				static IndexDetailItem()
				{
					lock (Component<QRYStkIndexdetailANS.IndexDetail.IndexDetailItem>.FieldTagNums.SyncRoot)
					{
					  	if (Component<QRYStkIndexdetailANS.IndexDetail.IndexDetailItem>.FieldTagNums.Count == 0)
					  	{
							// Ten tags, listed in the same order as the properties' Order values
							// and StaticFields slots 0 to 9. Adding a field means adding its tag
							// here at the position of its slot.
							Component<QRYStkIndexdetailANS.IndexDetail.IndexDetailItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.StkName, FieldNumbers.rate, FieldNumbers.ExecuteQty, FieldNumbers.TotalQty, 
								FieldNumbers.adjustRate, FieldNumbers.adjustTotalQty, FieldNumbers.Closeprice, FieldNumbers.PlateName, 
							});
						}
					}
				}
				
				[DataMember(Order=0, EmitDefaultValue=false)]
				public QUABETRO.CharField ExchID
				{
					get { return (QUABETRO.CharField)StaticFields[0]; }
					set	{ SetStaticFieldValue(0, value); }
				}
				
				[DataMember(Order=1, EmitDefaultValue=false)]
				public QUABETRO.StringField StkID
				{
					get { return (QUABETRO.StringField)StaticFields[1]; }
					set	{ SetStaticFieldValue(1, value); }
				}
				
				[DataMember(Order=2, EmitDefaultValue=false)]
				public QUABETRO.StringField StkName
				{
					get { return (QUABETRO.StringField)StaticFields[2]; }
					set	{ SetStaticFieldValue(2, value); }
				}
				
				/// <summary>
				/// rate, adjustRate and Closeprice are DoubleFields, while ExecuteQty, TotalQty and
				/// adjustTotalQty are Int32Fields.
				/// </summary>
				[DataMember(Order=3, EmitDefaultValue=false)]
				public QUABETRO.DoubleField rate
				{
					get { return (QUABETRO.DoubleField)StaticFields[3]; }
					set	{ SetStaticFieldValue(3, value); }
				}
				
				[DataMember(Order=4, EmitDefaultValue=false)]
				public QUABETRO.Int32Field ExecuteQty
				{
					get { return (QUABETRO.Int32Field)StaticFields[4]; }
					set	{ SetStaticFieldValue(4, value); }
				}
				
				[DataMember(Order=5, EmitDefaultValue=false)]
				public QUABETRO.Int32Field TotalQty
				{
					get { return (QUABETRO.Int32Field)StaticFields[5]; }
					set	{ SetStaticFieldValue(5, value); }
				}
				
				[DataMember(Order=6, EmitDefaultValue=false)]
				public QUABETRO.DoubleField adjustRate
				{
					get { return (QUABETRO.DoubleField)StaticFields[6]; }
					set	{ SetStaticFieldValue(6, value); }
				}
				
				[DataMember(Order=7, EmitDefaultValue=false)]
				public QUABETRO.Int32Field adjustTotalQty
				{
					get { return (QUABETRO.Int32Field)StaticFields[7]; }
					set	{ SetStaticFieldValue(7, value); }
				}
				
				[DataMember(Order=8, EmitDefaultValue=false)]
				public QUABETRO.DoubleField Closeprice
				{
					get { return (QUABETRO.DoubleField)StaticFields[8]; }
					set	{ SetStaticFieldValue(8, value); }
				}
				
				/// <summary>
				/// Uses the same PlateName field number as PlateDefineListItem in QRYPlateInfoANS.
				/// </summary>
				[DataMember(Order=9, EmitDefaultValue=false)]
				public QUABETRO.StringField PlateName
				{
					get { return (QUABETRO.StringField)StaticFields[9]; }
					set	{ SetStaticFieldValue(9, value); }
				}
				

				/// <summary>
				/// Items carry the tag of the IndexDetail group that contains them.
				/// </summary>
				public IndexDetailItem(): base(IndexDetail.TAGNUM)
				{
				}
				
				protected override object NewObject()
				{
					return new QRYStkIndexdetailANS.IndexDetail.IndexDetailItem();
				}
			}
		}
	}
}
