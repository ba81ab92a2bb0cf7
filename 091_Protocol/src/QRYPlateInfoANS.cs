/*
 * Defines the answer message with code 86002, which carries two independent nested repeating
 * structures. PlateDefine items hold IndustryName plus a PlateDefineList of PlateId and PlateName
 * entries. PlateDetail items hold PlateId plus a PlateDetailList of ExchID, StkID and StkName
 * entries. The message and each item class fill their own field tag list once, under a lock, in a
 * static constructor, and their properties read and write StaticFields slots in that same tag
 * order. Each group class keeps a static item instance, which makes the item's static constructor
 * run when the group type is initialized. Items are built with their enclosing group's tag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace="http://hts.example/Protocol")]
	public sealed class QRYPlateInfoANS : BusinessMessage<QRYPlateInfoANS>
	{
	
		/// <summary>
		/// Passed to BusinessMessage by the parameterless constructor, which is the only
		/// constructor this sealed class declares, so every instance is built with this code.
		/// </summary>
		public const uint MSGCODE = 86002U;
		
		/// <summary>
		/// The runtime runs this once before the type is first used. Holding the list's SyncRoot
		/// and checking Count means the tags are added only while the list is still empty, so they
		/// are never appended twice.
		/// </summary>
		static QRYPlateInfoANS()
		{
			lock (Component<QRYPlateInfoANS>.FieldTagNums.SyncRoot)
			{
			  	if (Component<QRYPlateInfoANS>.FieldTagNums.Count == 0)
			  	{
					// Base message tags go first. PlateDefine and PlateDetail follow in the same
					// order as the property slots 5 and 6 below.
					Component<QRYPlateInfoANS>.FieldTagNums.AddRange(BusinessMessage<QRYPlateInfoANS>.GetBaseFieldTags());
				
					Component<QRYPlateInfoANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.PlateDefine, FieldNumbers.PlateDetail, 
					});
				}
			}
		}
		
		public QRYPlateInfoANS(): base(MSGCODE)
		{
		}
		
		/// <summary>
		/// Returns a new empty instance of this exact type, so any caller reaching this override
		/// through the base class gets a QRYPlateInfoANS.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYPlateInfoANS();
		}
		
		/// <summary>
		/// Order 5 matches StaticFields slot 5. With EmitDefaultValue false, the data contract
		/// serializer leaves the member out when it is null. The group is stored straight into its
		/// slot, unlike scalar fields, which go through SetStaticFieldValue.
		/// </summary>
		[DataMember(Order=5, EmitDefaultValue=false)]
		public QRYPlateInfoANS.PlateDefine PlateDefineGroup
		{
			// The explicit cast throws InvalidCastException if slot 5 holds an object of another
			// type.
			get { return (QRYPlateInfoANS.PlateDefine)StaticFields[5]; }
			set	{ StaticFields[5] = value; }
		}
		
		[DataMember(Order=6, EmitDefaultValue=false)]
		public QRYPlateInfoANS.PlateDetail PlateDetailGroup
		{
			get { return (QRYPlateInfoANS.PlateDetail)StaticFields[6]; }
			set	{ StaticFields[6] = value; }
		}
		
		
		[DataContract(Namespace="http://hts.example/Protocol")]
		public sealed class PlateDefine : Group<QRYPlateInfoANS.PlateDefine.PlateDefineItem>
		{
			
			/// <summary>
			/// PlateDefineItem passes this tag to its base constructor, so items carry the group's
			/// tag rather than one of their own.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.PlateDefine;
			
            /// <summary>
            /// This field has to stay below TAGNUM. Static initializers run in text order, and the
            /// item constructor reads PlateDefine.TAGNUM while this type is still initializing.
            /// Placed above TAGNUM, the item would get Tag's default value. Building the item here
            /// also runs PlateDefineItem's static constructor.
            /// </summary>
            private static PlateDefine.PlateDefineItem item = new PlateDefine.PlateDefineItem();
			
			public PlateDefine(): base(TAGNUM)
			{
			}
			
			protected override object NewObject()
			{
				return new QRYPlateInfoANS.PlateDefine();
			}
			
			
			[DataContract(Namespace="http://hts.example/Protocol")]
			public sealed class PlateDefineItem : GroupItem<QRYPlateInfoANS.PlateDefine.PlateDefineItem>
			{
				
				/// <summary>
				/// Items add no base tags. IndustryName and PlateDefineList take slots 0 and 1,
				/// matching the two properties below.
				/// </summary>
				static PlateDefineItem()
				{
					lock (Component<QRYPlateInfoANS.PlateDefine.PlateDefineItem>.FieldTagNums.SyncRoot)
					{
					  	if (Component<QRYPlateInfoANS.PlateDefine.PlateDefineItem>.FieldTagNums.Count == 0)
					  	{
							Component<QRYPlateInfoANS.PlateDefine.PlateDefineItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.IndustryName, FieldNumbers.PlateDefineList, 
							});
						}
					}
				}
				
				[DataMember(Order=0, EmitDefaultValue=false)]
				public QUABETRO.StringField IndustryName
				{
					get { return (QUABETRO.StringField)StaticFields[0]; }
					// Scalars are written through SetStaticFieldValue, while the nested group in
					// slot 1 is assigned to its slot directly.
					set	{ SetStaticFieldValue(0, value); }
				}
				
				[DataMember(Order=1, EmitDefaultValue=false)]
				public QRYPlateInfoANS.PlateDefine.PlateDefineItem.PlateDefineList PlateDefineListGroup
				{
					get { return (QRYPlateInfoANS.PlateDefine.PlateDefineItem.PlateDefineList)StaticFields[1]; }
					set	{ StaticFields[1] = value; }
				}
				
	
				/// <summary>
				/// The item takes the tag of its enclosing PlateDefine group.
				/// </summary>
				public PlateDefineItem(): base(PlateDefine.TAGNUM)
				{
				}
				
				protected override object NewObject()
				{
					return new QRYPlateInfoANS.PlateDefine.PlateDefineItem();
				}
				
				
				[DataContract(Namespace="http://hts.example/Protocol")]
				public sealed class PlateDefineList : Group<QRYPlateInfoANS.PlateDefine.PlateDefineItem.PlateDefineList.PlateDefineListItem>
				{
					
					public static readonly Tag TAGNUM = FieldNumbers.PlateDefineList;
					
		            /// <summary>
		            /// This follows the same rule as PlateDefine.item: it must stay after TAGNUM,
		            /// and creating it fills PlateDefineListItem's tag list when this type
		            /// initializes.
		            /// </summary>
		            private static PlateDefineList.PlateDefineListItem item = new PlateDefineList.PlateDefineListItem();
					
					public PlateDefineList(): base(TAGNUM)
					{
					}
					
					protected override object NewObject()
					{
						return new QRYPlateInfoANS.PlateDefine.PlateDefineItem.PlateDefineList();
					}
					
					
					[DataContract(Namespace="http://hts.example/Protocol")]
					public sealed class PlateDefineListItem : GroupItem<QRYPlateInfoANS.PlateDefine.PlateDefineItem.PlateDefineList.PlateDefineListItem>
					{
						
						/// <summary>
						/// PlateId, an Int32Field, goes in slot 0 and PlateName, a StringField, in
						/// slot 1, in tag-list order.
						/// </summary>
						static PlateDefineListItem()
						{
							lock (Component<QRYPlateInfoANS.PlateDefine.PlateDefineItem.PlateDefineList.PlateDefineListItem>.FieldTagNums.SyncRoot)
							{
							  	if (Component<QRYPlateInfoANS.PlateDefine.PlateDefineItem.PlateDefineList.PlateDefineListItem>.FieldTagNums.Count == 0)
							  	{
									Component<QRYPlateInfoANS.PlateDefine.PlateDefineItem.PlateDefineList.PlateDefineListItem>.FieldTagNums.AddRange(new List<ushort>
									{
										FieldNumbers.PlateId, FieldNumbers.PlateName, 
									});
								}
							}
						}
						
						[DataMember(Order=0, EmitDefaultValue=false)]
						public QUABETRO.Int32Field PlateId
						{
							get { return (QUABETRO.Int32Field)StaticFields[0]; }
							set	{ SetStaticFieldValue(0, value); }
						}
						
						[DataMember(Order=1, EmitDefaultValue=false)]
						public QUABETRO.StringField PlateName
						{
							get { return (QUABETRO.StringField)StaticFields[1]; }
							set	{ SetStaticFieldValue(1, value); }
						}
						

						/// <summary>
						/// The path PlateDefine.PlateDefineItem.PlateDefineList resolves from the
						/// outer message class to the enclosing list, so entries carry the
						/// PlateDefineList tag.
						/// </summary>
						public PlateDefineListItem(): base(PlateDefine.PlateDefineItem.PlateDefineList.TAGNUM)
						{
						}
						
						protected override object NewObject()
						{
							return new QRYPlateInfoANS.PlateDefine.PlateDefineItem.PlateDefineList.PlateDefineListItem();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// This is the second repeating structure of the answer. It has the same shape as
		/// PlateDefine, but each of its items holds a PlateId and a nested PlateDetailList.
		/// </summary>
		[DataContract(Namespace="http://hts.example/Protocol")]
		public sealed class PlateDetail : Group<QRYPlateInfoANS.PlateDetail.PlateDetailItem>
		{
			
			public static readonly Tag TAGNUM = FieldNumbers.PlateDetail;
			
            /// <summary>
            /// This must stay below TAGNUM, because the PlateDetailItem constructor reads
            /// PlateDetail.TAGNUM during this type's initialization.
            /// </summary>
            private static PlateDetail.PlateDetailItem item = new PlateDetail.PlateDetailItem();
			
			public PlateDetail(): base(TAGNUM)
			{
			}
			
			protected override object NewObject()
			{
				return new QRYPlateInfoANS.PlateDetail();
			}
			
			
			[DataContract(Namespace="http://hts.example/Protocol")]
			public sealed class PlateDetailItem : GroupItem<QRYPlateInfoANS.PlateDetail.PlateDetailItem>
			{
				
				/// <summary>
				/// PlateId here uses the same field number as PlateId in PlateDefineListItem, in
				/// slot 0, with the nested list in slot 1.
				/// </summary>
				static PlateDetailItem()
				{
					lock (Component<QRYPlateInfoANS.PlateDetail.PlateDetailItem>.FieldTagNums.SyncRoot)
					{
					  	if (Component<QRYPlateInfoANS.PlateDetail.PlateDetailItem>.FieldTagNums.Count == 0)
					  	{
							Component<QRYPlateInfoANS.PlateDetail.PlateDetailItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.PlateId, FieldNumbers.PlateDetailList, 
							});
						}
					}
				}
				
				[DataMember(Order=0, EmitDefaultValue=false)]
				public QUABETRO.Int32Field PlateId
				{
					get { return (QUABETRO.Int32Field)StaticFields[0]; }
					set	{ SetStaticFieldValue(0, value); }
				}
				
				[DataMember(Order=1, EmitDefaultValue=false)]
				public QRYPlateInfoANS.PlateDetail.PlateDetailItem.PlateDetailList PlateDetailListGroup
				{
					get { return (QRYPlateInfoANS.PlateDetail.PlateDetailItem.PlateDetailList)StaticFields[1]; }
					set	{ StaticFields[1] = value; }
				}
				
	
				public PlateDetailItem(): base(PlateDetail.TAGNUM)
				{
				}
				
				protected override object NewObject()
				{
					return new QRYPlateInfoANS.PlateDetail.PlateDetailItem();
				}
				
				
				[DataContract(Namespace="http://hts.example/Protocol")]
				public sealed class PlateDetailList : Group<QRYPlateInfoANS.PlateDetail.PlateDetailItem.PlateDetailList.PlateDetailListItem>
				{
					
					public static readonly Tag TAGNUM = FieldNumbers.PlateDetailList;
					
		            /// <summary>
		            /// Kept after TAGNUM so that the item constructed here reads the assigned
		            /// PlateDetailList tag.
		            /// </summary>
		            private static PlateDetailList.PlateDetailListItem item = new PlateDetailList.PlateDetailListItem();
					
					public PlateDetailList(): base(TAGNUM)
					{
					}
					
					protected override object NewObject()
					{
						return new QRYPlateInfoANS.PlateDetail.PlateDetailItem.PlateDetailList();
					}
					
					
					[DataContract(Namespace="http://hts.example/Protocol")]
					public sealed class PlateDetailListItem : GroupItem<QRYPlateInfoANS.PlateDetail.PlateDetailItem.PlateDetailList.PlateDetailListItem>
					{
						
						/// <summary>
						/// Three tags map to slots 0 to 2: ExchID as a CharField, then StkID and
						/// StkName as StringFields.
						/// </summary>
						static PlateDetailListItem()
						{
							lock (Component<QRYPlateInfoANS.PlateDetail.PlateDetailItem.PlateDetailList.PlateDetailListItem>.FieldTagNums.SyncRoot)
							{
							  	if (Component<QRYPlateInfoANS.PlateDetail.PlateDetailItem.PlateDetailList.PlateDetailListItem>.FieldTagNums.Count == 0)
							  	{
									Component<QRYPlateInfoANS.PlateDetail.PlateDetailItem.PlateDetailList.PlateDetailListItem>.FieldTagNums.AddRange(new List<ushort>
									{
										FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.StkName, 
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
						/// Entries carry the tag of their enclosing PlateDetailList.
						/// </summary>
						public PlateDetailListItem(): base(PlateDetail.PlateDetailItem.PlateDetailList.TAGNUM)
						{
						}
						
						protected override object NewObject()
						{
							return new QRYPlateInfoANS.PlateDetail.PlateDetailItem.PlateDetailList.PlateDetailListItem();
						}
					}
				}
			}
		}
	}
}
