/*
 * Defines the request message with code 83051, which carries two Int64 version fields. A static
 * constructor builds this type's field-tag list once, with the base tags first and then the two
 * version tags. Each property reads or writes the slot in StaticFields whose index equals its
 * DataMember Order.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://protocol.example/Protocol")]
	public sealed class QRYBasketBasicInfoREQ : BusinessMessage<QRYBasketBasicInfoREQ>
	{
		public const uint MSGCODE = 83051;

		static QRYBasketBasicInfoREQ()
		{
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				// The tags are appended only while the list is still empty, so they are never
				// added twice.
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.StockBasicInfoStaticVer,
						FieldNumbers.StockBasicInfoDynamicVer,
					});
				}
			}
		}

		public QRYBasketBasicInfoREQ()
			: base(MSGCODE)
		{
		}


		/// <summary>
		/// Returns a blank instance of the same message type, with MSGCODE already set by the
		/// constructor.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYBasketBasicInfoREQ();
		}

		#region Field

		///<Summary>
		///Int64
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int64Field StockBasicInfoStaticVer
		{
			get { return (Int64Field)StaticFields[5]; }
			set {SetStaticFieldValue(5, value); }
		}


		///<Summary>
		///Int64
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public Int64Field StockBasicInfoDynamicVer
		{
			get { return (Int64Field)StaticFields[6]; }
			set {SetStaticFieldValue(6, value); }
		}

	#endregion

	}
}
