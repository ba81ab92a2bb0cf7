/*
 * Defines request message 84005 and its nested repeating group of sample rows. A static
 * constructor builds the message's field tag list once: base tags first, then sixteen message
 * tags. Each typed property reads or writes one StaticFields slot whose index equals its
 * DataMember Order. SampleDataGroup holds a SampleData group of six-field SampleDataItem rows, and
 * each row is built with the group's tag, so the group and its rows share one tag value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;


namespace Protocol
{
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class ALGOIntSelectStockREQ: BusinessMessage<ALGOIntSelectStockREQ>
	{
		/// <summary>
		/// Message code that the public constructor passes to the base constructor.
		/// </summary>
		public const uint MSGCODE = 84005;
		/// <summary>
		/// Runs before the type is first used. It locks the list's SyncRoot and checks for Count ==
		/// 0 so the tags are never appended twice to a list that is already filled. The base tags
		/// go in first so that the message tags follow them in the same order as the properties
		/// below.
		/// </summary>
		static ALGOIntSelectStockREQ()
		{
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// Sixteen tags in the same order as the properties in slots 5 to 20. When a
					// field is added, removed or moved, keep this order, the StaticFields indexes
					// and the Order values in step.
					FieldTagNums.AddRange(new List<UInt16>
					{
						FieldNumbers.AuthCode,
						FieldNumbers.LoginPwd,
						FieldNumbers.SelectStockID,
						FieldNumbers.SelectStockName,
						FieldNumbers.SearchInterval,
						FieldNumbers.SearchDate,
						FieldNumbers.SearchTarget,
						FieldNumbers.ExchList,
						FieldNumbers.StkTypeList,
						FieldNumbers.NewPrice1,
						FieldNumbers.NewPrice2,
						FieldNumbers.TotalMktKnockAmt1,
						FieldNumbers.TotalMktKnockAmt2,
						FieldNumbers.TotalMktKnockQty1,
						FieldNumbers.TotalMktKnockQty2,
						FieldNumbers.SampleData,
					});
				}
			}
		}
		
		public ALGOIntSelectStockREQ() : base(MSGCODE)
		{}
		
		/// <summary>
		/// Returns a fresh, empty instance, so base-class code can create the concrete message type
		/// without naming it.
		/// </summary>
		protected override object NewObject()
		{
			return new ALGOIntSelectStockREQ();
		}
		
		/// <summary>
		/// Each getter casts its slot to a fixed field type, so a slot holding a different field
		/// kind makes the getter throw InvalidCastException. EmitDefaultValue = false leaves unset
		/// fields out of data-contract output.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public new StringField AuthCode
		{
			get { return (StringField)base.StaticFields[5]; }
			set { base.SetStaticFieldValue(5, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public new StringField LoginPwd
		{
			get { return (StringField)base.StaticFields[6]; }
			set { base.SetStaticFieldValue(6, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public new Int32Field SelectStockID
		{
			get { return (Int32Field)base.StaticFields[7]; }
			set { base.SetStaticFieldValue(7, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public new StringField SelectStockName
		{
			get { return (StringField)base.StaticFields[8]; }
			set { base.SetStaticFieldValue(8, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public new Int32Field SearchInterval
		{
			get { return (Int32Field)base.StaticFields[9]; }
			set { base.SetStaticFieldValue(9, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public new Int64Field SearchDate
		{
			get { return (Int64Field)base.StaticFields[10]; }
			set { base.SetStaticFieldValue(10, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 11)]
		public new Int32Field SearchTarget
		{
			get { return (Int32Field)base.StaticFields[11]; }
			set { base.SetStaticFieldValue(11, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 12)]
		public new StringField ExchList
		{
			get { return (StringField)base.StaticFields[12]; }
			set { base.SetStaticFieldValue(12, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 13)]
		public new StringField StkTypeList
		{
			get { return (StringField)base.StaticFields[13]; }
			set { base.SetStaticFieldValue(13, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 14)]
		public new DoubleField NewPrice1
		{
			get { return (DoubleField)base.StaticFields[14]; }
			set { base.SetStaticFieldValue(14, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 15)]
		public new DoubleField NewPrice2
		{
			get { return (DoubleField)base.StaticFields[15]; }
			set { base.SetStaticFieldValue(15, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 16)]
		public new DoubleField TotalMktKnockAmt1
		{
			get { return (DoubleField)base.StaticFields[16]; }
			set { base.SetStaticFieldValue(16, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 17)]
		public new DoubleField TotalMktKnockAmt2
		{
			get { return (DoubleField)base.StaticFields[17]; }
			set { base.SetStaticFieldValue(17, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 18)]
		public new Int64Field TotalMktKnockQty1
		{
			get { return (Int64Field)base.StaticFields[18]; }
			set { base.SetStaticFieldValue(18, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 19)]
		public new Int64Field TotalMktKnockQty2
		{
			get { return (Int64Field)base.StaticFields[19]; }
			set { base.SetStaticFieldValue(19, value); }
		}
		
		/// <summary>
		/// Unlike the scalar properties, this setter stores the group object directly in slot 20
		/// instead of calling SetStaticFieldValue.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 20)]
		public SampleData SampleDataGroup
		{
			get { return (SampleData)base.StaticFields[20]; }
			set { base.StaticFields[20] = value; }
		}
		
		/// <summary>
		/// Repeating group of SampleDataItem rows, identified by the SampleData tag.
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class SampleData : Group<SampleData.SampleDataItem>
		{
			public SampleData()
				: base(SampleData.TAGNUM)
			{ }

			/// <summary>
			/// Used by both the group constructor and every item constructor, so a group and its
			/// rows carry the same tag.
			/// </summary>
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.SampleData;
			/// <summary>
			/// Creating one item during SampleData's type initialization runs SampleDataItem's
			/// static constructor, so the item tag list is filled no later than when the group is
			/// first used.
			/// </summary>
			static private SampleDataItem item = new SampleDataItem();

			protected override object NewObject()
			{
				return new SampleData();
			}

			
			
			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class SampleDataItem: GroupItem<SampleDataItem>
			{
				/// <summary>
				/// Fills the item tag list once, using the same lock and empty check as the
				/// message. Unlike the message, it adds no base tags, so item slots start at 0.
				/// </summary>
				static SampleDataItem()
				{
					lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<UInt16>
							{
								FieldNumbers.SamplePoint,
								FieldNumbers.SampleData1,
								FieldNumbers.OpenPrice,
								FieldNumbers.Closeprice,
								FieldNumbers.Lowprice,
								FieldNumbers.HighPrice,
							});
						}
					}
				}
				
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public new Int32Field SamplePoint
				{
					get { return (Int32Field)base.StaticFields[0]; }
					set { base.SetStaticFieldValue(0, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public new DoubleField SampleData1
				{
					get { return (DoubleField)base.StaticFields[1]; }
					set { base.SetStaticFieldValue(1, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public new DoubleField OpenPrice
				{
					get { return (DoubleField)base.StaticFields[2]; }
					set { base.SetStaticFieldValue(2, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public new DoubleField Closeprice
				{
					get { return (DoubleField)base.StaticFields[3]; }
					set { base.SetStaticFieldValue(3, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public new DoubleField Lowprice
				{
					get { return (DoubleField)base.StaticFields[4]; }
					set { base.SetStaticFieldValue(4, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public new DoubleField HighPrice
				{
					get { return (DoubleField)base.StaticFields[5]; }
					set { base.SetStaticFieldValue(5, value); }
				}
				
				/// <summary>
				/// Items take the group's tag rather than a tag of their own.
				/// </summary>
				public SampleDataItem()
					: base(SampleData.TAGNUM)
				{ }
				
				protected override object NewObject()
				{
					return new SampleDataItem();
				}
			}
		}
	}

}
