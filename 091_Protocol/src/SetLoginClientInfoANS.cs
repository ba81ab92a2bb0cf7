/*
 * Defines the answer message with code 0x271E, which carries only the base tags and has no
 * properties of its own.
 */
using System.Collections;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class SetLoginClientInfoANS : BusinessMessage<SetLoginClientInfoANS>
	{
		public const uint MSGCODE = 0x271E;

		static SetLoginClientInfoANS()
		{
			lock (((ICollection)Component<SetLoginClientInfoANS>.FieldTagNums).SyncRoot)
			{
				if (Component<SetLoginClientInfoANS>.FieldTagNums.Count == 0)
				{
					Component<SetLoginClientInfoANS>.FieldTagNums.AddRange(GetBaseFieldTags());
					// Appends an empty list, so nothing follows the base tags.
					Component<SetLoginClientInfoANS>.FieldTagNums.AddRange(new List<ushort>());
				}
			}
		}

		public SetLoginClientInfoANS()
			: base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new SetLoginClientInfoANS();
		}
	}
}
