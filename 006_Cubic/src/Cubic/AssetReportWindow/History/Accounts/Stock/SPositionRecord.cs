/*
 * Data for one row handled by SPosition: current and usable quantity, market value, and the day's
 * buy and sell quantity, amount and fee totals. These sit on top of the date, exchange, code and
 * name kept by HistoryPositionRecordBase. Setters are internal, so only this assembly fills them.
 */
using System;
namespace Cubic.AssetReportWindow.History.Accounts.Stock
{
	internal sealed class SPositionRecord : HistoryPositionRecordBase
	{
		public long CurrentQty
		{
			get;
			internal set;
		}
		public long UsableQty
		{
			get;
			internal set;
		}
		public long TDTotalOpenQty
		{
			get;
			internal set;
		}
		public double TDTotalOpenAmt
		{
			get;
			internal set;
		}
		public double TDTotalOpenFee
		{
			get;
			internal set;
		}
		public long TDTotalCloseQty
		{
			get;
			internal set;
		}
		public double TDTotalCloseAmt
		{
			get;
			internal set;
		}
		public double TDTotalCloseFee
		{
			get;
			internal set;
		}
		public double StkValue
		{
			get;
			internal set;
		}
		internal SPositionRecord(DateTime date, char exchID, string code, string name) : base(date, exchID, code, name)
		{
		}
	}
}
