/*
 * Declares the answer message with code 88000006, one above PhoneQryStockAcctAssetREQ, which
 * carries five double-valued asset figures. Under the shared list's lock, the static constructor
 * registers the base tags and then the five own tags, once per type. The properties occupy storage
 * slots 5 through 9 in the same order as the tag list, with matching DataMember Order values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Protocol
{
	[DataContract(Namespace = Constant.NAMESPACE)]
	public sealed class PhoneQryStockAcctAssetANS : BusinessMessage<PhoneQryStockAcctAssetANS>
	{
		public const uint MSGCODE = 88000006;

		static PhoneQryStockAcctAssetANS()
		{
			lock (Component<PhoneQryStockAcctAssetANS>.FieldTagNums.SyncRoot)
			{
				if (Component<PhoneQryStockAcctAssetANS>.FieldTagNums.Count == 0)
				{
					// The base tags go in first, so the message-specific tags always follow them
					// in the shared list.
					Component<PhoneQryStockAcctAssetANS>.FieldTagNums.AddRange(BusinessMessage<PhoneQryStockAcctAssetANS>.GetBaseFieldTags());
					Component<PhoneQryStockAcctAssetANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AssetsTotalValue,
						FieldNumbers.UsableAmt,
						FieldNumbers.AssetsMarketValue,
						FieldNumbers.FloatPnL,
						FieldNumbers.YDAssetsTotalValue
					});
				}
			}
		}
		public PhoneQryStockAcctAssetANS() : base(MSGCODE)
 		{

		}

		protected override object NewObject()
		{
			return new PhoneQryStockAcctAssetANS();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public DoubleField AssetsTotalValue
		{ 
				get { return (DoubleField) StaticFields[5]; }
				set { SetStaticFieldValue(5, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 6)] 
		public DoubleField UsableAmt
		{ 
				get { return (DoubleField) StaticFields[6]; }
				set { SetStaticFieldValue(6, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 7)] 
		public DoubleField AssetsMarketValue
		{ 
				get { return (DoubleField) StaticFields[7]; }
				set { SetStaticFieldValue(7, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 8)] 
		public DoubleField FloatPnL
		{ 
				get { return (DoubleField) StaticFields[8]; }
				set { SetStaticFieldValue(8, value); }
		}

		/// <summary>
		/// This is the last slot, 9. A new field would need slot and Order 10, with its tag
		/// appended at the end of the list above.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 9)] 
		public DoubleField YDAssetsTotalValue
		{ 
				get { return (DoubleField) StaticFields[9]; }
				set { SetStaticFieldValue(9, value); }
		}
	}
}
