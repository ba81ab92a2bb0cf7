/*
 * Defines the client request that sets one customer futures margin entry. After the base message
 * fields it carries internal account ID, exchange, product, sort serial, fee type, margin rate,
 * margin amount and an update flag. The static constructor appends these tags once, and the
 * properties use slots 5 to 12 in that order. Six of these fields, ExchID through MarginAmt, have
 * the same FieldNumbers tags and order as the margin query answer items, but sit here at slots 6
 * to 11 instead of 0 to 5.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 客户期货保证金设置,Business Define Name:SETFutureCustMarginREQ
	/// 域ID列表，域ID信息查看FieldNumbers.cs
	/// 组域ID列表，组域ID信息查看FieldNumbers.cs 
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
	public sealed class SETFutureCustMarginREQ : BusinessMessage<SETFutureCustMarginREQ>
	{
		static SETFutureCustMarginREQ()
		{
			// The list's SyncRoot lock and the empty check mean the eight tags are appended only
			// once, after the base tags.
			lock (((ICollection)Component<SETFutureCustMarginREQ>.FieldTagNums).SyncRoot)
			{
				if (Component<SETFutureCustMarginREQ>.FieldTagNums.Count == 0)
				{
					Component<SETFutureCustMarginREQ>.FieldTagNums.AddRange(BusinessMessage<SETFutureCustMarginREQ>.GetBaseFieldTags());
					Component<SETFutureCustMarginREQ>.FieldTagNums.AddRange(new List<ushort>{FieldNumbers.InternalAcctId,FieldNumbers.ExchID,FieldNumbers.F_productId,FieldNumbers.sortSerial,FieldNumbers.FeeType,FieldNumbers.MarginRate,FieldNumbers.MarginAmt,FieldNumbers.UpdateFlag});
				}
			}
		}

		public SETFutureCustMarginREQ()
			: base(MSGCODE)
		{ }

		protected override object NewObject()
		{
			return new SETFutureCustMarginREQ();
		}

		/// <summary>
		/// 消息代码，消息码对应BusinessConfiger.xml中的消息定义。
		/// 消息类型：客户端请求消息
		/// 客户期货保证金设置
		/// </summary>
		public new const uint MSGCODE = 32013;

		/// <summary>
		/// 内部账户ID,域内容：数值-9223372036854775808至9223372036854775807，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int64Field InternalAcctId
		{
			get { return (Int64Field)this.StaticFields[5]; }
			set { this.SetStaticFieldValue<Int64>(5, value); }
		}

		/// <summary>
		/// 交易所ID,域内容：BusinessDictionary.XML对应map： map.ExchID, one of enum { 中国金融期货交易所,上海期货交易所,大连商品交易所,郑州商品交易所,纽约商品交易所,NASDAQ商品交易所,伦敦国际金融期货交易所,新加坡交易所,东京工业品交易所,德意志交易所,香港交易所,东京金融交易所,东京谷物交易所,东京通用商品交易所,大阪证券交易所,东京商品交易所,澳大利亚悉尼期货交易所,芝加哥商品交易所,芝加哥期货交易所,芝加哥期权交易所,巴黎期货交易所,布宜诺斯艾利斯谷物交易所,加拿大蒙特利尔交易所,欧洲期权交易所,欧洲期货交易所,爱迪纳欧洲交易所,美国证券交易所,伦敦国际石油交易所,爱迪纳证券交易所,法国国际期货交易所,爱迪纳期权交易所,欧洲期货交易所,马来西亚衍生品交易所,新西兰期货交易所,堪萨斯期货交易所,纽约证券交易所,芝加哥商品期货交易所,纽约期货交易所,墨西哥衍生产品交易所,银团银行,南非约翰内斯堡证券交易所,英国AIM市场,BME西班牙期权交易所,爱迪纳股票交易所 }，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public CharField ExchID
		{
			get { return (CharField)this.StaticFields[6]; }
			// ExchID is a single char, so each exchange in the documented list is sent as a
			// one-character code.
			set { this.SetStaticFieldValue<char>(6, value); }
		}

		/// <summary>
		/// 产品ID,域内容：长度<=32，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField F_productId
		{
			get { return (StringField)this.StaticFields[7]; }
			set { this.SetStaticFieldValue<string>(7, value); }
		}

		/// <summary>
		/// 同收取方式下排序序号,域内容：数值-2147483648至2147483647，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public Int32Field sortSerial
		{
			get { return (Int32Field)this.StaticFields[8]; }
			// sortSerial is an Int32Field; its doc says it orders entries that share one fee type.
			set { this.SetStaticFieldValue<int>(8, value); }
		}

		/// <summary>
		/// 收取方式,域内容：BusinessDictionary.XML对应map： map.feeType, one of enum { 金额,比率 }，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public CharField FeeType
		{
			get { return (CharField)this.StaticFields[9]; }
			set { this.SetStaticFieldValue<char>(9, value); }
		}

		/// <summary>
		/// 保证金比率,域内容：数值1.7E-307至1.7E+308，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public DoubleField MarginRate
		{
			get { return (DoubleField)this.StaticFields[10]; }
			set { this.SetStaticFieldValue<double>(10, value); }
		}

		/// <summary>
		/// 保证金金额,域内容：数值1.7E-307至1.7E+308，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 11)]
		public DoubleField MarginAmt
		{
			get { return (DoubleField)this.StaticFields[11]; }
			set { this.SetStaticFieldValue<double>(11, value); }
		}

		/// <summary>
		/// 更新标志,域内容：BusinessDictionary.XML对应map： map.UpdateFlag, one of enum { 增加 = 删除 = 修改 = }，若为null则表示该字段无值
		/// 必填项目
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 12)]
		public CharField UpdateFlag
		{
			get { return (CharField)this.StaticFields[12]; }
			// UpdateFlag, in the last slot 12, and InternalAcctId, in slot 5, are the two fields
			// the margin query answer items do not carry.
			set { this.SetStaticFieldValue<char>(12, value); }
		}
	}
}
