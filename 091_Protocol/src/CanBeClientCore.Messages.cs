/*
 * Defines the typed messages of a request/answer protocol. Each class ties a numeric MSGCODE to an
 * ordered list of field tags and exposes those fields as properties over the base class's
 * StaticFields slots. A message's static constructor fills FieldTagNums only while the list is
 * empty: base tags first, then the message's own tags. The properties then read and write slots
 * from index 5 upward in that same order. NewObject overrides let the generic base obtain a fresh,
 * empty instance of the concrete type. QRYGLBANS also nests a repeating group, GlbDetails, whose
 * items keep their own five-slot layout indexed from 0.
 */
namespace Protocol {
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using QUABETRO;
    
    
    /// <summary>
    /// ***********************************************************************
    /// QRYGLBANS : 业务全局配置查询
    /// 
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class QRYGLBANS : BusinessMessage<QRYGLBANS> {
        
        /// <summary>
        /// Handed to the base constructor by the instance constructor, so every QRYGLBANS object
        /// carries 12004. Because it is a const, its value is compiled into any assembly that
        /// references it, and changing it requires rebuilding those callers.
        /// </summary>
        public const uint MSGCODE = 12004;

        /// <summary>
        /// QRYGLBANS编译期构造函数
        /// </summary>
        static QRYGLBANS() {
            // The type initializer already runs only once per type. The lock on the list's
            // SyncRoot additionally keeps this fill from interleaving with any other code that
            // takes the same lock on FieldTagNums.
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                // The list is filled only while it is empty, so the tags are never appended twice.
                // A list that already holds entries is left exactly as it is.
                if (FieldTagNums.Count == 0) {
                    // Base tags are added first so that this message's own tags come after them.
                    // The properties below start reading their slots at index 5, in the order of
                    // the list that follows.
                    FieldTagNums.AddRange(BusinessMessage<QRYGLBANS>.GetBaseFieldTags());
                    // Own tags are listed in slot order: ServiceCenterName is read from slot 5 and
                    // GlbDetails from slot 6. If you insert or reorder a tag here, keep the
                    // property indices and their Order values in step with it.
                    FieldTagNums.AddRange(new List<ushort>() {
                            FieldNumbers.ServiceCenterName,
                            FieldNumbers.GlbDetails
                            });
                }
            }
        }
        
        /// <summary>
        /// QRYGLBANS构造函数
        /// </summary>
        public QRYGLBANS() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据QRYGLBANS名称克隆对应的新对象
        /// </summary>
        /// <returns>QRYGLBANS对象实例</returns>
        protected override object NewObject() {
            // Returns a new, empty QRYGLBANS built with MSGCODE 12004. This method carries none of
            // the current object's field values into the result.
            return new QRYGLBANS();
        }
        
        /// <summary>
        /// With EmitDefaultValue=false, DataContractSerializer leaves the member out while it holds
        /// null. Order=5 is the same number as the StaticFields slot this accessor uses.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.StringField ServiceCenterName
        {
            get
            {
                // This is an explicit reference cast. An unset slot comes back as null, while a
                // slot holding a different field type throws InvalidCastException.
                return ((QUABETRO.StringField)(this.StaticFields[5]));
            }
            set
            {
                // Writes through SetStaticFieldValue, the same path every scalar setter in these
                // classes uses, instead of assigning the slot directly.
                this.SetStaticFieldValue(5, value);
            }
        }
        
        /// <summary>
        /// Named GlbDetailsGroup because its type is the nested class GlbDetails. Order=6 is the
        /// same number as the slot read below.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public Protocol.QRYGLBANS.GlbDetails GlbDetailsGroup
        {
            get
            {
                // Returns the group object held in slot 6, or null if no group has been stored
                // there yet.
                return ((Protocol.QRYGLBANS.GlbDetails)(this.StaticFields[6]));
            }
            set
            {
                // Stores the group object straight into slot 6. Unlike the scalar setters in this
                // class and its item, this path does not call SetStaticFieldValue.
                this.StaticFields[6] = value;
            }
        }
        
