/*
 * Defines the user logout request. It carries five fields in StaticFields slots 5 to 9: internal
 * account id, third-party system id, account, currency and account attribute. The static
 * constructor adds the base tags and then these five tags, in slot order, to the shared tag list,
 * only while that list is empty. Its answer is GWUserLogoutANS, whose code is one higher.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    /// 用户登出查询
    [DataContractAttribute(Namespace="http://trading.example/Protocol")]
    public sealed class GWUserLogoutREQ : BusinessMessage<GWUserLogoutREQ>
    {
        /// 消息ID
        public const uint MSGCODE = 1030003u;
        
        /// <summary>
        /// Runs once for this closed type and fills the tag list under its lock.
        /// </summary>
        static GWUserLogoutREQ()
        {
            lock (Component<GWUserLogoutREQ>.FieldTagNums.SyncRoot)
            {
                // The empty check keeps tags from being added twice.
                if ((Component<GWUserLogoutREQ>.FieldTagNums.Count == 0))
                {
                    Component<GWUserLogoutREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Five tags in the same order as slots 5 to 9. InternalAcctId comes first,
                    // which shifts ThirdSystemId, AcctID and CurrencyID one slot later than in the
                    // answer.
                    Component<GWUserLogoutREQ>.FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.InternalAcctId, 
                                FieldNumbers.ThirdSystemId, 
                                FieldNumbers.AcctID, 
                                FieldNumbers.CurrencyID, 
                                FieldNumbers.AcctAttribute});
                }
            }
        }
        
        /// <summary>
        /// Tags every instance as message 1030003.
        /// </summary>
        public GWUserLogoutREQ() : 
                base(MSGCODE)
        {
        }
        
        /// <summary>
        /// Lets generic base code create a new, empty request.
        /// </summary>
        protected override object NewObject()
        {
            return new GWUserLogoutREQ();
        }
        
        /// 内部账户ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public Int64Field InternalAcctId
        {
            get
            {
                // Slot 5 holds a 64-bit integer field, the only Int64Field in this message.
                return ((Int64Field)(StaticFields[5]));
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }
        
        /// 第三方系统ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public StringField ThirdSystemId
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
        
        /// 客户账户
        [DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public StringField AcctID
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
        
        /// 币种
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public StringField CurrencyID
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
        
        /// 账户属性
        [DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public CharField AcctAttribute
        {
            get
            {
                // AcctAttribute, in the last slot, 9, is a CharField.
                return ((CharField)(StaticFields[9]));
            }
            set
            {
                SetStaticFieldValue(9, value);
            }
        }
    }
}
