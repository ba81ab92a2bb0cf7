/*
 * Defines a request and answer pair for a futures delivery-order query, plus the repeating group
 * that carries the answer's rows. Each message class fills its static tag list once in its static
 * constructor, base tags first and its own tags after. Each property then reads or writes the
 * StaticFields slot at that tag's position. The answer's slot 6 holds a FutureDeliveryOrder group
 * built on the FutureDeliveryOrder tag. Each item in that group carries 28 fields in slots 0 to
 * 27, with no base tags ahead of them. NewObject in every class gives the base a fresh instance of
 * its exact type.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 期货交割单请求
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class GWQRYFutureDeliveryOrderREQ : BusinessMessage<GWQRYFutureDeliveryOrderREQ>
	{
		/// <summary>
		/// The answer class below uses 1061012U, one above this code. Each class passes its code to
		/// the base through its constructor.
		/// </summary>
		public const uint MSGCODE = 1061011U;

		static GWQRYFutureDeliveryOrderREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				// The check runs under the SyncRoot lock, so tags are added only while the list is
				// still empty and a filled list never gets a second copy.
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// Base tags take the first slots, so these seven land in slots 5 to 11 in this
					// exact order. CurrencyID comes before TradePwd here, so its getter reads slot
					// 6 and TradePwd reads slot 7.
					FieldTagNums.AddRange(new List<ushort> {
															   FieldNumbers.AcctID,
															   FieldNumbers.CurrencyID, 
															   FieldNumbers.TradePwd, 
															   FieldNumbers.BeginDate,
															   FieldNumbers.EndDate,
															   FieldNumbers.QueryPostStr,
															   FieldNumbers.ThirdSystemId,
														   });
				}
			}
		}

		/// <summary>
		/// Passes MSGCODE to the base, so each new request carries this message code.
		/// </summary>
		public GWQRYFutureDeliveryOrderREQ()
			: base(MSGCODE)
		{
		}

		/// <summary>
		/// Returns a new empty request rather than a copy of this one, so fields set on this
		/// instance are not carried over.
		/// </summary>
		protected override object NewObject()
		{
			return new GWQRYFutureDeliveryOrderREQ();
		}

		/// <summary>
		/// EmitDefaultValue = false leaves this member out of DataContract output while it holds
		/// its default. Order 5 matches slot 5, so the serialized order follows the tag list.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AcctID
		{
			get { return (StringField)this.StaticFields[5]; }
			set { this.SetStaticFieldValue(5, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField CurrencyID
		{
			get { return (StringField)this.StaticFields[6]; }
			set { this.SetStaticFieldValue(6, value); }
		}

		//交易密码
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField TradePwd
        {
            get { return (StringField)this.StaticFields[7]; }
			set { this.SetStaticFieldValue(7, value); }
        }

		[DataMember(EmitDefaultValue = false, Order = 8)]
		public Int64Field BeginDate
		{
			get { return (Int64Field)this.StaticFields[8]; }
			set { this.SetStaticFieldValue(8, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 9)]
		public Int64Field EndDate
		{
			get { return (Int64Field)this.StaticFields[9]; }
			set { this.SetStaticFieldValue(9, value); }
		}

		/// <summary>
		/// QueryPostStr is a tag in both this request and the answer, at slot 10 here and slot 5
		/// there. The same tag therefore maps to a different slot in each message.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public StringField QueryPostStr
		{
			get { return (StringField)this.StaticFields[10]; }
			set { this.SetStaticFieldValue(10, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 11)]
		public StringField ThirdSystemId
		{
			get { return (StringField)this.StaticFields[11]; }
			set { this.SetStaticFieldValue(11, value); }
		}
	}

	/// <summary>
	/// 期货交割单响应
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class GWQRYFutureDeliveryOrderANS : BusinessMessage<GWQRYFutureDeliveryOrderANS>
	{
		public const uint MSGCODE = 1061012U;

		static GWQRYFutureDeliveryOrderANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());

					// Only two tags follow the base ones, which gives QueryPostStr slot 5 and the
					// FutureDeliveryOrder group slot 6.
					FieldTagNums.AddRange(new List<ushort> 
												{ 
													FieldNumbers.QueryPostStr,
													FieldNumbers.FutureDeliveryOrder
												});
				}
			}
		}

		public GWQRYFutureDeliveryOrderANS()
			: base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new GWQRYFutureDeliveryOrderANS();
		}
			
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField QueryPostStr
		{
			get { return (StringField)this.StaticFields[5]; }
			set { this.SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// The setter stores the group straight into StaticFields[6] instead of going through
		/// SetStaticFieldValue as the scalar fields do. The getter casts that slot back to
		/// FutureDeliveryOrder.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public FutureDeliveryOrder FutureDeliveryOrderGroup
		{
			get { return (FutureDeliveryOrder)StaticFields[6]; }
			set { StaticFields[6] = value; }
		}	

		/// <summary>
		/// This is the repeating group of delivery-order rows. The group and each item are both
		/// built with TAGNUM, the FutureDeliveryOrder tag that the answer registers at slot 6.
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class FutureDeliveryOrder : Group<FutureDeliveryOrder.FutureDeliveryOrderItem>
		{
			//组的域       
			public FutureDeliveryOrder()
				: base(TAGNUM)
			{            
			}

			/// <summary>
			/// Returns a new empty group, not a copy of this one's items.
			/// </summary>
			protected override object NewObject()
			{
				return new FutureDeliveryOrder();
			}

			/// <summary>
			/// TAGNUM is declared before item, and static initializers run in text order. So the
			/// item built when the type loads already sees TAGNUM set when its constructor passes
			/// it to the base.
			/// </summary>
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.FutureDeliveryOrder;
			private static FutureDeliveryOrderItem item = new FutureDeliveryOrderItem();

			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class FutureDeliveryOrderItem : GroupItem<FutureDeliveryOrderItem>
			{
				/// <summary>
				/// Unlike the message classes, no base tags are added here, so the item's own tags
				/// start at slot 0.
				/// </summary>
				static FutureDeliveryOrderItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							// These 28 tags fill slots 0 to 27 in this order, and each property
							// below reads the slot of its place here. For example, KnockQty is the
							// thirteenth tag and reads slot 12.
							FieldTagNums.AddRange(new List<ushort> 
							{ 
								FieldNumbers.ThirdSystemId,
								FieldNumbers.OccurTime,
								FieldNumbers.OrderTime,
								FieldNumbers.ReckoningTime,
								FieldNumbers.AcctID,
								FieldNumbers.ExchID,
								FieldNumbers.RegID,
								FieldNumbers.StkID,
								FieldNumbers.StkName,
								FieldNumbers.ContractNo,
								FieldNumbers.BSType,
								FieldNumbers.OCFlag,
								FieldNumbers.KnockQty,
								FieldNumbers.KnockPrice,
								FieldNumbers.KnockAmt,
								FieldNumbers.KnockTime,
								FieldNumbers.KnockCode,
								FieldNumbers.ExchCommission,
								FieldNumbers.CustCommission,
								FieldNumbers.ExchMarginUsedAmt,
								FieldNumbers.CustMarginUsedAmt,
								FieldNumbers.RealtimePNL,
								FieldNumbers.ClosePNL,
								FieldNumbers.BriefId,
								FieldNumbers.BriefDesc,
								FieldNumbers.ReckoningAmt,
								FieldNumbers.PreSettlementPrice,
								FieldNumbers.SettlementPrice,
							});
						}
					}
				}

				#region 域说明部分
				/// <summary>
				/// Slot numbers and Order values in this region equal each tag's place in the list
				/// above. Adding or moving a tag means shifting every later index and Order along
				/// with it.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField ThirdSystemId
				{
					get { return (StringField)this.StaticFields[0]; }
					set { this.SetStaticFieldValue(0, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 1)]
				public Int64Field OccurTime
				{
					get { return (Int64Field)this.StaticFields[1]; }
					set { this.SetStaticFieldValue(1, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 2)]
				public Int64Field OrderTime
				{
					get { return (Int64Field)this.StaticFields[2]; }
					set { this.SetStaticFieldValue(2, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 3)]
				public Int64Field ReckoningTime
				{
					get { return (Int64Field)this.StaticFields[3]; }
					set { this.SetStaticFieldValue(3, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField AcctID
				{
					get { return (StringField)this.StaticFields[4]; }
					set { this.SetStaticFieldValue(4, value); }
				}

				/// <summary>
				/// ExchID, BSType and OCFlag are held as CharField rather than StringField.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public CharField ExchID
				{
					get { return (CharField)this.StaticFields[5]; }
					set { this.SetStaticFieldValue(5, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 6)]
				public StringField RegID
				{
					get { return (StringField)this.StaticFields[6]; }
					set { this.SetStaticFieldValue(6, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 7)]
				public StringField StkID
				{
					get { return (StringField)this.StaticFields[7]; }
					set { this.SetStaticFieldValue(7, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 8)]
				public StringField StkName
				{
					get { return (StringField)this.StaticFields[8]; }
					set { this.SetStaticFieldValue(8, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 9)]
				public StringField ContractNo
				{
					get { return (StringField)this.StaticFields[9]; }
					set { this.SetStaticFieldValue(9, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 10)]
				public CharField BSType
				{
					get { return (CharField)this.StaticFields[10]; }
					set { this.SetStaticFieldValue(10, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 11)]
				public CharField OCFlag
				{
					get { return (CharField)this.StaticFields[11]; }
					set { this.SetStaticFieldValue(11, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 12)]
				public Int64Field KnockQty
				{
					get { return (Int64Field)this.StaticFields[12]; }
					set { this.SetStaticFieldValue(12, value); }
				}

				/// <summary>
				/// Prices, amounts, commissions, margins and PNL values are held as DoubleField,
				/// while quantity and the time fields use Int64Field.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 13)]
				public DoubleField KnockPrice
				{
					get { return (DoubleField)this.StaticFields[13]; }
					set { this.SetStaticFieldValue(13, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 14)]
				public DoubleField KnockAmt
				{
					get { return (DoubleField)this.StaticFields[14]; }
					set { this.SetStaticFieldValue(14, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 15)]
				public Int64Field KnockTime
				{
					get { return (Int64Field)this.StaticFields[15]; }
					set { this.SetStaticFieldValue(15, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 16)]
				public StringField KnockCode
				{
					get { return (StringField)this.StaticFields[16]; }
					set { this.SetStaticFieldValue(16, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 17)]
				public DoubleField ExchCommission
				{
					get { return (DoubleField)this.StaticFields[17]; }
					set { this.SetStaticFieldValue(17, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 18)]
				public DoubleField CustCommission
				{
					get { return (DoubleField)this.StaticFields[18]; }
					set { this.SetStaticFieldValue(18, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 19)]
				public DoubleField ExchMarginUsedAmt
				{
					get { return (DoubleField)this.StaticFields[19]; }
					set { this.SetStaticFieldValue(19, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 20)]
				public DoubleField CustMarginUsedAmt
				{
					get { return (DoubleField)this.StaticFields[20]; }
					set { this.SetStaticFieldValue(20, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 21)]
				public DoubleField RealtimePNL
				{
					get { return (DoubleField)this.StaticFields[21]; }
					set { this.SetStaticFieldValue(21, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 22)]
				public DoubleField ClosePNL
				{
					get { return (DoubleField)this.StaticFields[22]; }
					set { this.SetStaticFieldValue(22, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 23)]
				public StringField BriefId
				{
					get { return (StringField)this.StaticFields[23]; }
					set { this.SetStaticFieldValue(23, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 24)]
				public StringField BriefDesc
				{
					get { return (StringField)this.StaticFields[24]; }
					set { this.SetStaticFieldValue(24, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 25)]
				public DoubleField ReckoningAmt
				{
					get { return (DoubleField)this.StaticFields[25]; }
					set { this.SetStaticFieldValue(25, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 26)]
				public DoubleField PreSettlementPrice
				{
					get { return (DoubleField)this.StaticFields[26]; }
					set { this.SetStaticFieldValue(26, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 27)]
				public DoubleField SettlementPrice
				{
					get { return (DoubleField)this.StaticFields[27]; }
					set { this.SetStaticFieldValue(27, value); }
				}
			
				#endregion

				/// <summary>
				/// Returns a new empty item of this exact type.
				/// </summary>
				protected override object NewObject()
				{
					return new FutureDeliveryOrderItem();
				}

				/// <summary>
				/// Uses the enclosing group's TAGNUM, so every item is tied to the same
				/// FutureDeliveryOrder tag as its group.
				/// </summary>
				public FutureDeliveryOrderItem()
					: base(TAGNUM)
				{
				}
			}
		}
	}
}
