/*
 * Defines the client request for a customer futures margin query. It adds only an internal account
 * ID after the base message fields. The static constructor appends that single tag once, and the
 * property maps it to slot 5. The answer type in this document uses message code 32012.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 客户期货保证金查询,Business Define Name:QRYFutureCustMarginREQ
	/// 域ID列表，域ID信息查看FieldNumbers.cs
	/// 组域ID列表，组域ID信息查看FieldNumbers.cs
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
	public sealed class QRYFutureCustMarginREQ : BusinessMessage<QRYFutureCustMarginREQ>
	{
		static QRYFutureCustMarginREQ()
		{
			lock (((ICollection)Component<QRYFutureCustMarginREQ>.FieldTagNums).SyncRoot)
			{
				if (Component<QRYFutureCustMarginREQ>.FieldTagNums.Count == 0)
				{
					Component<QRYFutureCustMarginREQ>.FieldTagNums.AddRange(BusinessMessage<QRYFutureCustMarginREQ>.GetBaseFieldTags());
					Component<QRYFutureCustMarginREQ>.FieldTagNums.AddRange(new List<ushort>{FieldNumbers.InternalAcctId});
				}
			}
		}

		public QRYFutureCustMarginREQ()
			: base(MSGCODE)
		{ }

		protected override object NewObject()
		{
			return new QRYFutureCustMarginREQ();
		}

		/// <summary>
		/// 消息代码，消息码对应BusinessConfiger.xml中的消息定义。
		/// 消息类型：客户端请求消息
		/// 客户期货保证金查询
		/// </summary>
		public new const uint MSGCODE = 32011;

		/// <summary>
		/// 内部账户ID,域内容：数值-9223372036854775808至9223372036854775807，若为null则表示该字段无值
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int64Field InternalAcctId
		{
			// The cast returns null when slot 5 holds no field, which the doc reads as no value.
			// The setter stores an Int64.
			get { return (Int64Field)this.StaticFields[5]; }
			set { this.SetStaticFieldValue<Int64>(5, value); }
		}
	}
}
