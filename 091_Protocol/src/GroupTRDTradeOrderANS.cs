using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using Protocol;

namespace Protocol
{
    /// <summary>
    /// 综合交易委托应答 组消息
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class GroupTRDTradeOrderANS : BusinessMessage<GroupTRDTradeOrderANS>
    {
        /// <summary>
        /// Answer message code for a batch order; the constructor passes it to the base.
        /// </summary>
        public new const uint MSGCODE = 40014;

        /// <summary>
        /// Fills the shared static tag list once per type, under the collection's SyncRoot; the
        /// Count check stops a second fill from adding duplicate tags.
        /// </summary>
        static GroupTRDTradeOrderANS()
        {
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go first, so the answer's own fields start after them;
                    // BatchSerialNo is at index 5, matching its DataMember Order.
                    FieldTagNums.AddRange(GetBaseFieldTags());

                    // Order must line up with the StaticFields index used by each property:
                    // BatchSerialNo 5, OrderTime 6, FailCount 7, SuccessCount 8 and the detail
                    // group 9. Moving a tag here moves the data under a different property.
                    FieldTagNums.AddRange(new List<UInt16>()
                    {

                FieldNumbers.BatchSerialNo,
                FieldNumbers.OrderTime,
                FieldNumbers.FailCount,
                FieldNumbers.SuccessCount,
                FieldNumbers.GroupTradeOrderDetails,
                    });

                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public GroupTRDTradeOrderANS()
            : base(MSGCODE)
        {
        }

              /// <summary>
              /// Factory hook so the base can create a fresh answer of this exact type.
              /// </summary>
              protected override object NewObject()
        {
            return new GroupTRDTradeOrderANS();
        }


   		[DataMember(Order = 5, EmitDefaultValue = false)]
		/// <summary>
		/// 批量流水号
		///64位有符号整数。
		/// </summary>
		public Int64Field BatchSerialNo { get { return (Int64Field)StaticFields[5]; } set { base.SetStaticFieldValue(5, value); } }

		[DataMember(Order = 6, EmitDefaultValue = false)]
		/// <summary>
		/// 入表时间
		///64位整数
		/// </summary>
		public Int64Field OrderTime { get { return (Int64Field)StaticFields[6]; } set { base.SetStaticFieldValue(6, value); } }

		/// <summary>
		/// FailCount and SuccessCount are separate fields; nothing in this class checks that they
		/// add up to the number of detail entries.
		/// </summary>
		[DataMember(Order = 7, EmitDefaultValue = false)]
		/// <summary>
		/// 失败笔数
		///32位整数
		/// </summary>
		public Int32Field FailCount { get { return (Int32Field)StaticFields[7]; } set { base.SetStaticFieldValue(7, value); } }

		[DataMember(Order = 8, EmitDefaultValue = false)]
		/// <summary>
		/// 成功笔数
		///32位整数
		/// </summary>
		public Int32Field SuccessCount { get { return (Int32Field)StaticFields[8]; } set { base.SetStaticFieldValue(8, value); } }

		/// <summary>
		/// The group is stored as a whole object in StaticFields[9] rather than through
		/// SetStaticFieldValue.
		/// </summary>
		[DataMember(Order = 9, EmitDefaultValue = false)]
		/// <summary>
		/// 组合委托业务明细
		/// </summary>
		public GroupTradeOrderDetails GroupTradeOrderDetailsGroup { get { return (GroupTradeOrderDetails)StaticFields[9]; } set { StaticFields[9] = value; } }

		/// <summary>
		/// Per-order results of the batch; one GroupTradeOrderDetailsItem for each order reported
		/// back.
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
		public sealed class GroupTradeOrderDetails : Group<GroupTradeOrderDetails.GroupTradeOrderDetailsItem>
		{
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.GroupTradeOrderDetails;

			/// <summary>
			/// Creating an item here runs the item's static constructor, so its tag list is ready
			/// before the group is used.
			/// </summary>
			private static GroupTradeOrderDetailsItem item = new GroupTradeOrderDetailsItem();

		     [DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
		   public sealed class GroupTradeOrderDetailsItem : GroupItem<GroupTradeOrderDetailsItem>
		   {
				/// <summary>
				/// Item tags start at index 0, with no base tags. The order here is not the request
				/// item's order (SerialNo, ErrCode and ErrMsg come first), so a shared field such
				/// as ExchID sits at index 3 here but under a different index in the request; map
				/// fields by name, not by index.
				/// </summary>
				static GroupTradeOrderDetailsItem()
				{
					lock (((ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
					FieldTagNums.AddRange(new List<UInt16>()
						{

							FieldNumbers.SerialNo,
							FieldNumbers.ErrCode,
							FieldNumbers.ErrMsg,
							FieldNumbers.ExchID,
							FieldNumbers.RegID,
							FieldNumbers.InternalAcctId,
							FieldNumbers.OrderQty,
							FieldNumbers.StkID,
							FieldNumbers.BSType,
							FieldNumbers.OCFlag,
							FieldNumbers.MktOrderFlag,
							FieldNumbers.OrderTypeFlag,
							FieldNumbers.OrderTypeDetailFlag,
							FieldNumbers.OrderPrice,
							FieldNumbers.OrderTime,
							FieldNumbers.ByPatchSerialNo,
							FieldNumbers.StatusCode,
							FieldNumbers.OccurTime,
							FieldNumbers.F_MatchCondition,
							FieldNumbers.F_OrderPriceType,
							FieldNumbers.StopPrice,
						});
						}
					}
				}

     			/// <summary>
     			/// Per-order serial number; the batch-level number is BatchSerialNo on the message
     			/// itself.
     			/// </summary>
     			[DataMember(Order = 0, EmitDefaultValue = false)]
		/// <summary>
		/// 业务流水号
		///64位有符号整数。
		/// </summary>
		public Int64Field SerialNo { get { return (Int64Field)StaticFields[0]; } set { base.SetStaticFieldValue(0, value); } }

		[DataMember(Order = 1, EmitDefaultValue = false)]
		/// <summary>
		/// 错误代码
		///文本型
		/// </summary>
		public StringField ErrCode { get { return (StringField)StaticFields[1]; } set { base.SetStaticFieldValue(1, value); } }

		[DataMember(Order = 2, EmitDefaultValue = false)]
		/// <summary>
		/// 错误信息
		///文本型。
		/// </summary>
		public StringField ErrMsg { get { return (StringField)StaticFields[2]; } set { base.SetStaticFieldValue(2, value); } }

		[DataMember(Order = 3, EmitDefaultValue = false)]
		/// <summary>
		/// 市场代码
		///1沪A
		///2沪B
		///3深A
		///4深B
		///5三板A
		///6三板B
		///7基金
		///8美股
		///9港股
		///B新三板
		/// </summary>
		public CharField ExchID { get { return (CharField)StaticFields[3]; } set { base.SetStaticFieldValue(3, value); } }

		[DataMember(Order = 4, EmitDefaultValue = false)]
		/// <summary>
		/// 股东账户
		///文本型
		/// </summary>
		public StringField RegID { get { return (StringField)StaticFields[4]; } set { base.SetStaticFieldValue(4, value); } }

		[DataMember(Order = 5, EmitDefaultValue = false)]
		/// <summary>
		/// 内部资金账户标识
		///64位有符号整数
		/// </summary>
		public Int64Field InternalAcctId { get { return (Int64Field)StaticFields[5]; } set { base.SetStaticFieldValue(5, value); } }

		[DataMember(Order = 6, EmitDefaultValue = false)]
		/// <summary>
		/// 委托数量
		///64位有符号整数
		/// </summary>
		public Int64Field OrderQty { get { return (Int64Field)StaticFields[6]; } set { base.SetStaticFieldValue(6, value); } }

		[DataMember(Order = 7, EmitDefaultValue = false)]
		/// <summary>
		/// 证券代码
		///字符型
		/// </summary>
		public StringField StkID { get { return (StringField)StaticFields[7]; } set { base.SetStaticFieldValue(7, value); } }

		[DataMember(Order = 8, EmitDefaultValue = false)]
		/// <summary>
		/// 买卖方向
		///1-买
		///2-卖
		///8：申赎
		///F：基金质押入库
		///G：基金质押提出
		///3-新股申购
		///Z-撤销
		///6-强增
		///7-强减
		///C-配股申购
		///9-预受要约
		///S-预出售要约
		///U-要约解除
		///s-多方向预卖出（释放个人缴款证券）
		///h-批量撤单
		///8-非交易基金转托管
		///d-配主购
		///D-配转债
		///Y-新股申购缴款类业务
		///e-新股发售资金预冻结
		///E-新股发售资金划拨
		///f-基金定价申购
		///g-特殊流程回购
		/// </summary>
		public CharField BSType { get { return (CharField)StaticFields[8]; } set { base.SetStaticFieldValue(8, value); } }

		[DataMember(Order = 9, EmitDefaultValue = false)]
		/// <summary>
		/// 开平标志
		///默认“0”
		///0-普通
		///1-开仓
		///3-平仓
		///4-代投
		///b-货基支付
		///c-打新预冻结
		/// </summary>
		public CharField OCFlag { get { return (CharField)StaticFields[9]; } set { base.SetStaticFieldValue(9, value); } }

		[DataMember(Order = 10, EmitDefaultValue = false)]
		/// <summary>
		/// 市价委托标志
		///默认‘0’
		///0-限价委托1-本方最优2-对手最优3-本方第一
		///4-对手第一5-市价转限价6-市价剩转限价7-否决剩转市价8-FOK限价9-IOC市价
		///A-OMO质押品入出库
		/// </summary>
		public CharField MktOrderFlag { get { return (CharField)StaticFields[10]; } set { base.SetStaticFieldValue(10, value); } }

		[DataMember(Order = 11, EmitDefaultValue = false)]
		/// <summary>
		/// 委托类型
		///文本型
		///A1：增发B1：送股D1：转托管D2：股票转入G1：债券买卖G2：债券质押G3：债券入库G4：债券拆分G5：债券合并J1：基金申购J2：基金赎回J3：基金认购J4：基金份额转换J5：基金非交易转托管J6：基金非交易转账J7：基金开放日常申购J8：基金开放日常赎回J9：基金定价申购JA：基金定投申购JB：基金定投赎回JC：基金分红JD：基金拆分合并RA：备付金存入RB：备付金取出RQB：质押入库，报价回购RZB：质押出库，终止回购D3：股票转出O1：B股解码签名O2：B股解码签名，跨营业部撤单O3：B股解码签名，跨营业部转托管P1：期权行权P2：期权备兑P3：期权备兑解锁P4：期权行权指派P5：期权双向指派N1：场内网上竞价交易，竞价买入N2：场内网上竞价交易，竞价卖出N3：场内网上竞价交易，委托成交N4：场内网上竞价交易，撤单N5：场内网上竞价交易，返权N6：场内非固定价格交易，协议转让，成交申报L1：国债逆回购
		/// </summary>
		public StringField OrderTypeFlag { get { return (StringField)StaticFields[11]; } set { base.SetStaticFieldValue(11, value); } }

		[DataMember(Order = 12, EmitDefaultValue = false)]
		/// <summary>
		/// 委托类型明细
		///文本型，
		/// </summary>
		public StringField OrderTypeDetailFlag { get { return (StringField)StaticFields[12]; } set { base.SetStaticFieldValue(12, value); } }

		[DataMember(Order = 13, EmitDefaultValue = false)]
		/// <summary>
		/// 委托价格
		///浮点数
		/// </summary>
		public DoubleField OrderPrice { get { return (DoubleField)StaticFields[13]; } set { base.SetStaticFieldValue(13, value); } }

		/// <summary>
		/// Same field number as the message-level OrderTime, but this one is held per order at item
		/// index 14.
		/// </summary>
		[DataMember(Order = 14, EmitDefaultValue = false)]
		/// <summary>
		/// 委托时间
		///64位有符号整数
		/// </summary>
		public Int64Field OrderTime { get { return (Int64Field)StaticFields[14]; } set { base.SetStaticFieldValue(14, value); } }

		[DataMember(Order = 15, EmitDefaultValue = false)]
		/// <summary>
		/// 委托批量流水号
		///64位有符号整数
		/// </summary>
		public Int64Field ByPatchSerialNo { get { return (Int64Field)StaticFields[15]; } set { base.SetStaticFieldValue(15, value); } }

		[DataMember(Order = 16, EmitDefaultValue = false)]
		/// <summary>
		/// 状态代码
		///文本型
		/// </summary>
		public StringField StatusCode { get { return (StringField)StaticFields[16]; } set { base.SetStaticFieldValue(16, value); } }

		[DataMember(Order = 17, EmitDefaultValue = false)]
		/// <summary>
		/// 入表时间
		///64位整数
		/// </summary>
		public Int64Field OccurTime { get { return (Int64Field)StaticFields[17]; } set { base.SetStaticFieldValue(17, value); } }

		[DataMember(Order = 18, EmitDefaultValue = false)]
		/// <summary>
		/// 委托成交条件
		///文本行
		///1FAS(FillAndStore)
		///现价成交，不成则记录
		///2FOK(FillOrKill)
		///现价全部成交，不成则撤销
		///3IOC(ImmediatelyOrCancel)
		///现价成交剩余撤销
		///4AON(AllOrNone)
		///现价全部成交，不成则记录
		/// </summary>
		public StringField F_MatchCondition { get { return (StringField)StaticFields[18]; } set { base.SetStaticFieldValue(18, value); } }

		[DataMember(Order = 19, EmitDefaultValue = false)]
		/// <summary>
		/// 委托价格方式
		///文本行
		///0订单就是限价委托，使用初始价格发送。
		///1限价值比较高。 1代表买入大于初始价格，卖出小于初始价格。现在没使用。带进来的初始价格都是没有使用的。
		///2相反。
		///3市价比较高。3代表买入大于市场最佳价格，卖出比市场最佳价格底。
		///4相反。
		///5stop order by sell。120转换数据处理时，初始价格就是最高价格。卖出条件：高于设定值，立即成交。买入条件：买入后累加最高价，比最高价低超过设定点数时，市价卖出。
		///6stop order by buy。120转换数据处理时，初始价格就是最低价格。买入条件：低于设定值，立即成交。卖出条件：卖出后并记录最低价，比最低价高超过设定点数时，市价买入。
		///7Iceberg。暂时没实现。
		/// </summary>
		public StringField F_OrderPriceType { get { return (StringField)StaticFields[19]; } set { base.SetStaticFieldValue(19, value); } }

		[DataMember(Order = 20, EmitDefaultValue = false)]
		/// <summary>
		/// 止损价格
		///浮点数
		/// </summary>
		public DoubleField StopPrice { get { return (DoubleField)StaticFields[20]; } set { base.SetStaticFieldValue(20, value); } }

		/// <summary>
		/// Every result entry carries the parent group's tag.
		/// </summary>
		public GroupTradeOrderDetailsItem() : base(GroupTradeOrderDetails.TAGNUM)
		{
		}

		/// <summary>
		/// Returns the nested answer item type by its full name so the factory builds a result
		/// entry, not a request entry.
		/// </summary>
		protected override object NewObject()
		{
			return new GroupTRDTradeOrderANS.GroupTradeOrderDetails.GroupTradeOrderDetailsItem();
		}
		   }
			/// <summary>
			/// Passes this group's tag to the base.
			/// </summary>
			public GroupTradeOrderDetails() : base(TAGNUM)
			{
			}

			protected override object NewObject()
			{
				return new GroupTradeOrderDetails();
			}
		}

    }
}
