using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;

namespace Cubic.OptionQuotationWindow
{
    /// <summary>
    /// 实时 VIX 窗口的月份列表：把一个标的的期权按（到期日，行权价）配成认购/认沽一行（与
    /// OptionQuotation 的 T 型报价相同），只留两边都在的行，并取跨 VIXParameter.CalculateDays 的两个
    /// 到期月：不超过该天数的最后一个与超过该天数的第一个。缺一则返回空表（算不出指数）。
    /// </summary>
    public static class VIXMonthLists
    {
        public static List<OptionQuotationData> Build(IEnumerable<CNOSymbol> options, DateTime occurTime)
        {
            var rows = new List<OptionQuotationData>();
            foreach (var grp in options.Where(x => x.EndDate != null && x.EndDate.Value.Date >= occurTime.Date)
                                       .GroupBy(x => new { x.EndDate, x.ExecPrice }))
            {
                var row = new OptionQuotationData(grp.Key.ExecPrice, grp.Key.EndDate);
                foreach (var symbol in grp)
                {
                    row.SetCNOSymbol(symbol);
                }
                if (row.CallSymbol != null && row.PutSymbol != null)
                {
                    rows.Add(row);
                }
            }

            var expiries = rows.Select(x => x.EndDate.Value.Date).Distinct().OrderBy(x => x).ToList();
            var near = expiries.Where(x => (x - occurTime.Date).TotalDays <= VIXParameter.CalculateDays).Select(x => (DateTime?)x).LastOrDefault();
            var next = expiries.Where(x => (x - occurTime.Date).TotalDays > VIXParameter.CalculateDays).Select(x => (DateTime?)x).FirstOrDefault();
            if (near == null || next == null)
            {
                return new List<OptionQuotationData>();
            }
            return rows.Where(x => x.EndDate.Value.Date == near || x.EndDate.Value.Date == next)
                       .OrderBy(x => x.EndDate).ThenBy(x => x.ExecPrice).ToList();
        }

        /// <summary>
        /// 当天的上午开盘、上午收盘、下午开盘、下午收盘（status 与 VIXChart 按此取下标）。
        /// </summary>
        public static List<DateTime> MarketTimes(DateTime day)
        {
            return new List<DateTime>
            {
                day.Date.AddHours(9.5), day.Date.AddHours(11.5), day.Date.AddHours(13), day.Date.AddHours(15)
            };
        }
    }
}
