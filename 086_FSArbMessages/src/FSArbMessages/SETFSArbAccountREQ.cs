/*
 * Defines message 10020001, a request that carries one repeating group of FSArb account rows to
 * set. The static constructor fills the tag list once, with the base tags followed by
 * FieldNumbers.FSArbAccount. The group sits in StaticFields slot 5. Each row has seven fields, in
 * tag-list order, from the futures account through UpdateFlag. The row and group constructors both
 * use the group's tag number. NewObject returns fresh instances of each exact type.
 */
using System;
using System.Collections.Generic;

using QUABETRO;

#region using 系统组件
using System.Collections;
using System.Runtime.Serialization;
#endregion 系统组件


namespace FSArbMessages
{
    #region SETFSArbAccountREQ SETFSArbAccount请求
	/// <summary>
	/// (10020001) SETFSArbAccount请求
	/// </summary>
    [DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class SETFSArbAccountREQ : Protocol.BusinessMessage<SETFSArbAccountREQ>
    {
		/// <summary>
		/// 消息编码
		/// </summary>
		public const UInt32 MSGCODE = 10020001u;
	
		/// <summary>
		/// The tag list is filled under a lock on its SyncRoot and only while empty. Concurrent or
		/// repeated runs therefore leave one copy of each tag.
		/// </summary>
		static SETFSArbAccountREQ()
        {
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
                    FieldTagNums.AddRange(GetBaseFieldTags());
					// The single group tag follows the base tags. A second group would need its
					// tag added here and its own slot and property.
					FieldTagNums.AddRange(new List<UInt16>() {
						FieldNumbers.FSArbAccount,
					});
				}
			}
        }

		/// <summary>
		/// SETFSArbAccount请求
		/// </summary>
		public SETFSArbAccountREQ()
            : base(MSGCODE)
        {
        }

        #region  NewObject
        /// <exclude/>
        protected override object NewObject()
        {
            // Gives the generic base an empty SETFSArbAccountREQ whenever it needs a new instance.
            return new SETFSArbAccountREQ();
        }
        #endregion  NewObject
		#region SETFSArbAccountREQ.FSArbAccount国内外交提账户组

		/// <summary>
		/// 国内外交提账户组
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
		public FSArbAccount FSArbAccountGroup
		{
		    // Slot 5 and DataMember Order 5 are kept equal. Reading the slot casts to
		    // FSArbAccount, so a different object stored there fails at the cast.
		    get { return (FSArbAccount)StaticFields[5]; }
			set { StaticFields[5] = value; }
		}
        #endregion SETFSArbAccountREQ.FSArbAccount国内外交提账户组

        #region FSArbAccount 国内外交提账户组
        /// <summary>
        /// (10020001.33201) 国内外交提账户组
        /// </summary>
        [DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSArbAccount : Group<FSArbAccount.FSArbAccountItem>
        {
            /// <summary>
            /// 组编码
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSArbAccount;

            /// <summary>
            /// Building one item during the group's type initialization runs FSArbAccountItem's
            /// static constructor. The row tag list is then filled before rows are used.
            /// </summary>
            private static FSArbAccountItem item = new FSArbAccountItem();

            /// <summary>
            /// 国内外交提账户组
            /// </summary>
            public FSArbAccount()
                : base(FSArbAccount.TAGNUM)
            {
            }

            #region  NewObject
            /// <exclude/>
            protected override object NewObject()
            {
                return new FSArbAccount();
            }
            #endregion  NewObject
            #region FSArbAccount.FSArbAccountItem
            /// <summary>
            /// 国内外交提账户组.明细
            /// </summary>
            [DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSArbAccountItem : GroupItem<FSArbAccountItem>
            {
                /// <summary>
                /// Fills the row tag list with seven protocol tags, once. There are no base tags,
                /// matching the row properties' slot indexes 0 through 6.
                /// </summary>
                static FSArbAccountItem()
                {
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Slot indexes follow this order. For example, AttachInternalAcctId is
                            // third and uses slot 2, which moves StockInternalAcctId to slot 3.
                            FieldTagNums.AddRange(new List<UInt16>() {
                                Protocol.FieldNumbers.FutureInternalAcctId,
                                Protocol.FieldNumbers.FutureAcctName,
                                Protocol.FieldNumbers.AttachInternalAcctId,
                                Protocol.FieldNumbers.StockInternalAcctId,
                                Protocol.FieldNumbers.StockAcctName,
                                Protocol.FieldNumbers.SequenceNo,
                                Protocol.FieldNumbers.UpdateFlag,
                            });
                        }
                    }
                }

                /// <summary>
                /// 国内外交提账户组.明细
                /// </summary>
                public FSArbAccountItem()
                    : base(FSArbAccount.TAGNUM)
                {
                }
                #region FSArbAccountItem.FutureInternalAcctId期货内部账户ID

                /// <summary>
                /// 期货内部账户ID
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
                public Int64Field FutureInternalAcctId
                {
                    get { return (Int64Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }
                #endregion FSArbAccountItem.FutureInternalAcctId期货内部账户ID
                #region FSArbAccountItem.FutureAcctName期货公司账户

                /// <summary>
                /// 期货公司账户
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
                public StringField FutureAcctName
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                #endregion FSArbAccountItem.FutureAcctName期货公司账户
                #region FSArbAccountItem.AttachInternalAcctId挂接证券账户内部帐户ID

                /// <summary>
                /// 挂接证券账户内部帐户ID
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
                public Int64Field AttachInternalAcctId
                {
                    // This field has no counterpart in the query answer's row. There,
                    // StockInternalAcctId is at slot 2, while here it is at slot 3, so the two row
                    // layouts are not interchangeable.
                    get { return (Int64Field)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                #endregion FSArbAccountItem.AttachInternalAcctId挂接证券账户内部帐户ID
                #region FSArbAccountItem.StockInternalAcctId证券内部账户ID

                /// <summary>
                /// 证券内部账户ID
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
                public Int64Field StockInternalAcctId
                {
                    get { return (Int64Field)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }
                #endregion FSArbAccountItem.StockInternalAcctId证券内部账户ID
                #region FSArbAccountItem.StockAcctName证券公司账户

                /// <summary>
                /// 证券公司账户
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
                public StringField StockAcctName
                {
                    get { return (StringField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }
                #endregion FSArbAccountItem.StockAcctName证券公司账户
                #region FSArbAccountItem.SequenceNo序号

                /// <summary>
                /// 序号
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
                public Int32Field SequenceNo
                {
                    get { return (Int32Field)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }
                #endregion FSArbAccountItem.SequenceNo序号
                #region FSArbAccountItem.UpdateFlag添加修改标志

                /// <summary>
                /// 添加修改标志
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
                public CharField UpdateFlag
                {
                    // UpdateFlag is the seventh tag and uses slot 6, the last slot in a row. It is
                    // held as a CharField.
                    get { return (CharField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }
                #endregion FSArbAccountItem.UpdateFlag添加修改标志
                #region  NewObject
                /// <exclude/>
                protected override object NewObject()
                {
                    return new FSArbAccountItem();
                }
                #endregion  NewObject
            }
            #endregion FSArbAccount.FSArbAccountItem
        }
        #endregion FSArbAccount 国内外交提账户组
	}
	#endregion SETFSArbAccountREQ SETFSArbAccount请求
}
