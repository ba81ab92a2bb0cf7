/*
 * Describes the reply message, code 10020, which holds a repeating group of account records. Its
 * tag list is the base tags plus the group tag. The group sits in slot 5 and is built with that
 * same tag, as is every item. Each OPLoginMultiAccountItem keeps six scalar fields in slots 0 to
 * 5: a 64-bit internal account id, four strings and a single-character attribute. The group's type
 * initialiser creates one item, which runs the item's static constructor, so its tag list is ready
 * once the group type is touched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol
{
	[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
	public sealed partial class QRYOptIdAccountsANS : BusinessMessage<QRYOptIdAccountsANS>
	{
		static QRYOptIdAccountsANS()
		{
			// Because of the lock and the empty check, the base tags and the group tag are
			// appended only to an empty list, not on top of existing entries.
			lock (Component<QRYOptIdAccountsANS>.FieldTagNums.SyncRoot)
			{
				if (Component<QRYOptIdAccountsANS>.FieldTagNums.Count == 0)
				{
					Component<QRYOptIdAccountsANS>.FieldTagNums.AddRange(BusinessMessage<QRYOptIdAccountsANS>.GetBaseFieldTags());
					Component<QRYOptIdAccountsANS>.FieldTagNums.AddRange(new List<UInt16>
																		                                             	{
																		                                             		FieldNumbers.OPLoginMultiAccount,
																		                                             	});
					return;
				}
			}
		}

		public QRYOptIdAccountsANS():base(MSGCODE)
		{
		}

		public const UInt32 MSGCODE = 10020;


		/// <summary>
		/// Assigned directly into slot 5, not through SetStaticFieldValue. Reading returns null
		/// when the slot is unset because of the as-cast, and a null group is omitted when
		/// serialized since EmitDefaultValue is false.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public QRYOptIdAccountsANS.OPLoginMultiAccount OPLoginMultiAccountGroup
		{
			get { return (StaticFields[5]) as QRYOptIdAccountsANS.OPLoginMultiAccount; }
			set { StaticFields[5] = value; }
		}

		protected override object NewObject()
		{
			return new QRYOptIdAccountsANS();
		}
		[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
		public sealed partial class OPLoginMultiAccount : Group<QRYOptIdAccountsANS.OPLoginMultiAccount.OPLoginMultiAccountItem>
		{
			public OPLoginMultiAccount() : base(OPLoginMultiAccount.TAGNUM)
			{
			}
		
			public static readonly Tag TAGNUM = FieldNumbers.OPLoginMultiAccount;
			protected override object NewObject()
			{
				return new QRYOptIdAccountsANS.OPLoginMultiAccount();
			}

			/// <summary>
			/// Instantiating an item here forces OPLoginMultiAccountItem's static constructor to
			/// run during the group's own type initialisation.
			/// </summary>
			private static readonly OPLoginMultiAccountItem item = new OPLoginMultiAccountItem();
			[DataContract(Namespace = SchemaInfo.NameSpaceUri)]
			public sealed partial class OPLoginMultiAccountItem : GroupItem<QRYOptIdAccountsANS.OPLoginMultiAccount.OPLoginMultiAccountItem>
			{
				static OPLoginMultiAccountItem()
				{
					lock (Component<OPLoginMultiAccountItem>.FieldTagNums.SyncRoot)
					{
						// No base tags are added for items, so the six tags below match slots and
						// Order values 0 to 5 one to one.
						if (Component<OPLoginMultiAccountItem>.FieldTagNums.Count == 0)
						{
							Component<OPLoginMultiAccountItem>.FieldTagNums.AddRange(new List<UInt16>
																		                                                      	{
																		                                                      		FieldNumbers.InternalAcctId,
																		                                                      		FieldNumbers.AcctID,
																		                                                      		FieldNumbers.ThirdSystemId,
																		                                                      		FieldNumbers.CurrencyID,
																		                                                      		FieldNumbers.AcctName,
																		                                                      		FieldNumbers.AcctAttribute,
																												});
							return;
						}
					}
				}
				/// <summary>
				/// Uses the group's TAGNUM rather than a tag of its own.
				/// </summary>
				public OPLoginMultiAccountItem() : base(OPLoginMultiAccount.TAGNUM)
				{
				}

				[DataMember(EmitDefaultValue = false, Order = 0)]
				public Int64Field InternalAcctId
				{
					get { return (StaticFields[0]) as Int64Field; }
					set { SetStaticFieldValue(0, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField AcctID
				{
					get { return (StaticFields[1]) as StringField; }
					set { SetStaticFieldValue(1, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public StringField ThirdSystemId
				{
					get { return (StaticFields[2]) as StringField; }
					set { SetStaticFieldValue(2, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField CurrencyID
				{
					get { return (StaticFields[3]) as StringField; }
					set { SetStaticFieldValue(3, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField AcctName
				{
					get { return (StaticFields[4]) as StringField; }
					set { SetStaticFieldValue(4, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public CharField AcctAttribute
				{
					get { return (StaticFields[5]) as CharField; }
					set { SetStaticFieldValue(5, value); }
				}
				protected override object NewObject()
				{
					return new OPLoginMultiAccountItem();
				}
			}
		}
	}
}
