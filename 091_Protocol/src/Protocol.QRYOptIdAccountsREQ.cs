/*
 * Defines the request message with code 10019. Its one field beyond the base tags is a login
 * password string, registered after the base tags and held in slot 5.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol
{
	[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
	public sealed partial class QRYOptIdAccountsREQ : BusinessMessage<QRYOptIdAccountsREQ>
	{
		static QRYOptIdAccountsREQ()
		{
			lock (Component<QRYOptIdAccountsREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<QRYOptIdAccountsREQ>.FieldTagNums.Count == 0)
				{
					Component<QRYOptIdAccountsREQ>.FieldTagNums.AddRange(BusinessMessage<QRYOptIdAccountsREQ>.GetBaseFieldTags());
					Component<QRYOptIdAccountsREQ>.FieldTagNums.AddRange(new List<UInt16>
																		                                             	{
																		                                             		FieldNumbers.LoginPwd,
																		                                             	});
					return;
				}
			}
		}

		public QRYOptIdAccountsREQ():base(MSGCODE)
		{
		}

		public const UInt32 MSGCODE = 10019;


		/// <summary>
		/// Set through SetStaticFieldValue on slot 5. The getter returns null until a value is set,
		/// since it uses an as-cast, and EmitDefaultValue false keeps a null out of serialized
		/// output.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField LoginPwd
		{
			get { return (StaticFields[5]) as StringField; }
			set { SetStaticFieldValue(5, value); }
		}

		protected override object NewObject()
		{
			return new QRYOptIdAccountsREQ();
		}
	}
}
