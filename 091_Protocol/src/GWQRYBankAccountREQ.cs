/*
 * Defines the bank account query request. It carries the customer account, trade password,
 * currency and third-party system id, and its answer is GWQRYBankAccountANS, whose code is one
 * higher. The static constructor fills the shared tag list once, with base tags first, and the
 * properties map to StaticFields slots 5 to 8.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    /// 自助流程签约账户查询
    [DataContractAttribute(Namespace="http://trading.example/Protocol")]
    public sealed class GWQRYBankAccountREQ : BusinessMessage<GWQRYBankAccountREQ>
    {
        /// 消息ID
        public const uint MSGCODE = 1031001u;
        
        /// <summary>
        /// Runs once for this closed type and builds the tag list that all instances share.
        /// </summary>
        static GWQRYBankAccountREQ()
        {
            lock (Component<GWQRYBankAccountREQ>.FieldTagNums.SyncRoot)
            {
                // The empty check keeps tags from being added twice if the list was already
                // filled.
                if ((Component<GWQRYBankAccountREQ>.FieldTagNums.Count == 0))
                {
                    Component<GWQRYBankAccountREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // The order matches slots 5 to 8. ThirdSystemId is last here (slot 8) but
                    // first in the answer (slot 5), so the same field name can sit in a different
                    // slot in each message.
                    Component<GWQRYBankAccountREQ>.FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.AcctID, 
                                FieldNumbers.TradePwd, 
                                FieldNumbers.CurrencyID, 
                                FieldNumbers.ThirdSystemId});
                }
            }
        }
        
        /// <summary>
        /// Tags every instance as message 1031001.
        /// </summary>
        public GWQRYBankAccountREQ() : 
                base(MSGCODE)
        {
        }
        
        /// <summary>
        /// Lets generic base code create a new, empty request.
        /// </summary>
        protected override object NewObject()
        {
            return new GWQRYBankAccountREQ();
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
        
        /// 交易密码
        [DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public StringField TradePwd
        {
            get
            {
                // Slot 6 holds the trade password as a StringField.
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
        
        /// 第三方系统ID
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public StringField ThirdSystemId
        {
            get
            {
                // Slot 8, unlike the answer, where ThirdSystemId uses slot 5.
                return ((StringField)(StaticFields[8]));
            }
            set
            {
                SetStaticFieldValue(8, value);
            }
        }
    }
}
