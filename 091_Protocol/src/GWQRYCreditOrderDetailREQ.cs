/*
 * Defines the request message (code 1060055) for the credit detail query, made of flat fields with
 * no repeating group. Its static constructor fills the tag list once, with the base tags followed
 * by eight query tags. Each property reads and writes the StaticFields slot whose index equals its
 * DataMember Order, from 5 for AcctID to 12 for QueryPostStr.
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
	public sealed class GWQRYCreditOrderDetailREQ : BusinessMessage<GWQRYCreditOrderDetailREQ>
	{
		#region PUBLIC MESSAGE CONSANT
		/// <summary>
		/// Message Code , Unique number for a message
		/// </summary>
		public const uint MSGCODE = 1060055;
		#endregion
		#region PUBLIC CONSTRUCTOR
		/// <summary>
		/// Runs once for the type. It takes the list's lock and fills the list only when it is
		/// empty, so the tags are never added twice.
		/// </summary>
		static GWQRYCreditOrderDetailREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(BusinessMessage<GWQRYCreditOrderDetailREQ>.GetBaseFieldTags());
					// These eight tags map in order to slots 5 through 12. For example, BeginDate
					// is the fourth entry and reads slot 8, so reordering here would break those
					// pairings.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AcctID, 
						FieldNumbers.CurrencyID, 
						FieldNumbers.ThirdSystemId, 
						FieldNumbers.BeginDate, 
						FieldNumbers.EndDate, 
						FieldNumbers.CreditFlag, 
						FieldNumbers.QueryType, 
						FieldNumbers.QueryPostStr, 
					});
				}
			}
		}

		/// <summary>
		/// Every request built here carries code 1060055 through the base constructor.
		/// </summary>
		public GWQRYCreditOrderDetailREQ() : base(MSGCODE)
		{
		}
		#endregion
		#region PUBLIC METHODS
		/// <summary>
		/// Returns a new, empty request of this type, copying no fields from the current one.
		/// </summary>
		protected override object NewObject()
		{
			return new GWQRYCreditOrderDetailREQ();
		}
		#endregion
		#region PUBLIC PROPERTIES
		/// <summary>
		/// 客户代码
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AcctID
		{
			get { return (StringField)StaticFields[5]; }
			set { SetStaticFieldValue<string>(5, value); }
		}

		/// <summary>
		/// 币种 <para>参考: "CurrencyID <字段:币种>" </para>
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField CurrencyID
		{
			get { return (StringField)StaticFields[6]; }
			set { SetStaticFieldValue<string>(6, value); }
		}

		/// <summary>
		/// 工位三方系统标识
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField ThirdSystemId
		{
			get { return (StringField)StaticFields[7]; }
			set { SetStaticFieldValue<string>(7, value); }
		}

		/// <summary>
		/// 委托日期始 <para>参考: "BeginDate <字段:委托日期始>" </para>
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public Int64Field BeginDate
		{
			get { return (Int64Field)StaticFields[8]; }
			set { SetStaticFieldValue<long>(8, value); }
		}

		/// <summary>
		/// 委托日期末 <para>参考: "EndDate <字段:委托日期末>" </para>
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public Int64Field EndDate
		{
			get { return (Int64Field)StaticFields[9]; }
			set { SetStaticFieldValue<long>(9, value); }
		}

		/// <summary>
		/// 信用标志
		/// <para>参考Enum: 53-CreditFlag </para>
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public Int16Field CreditFlag
		{
			get { return (Int16Field)StaticFields[10]; }
			set { SetStaticFieldValue<short>(10, value); }
		}

		/// <summary>
		/// 查询类型
		/// <para>参考Enum: 54-CreditQueryType </para>
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 11)]
		public CharField QueryType
		{
			get { return (CharField)StaticFields[11]; }
			// QueryType is written as a single char, so the value must be one character and not a
			// string.
			set { SetStaticFieldValue<char>(11, value); }
		}

		/// <summary>
		/// 指定单内容
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 12)]
		public StringField QueryPostStr
		{
			get { return (StringField)StaticFields[12]; }
			// Slot 12 is the last one, matching the eighth tag after the base tags.
			set { SetStaticFieldValue<string>(12, value); }
		}

		#endregion
	}
}
