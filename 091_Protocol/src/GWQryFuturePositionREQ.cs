/*
 * Defines the request for futures positions, message code 1061001, answered by code 1061002. Its
 * static constructor registers the base tags and then seven query tags, including the trade
 * password. The properties use slots 5 to 11 in the same order as those tags. There is no
 * repeating group in this request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYFuturePositionREQ : BusinessMessage<GWQRYFuturePositionREQ>
    {
        /// <summary>
        /// Code 1061001 goes to the base and pairs with the position answer 1061002.
        /// </summary>
        public GWQRYFuturePositionREQ() : base(MSGCODE) { }
        protected override object NewObject()
        {
            return new GWQRYFuturePositionREQ();
        }
        /// <summary>
        /// Registers the base tags and the seven query tags once, with the same lock and empty-list
        /// check as the other messages.
        /// </summary>
        static GWQRYFuturePositionREQ()
        {
            lock (((ICollection)Component<GWQRYFuturePositionREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<GWQRYFuturePositionREQ>.FieldTagNums.Count == 0)
                {
                    // Base tags precede the query tags, so AcctID, the first query tag, lines up
                    // with slot 5.
                    Component<GWQRYFuturePositionREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<GWQRYFuturePositionREQ>.FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.AcctID,
                        FieldNumbers.TradePwd,
                        FieldNumbers.StkID,
                        FieldNumbers.BSType,
                        FieldNumbers.AcctAttribute,
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.RegID
                    });
                }
            }
        }
       

        public const UInt32 MSGCODE = 1061001;   //请求持仓信息1061001


        /// <summary>
        /// 资金账户
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]		
		public StringField AcctID
		{
			get { return (StringField)this.StaticFields[5]; }
			// Query setters use SetStaticFieldValue, with slot 5 plus the tag's position among the
			// query tags.
			set { SetStaticFieldValue(5, value); }
		}  



        /// <summary>
        /// 资金交易密码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]		
		public StringField TradePwd
		{
			get { return (StringField)this.StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}  



        /// <summary>
        /// 证券代码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]		
		public StringField StkID
		{
			get { return (StringField)this.StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}  



        /// <summary>
        /// 买卖方向
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]		
		public CharField BSType
		{
			get { return (CharField)this.StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}  



        /// <summary>
        /// 账户分类
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 9)]		
		public CharField AcctAttribute
		{
			get { return (CharField)this.StaticFields[9]; }
			set { SetStaticFieldValue(9, value); }
		}  



        /// <summary>
        /// 第三方系统单编号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]		
		public StringField ThirdSystemId
		{
			get { return (StringField)this.StaticFields[10]; }
			set { SetStaticFieldValue(10, value); }
		}  



        /// <summary>
        /// 账户股东号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 11)]		
		public StringField RegID
		{
			get { return (StringField)this.StaticFields[11]; }
			// RegID is the last query tag here, slot 11, while the detail request lists it first
			// in slot 5.
			set { SetStaticFieldValue(11, value); }
		}  

    }





}
