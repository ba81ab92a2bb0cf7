/*
 * Holds the series drawn on a chart and derives the vertical span around a chosen centre value.
 * Each LineData pairs a brush with a list of doubles. Callers fill Datas, then call InitBaseData,
 * which records the centre and Decimal and scans each non-empty series to set MaxDiff.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace ETFArbitragingWindow.Chart
{
    public class ChartData
    {
        public ChartData()
        {
            Datas = new List<LineData>();
        }
        /// <summary>
        /// 图表上的所有曲线的数据集
        /// </summary>
        public List<LineData> Datas { get; private set; }
        /// <summary>
        /// 定义基数
        /// </summary>
        /// <param name="mid">基数</param>
        public void InitBaseData(double mid,int mydecimal)
        {
            // Reset first so that with no series, or only empty ones, MaxDiff ends as 0 rather
            // than keeping a previous call's value.
            MaxDiff = 0;
            Middle = mid;
            Decimal = mydecimal;
            if (Datas.Count > 0)
            {
                //确定最大差值
                double max = double.MinValue;
                double min = double.MaxValue;
                double tempMax, tempMin;
                foreach (LineData ld in Datas)
                {
                    if (ld.Datas == null || ld.Datas.Count == 0)
                    {
                        continue;
                    }
                    tempMax = ld.Datas.Max();
                    if (tempMax > max)
                    {
                        max = tempMax;
                    }
                    tempMin = ld.Datas.Min();
                    if (tempMin < min)
                    {
                        min = tempMin;
                    }
                    // This is recomputed after each series from the running max and min, so the
                    // last pass holds the result for all series. The result is the larger distance
                    // of either extreme from Middle, widened by 10%. Example: Middle 10 and values
                    // from 9.8 to 10.5 give distances 0.5 and 0.2, so MaxDiff = 0.5 * 1.1 = 0.55.
                    MaxDiff = 
                        Math.Abs(max-Middle) > Math.Abs(min - Middle) ?
                        Math.Abs(max - Middle) * 1.1 : Math.Abs(Middle - min)*1.1;
                }
            }
        }
        /// <summary>
        /// 以基数为中心 最大值离基数的 绝对值
        /// </summary>
        public double MaxDiff { get; set; }
        /// <summary>
        /// 图表上的价格中间值
        /// </summary>
        public double Middle { get; set; }
        public int Decimal { get; set; }
    }
    /// <summary>
    /// 包含画线的颜色和数据集
    /// </summary>
    public class LineData
    {
        public LineData()
        {
            // A new line draws in red until a caller assigns another brush.
            Brush = Brushes.Red;
            Datas = new List<double>();
        }
        /// <summary>
        /// 线的画刷
        /// </summary>
        public Brush Brush { get; set; }
        /// <summary>
        /// 数据集
        /// </summary>
        public List<double> Datas { get; private set; }
    }
}
