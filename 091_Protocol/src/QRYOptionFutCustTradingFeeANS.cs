/*
 * Defines the reply to the futures-option customer trading fee query, whose only field of its own
 * is a repeating group. Each row of that group holds nine fee fields. Static constructors on the
 * message and on the row class each register an ordered list of field tags, once per type, and the
 * message's list starts with the base tags. Properties read and write numbered slots in
 * StaticFields, and those slot numbers run in the same order as the tag lists. The DataMember
 * attributes with Order and EmitDefaultValue=false control how the same members appear in .NET
 * data-contract serialization.
 */
#pragma warning disable 1591

namespace Protocol
{

	/// <summary>期权期货客户交易费用查询(分组消息)应答</summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
	public sealed class QRYOptionFutCustTradingFeeANS : BusinessMessage<QRYOptionFutCustTradingFeeANS>
	{
		static QRYOptionFutCustTradingFeeANS()
		{
			// Component<T> is generic, so each closed type has its own static tag list. The lock
			// plus the Count check fill the list only while it is still empty, so it never holds
			// the tags twice.
			lock (QUABETRO.Component<QRYOptionFutCustTradingFeeANS>.FieldTagNums.SyncRoot)
			{
				if ( QUABETRO.Component<QRYOptionFutCustTradingFeeANS>.FieldTagNums.Count == 0) {
					// The base tags go into the list before this message's own group tag, and the
					// group property below sits at slot 5.
					QUABETRO.Component<QRYOptionFutCustTradingFeeANS>.FieldTagNums.AddRange(GetBaseFieldTags ());
					QUABETRO.Component<QRYOptionFutCustTradingFeeANS>.FieldTagNums.AddRange(new global::System.Collections.Generic.List<ushort> {
						FieldNumbers.AcctOptionFutCustTradingFeeInfo,
					});
				}
			}
		}
		
		/// <summary>
		/// Passed to the base constructor below; 32040 pairs with the set request 32041.
		/// </summary>
		public const uint MSGCODE = 32040;
		public QRYOptionFutCustTradingFeeANS():base(MSGCODE){}

		protected override object NewObject ()
		{
			return new QRYOptionFutCustTradingFeeANS ();
		}
		



        /// <summary>
        /// With EmitDefaultValue=false the group is left out of data-contract output while it is
        /// null. Unlike the row fields, this setter writes StaticFields[5] directly rather than
        /// going through SetStaticFieldValue.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public AcctOptionFutCustTradingFeeInfo AcctOptionFutCustTradingFeeInfoGroup{get { return (AcctOptionFutCustTradingFeeInfo)StaticFields [5]; }set { StaticFields [5] = value; }}
		
		/// <summary>账户期权期货客户交易费用</summary>
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
		public sealed class AcctOptionFutCustTradingFeeInfo :QUABETRO.Group <AcctOptionFutCustTradingFeeInfo.AcctOptionFutCustTradingFeeInfoItem>
		{
           /// <summary>
           /// The group tag comes from the same FieldNumbers entry that the message registers as
           /// its own field, and every row hands it to its base as well.
           /// </summary>
           public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.AcctOptionFutCustTradingFeeInfo;

			/// <summary>
			/// A row is created in the group's static initializer, which runs the row class's
			/// static constructor, so the row's tag list is filled by the time the group type is
			/// first used.
			/// </summary>
			private static AcctOptionFutCustTradingFeeInfoItem item = new AcctOptionFutCustTradingFeeInfoItem ();


			public AcctOptionFutCustTradingFeeInfo ():base(TAGNUM){}

			protected override object NewObject ()
			{
				return new AcctOptionFutCustTradingFeeInfo ();
			}


			[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.example/Protocol")]
			public sealed class AcctOptionFutCustTradingFeeInfoItem : QUABETRO.GroupItem <AcctOptionFutCustTradingFeeInfoItem>
			{
				static AcctOptionFutCustTradingFeeInfoItem()
				{
					lock (QUABETRO.Component<AcctOptionFutCustTradingFeeInfoItem>.FieldTagNums.SyncRoot)
					{
						// The nine tags are listed in this order, and the properties below use
						// slots 0 through 8 in the same order, so keep both in step when adding or
						// moving a field.
						if ( QUABETRO.Component<AcctOptionFutCustTradingFeeInfoItem>.FieldTagNums.Count == 0) {
							QUABETRO.Component<AcctOptionFutCustTradingFeeInfoItem>.FieldTagNums.AddRange(new global::System.Collections.Generic.List<ushort> { 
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
				/// Row slots start at 0 because the row's tag list holds no base tags. Order equals
				/// the slot number, so data-contract output lists the fields in tag order.
				/// </summary>
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
				public QUABETRO.CharField ExchID { get { return (QUABETRO.CharField)StaticFields [0]; }set { SetStaticFieldValue(0,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
				public QUABETRO.StringField F_productId { get { return (QUABETRO.StringField)StaticFields [1]; }set { SetStaticFieldValue(1,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
				public QUABETRO.Int32Field sortSerial { get { return (QUABETRO.Int32Field)StaticFields [2]; }set { SetStaticFieldValue(2,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
				public QUABETRO.CharField FeeType { get { return (QUABETRO.CharField)StaticFields [3]; }set { SetStaticFieldValue(3,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
				public QUABETRO.DoubleField OpenCloseRate { get { return (QUABETRO.DoubleField)StaticFields [4]; }set { SetStaticFieldValue(4,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
				public QUABETRO.DoubleField OpenCloseFee { get { return (QUABETRO.DoubleField)StaticFields [5]; }set { SetStaticFieldValue(5,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
				public QUABETRO.DoubleField ExecuteRate { get { return (QUABETRO.DoubleField)StaticFields [6]; }set { SetStaticFieldValue(6,value); } }

				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
				public QUABETRO.DoubleField ExecuteFee { get { return (QUABETRO.DoubleField)StaticFields [7]; }set { SetStaticFieldValue(7,value); } }

				/// <summary>
				/// ValueType is the last slot, 8. The set requests have no such field and carry
				/// UpdateFlag instead.
				/// </summary>
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
				public QUABETRO.Int16Field ValueType { get { return (QUABETRO.Int16Field)StaticFields [8]; }set { SetStaticFieldValue(8,value); } }
				
				/// <summary>
				/// A row passes its group's TAGNUM to the base instead of a tag of its own.
				/// </summary>
				public AcctOptionFutCustTradingFeeInfoItem ():base(AcctOptionFutCustTradingFeeInfo.TAGNUM){}

				/// <summary>
				/// Returns a fresh, empty row so that the base factory hook yields this exact row
				/// type.
				/// </summary>
				protected override object NewObject ()
				{
					return new AcctOptionFutCustTradingFeeInfoItem ();
				}
			}
		}
	}
}
#pragma warning restore 1591
