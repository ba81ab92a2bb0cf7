/*
 * Defines the answer to a short-connection quick login. It carries eleven fields in StaticFields
 * slots 5 to 15: string ids for the third-party system, account, currency, broker, attached
 * account and extended attributes; 32-bit integer fields for front id, session id and two time
 * differences; and a char sign flag. The static constructor adds the base tags and then these
 * eleven, in slot order, to the tag list shared by every instance, only while that list is empty.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    /// 短连接快速登陆应答
    [DataContractAttribute(Namespace="http://trading.example/Protocol")]
    public sealed class GWUserLoginANS : BusinessMessage<GWUserLoginANS>
    {
        /// 消息ID
        public const uint MSGCODE = 1030002u;
        
        /// <summary>
        /// Runs once for this closed type and fills the shared tag list under its lock.
        /// </summary>
        static GWUserLoginANS()
        {
            lock (Component<GWUserLoginANS>.FieldTagNums.SyncRoot)
            {
                // The empty check keeps tags from being added twice.
                if ((Component<GWUserLoginANS>.FieldTagNums.Count == 0))
                {
                    Component<GWUserLoginANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Eleven tags in the same order as slots 5 to 15; a new field takes slot 16,
                    // and its tag goes at the end.
                    Component<GWUserLoginANS>.FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.ThirdSystemId, 
                                FieldNumbers.AcctID, 
                                FieldNumbers.CurrencyID, 
                                FieldNumbers.BrokerID, 
                                FieldNumbers.FrontID, 
                                FieldNumbers.ThirdSystemSessionID, 
                                FieldNumbers.GatewayDiffTime, 
                                FieldNumbers.ThirdPartyDiffTime, 
                                FieldNumbers.AttachAcctId, 
                                FieldNumbers.SignFlag, 
                                FieldNumbers.ExtendAttribute});
                }
            }
        }
        
        /// <summary>
        /// Tags every instance as message 1030002.
        /// </summary>
        public GWUserLoginANS() : 
                base(MSGCODE)
        {
        }
        
        /// <summary>
        /// Lets generic base code create a new, empty answer.
        /// </summary>
        protected override object NewObject()
        {
            return new GWUserLoginANS();
        }
        
        /// 第三方系统ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public StringField ThirdSystemId
        {
            get
            {
                return ((StringField)(StaticFields[5]));
            }
            set
            {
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
        
        /// 布局商编号
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public StringField BrokerID
        {
            get
            {
                return ((StringField)(StaticFields[8]));
            }
            set
            {
                SetStaticFieldValue(8, value);
            }
        }
        
        /// 前置编号
        [DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public Int32Field FrontID
        {
            get
            {
                // FrontID is the first of four Int32Field slots, 9 to 12, so these reads cast to
                // Int32Field, not StringField.
                return ((Int32Field)(StaticFields[9]));
            }
            set
            {
                SetStaticFieldValue(9, value);
            }
        }
        
        /// 会话ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public Int32Field ThirdSystemSessionID
        {
            get
            {
                // Slot 10 holds the session id as a 32-bit integer field.
                return ((Int32Field)(StaticFields[10]));
            }
            set
            {
                SetStaticFieldValue(10, value);
            }
        }
        
        /// 通讯网段和布局商时间差
        [DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public Int32Field GatewayDiffTime
        {
            get
            {
                // Slot 11 holds a time difference as a 32-bit integer field; the unit is set by
                // the code that writes it.
                return ((Int32Field)(StaticFields[11]));
            }
            set
            {
                SetStaticFieldValue(11, value);
            }
        }
        
        /// 第三方系统和布局商时间差
        [DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public Int32Field ThirdPartyDiffTime
        {
            get
            {
                // Slot 12 holds the second time difference, in the same field type as slot 11.
                return ((Int32Field)(StaticFields[12]));
            }
            set
            {
                SetStaticFieldValue(12, value);
            }
        }
        
        /// 附属账户
        [DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public StringField AttachAcctId
        {
            get
            {
                return ((StringField)(StaticFields[13]));
            }
            set
            {
                SetStaticFieldValue(13, value);
            }
        }
        
        /// 标记
        [DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public CharField SignFlag
        {
            get
            {
                // SignFlag in slot 14 is the only CharField in this message.
                return ((CharField)(StaticFields[14]));
            }
            set
            {
                SetStaticFieldValue(14, value);
            }
        }
        
        /// 扩展属性
        [DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public StringField ExtendAttribute
        {
            get
            {
                // ExtendAttribute is the last slot, 15, and is a StringField.
                return ((StringField)(StaticFields[15]));
            }
            set
            {
                SetStaticFieldValue(15, value);
            }
        }
    }
}
