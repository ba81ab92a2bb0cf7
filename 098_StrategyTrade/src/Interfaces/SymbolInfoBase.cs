namespace StrategyTrade.Interfaces
{
    /// <summary>
    /// 行情产品类基类
    /// </summary>
    public abstract class SymbolInfoBase
    {
        /// <summary>
        /// 定义产品ID
        /// </summary>
        public abstract string ServerCode { get; }

        /// <summary>
        /// 交易所Id
        /// </summary>
        public abstract char ExchId { get; }

        /// <summary>
        /// 最新价
        /// </summary>
        public abstract double KnockPrice { get; }

        /// <summary>
        /// 小数点位数
        /// </summary>
        public abstract int Decimal { get; }

        /// <summary>
        /// 委托价格最小单位
        /// </summary>
        public abstract double OrderPriceUnit { get; }

        /// <summary>
        /// 委托上限价格
        /// </summary>
        public abstract double MaxOrderPrice { get; }

        /// <summary>
        /// 委托下限价格
        /// </summary>
        public abstract double MinOrderPrice { get; }

        /// <summary>
        /// 股票/期权股份下限  买入  ETF基金/可转债基金/国债逆回购下限  买入
        /// </summary>
        public abstract long LowBuyQtyLimit { get; }

        /// <summary>
        /// 股票/期权股份下限  卖出 ETF基金/可转债基金/国债逆回购下限  卖出
        /// </summary>
        public abstract long LowSellQtyLimit { get; }

        /// <summary>
        /// 股票/期权股份上限  买入  ETF基金/可转债基金/国债逆回购上限  买入
        /// </summary>
        public abstract long HighBuyQtyLimit { get; }

        /// <summary>
        /// 股票/期权股份上限  卖出 ETF基金/可转债基金/国债逆回购上限  卖出
        /// </summary>
        public abstract long HighSellQtyLimit { get; }

        /// <summary>
        /// 限价申报数量上限
        /// </summary>
        public abstract int MaxLimitOrderQty { get; }

        /// <summary>
        /// 限价申报数量下限
        /// </summary>
        public abstract int MinLimitOrderQty { get; }

        /// <summary>
        /// 市价申报数量上限
        /// </summary>
        public abstract int MaxMarketOrderQty { get; }

        /// <summary>
        /// 市价申报数量下限
        /// </summary>
        public abstract int MinMarketOrderQty { get; }

        #region 盘口价格

        /// <summary>
        /// 买价1
        /// </summary>
        public abstract double BuyPrice1 { get; }

        /// <summary>
        /// 买价2
        /// </summary>
        public abstract double BuyPrice2 { get; }

        /// <summary>
        /// 买价3
        /// </summary>
        public abstract double BuyPrice3 { get; }

        /// <summary>
        /// 买价4
        /// </summary>
        public abstract double BuyPrice4 { get; }

        /// <summary>
        /// 买价5
        /// </summary>
        public abstract double BuyPrice5 { get; }

        /// <summary>
        /// 买价6
        /// </summary>
        public abstract double BuyPrice6 { get; }

        /// <summary>
        /// 买价7
        /// </summary>
        public abstract double BuyPrice7 { get; }

        /// <summary>
        /// 买价8
        /// </summary>
        public abstract double BuyPrice8 { get; }

        /// <summary>
        /// 买价9
        /// </summary>
        public abstract double BuyPrice9 { get; }

        /// <summary>
        /// 买价10
        /// </summary>
        public abstract double BuyPrice10 { get; }

        /// <summary>
        /// 卖价1
        /// </summary>
        public abstract double SellPrice1 { get; }

        /// <summary>
        /// 卖价2
        /// </summary>
        public abstract double SellPrice2 { get; }

        /// <summary>
        /// 卖价3
        /// </summary>
        public abstract double SellPrice3 { get; }

        /// <summary>
        /// 卖价4
        /// </summary>
        public abstract double SellPrice4 { get; }

        /// <summary>
        /// 卖价5
        /// </summary>
        public abstract double SellPrice5 { get; }

        /// <summary>
        /// 卖价6
        /// </summary>
        public abstract double SellPrice6 { get; }

        /// <summary>
        /// 卖价7
        /// </summary>
        public abstract double SellPrice7 { get; }

        /// <summary>
        /// 卖价8
        /// </summary>
        public abstract double SellPrice8 { get; }

        /// <summary>
        /// 卖价9
        /// </summary>
        public abstract double SellPrice9 { get; }

        /// <summary>
        /// 卖价10
        /// </summary>
        public abstract double SellPrice10 { get; }

        #endregion

        /// <summary>
        /// 证券产品类别
        /// </summary>
        public abstract SymbolType SymbolType { get; }
    }
}
