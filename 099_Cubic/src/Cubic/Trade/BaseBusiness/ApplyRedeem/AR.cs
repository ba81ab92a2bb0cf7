namespace Cubic.Trade.BaseBusiness.ApplyRedeem
{
    /// <summary>
    /// 申赎类型
    /// </summary>
    public enum AR
    {
        /// <summary>
        /// 申购
        /// </summary>
        Apply,
        /// <summary>
        /// 赎回
        /// </summary>
        Redeem
    }
}
