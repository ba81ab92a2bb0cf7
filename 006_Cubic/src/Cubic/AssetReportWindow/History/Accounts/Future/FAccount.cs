/*
 * Futures counterpart of the credit account history. Request and reply handling are the same, but
 * the summaries are FHistoryAssetSummary objects carrying the margin in use. The constructor
 * registers FPosition as the position that receives records and date filtering. The static columns
 * and FillRowFromRecord define the five summary export columns in matching order.
 */
using System;
using Cubic.Account;
using Cubic.AssetReportWindow.Core;
using Protocol;
using QuadeRia.Common.Helpers;

namespace Cubic.AssetReportWindow.History.Accounts.Future
{
    internal sealed class FAccount : HistoryAssetBase<FAccountInfo, FHistoryAssetSummary>
    {
        private readonly FPosition FPosition = new FPosition();
        private readonly FOPosition FOPosition = new FOPosition();

        internal FAccount(FAccountInfo acct)
            : base(AccountTypeInfo.FAccount, acct)
        {
            // Only positions in this list are refiltered when a summary is selected and are
            // exported with the current summary.
            positions.Add(FPosition);
        }

        protected override void UpdateInfo(QRYHisAssetInfoANS ans)
        {
            // Resetting SelectedSummary before the refill clears each registered position's
            // FilterDate, because the old selection belongs to the discarded summaries.
            this.summaries.Clear();
            this.SelectedSummary = null;
            // A null reply leaves the summaries empty while FPosition keeps the records from its
            // previous update.
            if (ans != null)
            {
                if (ans.HisAcctAssetGroupGroup != null)
                {
                    foreach (QRYHisAssetInfoANS.HisAcctAssetGroup.HisAcctAssetGroupItem item in ans.HisAcctAssetGroupGroup)
                    {
                        this.summaries.Add(new FHistoryAssetSummary(item));
                    }
                }
                this.FPosition.Update(ans.HisAcctPositionGroupGroup);
            }
        }

        /// <summary>
        /// The request carries begin and end converted by DateToInt plus the account's internal id.
        /// </summary>
        protected override QRYHisAssetInfoREQ GetQueryMessage(DateTime begin, DateTime end)
        {
            return new QRYHisAssetInfoREQ()
            {
                BeginDate = DateTimeHelper.DateToInt(begin),
                EndDate = DateTimeHelper.DateToInt(end),
                InternalAcctId = this.Account.InternalAcctId
            };
        }

        private static readonly Column[] columns = new[] { new Column("时间"), new Column("总资产"), 
                                                     new Column("资金余额"), new Column("可用资金"), 
                                                     new Column("保证金占用")};

        protected override Column[] GetSummaryExportTableColumns()
        {
            return columns;
        }

        /// <summary>
        /// A null record returns early with the row untouched, and a null row throws only when a
        /// record is present.
        /// </summary>
        protected override void FillRowFromRecord(Row row, FHistoryAssetSummary record)
        {
            if (record == null)
            {
                return;
            }
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }
            row[0] = record.Date.ToString("yyyy-MM-dd");
            row[1] = record.TotalAsset.ToString("N2");
            row[2] = record.CurrentAmt.ToString("N2");
            row[3] = record.UsableAmt.ToString("N2");
            // Index 4 is the margin in use and matches the fifth header in columns.
            row[4] = record.MarginUsedAmt.ToString("N2");
        }
    }
}
