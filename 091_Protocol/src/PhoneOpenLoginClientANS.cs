/*
 * Declares the answer message with code 88000002, one above PhoneOpenLoginClientREQ, which carries
 * a string AuthCode. Its shape matches PhoneLoginANS: the base tags plus the AuthCode tag are
 * registered once per type, and the property maps to storage slot 5.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Protocol
{
	[DataContract(Namespace = Constant.NAMESPACE)]
	public sealed class PhoneOpenLoginClientANS : BusinessMessage<PhoneOpenLoginClientANS>
	{
		public const uint MSGCODE = 88000002;

		static PhoneOpenLoginClientANS()
		{
			lock (Component<PhoneOpenLoginClientANS>.FieldTagNums.SyncRoot)
			{
				if (Component<PhoneOpenLoginClientANS>.FieldTagNums.Count == 0)
				{
					Component<PhoneOpenLoginClientANS>.FieldTagNums.AddRange(BusinessMessage<PhoneOpenLoginClientANS>.GetBaseFieldTags());
					Component<PhoneOpenLoginClientANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AuthCode
					});
				}
			}
		}
		/// <summary>
		/// Passing MSGCODE to the base constructor gives every new instance this message's code.
		/// </summary>
		public PhoneOpenLoginClientANS() : base(MSGCODE)
 		{

		}

		protected override object NewObject()
		{
			return new PhoneOpenLoginClientANS();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public StringField AuthCode
		{ 
				get { return (StringField) StaticFields[5]; }
				set { SetStaticFieldValue(5, value); }
		}
	}
}
