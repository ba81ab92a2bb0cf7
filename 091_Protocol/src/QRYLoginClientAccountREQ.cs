/*
 * Defines the query request with code 0x271F, whose only field beyond the base tags is AuthCode;
 * the static constructor registers the base tags and then AuthCode once, while the shared list is
 * empty.
 */
using System.Collections;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class QRYLoginClientAccountREQ : BusinessMessage<QRYLoginClientAccountREQ>
	{
		public const uint MSGCODE = 0x271F;

		static QRYLoginClientAccountREQ()
		{
			lock (((ICollection)Component<QRYLoginClientAccountREQ>.FieldTagNums).SyncRoot)
			{
				if (Component<QRYLoginClientAccountREQ>.FieldTagNums.Count == 0)
				{
					Component<QRYLoginClientAccountREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<QRYLoginClientAccountREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AuthCode
					});
				}
			}
		}

		public QRYLoginClientAccountREQ()
			: base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYLoginClientAccountREQ();
		}


		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AuthCode
		{
			get { return (StringField)StaticFields[5]; }
			// Set through SetStaticFieldValue; left null, it is omitted from serialized output.
			set { SetStaticFieldValue(5, value); }
		}
	}
}
