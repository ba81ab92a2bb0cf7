/*
 * Maps a K-line period to the short Chinese label the chart title shows, such as 5分钟 for five
 * minutes or 周线 for weekly; the variable-length SecondN, MinuteN and DayN periods get a generic
 * label for their unit.
 */
using Formula;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// The name of a K-line period as the chart title shows it, e.g. "5分钟" or "日线".
    /// </summary>
    public static class PeriodName
    {
        public static string GetName(Period period)
        {
            switch (period)
            {
                case Period.Second: return "1秒";
                case Period.Second5: return "5秒";
                case Period.Second10: return "10秒";
                case Period.Second15: return "15秒";
                case Period.Second30: return "30秒";
                case Period.SecondN: return "多秒";
                case Period.Minute: return "1分钟";
                case Period.Minute5: return "5分钟";
                case Period.Minute10: return "10分钟";
                case Period.Minute15: return "15分钟";
                case Period.Minute30: return "30分钟";
                case Period.Minute60: return "60分钟";
                case Period.MinuteN: return "多分钟";
                case Period.Day: return "日线";
                case Period.Day3: return "3日线";
                case Period.DayN: return "多日线";
                case Period.Week: return "周线";
                case Period.Month: return "月线";
                case Period.Quarter: return "季线";
                case Period.Year: return "年线";
            }
            // A period without a case falls back to its enum name, so the title never stays blank.
            return period.ToString();
        }
    }
}
