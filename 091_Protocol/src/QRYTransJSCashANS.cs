/*
 * Defines the answer carrying account cash flow records, message code 67092, as one repeating
 * group after the base message fields. The group type holds items that reuse its tag, and each
 * item exposes trade date, order time, account ID, currency, transfer amount and post-transfer
 * balance in slots 0 to 5. Item and message tag lists are each filled once by static constructors
 * under a lock, and the group is stored in slot 5 of the message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 账户流水回报
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYTransJSCashANS :BusinessMessage<QRYTransJSCashANS>
	{
		public const uint MSGCODE = 67092u;

	#region constructors
		/// <summary>
		/// Passes 67092 to the base constructor.
		/// </summary>
		public QRYTransJSCashANS():base(MSGCODE)
		{
		}
		
        /// <summary>
        /// Returns a new answer built by the constructor rather than a copy of this one.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYTransJSCashANS();
        }
	#endregion
		/// <summary>
		/// 账户流水信息组
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class TransJSCashInfos : Group<TransJSCashInfos.TransJSCashInfosItem>
		{
			/// <summary>
			/// 组标记
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.TransJSCashInfos;

			/// <summary>
			/// 组初始化
			/// </summary>
			public TransJSCashInfos() : base(TAGNUM) { }

            protected override object NewObject()
            {
                return new TransJSCashInfos();
            }
		
			/// <summary>
			/// Creating this item forces the item's static constructor to run, so its six-tag list
			/// is filled.
			/// </summary>
			private static TransJSCashInfosItem item = new TransJSCashInfosItem();
			/// <summary>
			/// TransJSCashInfos 的成员
			/// </summary>
			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class TransJSCashInfosItem : GroupItem<TransJSCashInfosItem>
			{
				/// <summary>
				/// Item tags are only these six fields, without base tags, in the same order as
				/// slots 0 to 5.
				/// </summary>
				static TransJSCashInfosItem()
				{
					#region 初始化和注册中性头的字段标记到通用池
					lock ((FieldTagNums as System.Collections.ICollection).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>()
							{
								FieldNumbers.TradeDate,FieldNumbers.OrderTime,FieldNumbers.InternalAcctId,FieldNumbers.CurrencyID,FieldNumbers.TransferAmt,FieldNumbers.PostAmt,
							});
						}
					}
					#endregion
				}
				/// <summary>
				/// 交易日期
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 0)]
				public Int32Field TradeDate
				{
					// TradeDate is an Int32Field, while OrderTime and InternalAcctId use
					// Int64Field.
					get { return (Int32Field)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				/// <summary>
				/// 申报时间
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 1)]
				public Int64Field OrderTime
				{
					get { return (Int64Field)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				/// <summary>
				/// 账户ID。用以唯一标识一个账号，资金账号或股东代码
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 2)]
				public Int64Field InternalAcctId
				{
					get { return (Int64Field)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				/// <summary>
				/// 币种
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 3)]
				public StringField CurrencyID
				{
					get { return (StringField)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}
				/// <summary>
				/// 划转金额
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 4)]
				public DoubleField TransferAmt
				{
					// TransferAmt and PostAmt are DoubleField values in slots 4 and 5.
					get { return (DoubleField)StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}
				/// <summary>
				/// 事后余额
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 5)]
				public DoubleField PostAmt
				{
					get { return (DoubleField)StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}
			
				/// <summary>
				/// 组成员初始化
				/// </summary>
				public TransJSCashInfosItem() : base(TAGNUM) { }

                /// <summary>
                /// Returns a new item; its constructor passes the TransJSCashInfos tag, so every
                /// item carries the group's tag.
                /// </summary>
                protected override object NewObject()
                {
                    return new TransJSCashInfosItem();
                }
			}
		}

		
        static QRYTransJSCashANS()
        {
            #region 初始化和注册中性头的字段标记到通用池
            // The lock and empty check keep the tags from being added twice.
            lock ((FieldTagNums as System.Collections.ICollection).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags come first, then the single group tag matching slot 5.
                    FieldTagNums.AddRange(BusinessMessage<QRYTransJSCashANS>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.TransJSCashInfos,
                    });
                }
            }
            #endregion
        }

		///<summary>
		///账户流水信息组
		///</summary>
		[DataMember(EmitDefaultValue = false,Order = 5)]
		public TransJSCashInfos TransJSCashInfosGroup{ get { return (TransJSCashInfos)StaticFields[5]; } set { StaticFields[5]= value; } }

	}
}
