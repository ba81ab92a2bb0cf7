/*
 * Defines the stock-option customer trading fee query request, which adds a single account id
 * after the base tags. Its one property is slot 5, the first slot after the base fields.
 */
#pragma warning disable 1591

namespace Protocol
{

	/// <summary>股票期权客户交易费用查询(分组消息)请求</summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
	public sealed class QRYOptionStockCustTradingFeeREQ : BusinessMessage<QRYOptionStockCustTradingFeeREQ>
	{
		static QRYOptionStockCustTradingFeeREQ()
		{
			// The tag list is filled once per type, and only while empty, under the list's own
			// lock.
			lock (QUABETRO.Component<QRYOptionStockCustTradingFeeREQ>.FieldTagNums.SyncRoot)
			{
				if ( QUABETRO.Component<QRYOptionStockCustTradingFeeREQ>.FieldTagNums.Count == 0) {
					QUABETRO.Component<QRYOptionStockCustTradingFeeREQ>.FieldTagNums.AddRange(GetBaseFieldTags ());
					QUABETRO.Component<QRYOptionStockCustTradingFeeREQ>.FieldTagNums.AddRange(new global::System.Collections.Generic.List<ushort> {
						FieldNumbers.InternalAcctId,
					});
				}
			}
		}
		
		/// <summary>
		/// 32043 is the query and 32044 is its reply.
		/// </summary>
		public const uint MSGCODE = 32043;
		public QRYOptionStockCustTradingFeeREQ():base(MSGCODE){}

		protected override object NewObject ()
		{
			return new QRYOptionStockCustTradingFeeREQ ();
		}
		


		/// <summary>
		/// InternalAcctId is a 64-bit integer field. Left null, it is omitted from data-contract
		/// output because EmitDefaultValue is false.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public QUABETRO.Int64Field InternalAcctId { get { return (QUABETRO.Int64Field)StaticFields [5]; }set { SetStaticFieldValue(5,value); } }
	}
}
#pragma warning restore 1591
