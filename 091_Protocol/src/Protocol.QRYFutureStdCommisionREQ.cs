/*
 * Defines a business message with code 11015 that adds no fields of its own, so its tag list holds
 * only the base message tags. The parameterless constructor stamps the code, and NewObject lets
 * the base class create fresh instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol
{
	[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
	public sealed partial class QRYFutureStdCommisionREQ : BusinessMessage<QRYFutureStdCommisionREQ>
	{
		/// <summary>
		/// Fills the shared tag list once, under its lock, and only while it is empty.
		/// </summary>
		static QRYFutureStdCommisionREQ()
		{
			lock (Component<QRYFutureStdCommisionREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<QRYFutureStdCommisionREQ>.FieldTagNums.Count == 0)
				{
					Component<QRYFutureStdCommisionREQ>.FieldTagNums.AddRange(BusinessMessage<QRYFutureStdCommisionREQ>.GetBaseFieldTags());
					Component<QRYFutureStdCommisionREQ>.FieldTagNums.AddRange(new List<UInt16>
																		                                             	{
																														});
					return;
				}
			}
		}

		public QRYFutureStdCommisionREQ():base(MSGCODE)
		{
		}

		public const UInt32 MSGCODE = 11015;


		protected override object NewObject()
		{
			return new QRYFutureStdCommisionREQ();
		}
	}
}
