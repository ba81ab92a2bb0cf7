/*
 * Defines the basket-sync answer, code 83002. It carries only the BasketId, in slot 5 after the
 * base tags. The static constructor fills the tag list once under a lock.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	///<Summary>
	///篮子同步消息
	///Basket synchronization messages.
	///</Summary>
	[DataContract(Namespace = "http://protocol.example/Protocol")]
	public sealed class SETBasketListANS : BusinessMessage<SETBasketListANS>
	{
		public const uint MSGCODE = 83002;

		static SETBasketListANS()
		{
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.BasketId,
					});
				}
			}
		}

		public SETBasketListANS()
			: base(MSGCODE)
		{
		}


		protected override object NewObject()
		{
			return new SETBasketListANS();
		}

		#region Field

		///<Summary>
		///String(10)
		///本次修改或新增的篮子ID
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField BasketId
		{
			// The setter goes through SetStaticFieldValue for slot 5, the same path the scalar
			// fields of the other messages use.
			get { return (StringField)StaticFields[5]; }
			set {SetStaticFieldValue(5, value); }
		}

	#endregion

	}
}
