/*
 * Defines the account trade password request. It carries nine fields in StaticFields slots 5 to
 * 13: account, registration id, currency, trade password, old password, new password, exchange,
 * action flag and third-party system id. The static constructor adds the base tags and then these
 * nine tags, in slot order, to the shared tag list, once and under a lock. The matching answer is
 * GWSETAccountPwdANS, whose code is one higher.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    /// 账户交易密码
    [DataContractAttribute(Namespace="http://trading.example/Protocol")]
    public sealed class GWSETAccountPwdREQ : BusinessMessage<GWSETAccountPwdREQ>
    {
        /// 消息ID
        public const uint MSGCODE = 1030015u;
        
        /// <summary>
        /// Runs once for this closed type and fills the tag list that every instance shares.
        /// </summary>
        static GWSETAccountPwdREQ()
        {
            lock (Component<GWSETAccountPwdREQ>.FieldTagNums.SyncRoot)
            {
                // The empty check keeps tags from being added a second time.
                if ((Component<GWSETAccountPwdREQ>.FieldTagNums.Count == 0))
                {
                    Component<GWSETAccountPwdREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Nine tags in the same order as slots 5 to 13; adding a field means adding
                    // its tag here and giving its property the next slot, 14.
                    Component<GWSETAccountPwdREQ>.FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.AcctID, 
                                FieldNumbers.RegID, 
                                FieldNumbers.CurrencyID, 
                                FieldNumbers.TradePwd, 
                                FieldNumbers.OldPassword, 
                                FieldNumbers.NewPassword, 
                                FieldNumbers.ExchID, 
                                FieldNumbers.ActionFlag, 
                                FieldNumbers.ThirdSystemId});
                }
            }
        }
        
        /// <summary>
        /// Tags every instance as message 1030015.
        /// </summary>
        public GWSETAccountPwdREQ() : 
                base(MSGCODE)
        {
        }
        
        /// <summary>
        /// Lets generic base code create a new, empty request.
        /// </summary>
        protected override object NewObject()
        {
            return new GWSETAccountPwdREQ();
        }
        
        /// 客户账户
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public StringField AcctID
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
        
        /// 注册ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public StringField RegID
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
        
        /// 交易密码
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public StringField TradePwd
        {
            get
            {
                // Slot 8 carries the trade password, which is separate from both OldPassword and
                // NewPassword.
                return ((StringField)(StaticFields[8]));
            }
            set
            {
                SetStaticFieldValue(8, value);
            }
        }
        
        /// 原密码
        [DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public StringField OldPassword
        {
            get
            {
                // OldPassword in slot 9 and NewPassword in slot 10 are next to each other, in the
                // same order as their tags.
                return ((StringField)(StaticFields[9]));
            }
            set
            {
                SetStaticFieldValue(9, value);
            }
        }
        
        /// 新密码
        [DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public StringField NewPassword
        {
            get
            {
                return ((StringField)(StaticFields[10]));
            }
            set
            {
                SetStaticFieldValue(10, value);
            }
        }
        
        /// 交易所
        [DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public CharField ExchID
        {
            get
            {
                // ExchID is a CharField, so reads cast slot 11 to CharField.
                return ((CharField)(StaticFields[11]));
            }
            set
            {
                SetStaticFieldValue(11, value);
            }
        }
        
        /// 账户维护的动作标记
        [DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public CharField ActionFlag
        {
            get
            {
                return ((CharField)(StaticFields[12]));
            }
            set
            {
                SetStaticFieldValue(12, value);
            }
        }
        
        /// 第三方系统ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public StringField ThirdSystemId
        {
            get
            {
                // ThirdSystemId is the last slot, 13, in this request.
                return ((StringField)(StaticFields[13]));
            }
            set
            {
                SetStaticFieldValue(13, value);
            }
        }
    }
}
