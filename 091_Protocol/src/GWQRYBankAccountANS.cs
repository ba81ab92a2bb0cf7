/*
 * Defines the answer message for the bank account query. It carries the third-party system id,
 * customer account and currency, plus a repeating group of bank account entries. The first time
 * each type is used, its static constructor fills that type's shared tag list: the message adds
 * the base tags and then its own four tags, while the nested item type lists only its four field
 * tags. Every property reads and writes a StaticFields slot at a fixed index and casts the value
 * to the expected field type. The group and each of its items are built with the group's tag,
 * which ties every entry to the BankAccountInfo field number.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    /// 自助流程签约账户查询（保留）
    [DataContractAttribute(Namespace="http://trading.example/Protocol")]
    public sealed class GWQRYBankAccountANS : BusinessMessage<GWQRYBankAccountANS>
    {
        /// 消息ID
        public const uint MSGCODE = 1031002u;
        
        /// <summary>
        /// Runs once for this closed type before first use and fills the tag list that every
        /// instance of the message shares.
        /// </summary>
        static GWQRYBankAccountANS()
        {
            // The lock on the list's SyncRoot keeps other code that uses the same list from
            // touching it while it is being filled.
            lock (Component<GWQRYBankAccountANS>.FieldTagNums.SyncRoot)
            {
                // Tags are added only while the list is still empty, so this constructor does not
                // add them a second time if the list was already filled.
                if ((Component<GWQRYBankAccountANS>.FieldTagNums.Count == 0))
                {
                    // Base tags go first. The tags added next follow the same order as the
                    // property slots 5 to 8, so ThirdSystemId comes first and BankAccountInfo
                    // last; keep both orders in step when adding a field.
                    Component<GWQRYBankAccountANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<GWQRYBankAccountANS>.FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.ThirdSystemId, 
                                FieldNumbers.AcctID, 
                                FieldNumbers.CurrencyID, 
                                FieldNumbers.BankAccountInfo});
                }
            }
        }
        
        /// <summary>
        /// Passes MSGCODE to the base, so every instance is tagged as message 1031002. That is the
        /// code of the query request, 1031001, plus one.
        /// </summary>
        public GWQRYBankAccountANS() : 
                base(MSGCODE)
        {
        }
        
        /// <summary>
        /// Lets generic base code create a new, empty instance of this exact message type.
        /// </summary>
        protected override object NewObject()
        {
            return new GWQRYBankAccountANS();
        }
        
        /// 第三方系统ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public StringField ThirdSystemId
        {
            get
            {
                // The cast assumes slot 5 holds a StringField; any other object there throws
                // InvalidCastException.
                return ((StringField)(StaticFields[5]));
            }
            set
            {
                // Writes go through SetStaticFieldValue instead of assigning the slot directly.
                SetStaticFieldValue(5, value);
            }
        }
        
        /// 客户账户
        [DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public StringField AcctID
        {
            get
            {
                return ((StringField)(StaticFields[6]));
            }
            set
            {
                SetStaticFieldValue(6, value);
            }
        }
        
        /// 币种
        [DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public StringField CurrencyID
        {
            get
            {
                return ((StringField)(StaticFields[7]));
            }
            set
            {
                SetStaticFieldValue(7, value);
            }
        }
        
        /// 银行账户信息组
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public BankAccountInfo BankAccountInfoGroup
        {
            get
            {
                // Slot 8 holds the whole group object, not a single value, so every entry is
                // reached through this property.
                return ((BankAccountInfo)(StaticFields[8]));
            }
            set
            {
                // Unlike the other setters, this one assigns the slot directly and does not go
                // through SetStaticFieldValue.
                StaticFields[8] = value;
            }
        }
        
        /// 银行账户信息组
        [DataContractAttribute(Namespace="http://trading.example/Protocol")]
        public sealed class BankAccountInfo : Group<BankAccountInfo.BankAccountInfoItem>
        {
            /// 字段编号
            public static readonly Tag TAGNUM = ((Tag)(FieldNumbers.BankAccountInfo));
            
            /// 组元素
            private static BankAccountInfoItem item = new BankAccountInfoItem();
            
            /// <summary>
            /// The group is built with TAGNUM, which is the same BankAccountInfo field number as
            /// the last tag in the message's tag list.
            /// </summary>
            public BankAccountInfo() : 
                    base(TAGNUM)
            {
            }
            
            /// <summary>
            /// Gives base code a new, empty group of the same type.
            /// </summary>
            protected override object NewObject()
            {
                return new BankAccountInfo();
            }
            
            /// 银行账户信息组条目
            [DataContractAttribute(Namespace="http://trading.example/Protocol")]
            public sealed class BankAccountInfoItem : GroupItem<BankAccountInfoItem>
            {
                /// <summary>
                /// The item's tag list has no base tags, so its slots start at index 0. BankID
                /// through pwdCheckFlag fill slots 0 to 3.
                /// </summary>
                static BankAccountInfoItem()
                {
                    lock (Component<BankAccountInfoItem>.FieldTagNums.SyncRoot)
                    {
                        if ((Component<BankAccountInfoItem>.FieldTagNums.Count == 0))
                        {
                            // Same order as slots 0 to 3; a field added here needs the next free
                            // slot index in its property.
                            Component<BankAccountInfoItem>.FieldTagNums.AddRange(new List<ushort>() {
                                        FieldNumbers.BankID, 
                                        FieldNumbers.BankName, 
                                        FieldNumbers.BankAcctID, 
                                        FieldNumbers.pwdCheckFlag});
                        }
                    }
                }
                
                /// 银行代码（保留）
                [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
                public StringField BankID
                {
                    get
                    {
                        return ((StringField)(StaticFields[0]));
                    }
                    set
                    {
                        // Same write path as the message-level fields, but it indexes into this
                        // item's own slots.
                        SetStaticFieldValue(0, value);
                    }
                }
                
                /// 银行名称
                [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
                public StringField BankName
                {
                    get
                    {
                        return ((StringField)(StaticFields[1]));
                    }
                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }
                
                /// 银行账号
                [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
                public StringField BankAcctID
                {
                    get
                    {
                        return ((StringField)(StaticFields[2]));
                    }
                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }
                
                /// 密码校验
                [DataMemberAttribute(EmitDefaultValue=false, Order=3)]
                public CharField pwdCheckFlag
                {
                    get
                    {
                        // pwdCheckFlag is a CharField, unlike the three string fields before it,
                        // so a StringField in slot 3 would fail this cast.
                        return ((CharField)(StaticFields[3]));
                    }
                    set
                    {
                        SetStaticFieldValue(3, value);
                    }
                }
                
                /// <summary>
                /// Items use the group's tag rather than one of their own, so each entry is tied to
                /// the BankAccountInfo field.
                /// </summary>
                public BankAccountInfoItem() : 
                        base(BankAccountInfo.TAGNUM)
                {
                }
                
                protected override object NewObject()
                {
                    // Gives base code a new, empty entry to fill.
                    return new BankAccountInfoItem();
                }
            }
        }
    }
}
