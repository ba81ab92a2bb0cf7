/*
 * Defines the answer message with code 86012, which carries one repeating group, IndexGroup, whose
 * items hold IndexExchId, IndexID, IndexName and IndexType. The message and the item class each
 * fill their field tag list once, under a lock, in a static constructor. Properties read and write
 * StaticFields slots in tag order, with the message's own slot at 5 and the item's slots from 0.
 * The group keeps a static item so that the item's tag list is filled when the group type is
 * initialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace="http://hts.example/Protocol")]
	public sealed class QRYStkIndexANS : BusinessMessage<QRYStkIndexANS>
	{
	
		public const uint MSGCODE = 86012U;
		
		static QRYStkIndexANS()
		{
			lock (Component<QRYStkIndexANS>.FieldTagNums.SyncRoot)
			{
			  	// Only IndexGroup is appended after the base tags, matching the single property at
			  	// slot 5.
			  	if (Component<QRYStkIndexANS>.FieldTagNums.Count == 0)
			  	{
					Component<QRYStkIndexANS>.FieldTagNums.AddRange(BusinessMessage<QRYStkIndexANS>.GetBaseFieldTags());
				
					Component<QRYStkIndexANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.IndexGroup, 
					});
				}
			}
		}
		
		public QRYStkIndexANS(): base(MSGCODE)
		{
		}
		
		protected override object NewObject()
		{
			return new QRYStkIndexANS();
		}
		
		/// <summary>
		/// A null group is left out of the serialized data contract because EmitDefaultValue is
		/// false.
		/// </summary>
		[DataMember(Order=5, EmitDefaultValue=false)]
		public QRYStkIndexANS.IndexGroup IndexGroupGroup
		{
			get { return (QRYStkIndexANS.IndexGroup)StaticFields[5]; }
			set	{ StaticFields[5] = value; }
		}
		
		
		[DataContract(Namespace="http://hts.example/Protocol")]
		public sealed class IndexGroup : Group<QRYStkIndexANS.IndexGroup.IndexGroupItem>
		{
			
			public static readonly Tag TAGNUM = FieldNumbers.IndexGroup;
			
            /// <summary>
            /// This must stay after TAGNUM, since the item constructor reads IndexGroup.TAGNUM
            /// while this type is still initializing. Placed earlier, it would see Tag's default
            /// value.
            /// </summary>
            private static IndexGroup.IndexGroupItem item = new IndexGroup.IndexGroupItem();
			
			public IndexGroup(): base(TAGNUM)
			{
			}
			
			protected override object NewObject()
			{
				return new QRYStkIndexANS.IndexGroup();
			}
			
			
			[DataContract(Namespace="http://hts.example/Protocol")]
			public sealed class IndexGroupItem : GroupItem<QRYStkIndexANS.IndexGroup.IndexGroupItem>
			{
				
				static IndexGroupItem()
				{
					lock (Component<QRYStkIndexANS.IndexGroup.IndexGroupItem>.FieldTagNums.SyncRoot)
					{
					  	if (Component<QRYStkIndexANS.IndexGroup.IndexGroupItem>.FieldTagNums.Count == 0)
					  	{
							// Four tags, in the same order as slots 0 to 3. IndexExchId is the
							// only CharField and the other three are StringFields.
							Component<QRYStkIndexANS.IndexGroup.IndexGroupItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.IndexExchId, FieldNumbers.IndexID, FieldNumbers.IndexName, FieldNumbers.IndexType, 
							});
						}
					}
				}
				
				[DataMember(Order=0, EmitDefaultValue=false)]
				public QUABETRO.CharField IndexExchId
				{
					get { return (QUABETRO.CharField)StaticFields[0]; }
					set	{ SetStaticFieldValue(0, value); }
				}
				
				[DataMember(Order=1, EmitDefaultValue=false)]
				public QUABETRO.StringField IndexID
				{
					get { return (QUABETRO.StringField)StaticFields[1]; }
					set	{ SetStaticFieldValue(1, value); }
				}
				
				[DataMember(Order=2, EmitDefaultValue=false)]
				public QUABETRO.StringField IndexName
				{
					get { return (QUABETRO.StringField)StaticFields[2]; }
					set	{ SetStaticFieldValue(2, value); }
				}
				
				[DataMember(Order=3, EmitDefaultValue=false)]
				public QUABETRO.StringField IndexType
				{
					get { return (QUABETRO.StringField)StaticFields[3]; }
					set	{ SetStaticFieldValue(3, value); }
				}
				

				/// <summary>
				/// Items are tagged with their group's TAGNUM.
				/// </summary>
				public IndexGroupItem(): base(IndexGroup.TAGNUM)
				{
				}
				
				protected override object NewObject()
				{
					return new QRYStkIndexANS.IndexGroup.IndexGroupItem();
				}
			}
		}
	}
}
