using Cubic.Quotation;

namespace Cubic.Account.Position
{
    /// <summary>
    /// Option 相关持仓
    /// </summary>
    public interface IOptionPosition
    {
        /// <summary>
        /// 取得期权持仓情况
        /// </summary>
        /// <param name="stkid">成份股持仓对应的期权</param>
        /// <param name="bstype">成份股买卖方向 Buy 存在CALL, Sell 存在PUT</param>
        /// <returns></returns>
        OPositionRecord GetOptionRecord(string stkid, char exch, string regid, char bstype, F_HedgeFlag f_hf=null);

        /// <summary>
        /// Buy/sell position lookup for the option tied to a component stock; the hedge flag may be
        /// left null.
        /// </summary>
        OBSPositionRecord GetOptionBSRecord(string stkid, char exch, string regid, F_HedgeFlag f_hf=null);

    }
}
