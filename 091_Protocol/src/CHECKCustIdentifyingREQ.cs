/*
 * Defines the client request for an account identity check. After the base message fields it adds
 * account ID, currency, third-party system code, trade password and account attribute. The static
 * constructor appends these five tags once, after the base tags, and each property maps one of
 * them, in that order, to slots 5 through 9 of StaticFields. The matching answer type in this
 * document uses message code 32002.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 账户身份验证请求，Business Define Name:CHECKCustIdentifyingREQ
	/// 域ID列表，域ID信息查看FieldNumbers.cs
	/// 组域ID列表，组域ID信息查看FieldNumbers.cs 
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
	public sealed class CHECKCustIdentifyingREQ : BusinessMessage<CHECKCustIdentifyingREQ>
	{
		static CHECKCustIdentifyingREQ()
		{
			// Takes the list's SyncRoot lock before the empty check, so only one thread can find
			// the list empty and fill it. Without the check, a list that is already filled would
			// get every tag a second time.
			lock (((ICollection)Component<CHECKCustIdentifyingREQ>.FieldTagNums).SyncRoot)
			{
				if (Component<CHECKCustIdentifyingREQ>.FieldTagNums.Count == 0)
				{
					Component<CHECKCustIdentifyingREQ>.FieldTagNums.AddRange(BusinessMessage<CHECKCustIdentifyingREQ>.GetBaseFieldTags());
					Component<CHECKCustIdentifyingREQ>.FieldTagNums.AddRange(new List<ushort>{FieldNumbers.AcctID,FieldNumbers.CurrencyID,FieldNumbers.ThirdSystemId,FieldNumbers.TradePwd,FieldNumbers.AcctAttribute});
				}
			}
		}

		public CHECKCustIdentifyingREQ()
			: base(MSGCODE)
		{ }

		protected override object NewObject()
		{
			return new CHECKCustIdentifyingREQ();
		}

		/// <summary>
		/// 消息代码，消息码对应BusinessConfiger.xml中的消息定义。
		/// 消息类型：客户端请求消息
		/// 账户身份验证请求
		/// </summary>
		public new const uint MSGCODE = 32001;

		/// <summary>
		/// 账户ID,域内容：BusinessDictionary.XML对应map： map.acctId, 长度<=40，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AcctID
		{
			get { return (StringField)this.StaticFields[5]; }
			set { this.SetStaticFieldValue<string>(5, value); }
		}

		/// <summary>
		/// 币种,域内容：BusinessDictionary.XML对应map： map.currencyID, 长度<=3，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField CurrencyID
		{
			get { return (StringField)this.StaticFields[6]; }
			set { this.SetStaticFieldValue<string>(6, value); }
		}

		/// <summary>
		/// 第三方编码,域内容：BusinessDictionary.XML对应map： map.thirdSystemId, 长度<=16，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField ThirdSystemId
		{
			get { return (StringField)this.StaticFields[7]; }
			set { this.SetStaticFieldValue<string>(7, value); }
		}

		/// <summary>
		/// 交易密码,域内容：BusinessDictionary.XML对应map： map.acctPwd, 长度<=40，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField TradePwd
		{
			get { return (StringField)this.StaticFields[8]; }
			set { this.SetStaticFieldValue<string>(8, value); }
		}

		/// <summary>
		/// 账户标识,域内容：BusinessDictionary.XML对应map： map.acctAttribute, one of enum { 资金账户标识,同步账户标识 }，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public CharField AcctAttribute
		{
			// The cast returns null when the slot is empty and throws if the slot holds a
			// different field type.
			get { return (CharField)this.StaticFields[9]; }
			set { this.SetStaticFieldValue<char>(9, value); }
		}
	}
}
