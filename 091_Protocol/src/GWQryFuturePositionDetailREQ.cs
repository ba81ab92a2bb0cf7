/*
 * Defines the request for futures position detail, message code 1061003, answered by code 1061004.
 * Its static constructor registers the base tags and then seven filter tags, and the filter
 * properties use slots 5 to 11 in that same order. Unlike the answers, this message has no
 * repeating group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYFuturePositionDetailREQ : BusinessMessage<GWQRYFuturePositionDetailREQ>
    {
        /// <summary>
        /// Code 1061003 is passed to the base and pairs with the detail answer 1061004.
        /// </summary>
        public GWQRYFuturePositionDetailREQ() : base(MSGCODE) { }
        protected override object NewObject()
        {
            return new GWQRYFuturePositionDetailREQ();
        }
        /// <summary>
        /// Adds the base tags and the seven filter tags once, under a lock, only while the list is
        /// still empty.
        /// </summary>
        static GWQRYFuturePositionDetailREQ()
        {
            lock (((ICollection)Component<GWQRYFuturePositionDetailREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<GWQRYFuturePositionDetailREQ>.FieldTagNums.Count == 0)
                {
                    // Base tags go first. The first filter tag, RegID, must line up with slot 5
                    // used by its property.
                    Component<GWQRYFuturePositionDetailREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<GWQRYFuturePositionDetailREQ>.FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.RegID,
                        FieldNumbers.AcctID,
                        FieldNumbers.BSType,
                        FieldNumbers.StkID,
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.OptionUsedAssureFlag
                    });
                }
            }
        }
       

        public const UInt32 MSGCODE = 1061003;   //1061003 请求持仓明细1061003


        /// <summary>
        /// 账户股东号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]		
		public StringField RegID
		{
			get { return (StringField)this.StaticFields[5]; }
			// Filter setters use SetStaticFieldValue, with slot 5 plus the tag's position among
			// the seven filter tags.
			set { SetStaticFieldValue(5, value); }
		}  



        /// <summary>
        /// 资金账户
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]		
		public StringField AcctID
		{
			get { return (StringField)this.StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}  



        /// <summary>
        /// 买卖方向
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]		
		public CharField BSType
		{
			get { return (CharField)this.StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}  



        /// <summary>
        /// 证券代码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]		
		public StringField StkID
		{
			get { return (StringField)this.StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}  



        /// <summary>
        /// 第三方系统单编号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 9)]		
		public StringField ThirdSystemId
		{
			get { return (StringField)this.StaticFields[9]; }
			set { SetStaticFieldValue(9, value); }
		}  

        /// <summary>
        /// 货币种类
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public StringField CurrencyID
        {
            get { return (StringField)this.StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }
        /// <summary>
        /// 使用保证金购买标志
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public Int16Field OptionUsedAssureFlag
        {
            get { return (Int16Field)this.StaticFields[11]; }
            // OptionUsedAssureFlag is the seventh filter tag, so it takes slot 11.
            set { SetStaticFieldValue(11, value); }
        }
    }
}
