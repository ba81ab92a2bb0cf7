/*
 * Declares the request message with code 88000001, which carries six fields: a char AcctIDType,
 * four string identifiers and a string LoginPwd. Under the list's lock, the static constructor
 * registers the base tags and then the six own tags, and it skips the work when the list already
 * has entries. Each property maps to a storage slot from 5 to 10. That slot number equals the
 * property's DataMember Order and follows the order of the tag list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Protocol
{
	[DataContract(Namespace = Constant.NAMESPACE)]
	public sealed class PhoneOpenLoginClientREQ : BusinessMessage<PhoneOpenLoginClientREQ>
	{
		public const uint MSGCODE = 88000001;

		static PhoneOpenLoginClientREQ()
		{
			// The lock keeps two threads from filling the shared tag list at the same time.
			lock (Component<PhoneOpenLoginClientREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<PhoneOpenLoginClientREQ>.FieldTagNums.Count == 0)
				{
					Component<PhoneOpenLoginClientREQ>.FieldTagNums.AddRange(BusinessMessage<PhoneOpenLoginClientREQ>.GetBaseFieldTags());
					Component<PhoneOpenLoginClientREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AcctIDType,
						FieldNumbers.WeChatId,
						FieldNumbers.QQId,
						FieldNumbers.MobilePhone,
						FieldNumbers.Email,
						FieldNumbers.LoginPwd
					});
				}
			}
		}
		public PhoneOpenLoginClientREQ() : base(MSGCODE)
 		{

		}

		protected override object NewObject()
		{
			return new PhoneOpenLoginClientREQ();
		}

		/// <summary>
		/// This is the only CharField here; the other five fields are strings. With
		/// EmitDefaultValue false, the field is left out of serialized output while it is null.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public CharField AcctIDType
		{ 
				get { return (CharField) StaticFields[5]; }
				set { SetStaticFieldValue(5, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 6)] 
		public StringField WeChatId
		{ 
				get { return (StringField) StaticFields[6]; }
				set { SetStaticFieldValue(6, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 7)] 
		public StringField QQId
		{ 
				get { return (StringField) StaticFields[7]; }
				set { SetStaticFieldValue(7, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 8)] 
		public StringField MobilePhone
		{ 
				get { return (StringField) StaticFields[8]; }
				set { SetStaticFieldValue(8, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 9)] 
		public StringField Email
		{ 
				get { return (StringField) StaticFields[9]; }
				set { SetStaticFieldValue(9, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 10)] 
		public StringField LoginPwd
		{ 
				get { return (StringField) StaticFields[10]; }
				set { SetStaticFieldValue(10, value); }
		}
	}
}
