/*
 * Defines the request that sets one stock-option customer trading fee record for an account, with
 * the same fields and slots as the futures-option set request but its own message code. Ten fields
 * follow the base tags: the account id, exchange and product, sortSerial, FeeType, the two rates
 * and two fees, and UpdateFlag. The static constructor registers the tags in that order once per
 * type, and the properties map them to slots 5 through 14.
 */
#pragma warning disable 1591

namespace Protocol
{

	/// <summary>股票期权客户交易费用设置请求</summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
	public sealed class SETOptionStockCustTradingFeeREQ : BusinessMessage<SETOptionStockCustTradingFeeREQ>
	{
		static SETOptionStockCustTradingFeeREQ()
		{
			// The list is filled under its own lock and only while it is empty, so the tags are
			// never added twice.
			lock (QUABETRO.Component<SETOptionStockCustTradingFeeREQ>.FieldTagNums.SyncRoot)
			{
				if ( QUABETRO.Component<SETOptionStockCustTradingFeeREQ>.FieldTagNums.Count == 0) {
					// The base tags come before this message's ten tags, which is why the first
					// property below uses slot 5.
					QUABETRO.Component<SETOptionStockCustTradingFeeREQ>.FieldTagNums.AddRange(GetBaseFieldTags ());
					QUABETRO.Component<SETOptionStockCustTradingFeeREQ>.FieldTagNums.AddRange(new global::System.Collections.Generic.List<ushort> {
						// The order of these tags must match the slot numbers of the properties
						// below: InternalAcctId is slot 5 and UpdateFlag is slot 14.
						FieldNumbers.InternalAcctId,
						FieldNumbers.ExchID,
						FieldNumbers.F_productId,
						FieldNumbers.sortSerial,
						FieldNumbers.FeeType,
						FieldNumbers.OpenCloseRate,
						FieldNumbers.OpenCloseFee,
						FieldNumbers.ExecuteRate,
						FieldNumbers.ExecuteFee,
						FieldNumbers.UpdateFlag,
					});
				}
			}
		}
		
		/// <summary>
		/// Code 32045 follows the stock-option reply 32044.
		/// </summary>
		public const uint MSGCODE = 32045;
		public SETOptionStockCustTradingFeeREQ():base(MSGCODE){}

		protected override object NewObject ()
		{
			return new SETOptionStockCustTradingFeeREQ ();
		}
		


		/// <summary>
		/// The account id is a 64-bit integer in slot 5. Like every field here, it is omitted from
		/// data-contract output while null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public QUABETRO.Int64Field InternalAcctId { get { return (QUABETRO.Int64Field)StaticFields [5]; }set { SetStaticFieldValue(5,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
		public QUABETRO.CharField ExchID { get { return (QUABETRO.CharField)StaticFields [6]; }set { SetStaticFieldValue(6,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
		public QUABETRO.StringField F_productId { get { return (QUABETRO.StringField)StaticFields [7]; }set { SetStaticFieldValue(7,value); } }

		/// <summary>
		/// sortSerial is an Int32 in slot 8, whereas in a reply row it sits at slot 2.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
		public QUABETRO.Int32Field sortSerial { get { return (QUABETRO.Int32Field)StaticFields [8]; }set { SetStaticFieldValue(8,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
		public QUABETRO.CharField FeeType { get { return (QUABETRO.CharField)StaticFields [9]; }set { SetStaticFieldValue(9,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
		public QUABETRO.DoubleField OpenCloseRate { get { return (QUABETRO.DoubleField)StaticFields [10]; }set { SetStaticFieldValue(10,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
		public QUABETRO.DoubleField OpenCloseFee { get { return (QUABETRO.DoubleField)StaticFields [11]; }set { SetStaticFieldValue(11,value); } }

		/// <summary>
		/// The two rates and two fees, in slots 10 to 13, are doubles, the same types the query
		/// reply rows use.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
		public QUABETRO.DoubleField ExecuteRate { get { return (QUABETRO.DoubleField)StaticFields [12]; }set { SetStaticFieldValue(12,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
		public QUABETRO.DoubleField ExecuteFee { get { return (QUABETRO.DoubleField)StaticFields [13]; }set { SetStaticFieldValue(13,value); } }

		/// <summary>
		/// UpdateFlag is the last field, a character in slot 14. The reply rows have no such field
		/// and carry ValueType instead.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
		public QUABETRO.CharField UpdateFlag { get { return (QUABETRO.CharField)StaticFields [14]; }set { SetStaticFieldValue(14,value); } }
	}
}
#pragma warning restore 1591
