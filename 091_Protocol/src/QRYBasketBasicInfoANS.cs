/*
 * Defines answer message 83052, which carries time, trade-day and version fields plus a repeating
 * group of entries. A static constructor builds the message tag list once: base tags first, then
 * six message tags. The properties map to StaticFields slots 5 to 10, matching their DataMember
 * Order. ComboBasicInfoGroup holds a ComboBasicInfo group of ComboBasicInfoItem rows. Each row
 * declares twelve field tags and a separate list of eight required tags, and both lists are filled
 * once in the row type's static constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;


namespace Protocol
{
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYBasketBasicInfoANS: BusinessMessage<QRYBasketBasicInfoANS>
	{
		/// <summary>
		/// Message code that the public constructor passes to the base constructor.
		/// </summary>
		public const uint MSGCODE = 83052;
		/// <summary>
		/// Locking SyncRoot and checking for Count == 0 keeps the tags from being appended to a
		/// list that is already filled. Base tags are added before this message's own tags.
		/// </summary>
		static QRYBasketBasicInfoANS()
		{
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// Six tags in the same order as the properties in slots 5 to 10.
					// ComboBasicInfo comes last and matches the group slot.
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.MarketTime,
						FieldNumbers.MarketQuotationChartTimes,
						FieldNumbers.TradeDay,
						FieldNumbers.StockBasicInfoStaticVer,
						FieldNumbers.StockBasicInfoDynamicVer,
						FieldNumbers.ComboBasicInfo,
					});
				}
			}
		}
		
		public QRYBasketBasicInfoANS() : base(MSGCODE)
		{}
		
		/// <summary>
		/// Returns a fresh, empty instance, so base-class code can create the concrete message type
		/// without naming it.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYBasketBasicInfoANS();
		}
		
		/// <summary>
		/// Each getter casts its slot to a fixed field type, so a mismatched slot makes the getter
		/// throw InvalidCastException. EmitDefaultValue = false omits unset fields from
		/// data-contract output.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public new StringField MarketTime
		{
			get { return (StringField)base.StaticFields[5]; }
			set { base.SetStaticFieldValue(5, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public new StringField MarketQuotationChartTimes
		{
			get { return (StringField)base.StaticFields[6]; }
			set { base.SetStaticFieldValue(6, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public new Int64Field TradeDay
		{
			get { return (Int64Field)base.StaticFields[7]; }
			set { base.SetStaticFieldValue(7, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public new Int64Field StockBasicInfoStaticVer
		{
			get { return (Int64Field)base.StaticFields[8]; }
			set { base.SetStaticFieldValue(8, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public new Int64Field StockBasicInfoDynamicVer
		{
			get { return (Int64Field)base.StaticFields[9]; }
			set { base.SetStaticFieldValue(9, value); }
		}
		
		/// <summary>
		/// Stores the group object directly in slot 10, bypassing the SetStaticFieldValue call that
		/// the scalar properties use.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public ComboBasicInfo ComboBasicInfoGroup
		{
			get { return (ComboBasicInfo)base.StaticFields[10]; }
			set { base.StaticFields[10] = value; }
		}
		
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class ComboBasicInfo : Group<ComboBasicInfo.ComboBasicInfoItem>
		{
			public ComboBasicInfo()
				: base(ComboBasicInfo.TAGNUM)
			{ }

			/// <summary>
			/// Used by both the group constructor and every item constructor, so a group and its
			/// rows carry the same tag.
			/// </summary>
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.ComboBasicInfo;
			/// <summary>
			/// Creating one item while ComboBasicInfo initializes runs ComboBasicInfoItem's static
			/// constructor, so both item tag lists are filled before the group is first used.
			/// </summary>
			static private ComboBasicInfoItem item = new ComboBasicInfoItem();

			protected override object NewObject()
			{
				return new ComboBasicInfo();
			}

			
			
			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class ComboBasicInfoItem: GroupItem<ComboBasicInfoItem>
			{
				/// <summary>
				/// Fills the item's tag list and its required-tag list under one lock. Each list is
				/// set only while it is empty, so a second run changes neither list.
				/// </summary>
				static ComboBasicInfoItem()
				{
					lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							// Twelve tags in the order of slots 0 to 11. No base tags are added
							// here.
							FieldTagNums.AddRange(new List<UInt16>
							{
								FieldNumbers.ActionFlag,
								FieldNumbers.ExchID,
								FieldNumbers.StkID,
								FieldNumbers.StkName,
								FieldNumbers.BeginDate,
								FieldNumbers.MaxOrderPrice,
								FieldNumbers.MinOrderPrice,
								FieldNumbers.Closeprice,
								FieldNumbers.OpenPrice,
								FieldNumbers.ContractTimes,
								FieldNumbers.TrackIndexID,
								FieldNumbers.UserOwnerID,
							});
						}
						// The required list is replaced by a new list rather than appended to. It
						// names eight of the twelve tags; BeginDate, ContractTimes, TrackIndexID
						// and UserOwnerID are not in it.
						if (StaticRequireFieldTagNums.Count == 0)
						{
							StaticRequireFieldTagNums = new List<UInt16>
							{
								FieldNumbers.ActionFlag,
								FieldNumbers.ExchID,
								FieldNumbers.StkID,
								FieldNumbers.StkName,
								FieldNumbers.MaxOrderPrice,
								FieldNumbers.MinOrderPrice,
								FieldNumbers.Closeprice,
								FieldNumbers.OpenPrice,
							};
						}
					}
				}
				
				/// <summary>
				/// Slot index and Order match for every item field, running from 0 to 11.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public new CharField ActionFlag
				{
					get { return (CharField)base.StaticFields[0]; }
					set { base.SetStaticFieldValue(0, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public new CharField ExchID
				{
					get { return (CharField)base.StaticFields[1]; }
					set { base.SetStaticFieldValue(1, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public new StringField StkID
				{
					get { return (StringField)base.StaticFields[2]; }
					set { base.SetStaticFieldValue(2, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public new StringField StkName
				{
					get { return (StringField)base.StaticFields[3]; }
					set { base.SetStaticFieldValue(3, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public new Int64Field BeginDate
				{
					get { return (Int64Field)base.StaticFields[4]; }
					set { base.SetStaticFieldValue(4, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public new DoubleField MaxOrderPrice
				{
					get { return (DoubleField)base.StaticFields[5]; }
					set { base.SetStaticFieldValue(5, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public new DoubleField MinOrderPrice
				{
					get { return (DoubleField)base.StaticFields[6]; }
					set { base.SetStaticFieldValue(6, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public new DoubleField Closeprice
				{
					get { return (DoubleField)base.StaticFields[7]; }
					set { base.SetStaticFieldValue(7, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 8)]
				public new DoubleField OpenPrice
				{
					get { return (DoubleField)base.StaticFields[8]; }
					set { base.SetStaticFieldValue(8, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 9)]
				public new Int32Field ContractTimes
				{
					get { return (Int32Field)base.StaticFields[9]; }
					set { base.SetStaticFieldValue(9, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 10)]
				public new StringField TrackIndexID
				{
					get { return (StringField)base.StaticFields[10]; }
					set { base.SetStaticFieldValue(10, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 11)]
				public new StringField UserOwnerID
				{
					get { return (StringField)base.StaticFields[11]; }
					set { base.SetStaticFieldValue(11, value); }
				}
				
				/// <summary>
				/// Items take the group's tag rather than a tag of their own.
				/// </summary>
				public ComboBasicInfoItem()
					: base(ComboBasicInfo.TAGNUM)
				{ }
				
				protected override object NewObject()
				{
					return new ComboBasicInfoItem();
				}
			}
		}
	}

}
