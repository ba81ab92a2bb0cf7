using Cubic.Quotation;

namespace Cubic.Account
{
    /// <summary>
    /// 期权保证金计算器
    /// </summary>
    public interface IOptionMargin
    {
        /// <summary>
        /// 按照一定的合约计算次数，返回总的保证金
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="Qty"></param>
        /// <returns></returns>
        double GetOptionMarginUsedAmt(CNOSymbol symbol, long Qty);

        /// <summary>
        /// 取得期权成份股部分保证金
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
         double GetDummyValue(CNOSymbol symbol);
    }

}
