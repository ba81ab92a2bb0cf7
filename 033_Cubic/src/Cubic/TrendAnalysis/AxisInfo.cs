/*
 * Two cloneable layout records describe a chart's horizontal and vertical axes. They hold pixel
 * position and size and per-point spacing, and the vertical one also holds the value range, a
 * display format and scaling values. Clone makes a shallow MemberwiseClone copy, and every
 * property declared here is a value type or a string.
 */
using System;
using QuadeRia.Common;

namespace Cubic.TrendAnalysis
{
    public class XAxisInfo : NotifyObjectBase, ICloneable
    {
        public double Height { get; set; }
        public double Left { get; set; }
        public double Width { get; set; }
        /// <summary>
        /// Right is computed rather than stored: Left 10 and Width 300 give 310, and it follows
        /// later changes to either value.
        /// </summary>
        public double Right { get { return Left + Width; } }
        //每个点的宽度
        public double PerWidth { get; set; }
        //每个坐标点的间距宽度
        public double LabelPerWidth { get; set; }
        public int DataCount { get; set; }
        public int UnitCount { get; set; }
        #region ICloneable Members
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

    }

    
    public class YAxisInfo : NotifyObjectBase, ICloneable
    {
        public double MaxYValue { get; set; }
        public double MinYValue { get; set; }
        public string ValueFormat { get; set; }
        public double Left { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Top { get; set; }
        /// <summary>
        /// Bottom is computed like Right: Top 20 and Height 400 give 420.
        /// </summary>
        public double Bottom { get { return Top + Height; } }
        public double PerHeight { get; set; }
        public int UnitCount { get; set; }
        public double UnitHeight { get; set; }
        public double MiddleHeight { get; set; }
        public double MidValue { get; set; }
        public double OpenValue { get; set; }
        public double DiffValue { get; set; }
        public double ValueOfPoint { get; set; }
        public double PointOfValue { get; set; }
        /// <summary>
        /// ValueFormat is spliced into a composite format item, so "F2" turns 3.14159 into "3.14".
        /// </summary>
        public string GetFormatValue(double value)
        {
            return string.Format("{0:" + ValueFormat + "}", value);
        }

        #region ICloneable Members
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

    }
}
