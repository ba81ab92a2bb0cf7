/*
 * Holds an immutable price and time pair for one point on a minute curve; ChartProxy fills one
 * from each bar's high price.
 */
using System;

namespace ETFArbitragingWindow.Chart
{
    /// <summary>
    /// 分钟图曲线的数据源
    /// </summary>
    public class MinuteData
    {
        public MinuteData(double price, DateTime time)
        {
            Price = price;
            Time = time;
        }

        public double Price
        {
            get;
            private set;
        }

        public DateTime Time
        {
            get;
            private set;
        }
    }
}
