/*
 * Turns history position items from the asset query answer into FOPositionRecord objects and
 * writes them as rows of an eleven-column export table. The base class, constructed with "FO",
 * calls CreateRecord for each item and FillRowFromRecord for each exported row. FPosition uses the
 * same layout.
 */
using QuadeRia.Common.Helpers;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.History.Quotation;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Protocol;
using System;

namespace Cubic.AssetReportWindow.History.Accounts.Future
{
	internal sealed class FOPosition : HistoryPositionBase<FOPositionRecord>
	{
		/// <summary>
		/// The order of these headers must match the row indexes 0 to 10 written in
		/// FillRowFromRecord.
		/// </summary>
		private static readonly Column[] columns = new Column[]
		{
			new Column("时间"),
			new Column("市场"),
			new Column("合约代码"),
			new Column("合约名称"),
			new Column("方向"),
			new Column("持仓总数"),
			new Column("开仓数"),
			new Column("开仓金额\t"),
			new Column("平仓数"),
			new Column("平仓金额\t"),
			new Column("保证金占用")
		};
		internal FOPosition()
			: base("FO")
		{
		}
		/// <summary>
		/// A null item gives null. Otherwise each protocol field is copied with an explicit cast,
		/// and OccurTime goes through DateTimeHelper.ToDateTime.
		/// </summary>
		protected override FOPositionRecord CreateRecord(QRYHisAssetInfoANS.HisAcctPositionGroup.HisAcctPositionGroupItem item)
		{
			FOPositionRecord result;
			if (item == null)
			{
				result = null;
			}
			else
			{
				FOPositionRecord fOPositionRecord = new FOPositionRecord(DateTimeHelper.ToDateTime((long)item.OccurTime), (char)item.ExchID, (string)item.StkID, (string)item.StkName)
				{
					CurrentQty = (long)item.CurrentQty,
					BSType = (char)item.BSType,
					MarginUsedAmt = (double)item.MarginUsedAmt,
					TDTotalOpenQty = (long)item.TDTotalOpenQty,
					TDTotalOpenAmt = (double)item.TDTotalOpenAmt,
					TDTotalOpenFee = (double)item.TDTotalOpenFee,
					TDTotalCloseQty = (long)item.TDTotalCloseQty,
					TDTotalCloseAmt = (double)item.TDTotalCloseAmt,
					TDTotalCloseFee = (double)item.TDTotalCloseFee
				};
				result = fOPositionRecord;
			}
			return result;
		}
		protected override Column[] GetExportTableColumns()
		{
			return FOPosition.columns;
		}
		/// <summary>
		/// A null record leaves the row untouched. The open and close fees are kept on the record
		/// but have no column here.
		/// </summary>
		protected override void FillRowFromRecord(Row row, FOPositionRecord record)
		{
			if (record != null)
			{
				if (row == null)
				{
					throw new ArgumentNullException("row");
				}
				row[0] = record.Date.ToString("yyyy-MM-dd");
				// The exchange id becomes display text through the ExchID constant table.
				row[1] = GlobalConst.TransGlobalConstById("ExchID", record.ExchID.ToString());
				row[2] = record.Code;
				row[3] = record.Name;
				row[4] = record.BSType.ToString();
				row[5] = record.CurrentQty.ToString("N0");
				row[6] = record.TDTotalOpenQty.ToString("N0");
				row[7] = record.TDTotalOpenAmt.ToString("N2");
				row[8] = record.TDTotalCloseQty.ToString("N0");
				row[9] = record.TDTotalCloseAmt.ToString("N2");
				row[10] = record.MarginUsedAmt.ToString("N2");
			}
		}
	}
}
