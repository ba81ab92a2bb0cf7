/*
 * Defines the answer message (code 1060056) for the credit detail query, whose only body field is
 * one repeating group of credit records. The message's static constructor registers the base tags
 * plus the group tag. The group and every item it holds use the same group tag value through
 * TAGNUM. Each item registers 33 field tags in the same order as the StaticFields slots its
 * properties use, so a tag's position in that list and its slot index must change together. Item
 * scalars are written through SetStaticFieldValue, while the group object is stored directly in
 * the message's slot 5.
 */
using QUABETRO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Protocol
{
	/// <summary>
	/// 信用明细查询
	/// </summary>
	[DataContract(Namespace = MessageTypes.PROTOCOL_NS)]
	public sealed class GWQRYCreditOrderDetailANS : BusinessMessage<GWQRYCreditOrderDetailANS>
	{
		#region PUBLIC MESSAGE CONSANT
		/// <summary>
		/// Message Code , Unique number for a message
		/// </summary>
		public const uint MSGCODE = 1060056;
		#endregion
		#region PUBLIC CONSTRUCTOR
		/// <summary>
		/// Runs once per type. It fills the static tag list under the list's SyncRoot lock, so two
		/// threads cannot add tags to it at the same time.
		/// </summary>
		static GWQRYCreditOrderDetailANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				// The empty check stops tags from being appended a second time if the list already
				// holds entries; duplicates would shift every later tag's position.
				if (FieldTagNums.Count == 0)
				{
					// Base tags go in first. The group property below therefore reads slot 5, the
					// same number as its DataMember Order.
					FieldTagNums.AddRange(BusinessMessage<GWQRYCreditOrderDetailANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.CreditOrderDetailGroup
					});
				}
			}
		}

		/// <summary>
		/// Hands MSGCODE to the base constructor, so every instance built here carries code
		/// 1060056.
		/// </summary>
		public GWQRYCreditOrderDetailANS() : base(MSGCODE)
		{
		}
		#endregion
		#region PUBLIC METHODS
		/// <summary>
		/// Factory hook that returns a new, empty message of this exact type; nothing is copied
		/// from the current instance.
		/// </summary>
		protected override object NewObject()
		{
			return new GWQRYCreditOrderDetailANS();
		}
		#endregion
		#region PUBLIC PROPERTIES
		/// <summary>
		/// Gets or sets the CreditOrderDetailGroup .
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public GWQRYCreditOrderDetailANS.CreditOrderDetailGroup CreditOrderDetailGroupGroup
		{
			// Casting through object lets the slot be read as the group type whatever the slot's
			// declared type is. An empty slot gives null, and a slot holding some other type
			// throws InvalidCastException.
			get	{ return (GWQRYCreditOrderDetailANS.CreditOrderDetailGroup)(object)StaticFields[5]; }
			// Stores the group object itself rather than going through SetStaticFieldValue.
			// Assigning null leaves the slot empty.
			set	{ StaticFields[5] = value; }
		}

		#endregion
		#region INNER CLASS
		/// <summary>
		/// Repeating block of credit detail records. Its items are the CreditOrderDetailGroupItem
		/// class below, and all of them share this group's tag.
		/// </summary>
		[DataContract(Namespace = MessageTypes.PROTOCOL_NS)]
		public sealed class CreditOrderDetailGroup : Group<GWQRYCreditOrderDetailANS.CreditOrderDetailGroup.CreditOrderDetailGroupItem>
		{
			/// <summary>
			/// Converts the same FieldNumbers value that the message lists in its tag list, so the
			/// group is matched to that message slot by one tag number.
			/// </summary>
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.CreditOrderDetailGroup;
			/// <summary>
			/// Building one item when the group type initializes runs the item's static constructor
			/// first, so the item tag list is filled before any group is used.
			/// </summary>
			static GWQRYCreditOrderDetailANS.CreditOrderDetailGroup.CreditOrderDetailGroupItem item = new GWQRYCreditOrderDetailANS.CreditOrderDetailGroup.CreditOrderDetailGroupItem();

			/// <summary>
			/// Gives the group its TAGNUM, the tag the message registered for it.
			/// </summary>
			public CreditOrderDetailGroup() : base(TAGNUM)
			{}

			/// <summary>
			/// Returns a new, empty group of this type, holding no items from the current one.
			/// </summary>
			protected override object NewObject()
			{
				return new GWQRYCreditOrderDetailANS.CreditOrderDetailGroup();
			}

			/// <summary>
			/// One credit record. Each property reads and writes a fixed StaticFields slot,
			/// numbered 0 to 32 in the same order as its DataMember Order.
			/// </summary>
			[DataContract(Namespace = MessageTypes.PROTOCOL_NS)]
			public sealed class CreditOrderDetailGroupItem : GroupItem<GWQRYCreditOrderDetailANS.CreditOrderDetailGroup.CreditOrderDetailGroupItem>
			{
				/// <summary>
				/// Unlike the message, the item adds no base tags. Its list starts at slot 0, so
				/// AcctID pairs with the first tag.
				/// </summary>
				static CreditOrderDetailGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							// The list order is the slot order: AcctID is entry 1 and slot 0, and
							// CompactId is entry 33 and slot 32. Inserting a tag here without
							// renumbering the properties would misalign every later field.
							FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.AcctID, 
								FieldNumbers.CurrencyID, 
								FieldNumbers.ThirdSystemId, 
								FieldNumbers.OrderTime, 
								FieldNumbers.OrigSerialNo, 
								FieldNumbers.ExchID, 
								FieldNumbers.RegID, 
								FieldNumbers.StkID, 
								FieldNumbers.ContractNo, 
								FieldNumbers.CreditFlag, 
								FieldNumbers.CreditCashAmt, 
								FieldNumbers.ReturnCreditCashAmt, 
								FieldNumbers.UnReturnCreditCashAmt, 
								FieldNumbers.CreditCashQty, 
								FieldNumbers.CreditCashInterest, 
								FieldNumbers.ReturnCreditCashInterest, 
								FieldNumbers.UnReturnCreditCashInterest, 
								FieldNumbers.CreditShareAmt, 
								FieldNumbers.CreditShareQty, 
								FieldNumbers.ReturnCreditShareQty, 
								FieldNumbers.UnReturnCreditShareQty, 
								FieldNumbers.CreditShareFee, 
								FieldNumbers.ReturnCreditShareFee, 
								FieldNumbers.UnReturnCreditShareFee, 
								FieldNumbers.knockAvgPrice, 
								FieldNumbers.KnockQty, 
								FieldNumbers.CloseTime, 
								FieldNumbers.EndTime, 
								FieldNumbers.CreditCashIntRate, 
								FieldNumbers.CreditShareIntRate, 
								FieldNumbers.TradeFee, 
								FieldNumbers.ReturnTradeFee, 
								FieldNumbers.CompactId, 
							});
						}
					}
				}

				/// <summary>
				/// 客户代码
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField AcctID
				{
					// The getter only casts the stored field. An unset slot returns null rather
					// than an empty StringField.
					get { return (StringField)StaticFields[0]; }
					// The type argument string must match the StringField type that the getter
					// casts back to.
					set { SetStaticFieldValue<string>(0, value); }
				}

				/// <summary>
				/// 币种 <para>参考: "CurrencyID <字段:币种>" </para>
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField CurrencyID
				{
					get { return (StringField)StaticFields[1]; }
					set { SetStaticFieldValue<string>(1, value); }
				}

				/// <summary>
				/// 工位三方系统标识
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public StringField ThirdSystemId
				{
					get { return (StringField)StaticFields[2]; }
					set { SetStaticFieldValue<string>(2, value); }
				}

				/// <summary>
				/// 申报时间
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public Int64Field OrderTime
				{
					get { return (Int64Field)StaticFields[3]; }
					// long pairs with Int64Field. The time and date fields further down use the
					// same pairing.
					set { SetStaticFieldValue<long>(3, value); }
				}

				/// <summary>
				/// 原委托序号
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public Int64Field OrigSerialNo
				{
					get { return (Int64Field)StaticFields[4]; }
					set { SetStaticFieldValue<long>(4, value); }
				}

				/// <summary>
				/// 种类标识
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public CharField ExchID
				{
					get { return (CharField)StaticFields[5]; }
					// ExchID is a single char stored in a CharField, not a string like StkID.
					set { SetStaticFieldValue<char>(5, value); }
				}

				/// <summary>
				/// 登记簿ID
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public StringField RegID
				{
					get { return (StringField)StaticFields[6]; }
					set { SetStaticFieldValue<string>(6, value); }
				}

				/// <summary>
				/// 证券ID
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public StringField StkID
				{
					get { return (StringField)StaticFields[7]; }
					set { SetStaticFieldValue<string>(7, value); }
				}

				/// <summary>
				/// 合同编号
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 8)]
				public StringField ContractNo
				{
					get { return (StringField)StaticFields[8]; }
					set { SetStaticFieldValue<string>(8, value); }
				}

				/// <summary>
				/// 信用标志
				/// <para>参考Enum: 53-CreditFlag </para>
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 9)]
				public Int16Field CreditFlag
				{
					get { return (Int16Field)StaticFields[9]; }
					// short pairs with Int16Field. CreditFlag is the only 16-bit field in the
					// item.
					set { SetStaticFieldValue<short>(9, value); }
				}

				/// <summary>
				/// 负债金额
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 10)]
				public DoubleField CreditCashAmt
				{
					get { return (DoubleField)StaticFields[10]; }
					// double pairs with DoubleField. All amount, interest, fee and rate fields in
					// this item use it.
					set { SetStaticFieldValue<double>(10, value); }
				}

				/// <summary>
				/// 已还款金额
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 11)]
				public DoubleField ReturnCreditCashAmt
				{
					get { return (DoubleField)StaticFields[11]; }
					set { SetStaticFieldValue<double>(11, value); }
				}

				/// <summary>
				/// 未还款金额
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 12)]
				public DoubleField UnReturnCreditCashAmt
				{
					get { return (DoubleField)StaticFields[12]; }
					set { SetStaticFieldValue<double>(12, value); }
				}

				/// <summary>
				/// 剩余负债数量
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 13)]
				public Int64Field CreditCashQty
				{
					get { return (Int64Field)StaticFields[13]; }
					set { SetStaticFieldValue<long>(13, value); }
				}

				/// <summary>
				/// 负债利息
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 14)]
				public DoubleField CreditCashInterest
				{
					get { return (DoubleField)StaticFields[14]; }
					set { SetStaticFieldValue<double>(14, value); }
				}

				/// <summary>
				/// 已还利息
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 15)]
				public DoubleField ReturnCreditCashInterest
				{
					get { return (DoubleField)StaticFields[15]; }
					set { SetStaticFieldValue<double>(15, value); }
				}

				/// <summary>
				/// 未还利息
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 16)]
				public DoubleField UnReturnCreditCashInterest
				{
					get { return (DoubleField)StaticFields[16]; }
					set { SetStaticFieldValue<double>(16, value); }
				}

				/// <summary>
				/// 证券金额
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 17)]
				public DoubleField CreditShareAmt
				{
					get { return (DoubleField)StaticFields[17]; }
					set { SetStaticFieldValue<double>(17, value); }
				}

				/// <summary>
				/// 剩余担保证券数量
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 18)]
				public Int64Field CreditShareQty
				{
					get { return (Int64Field)StaticFields[18]; }
					set { SetStaticFieldValue<long>(18, value); }
				}

				/// <summary>
				/// 已还担保证券
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 19)]
				public Int64Field ReturnCreditShareQty
				{
					get { return (Int64Field)StaticFields[19]; }
					set { SetStaticFieldValue<long>(19, value); }
				}

				/// <summary>
				/// 未还担保证券
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 20)]
				public Int64Field UnReturnCreditShareQty
				{
					get { return (Int64Field)StaticFields[20]; }
					set { SetStaticFieldValue<long>(20, value); }
				}

				/// <summary>
				/// 担保证券费用
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 21)]
				public DoubleField CreditShareFee
				{
					get { return (DoubleField)StaticFields[21]; }
					set { SetStaticFieldValue<double>(21, value); }
				}

				/// <summary>
				/// 已还担保证券费用
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 22)]
				public DoubleField ReturnCreditShareFee
				{
					get { return (DoubleField)StaticFields[22]; }
					set { SetStaticFieldValue<double>(22, value); }
				}

				/// <summary>
				/// 未还担保证券费用
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 23)]
				public DoubleField UnReturnCreditShareFee
				{
					get { return (DoubleField)StaticFields[23]; }
					set { SetStaticFieldValue<double>(23, value); }
				}

				/// <summary>
				/// 委托均价
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 24)]
				public DoubleField knockAvgPrice
				{
					// knockAvgPrice keeps its lower-case name, and its tag is listed under that
					// same spelling. Its slot 24 sits between UnReturnCreditShareFee and KnockQty.
					get { return (DoubleField)StaticFields[24]; }
					set { SetStaticFieldValue<double>(24, value); }
				}

				/// <summary>
				/// 合同数量
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 25)]
				public Int64Field KnockQty
				{
					get { return (Int64Field)StaticFields[25]; }
					set { SetStaticFieldValue<long>(25, value); }
				}

				/// <summary>
				/// 了结日期
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 26)]
				public Int64Field CloseTime
				{
					get { return (Int64Field)StaticFields[26]; }
					set { SetStaticFieldValue<long>(26, value); }
				}

				/// <summary>
				/// 到期日期
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 27)]
				public Int64Field EndTime
				{
					get { return (Int64Field)StaticFields[27]; }
					set { SetStaticFieldValue<long>(27, value); }
				}

				/// <summary>
				/// 负债利率
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 28)]
				public DoubleField CreditCashIntRate
				{
					get { return (DoubleField)StaticFields[28]; }
					set { SetStaticFieldValue<double>(28, value); }
				}

				/// <summary>
				/// 担保证券费率
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 29)]
				public DoubleField CreditShareIntRate
				{
					get { return (DoubleField)StaticFields[29]; }
					set { SetStaticFieldValue<double>(29, value); }
				}

				/// <summary>
				/// 费率
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 30)]
				public DoubleField TradeFee
				{
					get { return (DoubleField)StaticFields[30]; }
					set { SetStaticFieldValue<double>(30, value); }
				}

				/// <summary>
				/// 已还费用
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 31)]
				public DoubleField ReturnTradeFee
				{
					get { return (DoubleField)StaticFields[31]; }
					set { SetStaticFieldValue<double>(31, value); }
				}

				/// <summary>
				/// 合约ID
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 32)]
				public StringField CompactId
				{
					get { return (StringField)StaticFields[32]; }
					// Slot 32 is the last one, matching the 33rd and final tag in the static list.
					set { SetStaticFieldValue<string>(32, value); }
				}

				/// <summary>
				/// Items take the parent group's TAGNUM rather than a tag of their own, so every
				/// record in the block carries the group tag.
				/// </summary>
				public CreditOrderDetailGroupItem() : base(GWQRYCreditOrderDetailANS.CreditOrderDetailGroup.TAGNUM)
				{ }

				/// <summary>
				/// Returns a new, empty item, with no field values taken from the current one.
				/// </summary>
				protected override object NewObject()
				{
					return new GWQRYCreditOrderDetailANS.CreditOrderDetailGroup.CreditOrderDetailGroupItem();
				}
			}
		}

		#endregion
	}
}
