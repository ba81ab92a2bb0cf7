/*
 * Declares the request message with code 88000005, which carries one char field, AcctAttribute.
 * The static constructor adds the base tags and then the AcctAttribute tag, once per type, and the
 * property maps to storage slot 5.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Protocol
{
	[DataContract(Namespace = Constant.NAMESPACE)]
	public sealed class PhoneQryStockAcctAssetREQ : BusinessMessage<PhoneQryStockAcctAssetREQ>
	{
		public const uint MSGCODE = 88000005;

		static PhoneQryStockAcctAssetREQ()
		{
			lock (Component<PhoneQryStockAcctAssetREQ>.FieldTagNums.SyncRoot)
			{
				// When the list already holds tags, the static constructor leaves it unchanged.
				if (Component<PhoneQryStockAcctAssetREQ>.FieldTagNums.Count == 0)
				{
					Component<PhoneQryStockAcctAssetREQ>.FieldTagNums.AddRange(BusinessMessage<PhoneQryStockAcctAssetREQ>.GetBaseFieldTags());
					Component<PhoneQryStockAcctAssetREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AcctAttribute
					});
				}
			}
		}
		public PhoneQryStockAcctAssetREQ() : base(MSGCODE)
 		{

		}

		protected override object NewObject()
		{
			return new PhoneQryStockAcctAssetREQ();
		}

		/// <summary>
		/// With EmitDefaultValue false, AcctAttribute is dropped from serialized output while it is
		/// null.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public CharField AcctAttribute
		{ 
				get { return (CharField) StaticFields[5]; }
				set { SetStaticFieldValue(5, value); }
		}
	}
}
