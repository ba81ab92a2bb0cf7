/*
 * Describes the reply message, code 11012, which carries a repeating group of margin records. The
 * static constructor registers the base tags followed by the group's tag. The group property holds
 * a StdMarginInfo in slot 5, and each StdMarginInfoItem stores six scalar fields in slots 0 to 5.
 * The group and its items are built with the same tag. The group's type initialiser creates one
 * item, so the item's tag list is filled as soon as the group type is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol
{
	[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
	public sealed partial class QRYFutureStdMarginANS : BusinessMessage<QRYFutureStdMarginANS>
	{
		static QRYFutureStdMarginANS()
		{
			// Locking SyncRoot and checking Count keeps these tags from being appended to a list
			// that already holds entries; a populated list is left as is.
			lock (Component<QRYFutureStdMarginANS>.FieldTagNums.SyncRoot)
			{
				if (Component<QRYFutureStdMarginANS>.FieldTagNums.Count == 0)
				{
					Component<QRYFutureStdMarginANS>.FieldTagNums.AddRange(BusinessMessage<QRYFutureStdMarginANS>.GetBaseFieldTags());
					Component<QRYFutureStdMarginANS>.FieldTagNums.AddRange(new List<UInt16>
																		                                             	{
																		                                             		FieldNumbers.StdMarginInfo,
																		                                             	});
					return;
				}
			}
		}

		public QRYFutureStdMarginANS():base(MSGCODE)
		{
		}

		public const UInt32 MSGCODE = 11012;


		/// <summary>
		/// Stored straight into slot 5 rather than through SetStaticFieldValue. The getter's
		/// as-cast yields null when the slot is empty or holds another type, and with
		/// EmitDefaultValue false a null group is left out of serialized output.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public QRYFutureStdMarginANS.StdMarginInfo StdMarginInfoGroup
		{
			get { return (StaticFields[5]) as QRYFutureStdMarginANS.StdMarginInfo; }
			set { StaticFields[5] = value; }
		}

		protected override object NewObject()
		{
			return new QRYFutureStdMarginANS();
		}
		[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
		public sealed partial class StdMarginInfo : Group<QRYFutureStdMarginANS.StdMarginInfo.StdMarginInfoItem>
		{
			public StdMarginInfo() : base(StdMarginInfo.TAGNUM)
			{
			}
		
			public static readonly Tag TAGNUM = FieldNumbers.StdMarginInfo;
			protected override object NewObject()
			{
				return new QRYFutureStdMarginANS.StdMarginInfo();
			}

			/// <summary>
			/// Built while the group type initialises, which runs StdMarginInfoItem's static
			/// constructor and fills its tag list.
			/// </summary>
			private static readonly StdMarginInfoItem item = new StdMarginInfoItem();
			[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
			public sealed partial class StdMarginInfoItem : GroupItem<QRYFutureStdMarginANS.StdMarginInfo.StdMarginInfoItem>
			{
				static StdMarginInfoItem()
				{
					lock (Component<StdMarginInfoItem>.FieldTagNums.SyncRoot)
					{
						// Unlike the message, the item's list takes no base tags, so the six tags
						// listed here line up one-to-one with slots 0 to 5 and DataMember Order 0
						// to 5 below.
						if (Component<StdMarginInfoItem>.FieldTagNums.Count == 0)
						{
							Component<StdMarginInfoItem>.FieldTagNums.AddRange(new List<UInt16>
																		                                                      	{
																		                                                      		FieldNumbers.ExchID,
																		                                                      		FieldNumbers.F_productId,
																		                                                      		FieldNumbers.sortSerial,
																		                                                      		FieldNumbers.FeeType,
																		                                                      		FieldNumbers.MarginRate,
																		                                                      		FieldNumbers.MarginAmt,
																												});
							return;
						}
					}
				}
				/// <summary>
				/// Passes the group's TAGNUM, so the items and their group share one tag.
				/// </summary>
				public StdMarginInfoItem() : base(StdMarginInfo.TAGNUM)
				{
				}

				[DataMember(EmitDefaultValue = false, Order = 0)]
				public CharField ExchID
				{
					get { return (StaticFields[0]) as CharField; }
					set { SetStaticFieldValue(0, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField F_productId
				{
					get { return (StaticFields[1]) as StringField; }
					set { SetStaticFieldValue(1, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public Int32Field sortSerial
				{
					get { return (StaticFields[2]) as Int32Field; }
					set { SetStaticFieldValue(2, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public CharField FeeType
				{
					get { return (StaticFields[3]) as CharField; }
					set { SetStaticFieldValue(3, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public DoubleField MarginRate
				{
					get { return (StaticFields[4]) as DoubleField; }
					set { SetStaticFieldValue(4, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public DoubleField MarginAmt
				{
					get { return (StaticFields[5]) as DoubleField; }
					set { SetStaticFieldValue(5, value); }
				}
				protected override object NewObject()
				{
					return new StdMarginInfoItem();
				}
			}
		}
	}
}
