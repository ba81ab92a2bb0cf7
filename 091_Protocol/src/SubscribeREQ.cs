/*
 * Defines request message 80010, which subscribes to a list of symbols. It has a subscription flag
 * in slot 5 and a repeating SubscribeItem group in slot 6, and each item has a type and a symbol
 * code. Static constructors register the message tags and item tags once, under a lock, before any
 * instance is made. Slot indexes match the DataMember Order values and the order of the registered
 * tags.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    #region Message API
    /// <summary>
    /// 订阅信息
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class SubscribeREQ : BusinessMessage<SubscribeREQ>
    {
        /// <summary>
        /// 订阅信息
        /// </summary>
        public const uint MSGCODE = 80010u;

        /// <summary>
        /// 静态函数初始化
        /// </summary>
        static SubscribeREQ()
        {
            // The lock keeps concurrent first use of several message types from interleaving
            // writes to the tag list.
            lock (FieldTagNums.SyncRoot)
            {
                // Tags are added only while the list is still empty, so the base tags are never
                // appended twice.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Flag lands in slot 5 and the group tag in slot 6, right after the base tags.
                    // These are the indexes the accessors below use.
                    FieldTagNums.AddRange(new ushort[] {
                    	FieldNumbers.Flag,
                    	FieldNumbers.SubscribeItem,
                    });
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SubscribeREQ():base(MSGCODE)
        {
        }

        #region Override Interface
        /// <summary>
        /// 实现基类的NewObject方法
        /// </summary>
        /// <returns></returns>
        protected override object NewObject()
        {
            return new SubscribeREQ();
        }
        #endregion

        #region Fields
        /// <summary>
        /// 订阅标志位
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=5)]
        public Int32Field Flag
        {
            get { return (Int32Field)StaticFields[5]; }
            // The flag is written as a System.Int32 through SetStaticFieldValue, so any integer
            // can be stored here.
            set { SetStaticFieldValue<System.Int32>(5, value); }
        }
        #endregion
    
        #region Group Fields
        /// <summary>
        /// 订阅品种列表	
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=6)]
        public SubscribeItem SubscribeItemGroup
        {
            get { return (SubscribeItem)StaticFields[6]; }
            // The group is stored directly in slot 6, and the getter returns null until a group
            // has been set.
            set { StaticFields[6] = value; }
        }
        #endregion

        /// <summary>
        /// 订阅品种列表	group fields define
        /// </summary>
        [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
        public sealed class SubscribeItem : Group<SubscribeItem.SubscribeItemItem>
        {
            /// <summary>
            /// The group carries TAGNUM, the same tag registered for slot 6 of the message.
            /// </summary>
            public SubscribeItem():base(TAGNUM) {}
            /// <summary>
            /// 实现基类的NewObject方法
            /// </summary>
            /// <returns></returns>
            protected override object NewObject()
            {
                return new SubscribeItem();
            }
            /// <summary>
            /// Tag值
            /// </summary>
            public readonly static Tag TAGNUM = FieldNumbers.SubscribeItem;
            /// <summary>
            /// TAGNUM is declared first, so it is set before this item's constructor reads it.
            /// Creating the item here also triggers the item's static constructor.
            /// </summary>
            private static SubscribeItemItem item = new SubscribeItemItem();

            /// <summary>
            /// 订阅品种列表	item define
            /// </summary>
            [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
            public sealed class SubscribeItemItem : GroupItem<SubscribeItemItem>
            {
                static SubscribeItemItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        // The item has no base tags, so SubscribeType is slot 0 and
                        // SubscribeSymbol is slot 1.
                        if (FieldTagNums.Count == 0)
                        {
                    		FieldTagNums.AddRange(new ushort[] {
                    			FieldNumbers.SubscribeType,
                    			FieldNumbers.SubscribeSymbol,
                    		});
                        }
                    }
                }

                #region Item Fields
                /// <summary>
                /// 订阅品种类型
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=0)]
                public StringField SubscribeType
                {
                    get { return (StringField)StaticFields[0]; }
                    // Type and symbol are both plain strings with no check in this class.
                    set { SetStaticFieldValue<System.String>(0, value); }
                }
                /// <summary>
                /// 订阅品种代码
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=1)]
                public StringField SubscribeSymbol
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue<System.String>(1, value); }
                }
                #endregion

                /// <summary>
                /// Each item is tagged with the enclosing group's TAGNUM.
                /// </summary>
                public SubscribeItemItem() : base(TAGNUM) {}
                protected override object NewObject() {return new SubscribeItemItem();}
            }
        }
    }
    #endregion

}
