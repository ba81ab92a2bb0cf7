/*
 * Defines message 10020004, an answer that carries one repeating group of FSArb account rows. The
 * static constructor fills the message's tag list once: base tags first, then the group's tag. The
 * group property reads and writes slot 5 of StaticFields. The nested group class is tagged with
 * FieldNumbers.QueryFSArbAccount. Its item class holds five fields, and each field uses the slot
 * index of its position in the item's tag list. NewObject overrides return fresh instances of each
 * exact type.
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
    #region QRYFSArbAccountANS QRYFSArbAccount应答
	/// <summary>
	/// (10020004) QRYFSArbAccount应答
	/// </summary>
    [DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class QRYFSArbAccountANS : Protocol.BusinessMessage<QRYFSArbAccountANS>
    {
		/// <summary>
		/// 消息编码
		/// </summary>
		public const UInt32 MSGCODE = 10020004u;
	
		/// <summary>
		/// Builds the tag list for this message type. The lock on the list's SyncRoot makes threads
		/// that initialize at the same time fill it in turn.
		/// </summary>
		static QRYFSArbAccountANS()
        {
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				// Filling only an empty list keeps the tags from being added twice if the list
				// already holds entries.
				if (FieldTagNums.Count == 0)
				{
                    // The base protocol tags go in before this message's own group tag, so the
                    // group follows them in the list.
                    FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16>() {
						FieldNumbers.QueryFSArbAccount,
					});
				}
			}
        }

		/// <summary>
		/// QRYFSArbAccount应答
		/// </summary>
		public QRYFSArbAccountANS()
            : base(MSGCODE)
        {
        }

        #region  NewObject
        /// <exclude/>
        protected override object NewObject()
        {
            // Returns an empty instance of this exact type for the generic base to use when it
            // needs a new object.
            return new QRYFSArbAccountANS();
        }
        #endregion  NewObject
		#region QRYFSArbAccountANS.QueryFSArbAccount查询国内外交提账户组

		/// <summary>
		/// 查询国内外交提账户组
		/// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
		public QueryFSArbAccount QueryFSArbAccountGroup
		{
		    // The slot index 5 matches the DataMember Order of 5. The value is cast to the group
		    // type, so the slot must hold a QueryFSArbAccount.
		    get { return (QueryFSArbAccount)StaticFields[5]; }
			set { StaticFields[5] = value; }
		}
        #endregion QRYFSArbAccountANS.QueryFSArbAccount查询国内外交提账户组

        #region QueryFSArbAccount 查询国内外交提账户组
        /// <summary>
        /// (10020004.33202) 查询国内外交提账户组
        /// </summary>
        [DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class QueryFSArbAccount : Group<QueryFSArbAccount.QueryFSArbAccountItem>
        {
            /// <summary>
            /// 组编码
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.QueryFSArbAccount;

            /// <summary>
            /// Creating one item when the group type initializes runs the item's static
            /// constructor. This fills the item's tag list as soon as the group type is in use.
            /// </summary>
            private static QueryFSArbAccountItem item = new QueryFSArbAccountItem();

            /// <summary>
            /// 查询国内外交提账户组
            /// </summary>
            public QueryFSArbAccount()
                : base(QueryFSArbAccount.TAGNUM)
            {
            }

            #region  NewObject
            /// <exclude/>
            protected override object NewObject()
            {
                return new QueryFSArbAccount();
            }
            #endregion  NewObject
            #region QueryFSArbAccount.QueryFSArbAccountItem
            /// <summary>
            /// 查询国内外交提账户组.明细
            /// </summary>
            [DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class QueryFSArbAccountItem : GroupItem<QueryFSArbAccountItem>
            {
                /// <summary>
                /// Fills the row's tag list once, under the same lock-and-empty-check pattern as
                /// the message.
                /// </summary>
                static QueryFSArbAccountItem()
                {
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Unlike the message, a row gets no base tags. It holds only these
                            // five fields, in this order.
                            FieldTagNums.AddRange(new List<UInt16>() {
                                Protocol.FieldNumbers.FutureInternalAcctId,
                                Protocol.FieldNumbers.FutureAcctName,
                                Protocol.FieldNumbers.StockInternalAcctId,
                                Protocol.FieldNumbers.StockAcctName,
                                Protocol.FieldNumbers.SequenceNo,
                            });
                        }
                    }
                }

                /// <summary>
                /// 查询国内外交提账户组.明细
                /// </summary>
                public QueryFSArbAccountItem()
                    : base(QueryFSArbAccount.TAGNUM)
                {
                }
                #region QueryFSArbAccountItem.FutureInternalAcctId期货内部账户ID

                /// <summary>
                /// 期货内部账户ID
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
                public Int64Field FutureInternalAcctId
                {
                    // Each field's slot index equals its position in the tag list above.
                    // FutureInternalAcctId is first and uses 0, and SequenceNo is fifth and uses
                    // 4. Reordering the list means renumbering the properties too.
                    get { return (Int64Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }
                #endregion QueryFSArbAccountItem.FutureInternalAcctId期货内部账户ID
                #region QueryFSArbAccountItem.FutureAcctName期货公司账户

                /// <summary>
                /// 期货公司账户
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
                public StringField FutureAcctName
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                #endregion QueryFSArbAccountItem.FutureAcctName期货公司账户
                #region QueryFSArbAccountItem.StockInternalAcctId证券内部账户ID

                /// <summary>
                /// 证券内部账户ID
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
                public Int64Field StockInternalAcctId
                {
                    get { return (Int64Field)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                #endregion QueryFSArbAccountItem.StockInternalAcctId证券内部账户ID
                #region QueryFSArbAccountItem.StockAcctName证券公司账户

                /// <summary>
                /// 证券公司账户
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
                public StringField StockAcctName
                {
                    get { return (StringField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }
                #endregion QueryFSArbAccountItem.StockAcctName证券公司账户
                #region QueryFSArbAccountItem.SequenceNo序号

                /// <summary>
                /// 序号
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
                public Int32Field SequenceNo
                {
                    get { return (Int32Field)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }
                #endregion QueryFSArbAccountItem.SequenceNo序号
                #region  NewObject
                /// <exclude/>
                protected override object NewObject()
                {
                    return new QueryFSArbAccountItem();
                }
                #endregion  NewObject
            }
            #endregion QueryFSArbAccount.QueryFSArbAccountItem
        }
        #endregion QueryFSArbAccount 查询国内外交提账户组
	}
	#endregion QRYFSArbAccountANS QRYFSArbAccount应答
}
