using Cubic.Quotation;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// One row per strike price. CallSymbol or PutSymbol is null when no contract of that kind
    /// exists at the strike.
    /// </summary>
    public class OptionListData
    {
        /// <summary>
        /// 执行价
        /// </summary>
        public double ExecPrice { get; set; }

        /// <summary>
        /// 认购合约
        /// </summary>
        public CNOSymbol CallSymbol { get; set; }

        /// <summary>
        /// 认沽合约
        /// </summary>
        public CNOSymbol PutSymbol { get; set; }

    }
}
