/*
 * Stock history account. It builds a date-range query for the account, turns the answer's asset
 * group into SHistoryAssetSummary rows, and hands the position group to its single SPosition.
 * Summaries export as a five-column table whose headers match row indexes 0 to 4. GetQueryMessage,
 * UpdateInfo and the export hooks are HistoryAssetBase overrides.
 */
using QuadeRia.Common.Helpers;
using Cubic.AssetReportWindow.Core;
using Cubic.Account;
using Protocol;
using QUABETRO;
using System;

namespace Cubic.AssetReportWindow.History.Accounts.Stock
{
	internal sealed class SAccount : HistoryAssetBase<SAccountInfo, SHistoryAssetSummary>
	{
		private readonly SPosition Position = new SPosition();
		private static readonly Column[] columns = new Column[]
		{
			new Column("时间"),
			new Column("总资产"),
			new Column("资金余额"),
			new Column("可用资金"),
			new Column("证券市值")
		};
		internal SAccount(SAccountInfo acct) : base(AccountTypeInfo.SAccount, acct)
		{
			// The one SPosition is added to the base positions list at construction, so it is
			// present before any query.
			this.positions.Add(this.Position);
		}
		protected override void UpdateInfo(QRYHisAssetInfoANS ans)
		{
			// Summaries and the selection are reset first. A null answer or a missing asset group
			// therefore leaves an empty list and no selection rather than earlier rows.
			this.summaries.Clear();
			this.SelectedSummary = null;
			if (ans != null)
			{
				if (ans.HisAcctAssetGroupGroup != null)
				{
					foreach (QRYHisAssetInfoANS.HisAcctAssetGroup.HisAcctAssetGroupItem item in ans.HisAcctAssetGroupGroup)
					{
						this.summaries.Add(new SHistoryAssetSummary(item));
					}
				}
				// Positions are updated only for a non-null answer; a null answer keeps the
				// previous position records.
				this.Position.Update(ans.HisAcctPositionGroupGroup);
			}
		}
		protected override QRYHisAssetInfoREQ GetQueryMessage(DateTime begin, DateTime end)
		{
			// Both dates are reduced to date integers through DateToInt and sent with the
			// account's internal id.
			return new QRYHisAssetInfoREQ
			{
				BeginDate = (Int64Field)begin.DateToInt(),
				EndDate = (Int64Field)end.DateToInt(),
				InternalAcctId = (Int64Field)this.Account.InternalAcctId
			};
		}
		protected override Column[] GetSummaryExportTableColumns()
		{
			return SAccount.columns;
		}
		protected override void FillRowFromRecord(Row row, SHistoryAssetSummary record)
		{
			if (record != null)
			{
				if (row == null)
				{
					throw new ArgumentNullException("row");
				}
				row[0] = record.Date.ToString("yyyy-MM-dd");
				row[1] = record.TotalAsset.ToString("N2");
				row[2] = record.CurrentAmt.ToString("N2");
				row[3] = record.UsableAmt.ToString("N2");
				row[4] = record.StkValue.ToString("N2");
			}
		}
	}
}
