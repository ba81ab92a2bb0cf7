/*
 * Credit-account daily summary that adds the security market value and derives TotalAsset from it.
 */
using Protocol;

namespace Cubic.AssetReportWindow.History.Accounts.Credit
{
    /// <summary>
    /// 信用账户历史资产信息
    /// </summary>
    internal sealed class CHistoryAssetSummary : HistoryAssetSummary
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="item"></param>
        internal CHistoryAssetSummary(QRYHisAssetInfoANS.HisAcctAssetGroup.HisAcctAssetGroupItem item)
            : base(item)
        {
            StkValue = (double)item.StkValue;
            // StkValue has to be set before this sum. For example, a value of 800 plus current
            // funds of 200 gives a TotalAsset of 1000, and usable funds are not added.
            this.TotalAsset = this.StkValue + this.CurrentAmt;
        }

        /// <summary>
        /// 证券市值 
        /// </summary>
        public double StkValue { get; private set; }
    }
}
