/*
 * Declares the answer message with code 1069014, which carries one 64-bit quantity field. Its
 * static constructor registers the base field tags and then the UsableQty tag, once per type. The
 * UsableQty property reads and writes slot 5 of the field storage.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Protocol
{
	[DataContract(Namespace = Constant.NAMESPACE)]
	public sealed class GWQRYLOFSplitQtyANS : BusinessMessage<GWQRYLOFSplitQtyANS>
	{
		public const uint MSGCODE = 1069014;

		static GWQRYLOFSplitQtyANS()
		{
			lock (Component<GWQRYLOFSplitQtyANS>.FieldTagNums.SyncRoot)
			{
				// The empty check stops a second run from appending the same tags twice.
				if (Component<GWQRYLOFSplitQtyANS>.FieldTagNums.Count == 0)
				{
					Component<GWQRYLOFSplitQtyANS>.FieldTagNums.AddRange(BusinessMessage<GWQRYLOFSplitQtyANS>.GetBaseFieldTags());
					Component<GWQRYLOFSplitQtyANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.UsableQty
					});
				}
			}
		}
		public GWQRYLOFSplitQtyANS() : base(MSGCODE)
 		{

		}

		protected override object NewObject()
		{
			return new GWQRYLOFSplitQtyANS();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public Int64Field UsableQty
		{ 
				get { return (Int64Field) StaticFields[5]; }
				set { SetStaticFieldValue(5, value); }
		}
	}
}
