/*
 * Account categories an account-ID display can be limited to, from single kinds up to ALL,
 * numbered 0 to 8.
 */
namespace PairsTradingWindow.Control
{
    /// <summary>
    /// 账号显示模式，可选：股票/期货/信用账户/法人信用账户/股票期权/股票指数期权等。
    /// </summary>
    public enum AcctIDDisplayMode
    {
        StockMode=0,
        FutureMode=1,
        CreditMode=2,
        LegalCreditMode=3,
        StockOption=4,
        StockIndexOption=5,
        AllOption=6,
        LegalStockOption=7,
        ALL = 8,
    }
}
