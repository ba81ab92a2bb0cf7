/*
 * Declares the request message with code 88000008, whose single own field is a repeating group of
 * quotation detail items. Each item holds an exchange char and two strings. The message registers
 * the base tags plus the group's tag, and the group class carries that tag number. Each item type
 * registers its own three tags without base tags, stored from slot 0. The group property is the
 * only accessor in this file that writes its slot directly instead of calling SetStaticFieldValue.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Protocol
{
	[DataContract(Namespace = Constant.NAMESPACE)]
	public sealed class PhoneQryQuotationREQ : BusinessMessage<PhoneQryQuotationREQ>
	{
		public const uint MSGCODE = 88000008;

		static PhoneQryQuotationREQ()
		{
			lock (Component<PhoneQryQuotationREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<PhoneQryQuotationREQ>.FieldTagNums.Count == 0)
				{
					Component<PhoneQryQuotationREQ>.FieldTagNums.AddRange(BusinessMessage<PhoneQryQuotationREQ>.GetBaseFieldTags());
					Component<PhoneQryQuotationREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.PhoneQryQuotationDetails
					});
				}
			}
		}
		public PhoneQryQuotationREQ() : base(MSGCODE)
 		{

		}

		protected override object NewObject()
		{
			return new PhoneQryQuotationREQ();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public PhoneQryQuotationDetails PhoneQryQuotationDetailsGroup
		{ 
				get { return (PhoneQryQuotationDetails) StaticFields[5]; }
				set { StaticFields[5] = value; }
		}

		[DataContract(Namespace = Constant.NAMESPACE)]
		public sealed class PhoneQryQuotationDetails : Group<PhoneQryQuotationDetails.PhoneQryQuotationDetailsItem>
		{
			/// <summary>
			/// The group and its items share this tag, because the item constructor passes the same
			/// tag to its base.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.PhoneQryQuotationDetails;
			/// <summary>
			/// Creating this instance while the group's type initializes runs the item's static
			/// constructor, so the item's tags are already registered at that point.
			/// </summary>
			static PhoneQryQuotationDetailsItem item = new PhoneQryQuotationDetailsItem();

			public PhoneQryQuotationDetails() : base(TAGNUM)
			{

			}
			protected override object NewObject()
			{
				return new PhoneQryQuotationDetails();
			}

			[DataContract(Namespace = Constant.NAMESPACE)]
			public sealed class PhoneQryQuotationDetailsItem : GroupItem<PhoneQryQuotationDetailsItem>
			{
				static PhoneQryQuotationDetailsItem()
				{
					lock (Component<PhoneQryQuotationDetailsItem>.FieldTagNums.SyncRoot)
					{
						// Unlike the message, the item adds no base tags, and its properties use
						// slots 0 to 2 in the same order as these tags.
						if (Component<PhoneQryQuotationDetailsItem>.FieldTagNums.Count == 0)
						{
							Component<PhoneQryQuotationDetailsItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.ExchID,
								FieldNumbers.StkID,
								FieldNumbers.QuotationSource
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
				public StringField StkID
				{ 
					get { return (StringField) StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 2)] 
				public StringField QuotationSource
				{ 
					get { return (StringField) StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				public PhoneQryQuotationDetailsItem() : base(PhoneQryQuotationDetails.TAGNUM)
 				{

				}

				protected override object NewObject()
				{
					return new PhoneQryQuotationDetailsItem();
				}
			}
		}
	}
}
