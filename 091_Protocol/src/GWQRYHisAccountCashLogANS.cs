/*
 * Defines answer message 1062012, which pairs with request 1062011 in the request file below. It
 * carries a string field plus a repeating group of cash log rows. The message's static constructor
 * appends the base tags and then its own two tags. The nested item type registers seven tags of
 * its own, with no base tags, and maps them to slots 0 to 6. A group holds items of that nested
 * type, and each item is built with the group's TAGNUM.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.vendor.example/Protocol")]
	public sealed class GWQRYHisAccountCashLogANS : BusinessMessage<global::Protocol.GWQRYHisAccountCashLogANS>
	{
		public GWQRYHisAccountCashLogANS() : base(MSGCODE) {}

		public const uint MSGCODE = 1062012;

		static GWQRYHisAccountCashLogANS()
		{
			// Base tags go in before ThirdSystemId and the group tag, matching property slots 5
			// and 6. The Count check stops a second fill.
			lock(Component<GWQRYHisAccountCashLogANS>.FieldTagNums.SyncRoot)
			{
				if(Component<GWQRYHisAccountCashLogANS>.FieldTagNums.Count == 0)
				{
					Component<GWQRYHisAccountCashLogANS>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<GWQRYHisAccountCashLogANS>.FieldTagNums.AddRange(new List<ushort>()
					{
						FieldNumbers.ThirdSystemId,
						FieldNumbers.GroupHisAccountCashLog
					});
				}
			}
		}

		protected override object NewObject()
		{
			return new GWQRYHisAccountCashLogANS();
		}


		#region public properties

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField ThirdSystemId
		{
			get { return StaticFields[5] as StringField; }
			set { SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// The slot index and Order use the same number here. Keep them in step with the tag order
		/// above when adding or moving a field.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public GroupHisAccountCashLog GroupHisAccountCashLogGroup
		{
			get { return StaticFields[6] as GroupHisAccountCashLog; }
			// The group object is stored in slot 6 directly rather than through
			// SetStaticFieldValue.
			set { StaticFields[6] = value; }
		}
		
		#endregion


		/// <summary>
		/// A repeating group whose tag comes from TAGNUM. Its element type is the nested item class
		/// below.
		/// </summary>
		[DataContract(Namespace = "http://hts.vendor.example/Protocol")]
		public sealed class GroupHisAccountCashLog : Group<GroupHisAccountCashLog.GroupHisAccountCashLogItem>
		{
			public GroupHisAccountCashLog() : base(TAGNUM) {}

			public static readonly Tag TAGNUM = FieldNumbers.GroupHisAccountCashLog;

			/// <summary>
			/// Constructing this instance runs the item class's static constructor, which fills the
			/// item tag list.
			/// </summary>
			private static GroupHisAccountCashLogItem item = new GroupHisAccountCashLogItem();

			protected override object NewObject()
			{
				return new GroupHisAccountCashLog();
			}

			[DataContract(Namespace = "http://hts.vendor.example/Protocol")]
			public sealed class GroupHisAccountCashLogItem : GroupItem<GroupHisAccountCashLogItem>
			{
				/// <summary>
				/// Items register only their own seven tags, without GetBaseFieldTags, which is why
				/// their slots start at 0 rather than 5.
				/// </summary>
				static GroupHisAccountCashLogItem()
				{
					lock(Component<GroupHisAccountCashLogItem>.FieldTagNums.SyncRoot)
					{
						if(Component<GroupHisAccountCashLogItem>.FieldTagNums.Count == 0)
						{
							Component<GroupHisAccountCashLogItem>.FieldTagNums.AddRange(new List<ushort>()
							{
								FieldNumbers.AcctID,
								FieldNumbers.CurrencyID,
								FieldNumbers.OccurTime,
								FieldNumbers.ReckoningAmt,
								FieldNumbers.PostAmt,
								FieldNumbers.ReckoningTime,
								FieldNumbers.ContractNo
							});
						}
					}
				}

				#region public properties

				[DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField AcctID
				{
					get { return StaticFields[0] as StringField; }
					set { SetStaticFieldValue(0, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField CurrencyID
				{
					get { return StaticFields[1] as StringField; }
					set { SetStaticFieldValue(1, value); }
				}

				/// <summary>
				/// The two time fields in slots 2 and 5 are Int64Field, while the amounts in slots
				/// 3 and 4 are DoubleField. The `as` cast yields null if a slot holds another type.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public Int64Field OccurTime
				{
					get { return StaticFields[2] as Int64Field; }
					set { SetStaticFieldValue(2, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 3)]
				public DoubleField ReckoningAmt
				{
					get { return StaticFields[3] as DoubleField; }
					set { SetStaticFieldValue(3, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 4)]
				public DoubleField PostAmt
				{
					get { return StaticFields[4] as DoubleField; }
					set { SetStaticFieldValue(4, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 5)]
				public Int64Field ReckoningTime
				{
					get { return StaticFields[5] as Int64Field; }
					set { SetStaticFieldValue(5, value); }
				}

				[DataMember(EmitDefaultValue = false, Order = 6)]
				public StringField ContractNo
				{
					get { return StaticFields[6] as StringField; }
					set { SetStaticFieldValue(6, value); }
				}
				
				#endregion

				/// <summary>
				/// Each item passes its parent group's TAGNUM to the base constructor, so every row
				/// carries the same group tag.
				/// </summary>
				public GroupHisAccountCashLogItem() : base(GroupHisAccountCashLog.TAGNUM) {}

				protected override object NewObject()
				{
					return new GroupHisAccountCashLogItem();
				}
			}
		}
	}
}
