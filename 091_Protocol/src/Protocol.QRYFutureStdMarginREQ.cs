/*
 * Defines the request message with code 11011, which adds no fields beyond the base ones. Its
 * extra tag list is empty, so only base tags are registered, and the constructor stamps the code
 * on each new instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol
{
	[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
	public sealed partial class QRYFutureStdMarginREQ : BusinessMessage<QRYFutureStdMarginREQ>
	{
		static QRYFutureStdMarginREQ()
		{
			lock (Component<QRYFutureStdMarginREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<QRYFutureStdMarginREQ>.FieldTagNums.Count == 0)
				{
					Component<QRYFutureStdMarginREQ>.FieldTagNums.AddRange(BusinessMessage<QRYFutureStdMarginREQ>.GetBaseFieldTags());
					Component<QRYFutureStdMarginREQ>.FieldTagNums.AddRange(new List<UInt16>
																		                                             	{
																														});
					return;
				}
			}
		}

		public QRYFutureStdMarginREQ():base(MSGCODE)
		{
		}

		public const UInt32 MSGCODE = 11011;


		/// <summary>
		/// Returns a new empty request of this exact type for the base class.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYFutureStdMarginREQ();
		}
	}
}
