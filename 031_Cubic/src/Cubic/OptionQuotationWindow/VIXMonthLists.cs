/*
 * Builds the call and put rows for one underlying and picks the two expiry months around
 * VIXParameter.CalculateDays. ComputeVIX turns each of those months into OptionDetailInfo lists
 * and passes them, near month first, to VIXComputation. MarketTimes gives the day's four session
 * boundaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;

namespace Cubic.OptionQuotationWindow
{
    /// <summary>
    /// 实时 VIX 窗口的月份列表：把一个标的的期权按（到期日，行权价）配成认购/认沽一对（与
    /// OptionQuotation 的 T 型报价相同），只留两边都在的，并取跨
    /// VIXParameter.CalculateDays 的两个到期月：不到该天数的最后一个与自该天数起的第一个。缺一则返回
    /// 空表（算不出指数）。
    /// </summary>
    public static class VIXMonthLists
    {
        /// <summary>
        /// 返回选中的（认购，认沽）对，按到期日、行权价排列。
        /// </summary>
        public static List<Tuple<CNOSymbol, CNOSymbol>> Build(IEnumerable<CNOSymbol> options, DateTime occurTime)
        {
            var rows = new List<Tuple<CNOSymbol, CNOSymbol>>();
            // Options without an end date, or already expired before occurTime's date, are
            // skipped. One row is formed per distinct expiry and strike.
            foreach (var grp in options.Where(x => x.EndDate != null && x.EndDate.Value.Date >= occurTime.Date)
                                       .GroupBy(x => new { x.EndDate, x.ExecPrice }))
            {
                // 同 OptionQuotationData.SetCNOSymbol：'C' 为认购，其余为认沽，各取第一个。
                var call = grp.FirstOrDefault(x => x.OptionCPFlag == 'C');
                var put = grp.FirstOrDefault(x => x.OptionCPFlag != 'C');
                if (call != null && put != null)
                {
                    // A strike that lacks either a call or a put is dropped.
                    rows.Add(Tuple.Create(call, put));
                }
            }

            var expiries = rows.Select(x => x.Item1.EndDate.Value.Date).Distinct().OrderBy(x => x).ToList();
            // With CalculateDays = 30, expiries 10, 38 and 66 days away give near = 10 and next =
            // 38, and the 66-day month is ignored.
            var near = expiries.Where(x => (x - occurTime.Date).TotalDays < VIXParameter.CalculateDays).Select(x => (DateTime?)x).LastOrDefault();
            var next = expiries.Where(x => (x - occurTime.Date).TotalDays >= VIXParameter.CalculateDays).Select(x => (DateTime?)x).FirstOrDefault();
            // If all expiries fall on one side of the threshold, there is no pair of months and
            // the result is empty.
            if (near == null || next == null)
            {
                return new List<Tuple<CNOSymbol, CNOSymbol>>();
            }
            return rows.Where(x => x.Item1.EndDate.Value.Date == near || x.Item1.EndDate.Value.Date == next)
                       .OrderBy(x => x.Item1.EndDate).ThenBy(x => x.Item1.ExecPrice).ToList();
        }

        /// <summary>
        /// 实时 VIX：Build 选出的两个到期月各做成 OptionDetailInfo 表，交 VIXComputation.ComputeVIX（近月，
        /// 次月）；缺一个月，或某月有报价的行权价不足三个，得 0（无值）。
        /// </summary>
        public static double ComputeVIX(IEnumerable<CNOSymbol> options, DateTime occurTime)
        {
            // Build's rows are sorted by expiry, so months[0] is the near month and months[1] the
            // next.
            var months = Build(options, occurTime).GroupBy(x => x.Item1.EndDate.Value.Date)
                .Select(g => g.Select(x => VIXComputation.GetOptionDetailInfo(x.Item1.EndDate.Value, x.Item1.ExecPrice, x.Item1, x.Item2, occurTime)).ToList()).ToList();
            // Fewer than two months gives 0, which callers treat as no value.
            return months.Count == 2 ? VIXComputation.ComputeVIX(months[0], months[1], occurTime) : 0;
        }

        /// <summary>
        /// 当天的上午开盘、上午收盘、下午开盘、下午收盘（status 与 VIXChart 按此取下标）。
        /// </summary>
        public static List<DateTime> MarketTimes(DateTime day)
        {
            // The boundaries are 9:30, 11:30, 13:00 and 15:00 on the given date.
            return new List<DateTime>
            {
                day.Date.AddHours(9.5), day.Date.AddHours(11.5), day.Date.AddHours(13), day.Date.AddHours(15)
            };
        }
    }
}
