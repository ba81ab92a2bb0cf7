/*
 * Declares the request message with code 88000007, whose one own field is a repeating group of
 * cancel details. Each item holds an exchange char and a string ContractNo. The message registers
 * the base tags plus the group tag, while each item registers just its own two tags, under its own
 * lock, in slots 0 and 1. The group and its items share the group's TAGNUM. The group's static
 * item instance makes the item's registration run when the group type initializes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Protocol
{
	[DataContract(Namespace = Constant.NAMESPACE)]
	public sealed class PhoneTRDCancelOrderREQ : BusinessMessage<PhoneTRDCancelOrderREQ>
	{
		public const uint MSGCODE = 88000007;

		static PhoneTRDCancelOrderREQ()
		{
			lock (Component<PhoneTRDCancelOrderREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<PhoneTRDCancelOrderREQ>.FieldTagNums.Count == 0)
				{
					Component<PhoneTRDCancelOrderREQ>.FieldTagNums.AddRange(BusinessMessage<PhoneTRDCancelOrderREQ>.GetBaseFieldTags());
					Component<PhoneTRDCancelOrderREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.PhoneCancelOrderDetails
					});
				}
			}
		}
		public PhoneTRDCancelOrderREQ() : base(MSGCODE)
 		{

		}

		protected override object NewObject()
		{
			return new PhoneTRDCancelOrderREQ();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public PhoneCancelOrderDetails PhoneCancelOrderDetailsGroup
		{ 
				get { return (PhoneCancelOrderDetails) StaticFields[5]; }
				// The group slot is assigned directly, while the scalar fields go through
				// SetStaticFieldValue.
				set { StaticFields[5] = value; }
		}

		[DataContract(Namespace = Constant.NAMESPACE)]
		public sealed class PhoneCancelOrderDetails : Group<PhoneCancelOrderDetails.PhoneCancelOrderDetailsItem>
		{
			public static readonly Tag TAGNUM = FieldNumbers.PhoneCancelOrderDetails;
			/// <summary>
			/// Constructing this item when the group type initializes runs the item's static
			/// constructor first.
			/// </summary>
			static PhoneCancelOrderDetailsItem item = new PhoneCancelOrderDetailsItem();

			public PhoneCancelOrderDetails() : base(TAGNUM)
			{

			}
			/// <summary>
			/// Returns a new group of this concrete type to the generic base.
			/// </summary>
			protected override object NewObject()
			{
				return new PhoneCancelOrderDetails();
			}

			[DataContract(Namespace = Constant.NAMESPACE)]
			public sealed class PhoneCancelOrderDetailsItem : GroupItem<PhoneCancelOrderDetailsItem>
			{
				static PhoneCancelOrderDetailsItem()
				{
					lock (Component<PhoneCancelOrderDetailsItem>.FieldTagNums.SyncRoot)
					{
						if (Component<PhoneCancelOrderDetailsItem>.FieldTagNums.Count == 0)
						{
							Component<PhoneCancelOrderDetailsItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.ExchID,
								FieldNumbers.ContractNo
							});
						}
					}
				}
				[DataMember(EmitDefaultValue = false, Order = 0)] 
				public CharField ExchID
				{ 
					get { return (CharField) StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 1)] 
				public StringField ContractNo
				{ 
					get { return (StringField) StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				/// <summary>
				/// Each item passes the group's tag to its base, which ties the items to the
				/// PhoneCancelOrderDetails group.
				/// </summary>
				public PhoneCancelOrderDetailsItem() : base(PhoneCancelOrderDetails.TAGNUM)
 				{

				}

				protected override object NewObject()
				{
					return new PhoneCancelOrderDetailsItem();
				}
			}
		}
	}
}
