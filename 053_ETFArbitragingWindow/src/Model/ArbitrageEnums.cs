/*
 * Arbitrage direction, the stages of one arbitrage run, and the kinds of operation that an
 * operation record logs.
 */
namespace ETFArbitragingWindow.Model
{
    /// <summary>
    /// 套利方向：溢价（买股票篮子、申购、卖基金）或折价（买基金、赎回、卖股票篮子）
    /// </summary>
    public enum DPFlag
    {
        PurchaseETF,
        Discount
    }

    /// <summary>
    /// 操作阶段，按执行顺序声明（Arbitrage 按大小比较阶段）
    /// </summary>
    public enum OptStatus
    {
        /// <summary>
        /// NotOpt comes first, so each started stage compares greater.
        /// </summary>
        NotOpt,
        Buying,
        BuyCompleted,
        PurchasingOrRedeeming,
        PurchasOrRedeemCompleted,
        Selling,
        AllCompleted
    }

    /// <summary>
    /// 操作记录的操作
    /// </summary>
    public enum Operating
    {
        BuyStock,
        SellStock,
        BuyFund,
        SellFund,
        Subscribe,
        Redemption
    }
}
