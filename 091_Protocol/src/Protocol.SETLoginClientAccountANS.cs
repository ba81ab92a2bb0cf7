/*
 * Describes the reply message, code 10018. Its only field beyond the base tags is a repeating
 * group of SetLoginClientAccountANSInfoItem records, each holding a single 64-bit internal account
 * id in slot 0. The group lives in slot 5 of the message, and both the group and its items are
 * constructed with the group's TAGNUM. The group's type initialiser creates one item, running the
 * item's static constructor so its one-tag list is in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol
{
	[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
	public sealed partial class SETLoginClientAccountANS : BusinessMessage<SETLoginClientAccountANS>
	{
		static SETLoginClientAccountANS()
		{
			// Under the lock, the base tags and then the group tag are added only when the list is
			// empty, so this code does not append to an already filled list.
			lock (Component<SETLoginClientAccountANS>.FieldTagNums.SyncRoot)
			{
				if (Component<SETLoginClientAccountANS>.FieldTagNums.Count == 0)
				{
					Component<SETLoginClientAccountANS>.FieldTagNums.AddRange(BusinessMessage<SETLoginClientAccountANS>.GetBaseFieldTags());
					Component<SETLoginClientAccountANS>.FieldTagNums.AddRange(new List<UInt16>
																		                                             	{
																		                                             		FieldNumbers.SetLoginClientAccountANSInfo,
																		                                             	});
					return;
				}
			}
		}

		public SETLoginClientAccountANS():base(MSGCODE)
		{
		}

		public const UInt32 MSGCODE = 10018;


		/// <summary>
		/// Written straight into slot 5 instead of via SetStaticFieldValue. Reading yields null
		/// when no group is set, and such a null is not serialized.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public SETLoginClientAccountANS.SetLoginClientAccountANSInfo SetLoginClientAccountANSInfoGroup
		{
			get { return (StaticFields[5]) as SETLoginClientAccountANS.SetLoginClientAccountANSInfo; }
			set { StaticFields[5] = value; }
		}

		protected override object NewObject()
		{
			return new SETLoginClientAccountANS();
		}
		[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
		public sealed partial class SetLoginClientAccountANSInfo : Group<SETLoginClientAccountANS.SetLoginClientAccountANSInfo.SetLoginClientAccountANSInfoItem>
		{
			public SetLoginClientAccountANSInfo() : base(SetLoginClientAccountANSInfo.TAGNUM)
			{
			}
		
			public static readonly Tag TAGNUM = FieldNumbers.SetLoginClientAccountANSInfo;
			protected override object NewObject()
			{
				return new SETLoginClientAccountANS.SetLoginClientAccountANSInfo();
			}

			/// <summary>
			/// Creating this instance as the group type initialises triggers the item's static
			/// constructor.
			/// </summary>
			private static readonly SetLoginClientAccountANSInfoItem item = new SetLoginClientAccountANSInfoItem();
			[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
			public sealed partial class SetLoginClientAccountANSInfoItem : GroupItem<SETLoginClientAccountANS.SetLoginClientAccountANSInfo.SetLoginClientAccountANSInfoItem>
			{
				static SetLoginClientAccountANSInfoItem()
				{
					lock (Component<SetLoginClientAccountANSInfoItem>.FieldTagNums.SyncRoot)
					{
						if (Component<SetLoginClientAccountANSInfoItem>.FieldTagNums.Count == 0)
						{
							// Items register no base tags, so InternalAcctId alone maps to slot 0
							// and Order 0.
							Component<SetLoginClientAccountANSInfoItem>.FieldTagNums.AddRange(new List<UInt16>
																		                                                      	{
																		                                                      		FieldNumbers.InternalAcctId,
																																});
							return;
						}
					}
				}
				public SetLoginClientAccountANSInfoItem() : base(SetLoginClientAccountANSInfo.TAGNUM)
				{
				}

				[DataMember(EmitDefaultValue = false, Order = 0)]
				public Int64Field InternalAcctId
				{
					get { return (StaticFields[0]) as Int64Field; }
					set { SetStaticFieldValue(0, value); }
				}
				protected override object NewObject()
				{
					return new SetLoginClientAccountANSInfoItem();
				}
			}
		}
	}
}
