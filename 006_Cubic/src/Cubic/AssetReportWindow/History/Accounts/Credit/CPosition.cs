/*
 * Turns a credit account's position items from a history reply into CPositionRecord objects and
 * defines how they are exported. The base Update calls CreateRecord once per item and keeps the
 * non-null results. The static column array and FillRowFromRecord give twelve export columns that
 * must stay in matching order.
 */
using System;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.History.Quotation;
using Cubic.GlobalInfo;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.AssetReportWindow.History.Accounts.Credit
{
    /// <summary>
    /// 信用账户持仓
    /// </summary>
    internal sealed class CPosition : HistoryPositionBase<CPositionRecord>
    {
        /// <summary>
        /// "C" becomes PositionTypeName in the base class.
        /// </summary>
        internal CPosition()
            : base("C")
        {
        }

        /// <summary>
        /// 更新信用持仓
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override CPositionRecord CreateRecord(QRYHisAssetInfoANS.HisAcctPositionGroup.HisAcctPositionGroupItem item)
        {
            // Returning null makes the base Update skip this item instead of storing it.
            if (item == null)
            {
                return null;
            }
            // The record constructor also resolves Symbol from the exchange, code and name, and
            // both the symbol filter and AllSymbols in the base class rely on it.
            CPositionRecord record = new CPositionRecord(DateTimeHelper.ToDateTime((long)item.OccurTime), (char)item.ExchID, (string)item.StkID,
                                                            (string)item.StkName)
            {
                // The open and close fees are kept on the record but have no column in the export
                // below.
                BSType = (char)item.BSType,
                CurrentQty = (long)item.CurrentQty,
                UsableQty = (long)item.UsableQty,
                StkValue = (double)item.StkValue,
                TDTotalOpenQty = (long)item.TDTotalOpenQty,
                TDTotalOpenAmt = (double)item.TDTotalOpenAmt,
                TDTotalOpenFee = (double)item.TDTotalOpenFee,
                TDTotalCloseQty = (long)item.TDTotalCloseQty,
                TDTotalCloseAmt = (double)item.TDTotalCloseAmt,
                TDTotalCloseFee = (double)item.TDTotalCloseFee
            };

            return record;
        }

        /// <summary>
        /// 取得导出信用持仓表格
        /// </summary>
        /// <returns></returns>
        protected override Column[] GetExportTableColumns()
        {
            // The same static array instance is returned on every call.
            return columns;
        }

        /// <summary>
        /// 信用账户持仓表格
        /// </summary>
        private static readonly Column[] columns = new[] { new Column("时间"), new Column("市场"), new Column("证券代码"), 
                                                           new Column("证券名称"), new Column("方向"), new Column("持仓总数"), 
                                                           new Column("可用数"), new Column("买入数"), new Column("买入金额\t"),
                                                           new Column("卖出数"), new Column("卖出金额\t"),new Column("市值")};

        /// <summary>
        /// 信用账户记录值
        /// </summary>
        /// <param name="row">接收的目标表格</param>
        /// <param name="record">持仓记录</param>
        protected override void FillRowFromRecord(Row row, CPositionRecord record)
        {
            // A null record leaves the row empty, and a null row throws only when a record is
            // present.
            if (record == null)
            {
                return;
            }
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }
            row[0] = record.Date.ToString("yyyy-MM-dd");
            // The exchange char is shown as the text that GlobalConst maps it to under "ExchID",
            // not as the raw char.
            row[1] = GlobalConst.TransGlobalConstById("ExchID", record.ExchID.ToString());
            row[2] = record.Code;
            row[3] = record.Name;
            // The buy/sell flag is exported as its raw char without translation.
            row[4] = record.BSType.ToString();
            // Quantities use "N0", which groups digits and drops decimals (1500 becomes 1,500
            // under comma grouping). Amounts and the market value use "N2".
            row[5] = record.CurrentQty.ToString("N0");
            row[6] = record.UsableQty.ToString("N0");
            row[7] = record.TDTotalOpenQty.ToString("N0");
            row[8] = record.TDTotalOpenAmt.ToString("N2");
            row[9] = record.TDTotalCloseQty.ToString("N0");
            row[10] = record.TDTotalCloseAmt.ToString("N2");
            row[11] = record.StkValue.ToString("N2");
        }
    }
}
