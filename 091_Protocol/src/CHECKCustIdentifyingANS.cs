/*
 * Defines the answer message for an account identity check, which adds a sign flag and a forward
 * URL after the base message fields. The static constructor builds the tag list once: base tags
 * first, then the two answer tags. The properties read and write slots 5 and 6 of StaticFields in
 * that same order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 账户身份验证应答，Business Define Name:CHECKCustIdentifyingANS
	/// 域ID列表，域ID信息查看FieldNumbers.cs
	/// 组域ID列表，组域ID信息查看FieldNumbers.cs
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
	public sealed class CHECKCustIdentifyingANS : BusinessMessage<CHECKCustIdentifyingANS>
	{
		static CHECKCustIdentifyingANS()
		{
			// Locks the tag list and fills it only while it is empty, so a list that already holds
			// tags is left as it is.
			lock (((ICollection)Component<CHECKCustIdentifyingANS>.FieldTagNums).SyncRoot)
			{
				if (Component<CHECKCustIdentifyingANS>.FieldTagNums.Count == 0)
				{
					Component<CHECKCustIdentifyingANS>.FieldTagNums.AddRange(BusinessMessage<CHECKCustIdentifyingANS>.GetBaseFieldTags());
					Component<CHECKCustIdentifyingANS>.FieldTagNums.AddRange(new List<ushort>{FieldNumbers.SignFlag,FieldNumbers.ForwardURL});
				}
			}
		}

		/// <summary>
		/// base(MSGCODE) binds to this class's constant 32002. The new modifier on that constant
		/// hides the inherited MSGCODE.
		/// </summary>
		public CHECKCustIdentifyingANS()
			: base(MSGCODE)
		{ }

		protected override object NewObject()
		{
			return new CHECKCustIdentifyingANS();
		}

		/// <summary>
		/// 消息代码，消息码对应BusinessConfiger.xml中的消息定义。
		/// 消息类型：服务端应答消息
		/// 账户身份验证应答
		/// </summary>
		public new const uint MSGCODE = 32002;

		/// <summary>
		/// 是否标准标志,域内容：BusinessDictionary.XML对应map： map.isStdFlag，若为null则表示该字段无值
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public CharField SignFlag
		{
			get { return (CharField)this.StaticFields[5]; }
			set { this.SetStaticFieldValue<char>(5, value); }
		}

		/// <summary>
		/// 转发URL,域内容：BusinessDictionary.XML对应map： map.callBackURL, 长度<=1024，若为null则表示该字段无值
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField ForwardURL
		{
			get { return (StringField)this.StaticFields[6]; }
			set { this.SetStaticFieldValue<string>(6, value); }
		}
	}
}
