/*
 * Defines the request message with code 62001 that carries an internal account id, an account
 * attribute, and a start and end sequence number. A static constructor registers the field tags
 * once. Each typed property reads or writes a slot in StaticFields whose index equals its
 * DataMember Order.
 */
namespace Protocol
{
	using QUABETRO;
	using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

	/// <summary>
	/// QRYAcctOrderREQ 查询帐户委托请求 
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
	public sealed class QRYAcctOrderREQ : BusinessMessage<QRYAcctOrderREQ>
	{
		/// <summary>
		/// 消息编码
		/// </summary>
		public const UInt32 MSGCODE = 62001;
	
		static QRYAcctOrderREQ()
		{
			// Locking SyncRoot and filling only an empty list keeps the base tags ahead of the
			// four request tags and stops them being added twice.
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16> 
					{
						FieldNumbers.InternalAcctId,FieldNumbers.AcctAttribute,FieldNumbers.StartSeqNo,FieldNumbers.EndSeqNo
					});
				}
			}
		}
		public QRYAcctOrderREQ()
			: base(MSGCODE)
		{
		   
		}

		/// <summary>
		/// Lets the base class create a new instance of this exact message type.
		/// </summary>
		protected override object NewObject()
        {
            return new QRYAcctOrderREQ();
        }

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int64Field InternalAcctId
        {
            get { return (Int64Field)StaticFields[5]; }

            set { SetStaticFieldValue(5, value); }
        }
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public CharField AcctAttribute
        {
            get { return (CharField)StaticFields[6]; }

            set { SetStaticFieldValue(6, value); }
        }
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public Int32Field StartSeqNo
        {
            get { return (Int32Field)StaticFields[7]; }

            set { SetStaticFieldValue(7, value); }
        }
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public Int32Field EndSeqNo
        {
            get { return (Int32Field)StaticFields[8]; }

            set { SetStaticFieldValue(8, value); }
        }
	}
}
