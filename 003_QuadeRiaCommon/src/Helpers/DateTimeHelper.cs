using System;
using System.Diagnostics;

namespace QuadeRia.Common.Helpers
{
    /// <summary>
    /// The program's clock (set to the server's at logon) and the integer date forms of the
    /// messages: yyyyMMdd dates, HHmmss times and yyyyMMddHHmmss date-times.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Added to every value of Now: the server's clock less the local one.
        /// </summary>
        private static TimeSpan RegulateTimeSpan = new TimeSpan();

        private static readonly long InitDateTime = DateTime.Now.Ticks;

        private static readonly Stopwatch Counter = Stopwatch.StartNew();

        /// <summary>
        /// The local clock at start plus the high-resolution time since, plus the server offset.
        /// </summary>
        public static DateTime Now
        {
            get { return new DateTime(InitDateTime + Counter.Elapsed.Ticks) + RegulateTimeSpan; }
        }

        /// <summary>
        /// Sets Now to the server's time. Half the round trip of milliseconds is taken as the delay
        /// of the answer.
        /// </summary>
        public static void SetServerTime(DateTime serverTime, long milliseconds = 0)
        {
            TimeSpan delay = TimeSpan.FromMilliseconds(milliseconds / 2);
            RegulateTimeSpan = serverTime + delay - new DateTime(InitDateTime + Counter.Elapsed.Ticks);
            LogHelper.LogMsg("校正系统时间：本机时间：{0}，服务器时间：{1}，通讯耗时：{2} ms，校正后时间：{3}", DateTime.Now, serverTime, milliseconds, Now);
        }

        /// <summary>
        /// date plus an HHmmss time: (2024-01-05, 93015) gives 2024-01-05 09:30:15.
        /// </summary>
        public static DateTime AddTime(this DateTime date, int hhmmss)
        {
            return date.AddHours(hhmmss / 10000).AddMinutes(hhmmss / 100 % 100).AddSeconds(hhmmss % 100);
        }

        /// <summary>
        /// A yyyyMMdd date; 0, negative or impossible dates give Now.
        /// </summary>
        public static DateTime ToDate(this int date)
        {
            if (date <= 0)
            {
                return Now;
            }
            try
            {
                return new DateTime(date / 10000, date / 100 % 100, date % 100);
            }
            catch (ArgumentOutOfRangeException)
            {
                return Now;
            }
        }

        /// <summary>
        /// A yyyyMMddHHmmss date-time; 0 or negative gives Now. Hours over 23 and minutes or
        /// seconds over 59 are cut to those.
        /// </summary>
        public static DateTime ToDateTime(this long datetime)
        {
            if (datetime <= 0)
            {
                return Now;
            }
            var date = (int)(datetime / 1000000);
            var time = (int)(datetime % 1000000);
            return new DateTime(date / 10000, date / 100 % 100, date % 100,
                Math.Min(time / 10000, 23), Math.Min(time / 100 % 100, 59), Math.Min(time % 100, 59));
        }

        public static int DateToInt(this DateTime date)
        {
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }

        /// <summary>
        /// The yyyyMMddHHmmss form of a date-time.
        /// </summary>
        public static long DateTimeToInt(this DateTime datetime)
        {
            return datetime.DateToInt() * 1000000L + datetime.Hour * 10000 + datetime.Minute * 100 + datetime.Second;
        }
    }
}