        /// <summary>
        /// 定义<see cref="GlbDetails"/>多组项对象GlbDetailsItem的组结构
        /// </summary>
        [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
        public sealed class GlbDetails : Group<GlbDetails.GlbDetailsItem> {
            
            /// <summary>
            /// GlbDetails多组对象实例标识
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.GlbDetails;

            /// <summary>
            /// A single GlbDetailsItem, created when the GlbDetails type is initialized. Because
            /// the field is static, it is shared by all GlbDetails instances.
            /// </summary>
            private static GlbDetails.GlbDetailsItem item = new GlbDetails.GlbDetailsItem();
            
            /// <summary>
            /// GlbDetails多组对象实例构造函数
            /// </summary>
            public GlbDetails() :
                    base(TAGNUM) {
            }
            
            /// <summary>
            /// 根据多组GlbDetails名称克隆对应的新对象
            /// </summary>
            /// <returns>多组GlbDetails对象实例</returns>
            protected override object NewObject() {
                // Returns a new, empty group built with TAGNUM. Items already held by this group
                // are not placed in the result by this method.
                return new GlbDetails();
            }
            
            /// <summary>
            /// 组项<see cref="GlbDetailsItem"/>结构定义
            /// </summary>
            [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
            public sealed class GlbDetailsItem : GroupItem<GlbDetails.GlbDetailsItem> {
                
                /// <summary>
                /// GlbDetailsItem编译期构造函数
                /// </summary>
                static GlbDetailsItem() {
                    // There is no GetBaseFieldTags call in this static constructor, so nothing
                    // precedes the item's own tags. The five tags below therefore map to slots 0
                    // to 4, not 5 upward as in the message classes.
                    lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                        // Same guard as in the messages: tags are added only to an empty list, so
                        // a repeated fill never duplicates them.
                        if (FieldTagNums.Count == 0) {
                            // Slot order for each item is ServerName 0, ConnectionName 1, Service
                            // 2, ServerIP 3 and ServerPort 4. This matches the Order values and
                            // StaticFields indices used by the properties below.
                            FieldTagNums.AddRange(new List<ushort>() {
                                    FieldNumbers.ServerName,
                                    FieldNumbers.ConnectionName,
                                    FieldNumbers.Service,
                                    FieldNumbers.ServerIP,
                                    FieldNumbers.ServerPort
                                    });
                        }
                    }
                }
                
                /// <summary>
                /// Order=0 and slot 0: item fields start at zero because no base tags sit ahead of
                /// them in this list.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
                public QUABETRO.StringField ServerName
                {
                    get
                    {
                        return ((QUABETRO.StringField)(this.StaticFields[0]));
                    }
                    set
                    {
                        this.SetStaticFieldValue(0, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
                public QUABETRO.StringField ConnectionName
                {
                    get
                    {
                        return ((QUABETRO.StringField)(this.StaticFields[1]));
                    }
                    set
                    {
                        this.SetStaticFieldValue(1, value);
                    }
                }
                
                /// <summary>
                /// Service is an Int32Field, not a StringField. Assigning a slot of another field
                /// type through this setter would make the getter's cast throw.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
                public QUABETRO.Int32Field Service
                {
                    get
                    {
                        return ((QUABETRO.Int32Field)(this.StaticFields[2]));
                    }
                    set
                    {
                        this.SetStaticFieldValue(2, value);
                    }
                }
                
                /// <summary>
                /// ServerIP is text while ServerPort beside it is an Int32Field, so the two are set
                /// with different field types even though they describe one endpoint.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
                public QUABETRO.StringField ServerIP
                {
                    get
                    {
                        return ((QUABETRO.StringField)(this.StaticFields[3]));
                    }
                    set
                    {
                        this.SetStaticFieldValue(3, value);
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
                public QUABETRO.Int32Field ServerPort
                {
                    get
                    {
                        return ((QUABETRO.Int32Field)(this.StaticFields[4]));
                    }
                    set
                    {
                        this.SetStaticFieldValue(4, value);
                    }
                }
                
                /// <summary>
                /// GlbDetailsItem实例构造函数
                /// </summary>
                public GlbDetailsItem() :
                        base(GlbDetails.TAGNUM) {
                }
                
                /// <summary>
                /// 根据GlbDetails名称克隆对应的新对象
                /// </summary>
                /// <returns>GlbDetailsItem对象实例</returns>
                protected override object NewObject() {
                    // Returns an empty item built with GlbDetails.TAGNUM, the same tag the public
                    // constructor always passes. Every item created this way is therefore bound to
                    // the GlbDetails group tag.
                    return new GlbDetailsItem();
                }
            }
        }
    }
    
    /// <summary>
    /// ***********************************************************************
    /// CubicLogoutREQ : cubic登出
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class CubicLogoutREQ : BusinessMessage<CubicLogoutREQ> {
        
        /// <summary>
        /// Passed to the base constructor, so every CubicLogoutREQ instance carries code 12005.
        /// </summary>
        public const uint MSGCODE = 12005;

        /// <summary>
        /// CubicLogoutREQ编译期构造函数
        /// </summary>
        static CubicLogoutREQ() {
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    // Base tags come first, then a single own tag, so ConnectStatus lands in slot
                    // 5.
                    FieldTagNums.AddRange(BusinessMessage<CubicLogoutREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>() {
                            FieldNumbers.ConnectStatus
                            });
                }
            }
        }
        
        /// <summary>
        /// CubicLogoutREQ构造函数
        /// </summary>
        public CubicLogoutREQ() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据CubicLogoutREQ名称克隆对应的新对象
        /// </summary>
        /// <returns>CubicLogoutREQ对象实例</returns>
        protected override object NewObject() {
            // Returns an empty CubicLogoutREQ. ConnectStatus is not copied into it by this method.
            return new CubicLogoutREQ();
        }
        
        /// <summary>
        /// 结算平台登录状态
        /// 00:normal 01:账号被锁定
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.CharField ConnectStatus
        {
            get
            {
                // Cast to CharField. The result is null while the slot is unset and throws
                // InvalidCastException if the slot holds another field type.
                return ((QUABETRO.CharField)(this.StaticFields[5]));
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
    }
    
    /// <summary>
    /// ***********************************************************************
    /// CubicKickOutNotify : 踢出会话
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class CubicKickOutNotify : BusinessMessage<CubicKickOutNotify> {
        
        /// <summary>
        /// Code 12007. Beyond the base header tags, this notice carries only SessionIDKey.
        /// </summary>
        public const uint MSGCODE = 12007;

        /// <summary>
        /// CubicKickOutNotify编译期构造函数
        /// </summary>
        static CubicKickOutNotify() {
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(BusinessMessage<CubicKickOutNotify>.GetBaseFieldTags());
                    // With one own tag after the base tags, SessionIDKey is slot 5, matching
                    // Order=5 below.
                    FieldTagNums.AddRange(new List<ushort>() {
                            FieldNumbers.SessionIDKey
                            });
                }
            }
        }
        
        /// <summary>
        /// CubicKickOutNotify构造函数
        /// </summary>
        public CubicKickOutNotify() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据CubicKickOutNotify名称克隆对应的新对象
        /// </summary>
        /// <returns>CubicKickOutNotify对象实例</returns>
        protected override object NewObject() {
            // Returns an empty CubicKickOutNotify with code 12007. SessionIDKey is not carried
            // over.
            return new CubicKickOutNotify();
        }
        
        /// <summary>
        /// SessionIDKey为昨日交易管理平台（tsad）颁发给持方的UserName
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.StringField SessionIDKey
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[5]));
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
    }

    /// <summary>
    /// ***********************************************************************
    /// TradeKickOutNotify : 踢出会话
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.tradelink.example/Protocol")]
    public sealed class TradeKickOutNotify : BusinessMessage<TradeKickOutNotify> {
        /// <summary>
        /// 消息码 12008
        /// </summary>
        public const uint MSGCODE = 12008;

        /// <summary>
        /// Same pattern as the other messages: under the SyncRoot lock, an empty list receives the
        /// base tags, then AuthCode, InternalAcctId and ThirdSystemId. Those three become slots 5,
        /// 6 and 7.
        /// </summary>
        static TradeKickOutNotify() {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(BusinessMessage<TradeKickOutNotify>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>() {
                        FieldNumbers.AuthCode,
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.ThirdSystemId
                        });
                }
            }
        }

