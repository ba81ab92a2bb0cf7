/*
 * Holds a credit account's asset history. The constructor registers one CPosition with the base
 * class, and UpdateInfo rebuilds the daily summaries and that position's records from a
 * QRYHisAssetInfoANS reply. GetQueryMessage builds the request that the base Query methods send
 * for a date range. The static column array and FillRowFromRecord together define one summary
 * export row, so their column orders must match.
 */
using System;
using Cubic.Account;
using Cubic.AssetReportWindow.Core;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.AssetReportWindow.History.Accounts.Credit
{
    /// <summary>
    /// 信用账户
    /// </summary>
    internal sealed class CAccount : HistoryAssetBase<CAccountInfo, CHistoryAssetSummary>
    {
        private readonly CPosition Position = new CPosition();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="acct"></param>
        internal CAccount(CAccountInfo acct)
            : base(AccountTypeInfo.CAccount, acct)
        {
            // Only positions in the base list get refiltered when SelectedSummary changes and get
            // exported with the current summary.
            positions.Add(Position);
        }

        /// <summary>
        /// 更新账户信息
        /// </summary>
        /// <param name="ans"></param>
        protected override void UpdateInfo(QRYHisAssetInfoANS ans)
        {
            // Old summaries are dropped before the refill. SelectedSummary is reset because it may
            // point at a discarded summary, and the reset also clears FilterDate on every
            // registered position.
            summaries.Clear();
            SelectedSummary = null;
            // With a null reply the summaries stay empty, but Position keeps the records from the
            // previous reply because Update is skipped.
            if (ans != null)
            {
                if (ans.HisAcctAssetGroupGroup != null)
                {
                    foreach (QRYHisAssetInfoANS.HisAcctAssetGroup.HisAcctAssetGroupItem item in ans.HisAcctAssetGroupGroup)
                    {
                        summaries.Add(new CHistoryAssetSummary(item));
                    }
                }
                // Update accepts a null group and then just clears the position's records.
                Position.Update(ans.HisAcctPositionGroupGroup);
            }
        }

        /// <summary>
        /// 得到资产信息查询
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        protected override QRYHisAssetInfoREQ GetQueryMessage(DateTime begin, DateTime end)
        {
            // Begin and end go through DateTimeHelper.DateToInt, and the account is identified by
            // its InternalAcctId.
            return new QRYHisAssetInfoREQ()
            {
                BeginDate = DateTimeHelper.DateToInt(begin),
                EndDate = DateTimeHelper.DateToInt(end),
                InternalAcctId = Account.InternalAcctId
            };
        }

        /// <summary>
        /// 获取账户导出表头
        /// </summary>
        /// <returns></returns>
        protected override Column[] GetSummaryExportTableColumns()
        {
            return columns;
        }

        /// <summary>
        /// 账户表头
        /// </summary>
        private static readonly Column[] columns = new[] { new Column("时间"), new Column("总资产"), new Column("资金余额"), 
                                                           new Column("可用资金"), new Column("证券市值") };

        /// <summary>
        /// 账户资产信息存储
        /// </summary>
        /// <param name="row">目标表格</param>
        /// <param name="record">源数据</param>
        protected override void FillRowFromRecord(Row row, CHistoryAssetSummary record)
        {
            // A null record leaves the row's cells unset. The record check comes first, so a null
            // row only throws when there is a record.
            if (record == null)
            {
                return;
            }
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }
            // Indexes 0 to 4 follow the columns array. "N2" gives two decimals with the current
            // culture's grouping, e.g. 12345.678 becomes 12,345.68 under comma grouping.
            row[0] = record.Date.ToString("yyyy-MM-dd");
            row[1] = record.TotalAsset.ToString("N2");
            row[2] = record.CurrentAmt.ToString("N2");
            row[3] = record.UsableAmt.ToString("N2");
            row[4] = record.StkValue.ToString("N2");
        }
    }
}
