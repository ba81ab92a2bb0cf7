/*
 * Holds one named data series for a trend chart with its reference prices, decimal places, brush,
 * pen and the range used to scale it. An instance is filled in one of two ways. The parameterless
 * constructor plus SetUniversalInfo keeps the given Maximum and Minimum and creates an empty
 * VerticalLinePoint list. The full constructor recomputes Maximum and Minimum from Datas and
 * leaves VerticalLinePoint null. SetMaxMin and Clear can later overwrite the range.
 */
namespace Cubic.TrendAnalysis
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    public class UniversalInfo
    {
        #region ctor
        public UniversalInfo()
        {
        }
        #endregion
        /// <summary>
        /// Datas is stored by reference, so the caller's list and this object share later changes,
        /// including those made by Clear.
        /// </summary>
        public void SetUniversalInfo(string name, double closePrice, double openPrice,int count, int decimals, double maximum, double minimum, Brush brush, Pen pen, List<double> datas)
        {
            this.Name = name;
            this.ClosePrice = closePrice;
            this.OpenPrice = openPrice;
            this.Count = count;
            this.Decimal = decimals;
            this.Maximum = maximum;
            this.Minimum = minimum;
            this.Background = brush;
            this.ColorPen = pen;
            this.Datas = datas;
            this.VerticalLinePoint = new List<int>();
        }
        public UniversalInfo(string name, double closePrice, double openPrice,int count, int decimals, double maximum, double minimum, Brush brush, Pen pen, List<double> datas)
        {
            this.Name = name;
            this.ClosePrice = closePrice;
            this.OpenPrice = openPrice;
            this.Count = count;
            this.Decimal = decimals;
            this.Maximum = maximum;
            this.Minimum = minimum;
            this.Background = brush;
            this.ColorPen = pen;
            this.Datas = datas;
            // Replaces the maximum and minimum arguments with values scanned from Datas.
            this.InitBaseInfo();
        }

        /// <summary>
        /// Resets the range to 0 first, so a null or empty Datas leaves both at 0. For Datas {3, 7,
        /// 1} the scan starts at 3 and ends with Maximum 7 and Minimum 1. Count is not changed
        /// here.
        /// </summary>
        public void InitBaseInfo() 
        {
            this.Maximum=0;
            this.Minimum=0;
            if (this.Datas==null) 
            {
                return;
            }
            if (this.Datas!=null&&this.Datas.Count==0) 
            {
                return;
            }
            this.Maximum = this.Datas[0];
            this.Minimum = this.Datas[0];
            double temp;
            foreach (var p in this.Datas) 
            {
                temp=p;
                if (temp > Maximum) 
                {
                    Maximum =temp;
                }
                if (temp < this.Minimum) 
                {
                    Minimum=temp;
                }
                
            }
            
        }

        public void SetMaxMin(double max,double min,double openClose) 
        {
            this.Maximum=max;
            this.Minimum=min;
            this.OpenPrice=openClose;
        }
        /// <summary>
        /// Empties Datas in place rather than replacing it. OpenPrice, Count and the other fields
        /// keep their values.
        /// </summary>
        public void Clear() 
        {
            this.Maximum = 0;
            this.Minimum = 0;
            this.ClosePrice = 0;
            if (this.Datas!=null) 
            {
                this.Datas.Clear();
            }
        }
        #region Properties
        /// <summary>
        /// 图中曲线上最高点
        /// </summary>
        public double Maximum { get; private set; }
        /// <summary>
        /// 图中曲线上最低点
        /// </summary>
        public double Minimum { get; private set; }
        /// <summary>
        /// 昨结算
        /// </summary>
        public double ClosePrice { get; private set; }
        /// <summary>
        /// 开收
        /// </summary>
        public double OpenPrice { get; private set; }
        /// <summary>
        /// 正在处理的数据长度长度
        /// </summary>
        public int Count { get; private set; }
        /// <summary>
        /// 有效小数点数
        /// </summary>
        public int Decimal { get; private set; }
        /// <summary>
        /// 待处理的数据列表
        /// </summary>
        public List<double> Datas { get; set; }
        /// <summary>
        /// 曲线或量线名字
        /// </summary>
        public string Name { get; private set; }
        public Brush Background { get; private set; }
        public Pen ColorPen { get; set; }
        public List<int> VerticalLinePoint { get; set; }
        #endregion
    }
}
