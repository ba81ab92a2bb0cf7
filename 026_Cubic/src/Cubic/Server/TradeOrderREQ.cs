using System;

namespace Cubic.Server
{
    /// <summary>
    /// 交易指令请求消息。
    /// </summary>
    /// <remarks>
    ///应答消息：加入或删除订单的应答消息，包括频率控制、业务错误和服务器错误等信息。
    /// </remarks>
    public class TradeOrderREQ : MessageBase
    {
        /// <summary>
        /// 消息号 2001:股票委托
        /// </summary>
        public const UInt32 MSGCODE = 2001;

        /// <summary>
        /// 交易所代码(必填)
        /// </summary>
        /// <remarks>
        /// 1: 上海 2：深圳 3：中金的SSE现货市场 4：中金的CF期货市场
        /// </remarks>
        public Char ExchId { get; set; }
        /// <summary>
        /// 证券代码(必填)
        /// </summary>
        public string StkId { get; set; }
        /// <summary>
        /// 资金账户(必填)
        /// </summary>
        /// <remarks>
        /// 例如：01234567
        /// </remarks>
        public string AcctId { get; set; }
        /// <summary>
        /// 账户属性(必填)
        /// </summary>
        /// <remarks>
        /// 0：投机 1：套期保值 2：套利
        /// </remarks>
        public Char AcctAttribute { get; set; }
        /// <summary>
        /// 买卖标志(必填)
        /// </summary>
        /// <remarks>
        /// 1：买 2：卖
        /// </remarks>
        public Char BSFlag { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public Int64 OrderQty { get; set; }
        /// <summary>
        /// 委托价格类型
        /// </summary>
		public Char OrderPriceType { get; set; }

		/// <summary>
		/// 委托价格
		/// </summary>
		/// <remarks>
		/// 若是市价委托，则为0，可以从FIXQut查看。
		/// </remarks>
		public Double OrderPrice { get; set; }
		/// <summary>
		/// 加入市场队尾标志
		/// </summary>
		/// <remarks>
		/// '0'：是 '1'：否 股票 期货 ETF的买卖都是否
		/// 期货期权平仓区分上海保证金与非上海保证金
		/// </remarks>
		public Char MarketOrderFlag { get; set; }

		/// <summary>
		///开平标志（期货期权内部区分开仓0与平仓1）  股票ETF都为0，期货期权根据OCFlag判断
		/// </summary>
		/// <remarks>
		/// '0'：开仓
		/// '1'：平仓 
		/// '2'：强平
		/// '3'：平今
		/// '4'：平昨
		/// </remarks>
		public Char OCFlag { get; set; }

		/// <summary>
		/// Code 2001. The reply is TradeOrderANS, code 2002.
		/// </summary>
		public TradeOrderREQ()
            : base(MSGCODE)
        {
        }
    }
}
