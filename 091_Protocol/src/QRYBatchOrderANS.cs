/*
 * Defines the answer to a basket order query, message code 63002. It holds two repeating groups:
 * finished baskets and running baskets, and each running basket nests a further group of per-stock
 * lines. Every class fills its own tag list once in a static constructor, and its properties read
 * and write StaticFields slots by index. In the item classes, that index equals the tag's position
 * in the list. The message's own slots start at 5, the same value as their DataMember Order.
 * NewObject returns a fresh empty instance of the same class.
 */
namespace Protocol
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using QUABETRO;

	/// <summary>
	/// 49.篮子委托查询响应
	/// </summary>
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class QRYBatchOrderANS : BusinessMessage<QRYBatchOrderANS>
	{
		/// <summary>
		/// Message code that every instance hands to the base constructor.
		/// </summary>
		public const uint MSGCODE = 63002;

		/// <summary>
		/// Fills the shared tag list on first use of the type: base tags first, then the two basket
		/// group tags, in the same order as slots 5 and 6 below. The Count == 0 test inside the
		/// lock keeps a list that is already populated from being filled a second time.
		/// </summary>
		static QRYBatchOrderANS()
		{
			lock(FieldTagNums.SyncRoot)
			{
				if(FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>{FieldNumbers.CompleteBasketGroup,
					FieldNumbers.RunningBasketGroup});
				}
			}
		}
		
		/// <summary>
		/// Each instance is stamped with MSGCODE, so a new empty answer carries code 63002 before
		/// any group is set.
		/// </summary>
		public QRYBatchOrderANS() : base(MSGCODE)
		{
		}
		
		/// <summary>
		/// Returns a new empty answer rather than a copy, so groups set on this instance are not
		/// carried over.
		/// </summary>
		protected override System.Object NewObject()
		{
			return new QRYBatchOrderANS();
		}

		/// <summary>
		/// 已完成篮子
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public CompleteBasketGroup CompleteBasketGroupGroup
		{
			// The cast throws InvalidCastException if slot 5 holds anything other than a
			// CompleteBasketGroup.
			get{ return (CompleteBasketGroup)StaticFields[5]; }
			// Group slots are assigned straight into StaticFields, while the scalar fields of the
			// items go through SetStaticFieldValue.
			set{ StaticFields[5] = value; }
		}
		
		/// <summary>
		/// 运行中篮子
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public RunningBasketGroup RunningBasketGroupGroup
		{
			// Slot 6 must hold a RunningBasketGroup, or the cast throws.
			get{ return (RunningBasketGroup)StaticFields[6]; }
			set{ StaticFields[6] = value; }
		}
		
		/// <summary>
		/// Repeating group of finished baskets, tagged with TAGNUM, whose entries are
		/// CompleteBasketGroupItem objects.
		/// </summary>
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class CompleteBasketGroup : Group<CompleteBasketGroup.CompleteBasketGroupItem>
		{
			/// <summary>
			/// Passes TAGNUM to the base; each item built for this group passes the same value, so
			/// the group and its entries share one tag.
			/// </summary>
			public CompleteBasketGroup() : base (TAGNUM)
			{
			}
			
			protected override System.Object NewObject()
			{
				return new CompleteBasketGroup();
			}

			/// <summary>
			/// Tag shared by this group and every CompleteBasketGroupItem, whose constructor reads
			/// it from here.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.CompleteBasketGroup;
			
			
			/// <summary>
			/// Creating one item while the group's static fields are initialized runs the item's
			/// static constructor, which fills the item's tag list.
			/// </summary>
			private static CompleteBasketGroupItem item = new CompleteBasketGroupItem();

			
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class CompleteBasketGroupItem : GroupItem<CompleteBasketGroupItem>
			{
				/// <summary>
				/// Lists the thirteen tags of a finished basket. The order matters: each property
				/// below reads the slot whose index is the tag's position here. For example,
				/// KnockAmt is tenth counting from zero, so it uses slot 10.
				/// </summary>
				static CompleteBasketGroupItem()
				{
					lock(FieldTagNums.SyncRoot)
					{
						if(FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>{FieldNumbers.BatchSerialNo,
							FieldNumbers.InternalAcctId,
							FieldNumbers.BSType,
							FieldNumbers.BasketId,
							FieldNumbers.BasketName,
							FieldNumbers.TotalAmt,
							FieldNumbers.QtyStrategy,
							FieldNumbers.BasketQty,
							FieldNumbers.OrderTime,
							FieldNumbers.BatchStatus,
							FieldNumbers.KnockAmt,
							FieldNumbers.BasketStrategy,
							FieldNumbers.StrategyParaText});
						}
					}
				}
				
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public Int64Field BatchSerialNo
				{
					get{ return (Int64Field)StaticFields[0]; }
					// Setters pass the same index that the getter reads, so a value written here
					// comes back from the getter.
					set{ SetStaticFieldValue(0, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public Int64Field InternalAcctId
				{
					get{ return (Int64Field)StaticFields[1]; }
					set{ SetStaticFieldValue(1, value); }
				}
				
        /// <summary>
				/// BS Indicator
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public CharField BSType
				{
					get{ return (CharField)StaticFields[2]; }
					set{ SetStaticFieldValue(2, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField BasketId
				{
					get{ return (StringField)StaticFields[3]; }
					set{ SetStaticFieldValue(3, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField BasketName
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
				
        /// <summary>
				/// 下单方式
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public CharField QtyStrategy
				{
					get{ return (CharField)StaticFields[6]; }
					set{ SetStaticFieldValue(6, value); }
				}
				
        /// <summary>
				/// 篮子总数量
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public Int32Field BasketQty
				{
					get{ return (Int32Field)StaticFields[7]; }
					set{ SetStaticFieldValue(7, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 8)]
				public Int64Field OrderTime
				{
					get{ return (Int64Field)StaticFields[8]; }
					set{ SetStaticFieldValue(8, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 9)]
				public StringField BatchStatus
				{
					get{ return (StringField)StaticFields[9]; }
					set{ SetStaticFieldValue(9, value); }
				}
				
				/// <summary>
				/// 成交金额
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 10)]
				public DoubleField KnockAmt
				{
					// KnockAmt exists only for finished baskets. It is missing from
					// RunningBasketGroupItem, so BasketStrategy and StrategyParaText sit one slot
					// lower there, at 10 and 11 instead of 11 and 12.
					get{ return (DoubleField)StaticFields[10]; }
					set{ SetStaticFieldValue(10, value); }
				}
				
				/// <summary>
				/// 篮子下单策略
				/// 1-保证时间
				/// 2-保证价格
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 11)]
				public CharField BasketStrategy
				{
					get{ return (CharField)StaticFields[11]; }
					set{ SetStaticFieldValue(11, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 12)]
				public StringField StrategyParaText
				{
					get{ return (StringField)StaticFields[12]; }
					set{ SetStaticFieldValue(12, value); }
				}
				

				/// <summary>
				/// Items are tagged with the enclosing group's TAGNUM, not with a tag of their own.
				/// </summary>
				public CompleteBasketGroupItem() : base (CompleteBasketGroup.TAGNUM)
				{
				}
				
				/// <summary>
				/// Returns a new empty item, so fields set on this one are not carried over.
				/// </summary>
				protected override System.Object NewObject()
				{
					return new CompleteBasketGroupItem();
				}
			}
		}
		
		/// <summary>
		/// Repeating group of baskets still running. It has the same shape as CompleteBasketGroup
		/// but its own tag and item type.
		/// </summary>
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class RunningBasketGroup : Group<RunningBasketGroup.RunningBasketGroupItem>
		{
			public RunningBasketGroup() : base (TAGNUM)
			{
			}
			
			protected override System.Object NewObject()
			{
				return new RunningBasketGroup();
			}

			/// <summary>
			/// Tag shared by this group and every RunningBasketGroupItem.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.RunningBasketGroup;
			
			
			/// <summary>
			/// Building one item here runs RunningBasketGroupItem's static constructor, as in
			/// CompleteBasketGroup.
			/// </summary>
			private static RunningBasketGroupItem item = new RunningBasketGroupItem();

			
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class RunningBasketGroupItem : GroupItem<RunningBasketGroupItem>
			{
				/// <summary>
				/// Thirteen tags again, but KnockAmt is dropped and the nested BasketStockDetail
				/// group is appended last, at slot 12, so the later slots shift relative to the
				/// finished-basket item.
				/// </summary>
				static RunningBasketGroupItem()
				{
					lock(FieldTagNums.SyncRoot)
					{
						if(FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>{FieldNumbers.BatchSerialNo,
							FieldNumbers.InternalAcctId,
							FieldNumbers.BSType,
							FieldNumbers.BasketId,
							FieldNumbers.BasketName,
							FieldNumbers.TotalAmt,
							FieldNumbers.QtyStrategy,
							FieldNumbers.BasketQty,
							FieldNumbers.OrderTime,
							FieldNumbers.BatchStatus,
							FieldNumbers.BasketStrategy,
							FieldNumbers.StrategyParaText,
							FieldNumbers.BasketStockDetail});
						}
					}
				}
				
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public Int64Field BatchSerialNo
				{
					get{ return (Int64Field)StaticFields[0]; }
					set{ SetStaticFieldValue(0, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public Int64Field InternalAcctId
				{
					get{ return (Int64Field)StaticFields[1]; }
					set{ SetStaticFieldValue(1, value); }
				}
				
        /// <summary>
				/// BS Indicator
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public CharField BSType
				{
					get{ return (CharField)StaticFields[2]; }
					set{ SetStaticFieldValue(2, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField BasketId
				{
					get{ return (StringField)StaticFields[3]; }
					set{ SetStaticFieldValue(3, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField BasketName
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
				
        /// <summary>
				/// 下单方式
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public CharField QtyStrategy
				{
					get{ return (CharField)StaticFields[6]; }
					set{ SetStaticFieldValue(6, value); }
				}
				
        /// <summary>
				/// 篮子总数量
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public Int32Field BasketQty
				{
					get{ return (Int32Field)StaticFields[7]; }
					set{ SetStaticFieldValue(7, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 8)]
				public Int64Field OrderTime
				{
					get{ return (Int64Field)StaticFields[8]; }
					set{ SetStaticFieldValue(8, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 9)]
				public StringField BatchStatus
				{
					get{ return (StringField)StaticFields[9]; }
					set{ SetStaticFieldValue(9, value); }
				}
				
				/// <summary>
				/// 篮子下单策略
				/// 1-保证时间
				/// 2-保证价格
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 10)]
				public CharField BasketStrategy
				{
					get{ return (CharField)StaticFields[10]; }
					set{ SetStaticFieldValue(10, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 11)]
				public StringField StrategyParaText
				{
					get{ return (StringField)StaticFields[11]; }
					set{ SetStaticFieldValue(11, value); }
				}
				
				[DataMember(EmitDefaultValue = false, Order = 12)]
				public BasketStockDetail BasketStockDetailGroup
				{
					// Slot 12 holds the nested per-stock group and, like the top-level groups, is
					// assigned directly into StaticFields.
					get{ return (BasketStockDetail)StaticFields[12]; }
					set{ StaticFields[12] = value; }
				}
				
				/// <summary>
				/// Per-stock lines nested inside each RunningBasketGroupItem, so every running
				/// basket carries its own list.
				/// </summary>
				[DataContract(Namespace = "http://hts.example/Protocol")]
				public sealed class BasketStockDetail : Group<BasketStockDetail.BasketStockDetailItem>
				{
					public BasketStockDetail() : base (TAGNUM)
					{
					}
					
					protected override System.Object NewObject()
					{
						return new BasketStockDetail();
					}

					/// <summary>
					/// Tag shared by this group and every BasketStockDetailItem.
					/// </summary>
					public static readonly Tag TAGNUM = FieldNumbers.BasketStockDetail;
					
					
					/// <summary>
					/// Building one item here runs BasketStockDetailItem's static constructor,
					/// which fills its three-tag list.
					/// </summary>
					private static BasketStockDetailItem item = new BasketStockDetailItem();

					
					[DataContract(Namespace = "http://hts.example/Protocol")]
					public sealed class BasketStockDetailItem : GroupItem<BasketStockDetailItem>
					{
						/// <summary>
						/// Three tags per line, read at slots 0, 1 and 2 in this order.
						/// </summary>
						static BasketStockDetailItem()
						{
							lock(FieldTagNums.SyncRoot)
							{
								if(FieldTagNums.Count == 0)
								{
									FieldTagNums.AddRange(new List<ushort>{FieldNumbers.ExchID,
									FieldNumbers.StkID,
									FieldNumbers.OrderQty});
								}
							}
						}
						
        /// <summary>
						/// Exchange ID
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 0)]
						public CharField ExchID
						{
							get{ return (CharField)StaticFields[0]; }
							set{ SetStaticFieldValue(0, value); }
						}
						
						[DataMember(EmitDefaultValue = false, Order = 1)]
						public StringField StkID
						{
							get{ return (StringField)StaticFields[1]; }
							set{ SetStaticFieldValue(1, value); }
						}
						
						[DataMember(EmitDefaultValue = false, Order = 2)]
						public Int64Field OrderQty
						{
							get{ return (Int64Field)StaticFields[2]; }
							set{ SetStaticFieldValue(2, value); }
						}
						

						/// <summary>
						/// Tagged with BasketStockDetail.TAGNUM, the tag of the enclosing group.
						/// </summary>
						public BasketStockDetailItem() : base (BasketStockDetail.TAGNUM)
						{
						}
						
						protected override System.Object NewObject()
						{
							return new BasketStockDetailItem();
						}
					}
				}
				

				/// <summary>
				/// Tagged with RunningBasketGroup.TAGNUM, the tag of the enclosing group.
				/// </summary>
				public RunningBasketGroupItem() : base (RunningBasketGroup.TAGNUM)
				{
				}
				
				protected override System.Object NewObject()
				{
					return new RunningBasketGroupItem();
				}
			}
		}
	}
}
