/*
 * Declares the answer message with code 88000004, one above PhoneLoginREQ, which carries a single
 * string AuthCode field. Under the list's own lock, the static constructor fills the shared tag
 * list once per type: first the base tags, then the AuthCode tag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Protocol
{
	[DataContract(Namespace = Constant.NAMESPACE)]
	public sealed class PhoneLoginANS : BusinessMessage<PhoneLoginANS>
	{
		public const uint MSGCODE = 88000004;

		static PhoneLoginANS()
		{
			lock (Component<PhoneLoginANS>.FieldTagNums.SyncRoot)
			{
				if (Component<PhoneLoginANS>.FieldTagNums.Count == 0)
				{
					Component<PhoneLoginANS>.FieldTagNums.AddRange(BusinessMessage<PhoneLoginANS>.GetBaseFieldTags());
					Component<PhoneLoginANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AuthCode
					});
				}
			}
		}
		public PhoneLoginANS() : base(MSGCODE)
 		{

		}

		/// <summary>
		/// Returns a fresh instance of this concrete type to the generic base.
		/// </summary>
		protected override object NewObject()
		{
			return new PhoneLoginANS();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public StringField AuthCode
		{ 
				get { return (StringField) StaticFields[5]; }
				set { SetStaticFieldValue(5, value); }
		}
	}
}
