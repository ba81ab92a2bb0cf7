/*
 * Data for one row handled by FOPosition: direction, current quantity, margin used, and the day's
 * opening and closing quantity, amount and fee totals. These sit on top of the date, exchange,
 * code and name kept by HistoryPositionRecordBase. Setters are internal, so only this assembly
 * fills them.
 */
using System;
namespace Cubic.AssetReportWindow.History.Accounts.Future
{
	internal sealed class FOPositionRecord : HistoryPositionRecordBase
	{
		public char BSType
		{
			get;
			internal set;
		}
		public long CurrentQty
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
		public double MarginUsedAmt
		{
			get;
			internal set;
		}
		internal FOPositionRecord(DateTime date, char exchID, string code, string name) : base(date, exchID, code, name)
		{
		}
	}
}
