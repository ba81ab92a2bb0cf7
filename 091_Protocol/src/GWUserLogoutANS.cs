/*
 * Defines the user logout answer. It has three string fields in StaticFields slots 5 to 7:
 * third-party system id, account and currency. Its code, 1030004, is the logout request's 1030003
 * plus one. The static constructor adds the base tags and then these three tags to the shared tag
 * list, once and under a lock.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    /// 用户退出应答
    [DataContractAttribute(Namespace="http://trading.example/Protocol")]
    public sealed class GWUserLogoutANS : BusinessMessage<GWUserLogoutANS>
    {
        /// 消息ID
        public const uint MSGCODE = 1030004u;
        
        /// <summary>
        /// Runs once for this closed type and fills the tag list that every instance shares.
        /// </summary>
        static GWUserLogoutANS()
        {
            lock (Component<GWUserLogoutANS>.FieldTagNums.SyncRoot)
            {
                // The empty check keeps tags from being added twice.
                if ((Component<GWUserLogoutANS>.FieldTagNums.Count == 0))
                {
                    Component<GWUserLogoutANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Three tags in the same order as slots 5 to 7.
                    Component<GWUserLogoutANS>.FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.ThirdSystemId, 
                                FieldNumbers.AcctID, 
                                FieldNumbers.CurrencyID});
                }
            }
        }
        
        /// <summary>
        /// Tags every instance as message 1030004.
        /// </summary>
        public GWUserLogoutANS() : 
                base(MSGCODE)
        {
        }
        
        /// <summary>
        /// Lets generic base code create a new, empty answer.
        /// </summary>
        protected override object NewObject()
        {
            return new GWUserLogoutANS();
        }
        
        /// 第三方系统ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public StringField ThirdSystemId
        {
            get
            {
                // The third-party system id is in slot 5 here but in slot 6 in the logout request.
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
    }
}
