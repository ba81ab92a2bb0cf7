/*
 * Defines the reply to the stock-option customer trading fee query, with the same layout as the
 * futures-option reply but under its own group tag and message code. The message registers the
 * base tags followed by one group tag, and that group is stored in slot 5. Each row of the group
 * registers nine tags and exposes them as slots 0 through 8, in the same order. Static
 * constructors fill each tag list once per type under a lock. The DataMember Order values match
 * the slot numbers.
 */
#pragma warning disable 1591

namespace Protocol
{

	/// <summary>股票期权客户交易费用查询(分组消息)应答</summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
	public sealed class QRYOptionStockCustTradingFeeANS : BusinessMessage<QRYOptionStockCustTradingFeeANS>
	{
		static QRYOptionStockCustTradingFeeANS()
		{
			// The lock on SyncRoot and the empty-list check keep the tag list from being filled
			// twice, even if another path reaches this type's list first.
			lock (QUABETRO.Component<QRYOptionStockCustTradingFeeANS>.FieldTagNums.SyncRoot)
			{
				if ( QUABETRO.Component<QRYOptionStockCustTradingFeeANS>.FieldTagNums.Count == 0) {
					// The base tags are appended before AcctOptionStockCustTradingFeeInfo, so the
					// group tag lands after them, matching slot 5 below.
					QUABETRO.Component<QRYOptionStockCustTradingFeeANS>.FieldTagNums.AddRange(GetBaseFieldTags ());
					QUABETRO.Component<QRYOptionStockCustTradingFeeANS>.FieldTagNums.AddRange(new global::System.Collections.Generic.List<ushort> {
						FieldNumbers.AcctOptionStockCustTradingFeeInfo,
					});
				}
			}
		}
		
		/// <summary>
		/// Reply code for the 32043 query; the constructor passes it to the base.
		/// </summary>
		public const uint MSGCODE = 32044;
		public QRYOptionStockCustTradingFeeANS():base(MSGCODE){}

		protected override object NewObject ()
		{
			return new QRYOptionStockCustTradingFeeANS ();
		}
		



        /// <summary>
        /// A null group is omitted from data-contract output because EmitDefaultValue is false. The
        /// setter stores straight into StaticFields[5], unlike the scalar setters, which call
        /// SetStaticFieldValue.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public AcctOptionStockCustTradingFeeInfo AcctOptionStockCustTradingFeeInfoGroup{get { return (AcctOptionStockCustTradingFeeInfo)StaticFields [5]; }set { StaticFields [5] = value; }}
		
		/// <summary>账户客户交易费用</summary>
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
		public sealed class AcctOptionStockCustTradingFeeInfo :QUABETRO.Group <AcctOptionStockCustTradingFeeInfo.AcctOptionStockCustTradingFeeInfoItem>
		{
           /// <summary>
           /// This tag is shared by the group and every row, since each row's constructor passes it
           /// to its base.
           /// </summary>
           public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.AcctOptionStockCustTradingFeeInfo;

			/// <summary>
			/// Building a row while the group's statics initialize runs the row's static
			/// constructor first, so the row's nine tags are registered before any group instance
			/// exists.
			/// </summary>
			private static AcctOptionStockCustTradingFeeInfoItem item = new AcctOptionStockCustTradingFeeInfoItem ();


			public AcctOptionStockCustTradingFeeInfo ():base(TAGNUM){}

			protected override object NewObject ()
			{
				return new AcctOptionStockCustTradingFeeInfo ();
			}


			[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
			public sealed class AcctOptionStockCustTradingFeeInfoItem : QUABETRO.GroupItem <AcctOptionStockCustTradingFeeInfoItem>
			{
				static AcctOptionStockCustTradingFeeInfoItem()
				{
					lock (QUABETRO.Component<AcctOptionStockCustTradingFeeInfoItem>.FieldTagNums.SyncRoot)
					{
						if ( QUABETRO.Component<AcctOptionStockCustTradingFeeInfoItem>.FieldTagNums.Count == 0) {
							// The order of this list sets the meaning of slots 0 to 8 in the
							// properties below. A field added here needs a property at the
							// matching slot.
							QUABETRO.Component<AcctOptionStockCustTradingFeeInfoItem>.FieldTagNums.AddRange(new global::System.Collections.Generic.List<ushort> { 
								FieldNumbers.ExchID,
								FieldNumbers.F_productId,
								FieldNumbers.sortSerial,
								FieldNumbers.FeeType,
								FieldNumbers.OpenCloseRate,
								FieldNumbers.OpenCloseFee,
								FieldNumbers.ExecuteRate,
								FieldNumbers.ExecuteFee,
								FieldNumbers.ValueType,
							});
						}
					}
				}





				/// <summary>
				/// The row list has no base tags, so numbering starts at 0 here, whereas
				/// message-level fields start at 5.
				/// </summary>
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
				public QUABETRO.CharField ExchID { get { return (QUABETRO.CharField)StaticFields [0]; }set { SetStaticFieldValue(0,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
				public QUABETRO.StringField F_productId { get { return (QUABETRO.StringField)StaticFields [1]; }set { SetStaticFieldValue(1,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
				public QUABETRO.Int32Field sortSerial { get { return (QUABETRO.Int32Field)StaticFields [2]; }set { SetStaticFieldValue(2,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
				public QUABETRO.CharField FeeType { get { return (QUABETRO.CharField)StaticFields [3]; }set { SetStaticFieldValue(3,value); } }

				/// <summary>
				/// The four fee values, slots 4 through 7, are doubles, while ExchID and FeeType
				/// are single characters.
				/// </summary>
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
				public QUABETRO.DoubleField OpenCloseRate { get { return (QUABETRO.DoubleField)StaticFields [4]; }set { SetStaticFieldValue(4,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
				public QUABETRO.DoubleField OpenCloseFee { get { return (QUABETRO.DoubleField)StaticFields [5]; }set { SetStaticFieldValue(5,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
				public QUABETRO.DoubleField ExecuteRate { get { return (QUABETRO.DoubleField)StaticFields [6]; }set { SetStaticFieldValue(6,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
				public QUABETRO.DoubleField ExecuteFee { get { return (QUABETRO.DoubleField)StaticFields [7]; }set { SetStaticFieldValue(7,value); } }

				/// <summary>
				/// ValueType, at slot 8, closes the row; the matching set request has UpdateFlag in
				/// its place.
				/// </summary>
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
				public QUABETRO.Int16Field ValueType { get { return (QUABETRO.Int16Field)StaticFields [8]; }set { SetStaticFieldValue(8,value); } }
				
				/// <summary>
				/// Rows are tied to their group through the group's TAGNUM, not through a tag of
				/// their own.
				/// </summary>
				public AcctOptionStockCustTradingFeeInfoItem ():base(AcctOptionStockCustTradingFeeInfo.TAGNUM){}

				/// <summary>
				/// Gives the base a new, empty instance of this exact row class.
				/// </summary>
				protected override object NewObject ()
				{
					return new AcctOptionStockCustTradingFeeInfoItem ();
				}
			}
		}
	}
}
#pragma warning restore 1591
