/*
 * Defines the request that sets one futures-option customer trading fee record for an account.
 * Unlike the query reply, it has no repeating group: the account id, the fee fields and an
 * UpdateFlag are plain fields on the message itself, in slots 5 through 14. The static constructor
 * registers the base tags first and then these ten tags, in the same order as the slots. Every
 * setter goes through SetStaticFieldValue.
 */
#pragma warning disable 1591

namespace Protocol
{

	/// <summary>期权期货客户交易费用设置请求</summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
	public sealed class SETOptionFutCustTradingFeeREQ : BusinessMessage<SETOptionFutCustTradingFeeREQ>
	{
		static SETOptionFutCustTradingFeeREQ()
		{
			// Each message type has its own static list, so this lock guards only this type's
			// tags, and the Count check stops a second fill.
			lock (QUABETRO.Component<SETOptionFutCustTradingFeeREQ>.FieldTagNums.SyncRoot)
			{
				if ( QUABETRO.Component<SETOptionFutCustTradingFeeREQ>.FieldTagNums.Count == 0) {
					// The base tags come first, so the ten tags below follow them and line up with
					// slots 5 to 14.
					QUABETRO.Component<SETOptionFutCustTradingFeeREQ>.FieldTagNums.AddRange(GetBaseFieldTags ());
					QUABETRO.Component<SETOptionFutCustTradingFeeREQ>.FieldTagNums.AddRange(new global::System.Collections.Generic.List<ushort> {
						// There are ten tags here: the account id, then the eight fields the reply
						// rows also carry, then UpdateFlag. Keep this order in step with the slot
						// numbers of the properties.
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
		/// Sent as 32041, next to the futures-option reply 32040.
		/// </summary>
		public const uint MSGCODE = 32041;
		public SETOptionFutCustTradingFeeREQ():base(MSGCODE){}

		protected override object NewObject ()
		{
			return new SETOptionFutCustTradingFeeREQ ();
		}
		


		/// <summary>
		/// The account id takes slot 5, the first slot after the base fields, and is a 64-bit
		/// integer.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public QUABETRO.Int64Field InternalAcctId { get { return (QUABETRO.Int64Field)StaticFields [5]; }set { SetStaticFieldValue(5,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
		public QUABETRO.CharField ExchID { get { return (QUABETRO.CharField)StaticFields [6]; }set { SetStaticFieldValue(6,value); } }

		/// <summary>
		/// The fee fields repeat the reply row's fields but are shifted up by 5 slots. F_productId
		/// is slot 1 in a row and slot 7 here.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
		public QUABETRO.StringField F_productId { get { return (QUABETRO.StringField)StaticFields [7]; }set { SetStaticFieldValue(7,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
		public QUABETRO.Int32Field sortSerial { get { return (QUABETRO.Int32Field)StaticFields [8]; }set { SetStaticFieldValue(8,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
		public QUABETRO.CharField FeeType { get { return (QUABETRO.CharField)StaticFields [9]; }set { SetStaticFieldValue(9,value); } }

		/// <summary>
		/// Slots 10 to 13 hold the two rates and the two fees as doubles.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
		public QUABETRO.DoubleField OpenCloseRate { get { return (QUABETRO.DoubleField)StaticFields [10]; }set { SetStaticFieldValue(10,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
		public QUABETRO.DoubleField OpenCloseFee { get { return (QUABETRO.DoubleField)StaticFields [11]; }set { SetStaticFieldValue(11,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
		public QUABETRO.DoubleField ExecuteRate { get { return (QUABETRO.DoubleField)StaticFields [12]; }set { SetStaticFieldValue(12,value); } }

		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
		public QUABETRO.DoubleField ExecuteFee { get { return (QUABETRO.DoubleField)StaticFields [13]; }set { SetStaticFieldValue(13,value); } }

		/// <summary>
		/// UpdateFlag, at slot 14, is a single character and takes the place that ValueType has in
		/// the reply rows.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
		public QUABETRO.CharField UpdateFlag { get { return (QUABETRO.CharField)StaticFields [14]; }set { SetStaticFieldValue(14,value); } }
	}
}
#pragma warning restore 1591
