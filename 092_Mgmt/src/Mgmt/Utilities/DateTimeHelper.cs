/*
 * Provides a high-resolution clock and converts between DateTime and packed integers: yyyyMMdd
 * dates and hhmmss times. The static constructor reads the wall clock and the Windows performance
 * counter once. After that, Now adds the counter's elapsed time to that base instead of reading
 * the system clock again, so a later change to the system time does not move it. ToDate and
 * ToDateTime return Now for non-positive input.
 */
using System;
using System.Runtime.InteropServices;

namespace Mgmt.Utilities
{
    /// <summary>
    /// 时间特性处理
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Added to every Now result. It starts at zero, and because it is a public static any
        /// caller can shift the clock.
        /// </summary>
        public static TimeSpan RegulateTimeSpan = new TimeSpan();

        static long InitTickCount = 0;
        static long frequence = 0;
        static long InitDateTime = DateTime.Now.Ticks;
        /// <summary>
        /// Modified On 2012-07-15
        /// 初始化静态构造函数，修复 Server(Windows2008 R2) 系统时间发生变化，导致系统运行一段时间后，
        /// 获得的时间戳不正确(比系统时间少8个小时)的问题
        /// 
        /// 初始化计算起始时间，可以优化为在构造时候调用
        /// </summary>
        static DateTimeHelper()
        {
            // The base time is read right before the counter is sampled, so both values describe
            // nearly the same instant; Now depends on that pairing.
            InitDateTime = DateTime.Now.Ticks;
            QueryPerformanceFrequency(ref frequence);
            QueryPerformanceCounter(ref InitTickCount);
        }


        [DllImport("kernel32.dll")]
        private static extern short QueryPerformanceCounter(ref long x);

        [DllImport("kernel32.dll")]
        private static extern short QueryPerformanceFrequency(ref long x);

        public static DateTime Now
        {
            get
            {
                long curTickCount = 0;
                QueryPerformanceCounter(ref curTickCount);

                // Elapsed counter ticks are converted to 100 ns DateTime ticks by splitting them
                // into whole seconds and a remainder, which keeps precision. For example, with a frequency of
                // 10,000,000 and 5,000,000 elapsed counts, the result is a base time plus 0.5 s.
                long elapsed = curTickCount - InitTickCount;
                return new DateTime(InitDateTime + elapsed / frequence * TimeSpan.TicksPerSecond + elapsed % frequence * TimeSpan.TicksPerSecond / frequence) + RegulateTimeSpan;
            }
        }


        public static DateTime AddTime(
            this DateTime date,
            int hhmmss)
        {
            // Each two-digit field is added separately, so 13045 adds 45 s, 30 min and 1 h. A
            // field over 59, such as 99 seconds, simply adds that many units.
            var ss = date.AddSeconds(hhmmss % 100);
            var mm = ss.AddMinutes(hhmmss / 100 % 100);
            var hh = mm.AddHours(hhmmss / 10000);

            return hh;
        }

        public static DateTime ToDate(
            this int date)
        {
            if (date <= 0)
            {
                return Now;
            }
            try
            {
                // Splits yyyyMMdd into year = /10000, month = /100%100 and day = %100. A month or
                // day that DateTime rejects throws, and the catch returns Now.
                return new DateTime(date / 10000, date / 100 % 100, date % 100);
            }
            catch (Exception)
            {
                return Now;
            }
        }

        public static DateTime ToDateTime(
            this long datetime)
        {
            if (datetime <= 0)
            {
                return Now;
            }
            var date = (int)(datetime / 1000000);
            var time = (int)(datetime % 1000000);
            // Only the time fields are clamped: a time part of 256199 becomes 23:59:59. The date
            // part is passed through unchanged.
            return new DateTime(
                    date / 10000,
                    date / 100 % 100,
                    date % 100,
                    Math.Min(time / 10000, 23),
                    Math.Min(time / 100 % 100, 59),
                    Math.Min(time % 100, 59)
                );
        }

        public static int DateToInt(
            this DateTime date)
        {
            // Builds the yyyyMMdd form that ToDate reads back.
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }
    }
}
