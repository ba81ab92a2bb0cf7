/*
 * Adds the stock market value to a history summary and sets TotalAsset to market value plus
 * CurrentAmt, for example 8000 + 2000 = 10000.
 */
using Cubic.AssetReportWindow.History;
using Protocol;
namespace Cubic.AssetReportWindow.History.Accounts.Stock
{
	internal sealed class SHistoryAssetSummary : HistoryAssetSummary
	{
		public double StkValue
		{
			get;
			private set;
		}
		internal SHistoryAssetSummary(QRYHisAssetInfoANS.HisAcctAssetGroup.HisAcctAssetGroupItem item) : base(item)
		{
			this.StkValue = (double)item.StkValue;
			this.TotalAsset = this.StkValue + this.CurrentAmt;
		}
	}
}
