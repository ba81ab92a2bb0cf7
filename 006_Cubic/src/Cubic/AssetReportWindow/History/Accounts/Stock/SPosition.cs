/*
 * Converts stock history position items into SPositionRecord objects and writes them to an
 * eleven-column export table. HistoryPositionBase, given "S", calls CreateRecord for each item and
 * FillRowFromRecord for each row. Unlike the futures exporters, it shows a close price whose
 * decimal places come from the live quotation symbol.
 */
using QuadeRia.Common.Helpers;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.History;
using Cubic.AssetReportWindow.History.Quotation;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Protocol;
using System;

namespace Cubic.AssetReportWindow.History.Accounts.Stock
{
	internal sealed class SPosition : HistoryPositionBase<SPositionRecord>
	{
		/// <summary>
		/// The order of these headers must match indexes 0 to 10 in FillRowFromRecord.
		/// </summary>
		private static readonly Column[] columns = new Column[]
		{
			new Column("时间"),
			new Column("市场"),
			new Column("证券代码"),
			new Column("证券名称"),
			new Column("持仓总数"),
			new Column("收盘价"),
			new Column("市值"),
			new Column("买入数"),
			new Column("买入金额\t"),
			new Column("卖出数"),
			new Column("卖出金额\t")
		};
		internal SPosition() : base("S")
		{
		}
		/// <summary>
		/// A null item gives null. UsableQty and the fees are stored on the record but not
		/// exported.
		/// </summary>
		protected override SPositionRecord CreateRecord(QRYHisAssetInfoANS.HisAcctPositionGroup.HisAcctPositionGroupItem item)
		{
			SPositionRecord result;
			if (item == null)
			{
				result = null;
			}
			else
			{
				SPositionRecord sPositionRecord = new SPositionRecord(DateTimeHelper.ToDateTime((long)item.OccurTime), (char)item.ExchID, (string)item.StkID, (string)item.StkName)
				{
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
				result = sPositionRecord;
			}
			return result;
		}
		protected override Column[] GetExportTableColumns()
		{
			return SPosition.columns;
		}
		protected override void FillRowFromRecord(Row row, SPositionRecord record)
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
				row[4] = record.CurrentQty.ToString("N0");
				// The quotation key is the exchange id character followed by the code. The decimal
				// count comes from the quotation center symbol: Decimal 3 gives format N3, so 12.5
				// prints as 12.500. With no symbol the format falls back to N2.
				SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(record.ExchID + record.Code);
				string format = (symbol == null) ? "N2" : string.Format("N{0}", symbol.Decimal);
				// The price itself comes from the record's own Symbol and prints as 0 when the
				// record has none.
				row[5] = ((record.Symbol == null) ? 0.0 : record.Symbol.ClosePrice).ToString(format);
				row[6] = record.StkValue.ToString("N2");
				row[7] = record.TDTotalOpenQty.ToString("N0");
				row[8] = record.TDTotalOpenAmt.ToString("N2");
				row[9] = record.TDTotalCloseQty.ToString("N0");
				row[10] = record.TDTotalCloseAmt.ToString("N2");
			}
		}
	}
}
