/*
 * Defines the request message with code 11013, which carries one margin record as flat fields
 * rather than a group. After the base tags it registers seven tags: the six also used by
 * QRYFutureStdMarginANS items, in the same order, plus UpdateFlag. The properties keep those
 * fields in slots 5 to 11, each with a DataMember Order equal to its slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol
{
	[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
	public sealed partial class SETFutureStdMarginREQ : BusinessMessage<SETFutureStdMarginREQ>
	{
		static SETFutureStdMarginREQ()
		{
			lock (Component<SETFutureStdMarginREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<SETFutureStdMarginREQ>.FieldTagNums.Count == 0)
				{
					Component<SETFutureStdMarginREQ>.FieldTagNums.AddRange(BusinessMessage<SETFutureStdMarginREQ>.GetBaseFieldTags());
					// The order of these tags matches slots 5 to 11 below, with ExchID first and
					// UpdateFlag last.
					Component<SETFutureStdMarginREQ>.FieldTagNums.AddRange(new List<UInt16>
																		                                             	{
																		                                             		FieldNumbers.ExchID,
																		                                             		FieldNumbers.F_productId,
																		                                             		FieldNumbers.sortSerial,
																		                                             		FieldNumbers.FeeType,
																		                                             		FieldNumbers.MarginRate,
																		                                             		FieldNumbers.MarginAmt,
																		                                             		FieldNumbers.UpdateFlag,
																		                                             	});
					return;
				}
			}
		}

		public SETFutureStdMarginREQ():base(MSGCODE)
		{
		}

		public const UInt32 MSGCODE = 11013;


		/// <summary>
		/// Every setter here goes through SetStaticFieldValue. Every getter's as-cast returns null
		/// for an unset slot, which EmitDefaultValue false then leaves out of serialized output.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public CharField ExchID
		{
			get { return (StaticFields[5]) as CharField; }
			set { SetStaticFieldValue(5, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField F_productId
		{
			get { return (StaticFields[6]) as StringField; }
			set { SetStaticFieldValue(6, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public Int32Field sortSerial
		{
			get { return (StaticFields[7]) as Int32Field; }
			set { SetStaticFieldValue(7, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public CharField FeeType
		{
			get { return (StaticFields[8]) as CharField; }
			set { SetStaticFieldValue(8, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public DoubleField MarginRate
		{
			get { return (StaticFields[9]) as DoubleField; }
			set { SetStaticFieldValue(9, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public DoubleField MarginAmt
		{
			get { return (StaticFields[10]) as DoubleField; }
			set { SetStaticFieldValue(10, value); }
		}
		/// <summary>
		/// UpdateFlag is the one field here with no counterpart in the margin record items, and it
		/// takes the last slot, 11.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 11)]
		public CharField UpdateFlag
		{
			get { return (StaticFields[11]) as CharField; }
			set { SetStaticFieldValue(11, value); }
		}
	}
}
