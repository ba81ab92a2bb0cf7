/*
 * Declares the request message with code 88000003, which carries two string fields, LoginID and
 * LoginPwd. The static constructor registers the base tags first and then these two tags, in the
 * same order as their storage slots 5 and 6.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Protocol
{
	[DataContract(Namespace = Constant.NAMESPACE)]
	public sealed class PhoneLoginREQ : BusinessMessage<PhoneLoginREQ>
	{
		public const uint MSGCODE = 88000003;

		static PhoneLoginREQ()
		{
			lock (Component<PhoneLoginREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<PhoneLoginREQ>.FieldTagNums.Count == 0)
				{
					Component<PhoneLoginREQ>.FieldTagNums.AddRange(BusinessMessage<PhoneLoginREQ>.GetBaseFieldTags());
					Component<PhoneLoginREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.LoginID,
						FieldNumbers.LoginPwd
					});
				}
			}
		}
		public PhoneLoginREQ() : base(MSGCODE)
 		{

		}

		protected override object NewObject()
		{
			return new PhoneLoginREQ();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public StringField LoginID
		{ 
				get { return (StringField) StaticFields[5]; }
				set { SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// Slot 6 and Order 6 follow LoginID's 5, and the tag list above names LoginPwd second to
		/// match.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)] 
		public StringField LoginPwd
		{ 
				get { return (StringField) StaticFields[6]; }
				set { SetStaticFieldValue(6, value); }
		}
	}
}
