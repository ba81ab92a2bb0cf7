/*
 * Defines the answer message (code 1060054) for the guarantee-securities query, whose body is one
 * repeating group of per-security records. The message registers the base tags plus the group tag
 * and keeps the group object in slot 5. The group and each of its items share one tag value
 * through TAGNUM. Each item registers eight tags in the same order as the slots 0 to 7 read by its
 * properties, so the list order and slot numbers must stay in step.
 */
using QUABETRO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Protocol
{
	/// <summary>
	/// 担保券查询
	/// </summary>
	[DataContract(Namespace = MessageTypes.PROTOCOL_NS)]
	public sealed class GWQryCreditAssureStksANS : BusinessMessage<GWQryCreditAssureStksANS>
	{
		#region PUBLIC MESSAGE CONSANT
		/// <summary>
		/// Message Code , Unique number for a message
		/// </summary>
		public const uint MSGCODE = 1060054;
		#endregion
		#region PUBLIC CONSTRUCTOR
		/// <summary>
		/// Fills the static tag list under its SyncRoot lock, and only when the list is empty, so
		/// the base tags and the group tag are never duplicated.
		/// </summary>
		static GWQryCreditAssureStksANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(BusinessMessage<GWQryCreditAssureStksANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.GWCreditAssureStksGroup
					});
				}
			}
		}

		public GWQryCreditAssureStksANS() : base(MSGCODE)
		{
		}
		#endregion
		#region PUBLIC METHODS
		protected override object NewObject()
		{
			return new GWQryCreditAssureStksANS();
		}
		#endregion
		#region PUBLIC PROPERTIES
		/// <summary>
		/// Gets or sets the GWCreditAssureStksGroup .
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public GWQryCreditAssureStksANS.GWCreditAssureStksGroup GWCreditAssureStksGroupGroup
		{
			// Casting through object converts whatever the slot holds. An empty slot yields null,
			// and any other type there throws InvalidCastException.
			get	{ return (GWQryCreditAssureStksANS.GWCreditAssureStksGroup)(object)StaticFields[5]; }
			// The group is stored as the object itself, not through SetStaticFieldValue. A null
			// value leaves the slot empty.
			set	{ StaticFields[5] = value; }
		}

		#endregion
		#region INNER CLASS
		[DataContract(Namespace = MessageTypes.PROTOCOL_NS)]
		public sealed class GWCreditAssureStksGroup : Group<GWQryCreditAssureStksANS.GWCreditAssureStksGroup.GWCreditAssureStksGroupItem>
		{
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.GWCreditAssureStksGroup;
			/// <summary>
			/// Building an item here when the group type initializes runs the item's static
			/// constructor, so its eight tags are registered before any group is used.
			/// </summary>
			static GWQryCreditAssureStksANS.GWCreditAssureStksGroup.GWCreditAssureStksGroupItem item = new GWQryCreditAssureStksANS.GWCreditAssureStksGroup.GWCreditAssureStksGroupItem();

			public GWCreditAssureStksGroup() : base(TAGNUM)
			{}

			protected override object NewObject()
			{
				return new GWQryCreditAssureStksANS.GWCreditAssureStksGroup();
			}

			[DataContract(Namespace = MessageTypes.PROTOCOL_NS)]
			public sealed class GWCreditAssureStksGroupItem : GroupItem<GWQryCreditAssureStksANS.GWCreditAssureStksGroup.GWCreditAssureStksGroupItem>
			{
				/// <summary>
				/// The item registers no base tags, so its slots start at 0. AcctID is slot 0 and
				/// CreditAssureRate is slot 7.
				/// </summary>
				static GWCreditAssureStksGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.AcctID, 
								FieldNumbers.CurrencyID, 
								FieldNumbers.ThirdSystemId, 
								FieldNumbers.ExchID, 
								FieldNumbers.StkID, 
								FieldNumbers.StkName, 
								FieldNumbers.CreditAssureFlag, 
								FieldNumbers.CreditAssureRate, 
							});
						}
					}
				}

				/// <summary>
				/// 客户代码
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField AcctID
				{
					get { return (StringField)StaticFields[0]; }
					set { SetStaticFieldValue<string>(0, value); }
				}

				/// <summary>
				/// 币种 <para>参考: "CurrencyID <字段:币种>" </para>
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField CurrencyID
				{
					get { return (StringField)StaticFields[1]; }
					set { SetStaticFieldValue<string>(1, value); }
				}

				/// <summary>
				/// 工位三方系统标识
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public StringField ThirdSystemId
				{
					get { return (StringField)StaticFields[2]; }
					set { SetStaticFieldValue<string>(2, value); }
				}

				/// <summary>
				/// 种类标识
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public CharField ExchID
				{
					get { return (CharField)StaticFields[3]; }
					set { SetStaticFieldValue<char>(3, value); }
				}

				/// <summary>
				/// 证券ID
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField StkID
				{
					get { return (StringField)StaticFields[4]; }
					set { SetStaticFieldValue<string>(4, value); }
				}

				/// <summary>
				/// 股票名称 <para>参考: "StkName <字段:股票名称>" </para>
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public StringField StkName
				{
					get { return (StringField)StaticFields[5]; }
					set { SetStaticFieldValue<string>(5, value); }
				}

				/// <summary>
				/// 担保券标识
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public Int16Field CreditAssureFlag
				{
					get { return (Int16Field)StaticFields[6]; }
					// short pairs with Int16Field. A different type argument would not match what
					// the getter casts to.
					set { SetStaticFieldValue<short>(6, value); }
				}

				/// <summary>
				/// 折扣比例
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public DoubleField CreditAssureRate
				{
					get { return (DoubleField)StaticFields[7]; }
					// Slot 7 is the last one and matches the eighth tag in the static list. The
					// value is stored as a double.
					set { SetStaticFieldValue<double>(7, value); }
				}

				/// <summary>
				/// Items take the parent group's TAGNUM, so every record carries the group tag
				/// rather than one of its own.
				/// </summary>
				public GWCreditAssureStksGroupItem() : base(GWQryCreditAssureStksANS.GWCreditAssureStksGroup.TAGNUM)
				{ }

				protected override object NewObject()
				{
					// Returns a new, empty item of this type, with no fields taken from the
					// current one.
					return new GWQryCreditAssureStksANS.GWCreditAssureStksGroup.GWCreditAssureStksGroupItem();
				}
			}
		}

		#endregion
	}
}
