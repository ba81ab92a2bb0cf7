/*
 * Defines the answer to an institution account-group query as a two-level repeating structure. The
 * message holds one group of account-group items, and each of those items holds its own group of
 * account detail items. Each message and item type builds its tag list once in a static
 * constructor; the message puts the base tags first, while items list only their own tags.
 * Properties use StaticFields slots in tag-list order: slot 5 on the message, 0 to 4 on a group
 * item and 0 to 2 on a detail item. Each item is constructed with the tag of the group that
 * contains it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 机构账户组信息应答，Business Define Name:QRYAccountGroupANS
	/// 域ID列表，域ID信息查看FieldNumbers.cs
	/// 组域ID列表，组域ID信息查看FieldNumbers.cs
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
	public sealed class QRYAccountGroupANS : BusinessMessage<QRYAccountGroupANS>
	{
		static QRYAccountGroupANS()
		{
			lock (((ICollection)Component<QRYAccountGroupANS>.FieldTagNums).SyncRoot)
			{
				if (Component<QRYAccountGroupANS>.FieldTagNums.Count == 0)
				{
					Component<QRYAccountGroupANS>.FieldTagNums.AddRange(BusinessMessage<QRYAccountGroupANS>.GetBaseFieldTags());
					Component<QRYAccountGroupANS>.FieldTagNums.AddRange(new List<ushort>{FieldNumbers.GroupAccountANS});
				}
			}
		}

		public QRYAccountGroupANS()
			: base(MSGCODE)
		{ }

		protected override object NewObject()
		{
			return new QRYAccountGroupANS();
		}

		/// <summary>
		/// 消息代码，消息码对应BusinessConfiger.xml中的消息定义。
		/// 消息类型：服务端应答消息
		/// 机构账户组信息应答
		/// </summary>
		public new const uint MSGCODE = 31022;

		/// <summary>
		/// 机构账户组信息,域内容：GroupAccountANSItem列表
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public GroupAccountANS GroupAccountANSGroup
		{
			get { return (GroupAccountANS)this.StaticFields[5]; }
			// Unlike the scalar fields, the group is stored by assigning the slot directly, with
			// no SetStaticFieldValue call.
			set { this.StaticFields[5] = value; }
		}

		#region
		/// <summary>
		/// 机构账户组信息,域内容：GroupAccountANSItem列表
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
		public sealed class GroupAccountANS : Group<GroupAccountANS.GroupAccountANSItem>
		{
			/// <summary>
			/// The group is constructed with its own TAGNUM, the same tag its items receive, so a
			/// group and its items share one tag number.
			/// </summary>
			public GroupAccountANS()
				: base(TAGNUM)
			{ }

			protected override object NewObject()
			{
				return new GroupAccountANS();
			}

			public static readonly Tag TAGNUM = FieldNumbers.GroupAccountANS;
			/// <summary>
			/// Static fields are initialized in textual order, so TAGNUM is already set when this
			/// item is built, and the item constructor reads GroupAccountANS.TAGNUM. If the two
			/// were swapped, the item would be built while TAGNUM still held its default. Building
			/// the item also runs GroupAccountANSItem's static constructor, which fills the item
			/// tag list.
			/// </summary>
			private static GroupAccountANSItem item = new GroupAccountANSItem();

			#region GroupAccountANSItem
			/// <summary>
			/// 机构账户组信息,域内容：
			/// </summary>
			[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
			public sealed class GroupAccountANSItem : GroupItem<GroupAccountANSItem>
			{
				static GroupAccountANSItem()
				{
					lock (((ICollection)Component<GroupAccountANSItem>.FieldTagNums).SyncRoot)
					{
						// Items add no base tags, so their slots start at 0. The nested detail
						// group's tag comes last and takes slot 4.
						if (Component<GroupAccountANSItem>.FieldTagNums.Count == 0)
						{
							Component<GroupAccountANSItem>.FieldTagNums.AddRange(new List<ushort>{FieldNumbers.AcctGroupId,FieldNumbers.GroupName,FieldNumbers.AcctAttribute,FieldNumbers.SequenceNo,FieldNumbers.GroupAccountDetailANS});
						}
					}
				}

				/// <summary>
				/// Items carry the enclosing group's tag rather than a tag of their own.
				/// </summary>
				public GroupAccountANSItem()
					: base(GroupAccountANS.TAGNUM)
				{ }

				protected override object NewObject()
				{
					return new GroupAccountANSItem();
				}

				/// <summary>
				/// 账户组号,域内容：长度<=21，若为null则表示该字段无值
				/// 必填项目
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public Int64Field AcctGroupId
				{
					get { return (Int64Field)this.StaticFields[0]; }
					set { this.SetStaticFieldValue<Int64>(0, value); }
				}

				/// <summary>
				/// 账户组名称,域内容：长度<=40，若为null则表示该字段无值
				/// 必填项目
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField GroupName
				{
					get { return (StringField)this.StaticFields[1]; }
					set { this.SetStaticFieldValue<string>(1, value); }
				}

				/// <summary>
				/// 账户标识,域内容：BusinessDictionary.XML对应map： map.acctAttribute, one of enum { 资金账户标识,同步账户标识 }，若为null则表示该字段无值
				/// 必填项目
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public CharField AcctAttribute
				{
					get { return (CharField)this.StaticFields[2]; }
					set { this.SetStaticFieldValue<char>(2, value); }
				}

				/// <summary>
				/// 序号,域内容：数值-2147483648至2147483647，若为null则表示该字段无值
				/// 必填项目
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public Int32Field SequenceNo
				{
					// SequenceNo uses slot 3 here but slot 2 on detail items. Each slot number
					// counts within its own item's tag list, even for the same FieldNumbers tag.
					get { return (Int32Field)this.StaticFields[3]; }
					set { this.SetStaticFieldValue<int>(3, value); }
				}

				/// <summary>
				/// 账户组内账户明细信息,域内容：GroupAccountDetailANSItem列表
				/// 必填项目
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public GroupAccountDetailANS GroupAccountDetailANSGroup
				{
					get { return (GroupAccountDetailANS)this.StaticFields[4]; }
					// Assigning this slot nests a second group inside each account-group item,
					// which gives the answer its two-level shape.
					set { this.StaticFields[4] = value; }
				}

				#region
				/// <summary>
				/// 账户组内账户明细信息,域内容：GroupAccountDetailANSItem列表
				/// </summary>
				[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
				public sealed class GroupAccountDetailANS : Group<GroupAccountDetailANS.GroupAccountDetailANSItem>
				{
					public GroupAccountDetailANS()
						: base(TAGNUM)
					{ }

					protected override object NewObject()
					{
						return new GroupAccountDetailANS();
					}

					public static readonly Tag TAGNUM = FieldNumbers.GroupAccountDetailANS;
					/// <summary>
					/// Same ordering as in the outer group: TAGNUM is declared first, so the detail
					/// item built here already sees it. Building the item also fills the detail
					/// item's tag list.
					/// </summary>
					private static GroupAccountDetailANSItem item = new GroupAccountDetailANSItem();

					#region GroupAccountDetailANSItem
					/// <summary>
					/// 账户组内账户明细信息,域内容：
					/// </summary>
					[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
					public sealed class GroupAccountDetailANSItem : GroupItem<GroupAccountDetailANSItem>
					{
						static GroupAccountDetailANSItem()
						{
							lock (((ICollection)Component<GroupAccountDetailANSItem>.FieldTagNums).SyncRoot)
							{
								if (Component<GroupAccountDetailANSItem>.FieldTagNums.Count == 0)
								{
									// No group tag appears in this list, so detail items are the
									// innermost level of the answer.
									Component<GroupAccountDetailANSItem>.FieldTagNums.AddRange(new List<ushort>{FieldNumbers.InternalAcctId,FieldNumbers.AcctName,FieldNumbers.SequenceNo});
								}
							}
						}

						public GroupAccountDetailANSItem()
							: base(GroupAccountDetailANS.TAGNUM)
						{ }

						protected override object NewObject()
						{
							return new GroupAccountDetailANSItem();
						}

						/// <summary>
						/// 内部账户ID,域内容：数值-9223372036854775808至9223372036854775807，若为null则表示该字段无值
						/// 必填项目
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 0)]
						public Int64Field InternalAcctId
						{
							get { return (Int64Field)this.StaticFields[0]; }
							set { this.SetStaticFieldValue<Int64>(0, value); }
						}

						/// <summary>
						/// 户名,域内容：BusinessDictionary.XML对应map： map.acctName, 长度<=72，若为null则表示该字段无值
						/// 必填项目
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 1)]
						public StringField AcctName
						{
							get { return (StringField)this.StaticFields[1]; }
							set { this.SetStaticFieldValue<string>(1, value); }
						}

						/// <summary>
						/// 序号,域内容：数值-2147483648至2147483647，若为null则表示该字段无值
						/// 必填项目
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 2)]
						public Int32Field SequenceNo
						{
							get { return (Int32Field)this.StaticFields[2]; }
							set { this.SetStaticFieldValue<int>(2, value); }
						}
					}
					#endregion
				}
				#endregion
			}
			#endregion
		}
		#endregion
	}
}
