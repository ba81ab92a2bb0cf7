/*
 * Defines the reply message with code 11014, which registers only the base tags because its own
 * tag list is empty. The constructor stamps the code, and NewObject gives the base class a new
 * empty instance of this type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol
{
	[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
	public sealed partial class SETFutureStdMarginANS : BusinessMessage<SETFutureStdMarginANS>
	{
		static SETFutureStdMarginANS()
		{
			// Appends tags only while the shared list is still empty.
			lock (Component<SETFutureStdMarginANS>.FieldTagNums.SyncRoot)
			{
				if (Component<SETFutureStdMarginANS>.FieldTagNums.Count == 0)
				{
					Component<SETFutureStdMarginANS>.FieldTagNums.AddRange(BusinessMessage<SETFutureStdMarginANS>.GetBaseFieldTags());
					Component<SETFutureStdMarginANS>.FieldTagNums.AddRange(new List<UInt16>
																		                                             	{
																														});
					return;
				}
			}
		}

		public SETFutureStdMarginANS():base(MSGCODE)
		{
		}

		public const UInt32 MSGCODE = 11014;


		protected override object NewObject()
		{
			return new SETFutureStdMarginANS();
		}
	}
}
