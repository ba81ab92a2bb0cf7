/*
 * Abstract quotation source that resolves a server code to its symbol data.
 */
namespace StrategyTrade.Interfaces
{
    /// <summary>
    /// 行情中心基类
    /// </summary>
    public abstract class QuotationBase
    {
        public abstract SymbolInfoBase GetSymbol(string serverCode);
    }
}
