/*
 * Futures daily summary that adds the margin in use and sets TotalAsset from it and the current
 * funds.
 */
using Protocol;

namespace Cubic.AssetReportWindow.History.Accounts.Future
{
    internal sealed class FHistoryAssetSummary : HistoryAssetSummary
    {
        internal FHistoryAssetSummary(QRYHisAssetInfoANS.HisAcctAssetGroup.HisAcctAssetGroupItem item)
            : base(item)
        {
            MarginUsedAmt = (double)item.MarginUsedAmt;
            // For example, margin of 300 plus current funds of 700 gives a TotalAsset of 1000, and
            // usable funds are not added.
            this.TotalAsset = this.MarginUsedAmt + this.CurrentAmt;
        }

        /// <summary>
        /// 保证金占用 
        /// </summary>
        public double MarginUsedAmt { get; private set; }
    }
}
