/*
 * Answers trading-day questions for each exchange, keyed by a char exchange ID. The answers come
 * from bitmap packages that Initialize loads into a shared static dictionary. Every query ends up
 * in IsTradeDay(char, DateTime), which asks that exchange's package. It falls back to a plain
 * Monday-to-Friday rule when no package is registered or the package throws, for example for a
 * date outside its range. The navigation helpers step one calendar day at a time around that
 * check, and integer dates use the yyyymmdd layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TradeDay;
using System.IO;

namespace ServiceHost.Util
{
    /// <summary>
    /// 交易日工具类
    /// </summary>
    public class TradeDayUtil
    {
        /// <summary>
        /// Shared by all callers and written only by Initialize; a later setting with the same
        /// exchange ID replaces the earlier entry.
        /// </summary>
        private static readonly Dictionary<char, TradeDayPackage> TradeDays = new Dictionary<char, TradeDayPackage>();

        /// <summary>
        /// 交易日配置项的初始化，要求必须提供文件路径或字节码二选一
        /// </summary>
        /// <param name="settings">不同交易所交易日设定</param>
        public static void Initialize(List<TradeDaySetting> settings)
        {
            if (settings == null || settings.Count == 0)
            {
                return;
            }

            foreach (TradeDaySetting setting in settings)
            {
                // A failure while loading one setting is caught and dropped, so the remaining
                // settings still load and that exchange keeps answering by the weekday rule.
                try
                {
                    TradeDayPackage td = null;
                    // Inline bytes take priority; FilePath is read only when Data is null or
                    // empty, and it is resolved against the application base directory.
                    if (setting.Data != null && setting.Data.Length > 0)
                    {
                        td = TradeDayPackage.CreateTradeDayPackage(setting.Data);
                    }
                    else
                    {
                        string path = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, setting.FilePath);
                        td = TradeDayPackage.CreateTradeDayPackage(path); 
                    }
                    TradeDays[setting.ExchID] = td;
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// 取下个交易日，最多向后查找30天
        /// </summary>
        public static DateTime GetNextTradeDay(char exchid, DateTime next)
        {
            // Checks at most 30 following days; if none qualifies, the loop ends with next 30 days
            // past the input and that date is returned anyway. Starting on a Friday under the
            // weekday rule, it returns the following Monday.
            int daysLeft = 30;
            while (daysLeft-- > 0)
            {       
                next = next.AddDays(1);
                if (IsTradeDay(exchid, next))
                {
                    break;
                }
            }
            return next;
        }

        /// <summary>
        /// 获取之前交易日
        /// </summary>
        public static List<DateTime> GetPreviousTradeDays(char exchId, DateTime dt, int count)
        {
            int i = 0;
            List<DateTime> days = new List<DateTime>();
            // The start date itself counts when it is a trading day. Days are collected newest
            // first and reversed so the list comes back oldest first; for count 2 from a Monday
            // under the weekday rule the result is the prior Friday, then that Monday.
            while (i < count)
            {
                if (IsTradeDay(exchId, dt))
                {
                    days.Add(dt);
                    i++;
                }
                dt = dt.AddDays(-1);
            }
            days.Reverse();
            return days;
        } 

        public static List<DateTime> GetPreviousTradeDays(char exchId, int dtInt, int count)
        {
            int i = 0;
            List<DateTime> days = new List<DateTime>();
            // Same backward walk as the DateTime overload, after decoding the yyyymmdd integer.
            var dt = ConvertToDateTime(dtInt);
            while (i < count)
            {
                if (IsTradeDay(exchId, dt))
                {
                    days.Add(dt);
                    i++;
                }
                dt = dt.AddDays(-1);
            }
            days.Reverse();
            return days;
        }
        
        /// <summary>
        /// 根据交易所ID和整形交易日得到该交易日判断结果
        /// </summary>
        /// <param name="exchid">交易所代码</param>
        /// <param name="tradeday">整形交易日</param>
        /// <returns>是否交易日</returns>
        public static bool IsTradeDay(char exchid, int tradeday)
        {
            return IsTradeDay(exchid, ConvertToDateTime(tradeday));
        }

        /// <summary>
        /// 根据交易所ID和交易日得到该交易日判断结果
        /// </summary>
        /// <param name="exchid">交易所代码</param>
        /// <param name="dt">交易日</param>
        /// <returns>是否交易日</returns>
        public static bool IsTradeDay(char exchid, DateTime dt)
        {
            if (TradeDays == null)
            {
                throw new Exception("交易日配置信息未初始化");
            }

            bool isTrade = false;
            TradeDayPackage td;
            if (TradeDays.TryGetValue(exchid, out td))
            {
                try
                {
                    isTrade = td.IsTradeDay(dt);
                }
                catch (Exception)
                {
                    // Package errors, including its out-of-range TradeDayException, fall back to
                    // the weekday rule instead of reaching the caller.
                    isTrade = NormalTradeDayRule(dt);
                }
            }
            else
            {
                isTrade = NormalTradeDayRule(dt);
            }
            return isTrade;
        }

        private static bool NormalTradeDayRule(DateTime dt)
        {
            return dt.DayOfWeek != DayOfWeek.Saturday &&
                dt.DayOfWeek != DayOfWeek.Sunday;
        }

        /// <summary>
        /// 获取某交易日之前或之后的第N个交易日
        /// </summary>
        public static int GetIntervalTradeDay(char exchid, int baseTradeday, int interval, bool isPrevious = true)
        {
            // Decodes yyyymmdd by integer division: dividing by 10000 yields the year, the middle
            // two digits give the month, and the last two give the day.
            int y = baseTradeday / 10000;
            int m = (baseTradeday % 10000) / 100;
            int d = baseTradeday % 100;

            DateTime dt = new DateTime(y, m, d);
            while (true)
            {
                // dt steps before it is checked, so the base day does not count and the returned
                // day is the Nth trading day found.
                dt = isPrevious ? dt.AddDays(-1) : dt.AddDays(1);
                bool isTradeDay = IsTradeDay(exchid, dt);

                if (isTradeDay)
                {
                    // An interval of 0 or below behaves like 1, returning the first trading day
                    // found in the chosen direction.
                    interval--;
                    if (interval <= 0)
                    {
                        break;
                    }
                }

            }

            return dt.Year * 10000 + dt.Month * 100 + dt.Day;
        }

        private static DateTime ConvertToDateTime(int date)
        {
            int y = date / 10000;
            int m = (date % 10000) / 100;
            int d = date % 100;

            return new DateTime(y, m, d);
        }

    }
    
}
