/*
 * Defines the query-basket request, code 83003. Its five filter fields come after the base tags,
 * in slots 5 to 9. The static constructor builds the tag list once, and each property casts its
 * slot in StaticFields to the field type named in its signature.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	///<Summary>
	///查询篮子请求
	///Query basket request message.
	///</Summary>
	[DataContract(Namespace = "http://protocol.example/Protocol")]
	public sealed class QRYBasketListREQ : BusinessMessage<QRYBasketListREQ>
	{
		public const uint MSGCODE = 83003;

		static QRYBasketListREQ()
		{
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// The order of these five tags matches slots 5 to 9, used by AuthCode through
					// SumFlag, so keep the two in step when adding a field.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AuthCode,
						FieldNumbers.ExchID,
						FieldNumbers.BasketId,
						FieldNumbers.IndexID,
						FieldNumbers.SumFlag,
					});
				}
			}
		}

		public QRYBasketListREQ()
			: base(MSGCODE)
		{
		}


		protected override object NewObject()
		{
			return new QRYBasketListREQ();
		}

		#region Field

		///<Summary>
		///Authentication Code
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AuthCode
		{
			get { return (StringField)StaticFields[5]; }
			set {SetStaticFieldValue(5, value); }
		}


		///<Summary>
		///Exch点
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public CharField ExchID
		{
			get { return (CharField)StaticFields[6]; }
			set {SetStaticFieldValue(6, value); }
		}


		///<Summary>
		///String(10),
		///篮子编号 
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField BasketId
		{
			get { return (StringField)StaticFields[7]; }
			set {SetStaticFieldValue(7, value); }
		}


		///<Summary>
		///String(10),
		///标的指数
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField IndexID
		{
			get { return (StringField)StaticFields[8]; }
			set {SetStaticFieldValue(8, value); }
		}


		///<Summary>
		///Y,N
		///是否是汇总请求
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public CharField SumFlag
		{
			// SumFlag is a plain CharField; the Y and N values noted above are not checked here.
			get { return (CharField)StaticFields[9]; }
			set {SetStaticFieldValue(9, value); }
		}

	#endregion

	}
}
