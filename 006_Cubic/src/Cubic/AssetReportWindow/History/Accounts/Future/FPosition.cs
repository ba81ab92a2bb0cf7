/*
 * Converts history position items into FPositionRecord objects and exports them as an
 * eleven-column table. HistoryPositionBase, given "F", drives CreateRecord for each item and
 * FillRowFromRecord for each row. The layout and field mapping match FOPosition; only the record
 * type, the base key and the fixed display Name differ.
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
	internal sealed class FPosition : HistoryPositionBase<FPositionRecord>
	{
		/// <summary>
		/// The order of these headers must stay in step with indexes 0 to 10 in FillRowFromRecord.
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
		/// <summary>
		/// Set once in the constructor to a fixed label; nothing in this class changes it
		/// afterwards.
		/// </summary>
		public string Name
		{
			get;
			private set;
		}
		internal FPosition() : base("F")
		{
			this.Name = "期货";
		}
		/// <summary>
		/// A null item gives null. Otherwise each protocol field is cast explicitly into the
		/// record, and OccurTime goes through DateTimeHelper.ToDateTime.
		/// </summary>
		protected override FPositionRecord CreateRecord(QRYHisAssetInfoANS.HisAcctPositionGroup.HisAcctPositionGroupItem item)
		{
			FPositionRecord result;
			if (item == null)
			{
				result = null;
			}
			else
			{
				FPositionRecord fPositionRecord = new FPositionRecord(DateTimeHelper.ToDateTime((long)item.OccurTime), (char)item.ExchID, (string)item.StkID, (string)item.StkName)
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
				result = fPositionRecord;
			}
			return result;
		}
		protected override Column[] GetExportTableColumns()
		{
			return FPosition.columns;
		}
		/// <summary>
		/// A null record is skipped before row is checked, so a null row only throws when there is
		/// a record to write. The fees are not exported.
		/// </summary>
		protected override void FillRowFromRecord(Row row, FPositionRecord record)
		{
			if (record != null)
			{
				if (row == null)
				{
					throw new ArgumentNullException("row");
				}
				row[0] = record.Date.ToString("yyyy-MM-dd");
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
