namespace Cubic.Quotation
{
    /// <summary>
    /// The quote fields the ETF basket (099 ETFBasket) subscribes under its own names.
    /// </summary>
    public static class CUSTSymbolFields
    {
        /// <summary>证券交易状态</summary>
        public static readonly SymbolField SecurityTradingStatus = SymbolField.TradeStatus;

        /// <summary>可交易的IOPV参考值</summary>
        public static readonly SymbolField TradableIOPVRefer = SymbolField.IOPV;

        /// <summary>现金替代标志参考(停牌)</summary>
        public static readonly SymbolField ReplaceFlagRefer = SymbolField.SuspendedFlag;

        /// <summary>行情更新(最新价)</summary>
        public static readonly SymbolField UpdateMk = SymbolField.KnockPrice;
    }
}
