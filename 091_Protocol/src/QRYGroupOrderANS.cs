/*
 * Defines the answer, message code 63012, to the group order execution query. It carries one
 * repeating group, in which each entry describes one batch and has separate stock and futures
 * status fields. Each class fills its tag list once under a lock, and properties read slots by
 * index in the same order as those tags.
 */
namespace Protocol
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using QUABETRO;

	/// <summary>
	/// 62.查询组合单整体执行情况响应
	/// </summary>
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class QRYGroupOrderANS : BusinessMessage<QRYGroupOrderANS>
	{
		/// <summary>
		/// Pairs with request code 63011 used by QRYGroupOrderREQ.
		/// </summary>
		public const uint MSGCODE = 63012;

		/// <summary>
		/// Base tags go in first, then the single GroupOrderInfo tag, which is read at slot 5
		/// below. The Count == 0 test keeps a populated list from being filled twice.
		/// </summary>
		static QRYGroupOrderANS()
		{
			lock(FieldTagNums.SyncRoot)
			{
				if(FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>{FieldNumbers.GroupOrderInfo});
				}
			}
		}
		
		public QRYGroupOrderANS() : base(MSGCODE)
		{
		}
		
		protected override System.Object NewObject()
		{
			// Returns a new empty answer, not a copy of this one.
			return new QRYGroupOrderANS();
		}

		
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public GroupOrderInfo GroupOrderInfoGroup
		{
			// The cast throws if slot 5 holds anything but a GroupOrderInfo. The setter stores the
			// group directly into StaticFields.
			get{ return (GroupOrderInfo)StaticFields[5]; }
			set{ StaticFields[5] = value; }
		}
		
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class GroupOrderInfo : Group<GroupOrderInfo.GroupOrderInfoItem>
		{
			public GroupOrderInfo() : base (TAGNUM)
			{
			}
			
			protected override System.Object NewObject()
			{
				return new GroupOrderInfo();
			}

			/// <summary>
			/// Tag shared by this group and every GroupOrderInfoItem, whose constructor passes it
			/// to its base.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.GroupOrderInfo;
			
			
			/// <summary>
			/// Building one item here runs GroupOrderInfoItem's static constructor, which fills the
			/// item tag list.
			/// </summary>
			private static GroupOrderInfoItem item = new GroupOrderInfoItem();

			
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class GroupOrderInfoItem : GroupItem<GroupOrderInfoItem>
			{
				/// <summary>
				/// Eight tags. Each property reads the slot that matches its position here; for
				/// example, rate is seventh in the list and so reads slot 6.
				/// </summary>
				static GroupOrderInfoItem()
				{
					lock(FieldTagNums.SyncRoot)
					{
						if(FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>{FieldNumbers.BatchSerialNo,
							FieldNumbers.BasketName,
							FieldNumbers.OrderTime,
							FieldNumbers.StockBatchStatus,
							FieldNumbers.FutureBatchStatus,
							FieldNumbers.TotalAmt,
							FieldNumbers.rate,
							FieldNumbers.QtyStrategy});
						}
					}
				}

				
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public Int64Field BatchSerialNo
				{
					get{ return (Int64Field)StaticFields[0]; }
					set{ SetStaticFieldValue(0, value); }
				}
				
				/// <summary>
				/// 篮子名
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField BasketName
				{
					get{ return (StringField)StaticFields[1]; }
					set{ SetStaticFieldValue(1, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public Int64Field OrderTime
				{
					get{ return (Int64Field)StaticFields[2]; }
					set{ SetStaticFieldValue(2, value); }
				}
				
				/// <summary>
				/// 股票批次状态
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField StockBatchStatus
				{
					get{ return (StringField)StaticFields[3]; }
					set{ SetStaticFieldValue(3, value); }
				}
				
				/// <summary>
				/// 期货批次状态
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField FutureBatchStatus
				{
					get{ return (StringField)StaticFields[4]; }
					set{ SetStaticFieldValue(4, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public DoubleField TotalAmt
				{
					get{ return (DoubleField)StaticFields[5]; }
					set{ SetStaticFieldValue(5, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public DoubleField rate
				{
					get{ return (DoubleField)StaticFields[6]; }
					set{ SetStaticFieldValue(6, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public CharField QtyStrategy
				{
					get{ return (CharField)StaticFields[7]; }
					set{ SetStaticFieldValue(7, value); }
				}
				

				/// <summary>
				/// Items carry the enclosing group's tag rather than one of their own.
				/// </summary>
				public GroupOrderInfoItem() : base (GroupOrderInfo.TAGNUM)
				{
				}
				
				protected override System.Object NewObject()
				{
					return new GroupOrderInfoItem();
				}
			}
		}
	}
}