        /// <summary>
        /// Hands MSGCODE 12008 to the base constructor, so each instance is identified by that
        /// code.
        /// </summary>
        public TradeKickOutNotify() :
            base(MSGCODE) {
        }

        /// <summary>
        /// Returns an empty TradeKickOutNotify with code 12008. No field values are taken from the
        /// current object.
        /// </summary>
        protected override object NewObject() {
            return new TradeKickOutNotify();
        }

        /// <summary>
        /// AuthCode为昨日交易管理平台（tsad）颁发给持方的UserName
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField AuthCode {
            get {
                return ((QUABETRO.StringField)(this.StaticFields[5]));
            }
            set {
                this.SetStaticFieldValue(5, value);
            }
        }
        /// <summary>
        /// 内部账户ID
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.Int64Field InternalAcctId {
            // InternalAcctId is the only Int64Field in these classes. It has to be set with an
            // Int64Field, or the cast in this getter fails when read back.
            get {
                return ((QUABETRO.Int64Field)(this.StaticFields[6]));
            }
            set {
                this.SetStaticFieldValue(6, value);
            }
        }
        /// <summary>
        /// 三方的会话ID
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.StringField ThirdSystemId {
            get {
                // ThirdSystemId is slot 7, the last own slot. A tag appended to the list above
                // would take slot 8.
                return ((QUABETRO.StringField)(this.StaticFields[7]));
            }
            set {
                this.SetStaticFieldValue(7, value);
            }
        }
 
    }
    
    /// <summary>
    /// ***********************************************************************
    /// CubicLockStatusChangeREQ : 账号锁定离线状态通知取消
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class CubicLockStatusChangeREQ : BusinessMessage<CubicLockStatusChangeREQ> {
        
        /// <summary>
        /// Code 12009. Its answer, CubicLockStatusChangeANS, uses the next code, 12010.
        /// </summary>
        public const uint MSGCODE = 12009;

        /// <summary>
        /// CubicLockStatusChangeREQ编译期构造函数
        /// </summary>
        static CubicLockStatusChangeREQ() {
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(BusinessMessage<CubicLockStatusChangeREQ>.GetBaseFieldTags());
                    // ClientOptType, SuccessFlg and memo follow the base tags, so they map to
                    // slots 5, 6 and 7 in that order.
                    FieldTagNums.AddRange(new List<ushort>() {
                            FieldNumbers.ClientOptType,
                            FieldNumbers.SuccessFlg,
                            FieldNumbers.memo
                            });
                }
            }
        }
        
        /// <summary>
        /// CubicLockStatusChangeREQ构造函数
        /// </summary>
        public CubicLockStatusChangeREQ() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据CubicLockStatusChangeREQ名称克隆对应的新对象
        /// </summary>
        /// <returns>CubicLockStatusChangeREQ对象实例</returns>
        protected override object NewObject() {
            // Returns an empty CubicLockStatusChangeREQ. ClientOptType, SuccessFlg and memo are
            // not copied.
            return new CubicLockStatusChangeREQ();
        }
        
        /// <summary>
        /// N:cubic系统通知客户端 Y:客户端点击“确定”通知cubic取消“账号锁定离线”状态
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.CharField ClientOptType
        {
            get
            {
                // Read as a CharField. Each flag here is a single character, and an unset slot
                // yields null rather than a default flag value.
                return ((QUABETRO.CharField)(this.StaticFields[5]));
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
        
        /// <summary>
        /// N:取消“账号锁定离线状”状态失败(异步返回) Y:取消“账号锁定离线状”状态成功(异步返回)
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public QUABETRO.CharField SuccessFlg
        {
            get
            {
                return ((QUABETRO.CharField)(this.StaticFields[6]));
            }
            set
            {
                this.SetStaticFieldValue(6, value);
            }
        }
        
        /// <summary>
        /// 备注
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public QUABETRO.StringField memo
        {
            get
            {
                // The lowercase name memo matches FieldNumbers.memo in the tag list above, and
                // slot 7 follows SuccessFlg at slot 6.
                return ((QUABETRO.StringField)(this.StaticFields[7]));
            }
            set
            {
                this.SetStaticFieldValue(7, value);
            }
        }
    }

    /// <summary>
    /// ***********************************************************************
    /// CubicLockStatusChangeANS : CubicLockStatusChangeREQ的响应
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class CubicLockStatusChangeANS : BusinessMessage<CubicLockStatusChangeANS> {
        
        /// <summary>
        /// Code 12010, one above CubicLockStatusChangeREQ at 12009.
        /// </summary>
        public const uint MSGCODE = 12010;

        /// <summary>
        /// CubicLockStatusChangeANS编译期构造函数
        /// </summary>
        static CubicLockStatusChangeANS() {
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(BusinessMessage<CubicLockStatusChangeANS>.GetBaseFieldTags());
                    // An empty list is added, so this answer declares no fields of its own and
                    // carries only the base header tags. That is also why the class has no field
                    // properties.
                    FieldTagNums.AddRange(new List<ushort>() {
                            });
                }
            }
        }
        
        /// <summary>
        /// CubicLockStatusChangeANS构造函数
        /// </summary>
        public CubicLockStatusChangeANS() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据CubicLockStatusChangeANS名称克隆对应的新对象
        /// </summary>
        /// <returns>CubicLockStatusChangeANS对象实例</returns>
        protected override object NewObject() {
            // Returns an empty answer with code 12010. The class has no own fields, so nothing
            // more could be copied by this method.
            return new CubicLockStatusChangeANS();
        }
    }
    
    /// <summary>
    /// ***********************************************************************
    /// AuthCodeActiveREQ : 激活授权码
    /// 非持方客户端激活授权码（非持方客户端第一次登陆申请的授权码）。建立昨日交易系统账户信息和持方交易系统账户的联系。
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class AuthCodeActiveREQ : BusinessMessage<AuthCodeActiveREQ> {
        
        /// <summary>
        /// Code 12011, paired with AuthCodeActiveANS at 12012.
        /// </summary>
        public const uint MSGCODE = 12011;

        /// <summary>
        /// AuthCodeActiveREQ编译期构造函数
        /// </summary>
        static AuthCodeActiveREQ() {
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(BusinessMessage<AuthCodeActiveREQ>.GetBaseFieldTags());
                    // Thirteen own tags fill slots 5 to 17 in this order. Certificate, the last of
                    // them and the only binary one in this class, lands in slot 17.
                    FieldTagNums.AddRange(new List<ushort>() {
                            FieldNumbers.AuthCode,
                            FieldNumbers.LoginPwd,
                            FieldNumbers.LoginID,
                            FieldNumbers.NewPassword,
                            FieldNumbers.Email,
                            FieldNumbers.MobilePhone,
                            FieldNumbers.Telephone,
                            FieldNumbers.Address,
                            FieldNumbers.LoginQuestion,
                            FieldNumbers.LoginAnswer,
                            FieldNumbers.PreReserveMsg,
                            FieldNumbers.Place,
                            FieldNumbers.Certificate
                            });
                }
            }
        }
        
        /// <summary>
        /// AuthCodeActiveREQ构造函数
        /// </summary>
        public AuthCodeActiveREQ() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据AuthCodeActiveREQ名称克隆对应的新对象
        /// </summary>
        /// <returns>AuthCodeActiveREQ对象实例</returns>
        protected override object NewObject() {
            // Returns an empty AuthCodeActiveREQ. None of the thirteen own fields is copied by
            // this method.
            return new AuthCodeActiveREQ();
        }
        
        /// <summary>
        /// 授权码, 授权码是持方入网时，昨日交易系统分配给持方的，为客户端与三方系统建立对应关系使用。同一持方所有客户端均用该码激活才可合法登录昨日交易系统
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.StringField AuthCode
        {
            get
            {
                // AuthCode is slot 5 here, as in TradeKickOutNotify and
                // CertificateAuthenticationREQ. Slots belong to each class and follow that class's
                // own tag list, so the match comes from list order alone.
                return ((QUABETRO.StringField)(this.StaticFields[5]));
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
        
        /// <summary>
        /// 登录密码，密码为 MD5 加密结果。字母大小写敏感。
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public QUABETRO.StringField LoginPwd
        {
            get
            {
                // LoginPwd is slot 6 here but slot 7 in CertificateAuthenticationREQ, where
                // LoginID comes first. Values moved between the two classes have to go property by
                // property, not by slot index.
                return ((QUABETRO.StringField)(this.StaticFields[6]));
            }
            set
            {
                this.SetStaticFieldValue(6, value);
            }
        }
        
        /// <summary>
        /// 登录账户
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public QUABETRO.StringField LoginID
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[7]));
            }
            set
            {
                this.SetStaticFieldValue(7, value);
            }
        }
        
        /// <summary>
        /// 新密码，MD5加密结果
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public QUABETRO.StringField NewPassword
        {
            get
            {
                // NewPassword sits right after LoginID at slot 8. It is independent of LoginPwd,
                // and each is set on its own.
                return ((QUABETRO.StringField)(this.StaticFields[8]));
            }
            set
            {
                this.SetStaticFieldValue(8, value);
            }
        }
        
        /// <summary>
        /// 邮箱，昨日交易系统发生相应异常情况时，与持方联系使用
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public QUABETRO.StringField Email
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[9]));
            }
            set
            {
                this.SetStaticFieldValue(9, value);
            }
        }
        
        /// <summary>
        /// 手机号，昨日交易系统发生相应异常情况时，与持方联系使用
        /// 加密存储
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public QUABETRO.StringField MobilePhone
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[10]));
            }
            set
            {
                this.SetStaticFieldValue(10, value);
            }
        }
        
        /// <summary>
        /// 固定电话，昨日交易系统发生相应异常情况时，与持方联系使用
        /// 加密存储
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public QUABETRO.StringField Telephone
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[11]));
            }
            set
            {
                this.SetStaticFieldValue(11, value);
            }
        }
        
        /// <summary>
        /// 通信地址，面向型号需求字段
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public QUABETRO.StringField Address
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[12]));
            }
            set
            {
                this.SetStaticFieldValue(12, value);
            }
        }
        
        /// <summary>
        /// 登录验证问题
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public QUABETRO.StringField LoginQuestion
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[13]));
            }
            set
            {
                this.SetStaticFieldValue(13, value);
            }
        }
        
        /// <summary>
        /// 登录验证答案
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public QUABETRO.StringField LoginAnswer
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[14]));
            }
            set
            {
                this.SetStaticFieldValue(14, value);
            }
        }
        
        /// <summary>
        /// 登录保留信息
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public QUABETRO.StringField PreReserveMsg
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[15]));
            }
            set
            {
                this.SetStaticFieldValue(15, value);
            }
        }
        
        /// <summary>
        /// 登录地点
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public QUABETRO.StringField Place
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[16]));
            }
            set
            {
                this.SetStaticFieldValue(16, value);
            }
        }
        
        /// <summary>
        /// 终端机证书
        /// 终端机本地自动生成，证书以Base64格式编码处理，通知服务端使用此证书识别该终端身份，进行双向授权认证。
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public QUABETRO.BinaryField Certificate
        {
            get
            {
                // Slot 17 is the highest slot in this class. The getter casts it to BinaryField
                // and returns null until a certificate has been assigned.
                return ((QUABETRO.BinaryField)(this.StaticFields[17]));
            }
            set
            {
                this.SetStaticFieldValue(17, value);
            }
        }
    }

    /// <summary>
    /// ***********************************************************************
    /// AuthCodeActiveANS : AuthCodeActiveREQ的响应
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class AuthCodeActiveANS : BusinessMessage<AuthCodeActiveANS> {
        
        /// <summary>
        /// Code 12012, one above AuthCodeActiveREQ.
        /// </summary>
        public const uint MSGCODE = 12012;

        /// <summary>
        /// AuthCodeActiveANS编译期构造函数
        /// </summary>
        static AuthCodeActiveANS() {
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(BusinessMessage<AuthCodeActiveANS>.GetBaseFieldTags());
                    // Only Certificate is added beyond the base tags, so it is slot 5 here,
                    // compared with slot 17 in the request.
                    FieldTagNums.AddRange(new List<ushort>() {
                            FieldNumbers.Certificate
                            });
                }
            }
        }
        
        /// <summary>
        /// AuthCodeActiveANS构造函数
        /// </summary>
        public AuthCodeActiveANS() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据AuthCodeActiveANS名称克隆对应的新对象
        /// </summary>
        /// <returns>AuthCodeActiveANS对象实例</returns>
        protected override object NewObject() {
            // Returns an empty AuthCodeActiveANS. Certificate is not copied.
            return new AuthCodeActiveANS();
        }
        
        /// <summary>
        /// 终端机证书
        /// 终端机本地自动生成，证书以Base64格式编码处理，通知服务端使用此证书识别该终端身份，进行双向授权认证。
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.BinaryField Certificate
        {
            get
            {
                return ((QUABETRO.BinaryField)(this.StaticFields[5]));
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
    }
    
    /// <summary>
    /// ***********************************************************************
    /// CertificateAuthenticationREQ : 证书认证
    /// 
    /// 客户端在重连服务端，或登出登录时，带入证书信息；服务端自行判断该终端是否拥有该证书，进行双向授权。
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class CertificateAuthenticationREQ : BusinessMessage<CertificateAuthenticationREQ> {
        
        /// <summary>
        /// Code 12017. CertificateAuthenticationANS answers with 12018.
        /// </summary>
        public const uint MSGCODE = 12017;

        /// <summary>
        /// CertificateAuthenticationREQ编译期构造函数
        /// </summary>
        static CertificateAuthenticationREQ() {
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(BusinessMessage<CertificateAuthenticationREQ>.GetBaseFieldTags());
                    // Six own tags take slots 5 to 10. LoginID precedes LoginPwd here, the reverse
                    // of AuthCodeActiveREQ, and the properties below follow this list's order.
                    FieldTagNums.AddRange(new List<ushort>() {
                            FieldNumbers.AuthCode,
                            FieldNumbers.LoginID,
                            FieldNumbers.LoginPwd,
                            FieldNumbers.LoginAnswer,
                            FieldNumbers.Place,
                            FieldNumbers.Certificate
                            });
                }
            }
        }
        
        /// <summary>
        /// CertificateAuthenticationREQ构造函数
        /// </summary>
        public CertificateAuthenticationREQ() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据CertificateAuthenticationREQ名称克隆对应的新对象
        /// </summary>
        /// <returns>CertificateAuthenticationREQ对象实例</returns>
        protected override object NewObject() {
            // Returns an empty CertificateAuthenticationREQ with code 12017. No login or
            // certificate fields are carried over.
            return new CertificateAuthenticationREQ();
        }
        
        /// <summary>
        /// 授权码码, 授权码是持方入网时，昨日交易系统分配给持方的，为客户端与三方系统建立对应关系使用。同一持方所有客户端均用该码激活才可合法登录昨日交易系统
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.StringField AuthCode
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[5]));
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
        
        /// <summary>
        /// 登录账户
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public QUABETRO.StringField LoginID
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[6]));
            }
            set
            {
                this.SetStaticFieldValue(6, value);
            }
        }
        
        /// <summary>
        /// 登录密码，密码为 MD5 加密结果。字母大小写敏感。
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public QUABETRO.StringField LoginPwd
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[7]));
            }
            set
            {
                this.SetStaticFieldValue(7, value);
            }
        }
        
        /// <summary>
        /// 登录验证答案
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public QUABETRO.StringField LoginAnswer
        {
            get
            {
                // LoginAnswer is slot 8 here but slot 14 in AuthCodeActiveREQ. Only the tag number
                // from FieldNumbers is shared between the two classes.
                return ((QUABETRO.StringField)(this.StaticFields[8]));
            }
            set
            {
                this.SetStaticFieldValue(8, value);
            }
        }
        
        /// <summary>
        /// 登录地点
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public QUABETRO.StringField Place
        {
            get
            {
                return ((QUABETRO.StringField)(this.StaticFields[9]));
            }
            set
            {
                this.SetStaticFieldValue(9, value);
            }
        }
        
        /// <summary>
        /// 终端机证书
        /// 终端机本地自动生成，证书以Base64格式编码处理，通知服务端使用此证书识别该终端身份，进行双向授权认证。
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public QUABETRO.BinaryField Certificate
        {
            get
            {
                // Slot 10 is the last own slot in this message, so the certificate is read from a
                // different index than in the other classes that carry it.
                return ((QUABETRO.BinaryField)(this.StaticFields[10]));
            }
            set
            {
                this.SetStaticFieldValue(10, value);
            }
        }
    }

    /// <summary>
    /// ***********************************************************************
    /// CertificateAuthenticationANS : CertificateAuthenticationREQ的响应
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class CertificateAuthenticationANS : BusinessMessage<CertificateAuthenticationANS> {
        
        /// <summary>
        /// Code 12018, one above CertificateAuthenticationREQ.
        /// </summary>
        public const uint MSGCODE = 12018;

        /// <summary>
        /// CertificateAuthenticationANS编译期构造函数
        /// </summary>
        static CertificateAuthenticationANS() {
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(BusinessMessage<CertificateAuthenticationANS>.GetBaseFieldTags());
                    // Like AuthCodeActiveANS, this answer adds only Certificate, placing it in
                    // slot 5.
                    FieldTagNums.AddRange(new List<ushort>() {
                            FieldNumbers.Certificate
                            });
                }
            }
        }
        
        /// <summary>
        /// CertificateAuthenticationANS构造函数
        /// </summary>
        public CertificateAuthenticationANS() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据CertificateAuthenticationANS名称克隆对应的新对象
        /// </summary>
        /// <returns>CertificateAuthenticationANS对象实例</returns>
        protected override object NewObject() {
            // Returns an empty CertificateAuthenticationANS. Certificate is not copied.
            return new CertificateAuthenticationANS();
        }
        
        /// <summary>
        /// 终端机证书
        /// 终端机本地自动生成，证书以Base64格式编码处理，通知服务端使用此证书识别该终端身份，进行双向授权认证。
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public QUABETRO.BinaryField Certificate
        {
            get
            {
                return ((QUABETRO.BinaryField)(this.StaticFields[5]));
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
    }
    
    /// <summary>
    /// ***********************************************************************
    /// QRYLoginInfoREQ : 登录信息查询
    /// 
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.tradelink.example/Protocol")]
    public sealed class QRYLoginInfoREQ : BusinessMessage<QRYLoginInfoREQ> {
        
        /// <summary>
        /// Code 12021. This is the only message class shown here whose code is not adjacent to
        /// another class's code.
        /// </summary>
        public const uint MSGCODE = 12021;

        /// <summary>
        /// QRYLoginInfoREQ编译期构造函数
        /// </summary>
        static QRYLoginInfoREQ() {
            lock(((System.Collections.ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(BusinessMessage<QRYLoginInfoREQ>.GetBaseFieldTags());
                    // An empty list: the query sends only the base header tags, which is why no
                    // field properties follow.
                    FieldTagNums.AddRange(new List<ushort>() {
                            });
                }
            }
        }
        
        /// <summary>
        /// QRYLoginInfoREQ构造函数
        /// </summary>
        public QRYLoginInfoREQ() :
                base(MSGCODE) {
        }
        
        /// <summary>
        /// 根据QRYLoginInfoREQ名称克隆对应的新对象
        /// </summary>
        /// <returns>QRYLoginInfoREQ对象实例</returns>
        protected override object NewObject() {
            // Returns an empty QRYLoginInfoREQ with code 12021. The class has no own fields to set
            // or copy.
            return new QRYLoginInfoREQ();
        }
    }
}
