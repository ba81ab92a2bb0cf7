/*
 * Defines the answer to the trade password update request. It carries eight fields in StaticFields
 * slots 5 to 12: third-party system id, account, currency, exchange, registration id, action flag,
 * new password and password status. The static constructor adds the base tags and then these
 * eight, in slot order, to the tag list shared by all instances, and it does so only while that
 * list is empty.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    /// 账户交易密码更新（保留）
    [DataContractAttribute(Namespace="http://trading.example/Protocol")]
    public sealed class GWSETAccountPwdANS : BusinessMessage<GWSETAccountPwdANS>
    {
        /// 消息ID
        public const uint MSGCODE = 1030016u;
        
        /// <summary>
        /// Runs once for this closed type and fills the shared tag list under its lock.
        /// </summary>
        static GWSETAccountPwdANS()
        {
            lock (Component<GWSETAccountPwdANS>.FieldTagNums.SyncRoot)
            {
                // If the list is already filled, nothing is added, so tags are not added twice.
                if ((Component<GWSETAccountPwdANS>.FieldTagNums.Count == 0))
                {
                    Component<GWSETAccountPwdANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Eight tags in slot order 5 to 12. PwdStatus appears only in this answer, and
                    // OldPassword and TradePwd appear only in the request.
                    Component<GWSETAccountPwdANS>.FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.ThirdSystemId, 
                                FieldNumbers.AcctID, 
                                FieldNumbers.CurrencyID, 
                                FieldNumbers.ExchID, 
                                FieldNumbers.RegID, 
                                FieldNumbers.ActionFlag, 
                                FieldNumbers.NewPassword, 
                                FieldNumbers.PwdStatus});
                }
            }
        }
        
        /// <summary>
        /// Message 1030016, which is the request's code 1030015 plus one.
        /// </summary>
        public GWSETAccountPwdANS() : 
                base(MSGCODE)
        {
        }
        
        /// <summary>
        /// Lets generic base code create a new, empty answer.
        /// </summary>
        protected override object NewObject()
        {
            return new GWSETAccountPwdANS();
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
        
        /// 交易所
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public CharField ExchID
        {
            get
            {
                // ExchID is a CharField here, so slot 8 must hold a CharField.
                return ((CharField)(StaticFields[8]));
            }
            set
            {
                SetStaticFieldValue(8, value);
            }
        }
        
        /// 注册ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public StringField RegID
        {
            get
            {
                return ((StringField)(StaticFields[9]));
            }
            set
            {
                SetStaticFieldValue(9, value);
            }
        }
        
        /// 账户维护的动作标记
        [DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public CharField ActionFlag
        {
            get
            {
                // ActionFlag sits in slot 10 here but in slot 12 in the request, so slot numbers
                // cannot be copied from one message to the other.
                return ((CharField)(StaticFields[10]));
            }
            set
            {
                SetStaticFieldValue(10, value);
            }
        }
        
        /// 新密码
        [DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public StringField NewPassword
        {
            get
            {
                // NewPassword is in slot 11 here and in slot 10 in the request.
                return ((StringField)(StaticFields[11]));
            }
            set
            {
                SetStaticFieldValue(11, value);
            }
        }
        
        /// 密码状态
        [DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public CharField PwdStatus
        {
            get
            {
                // PwdStatus is the last slot, 12, and is also a CharField.
                return ((CharField)(StaticFields[12]));
            }
            set
            {
                SetStaticFieldValue(12, value);
            }
        }
    }
}
