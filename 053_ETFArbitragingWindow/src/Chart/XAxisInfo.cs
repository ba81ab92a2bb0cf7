/*
 * Holds the horizontal layout of the chart's plot area, which ChartHost.ArrangeOverride fills and
 * the drawing layers and mouse mapping read. Left is a dependency property so it can be bound,
 * while Right is derived as Left + Width.
 */
using Cubic.Quotation;
using System;
using System.Collections.Generic;
using System.Windows;
using ClientPlatformInterfaceBase;

namespace ETFArbitragingWindow.Chart
{
    /// <summary>
    /// X轴信息
    /// </summary>
    public class XAxisInfo : DependencyObject, ICloneable
    {
        #region 公共属性
        public double Height { get; set; }

        public static readonly DependencyProperty LeftProperty = DependencyProperty.Register(
             "Left", typeof(double), typeof(XAxisInfo),
             new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal)
             );
        public double Left 
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        public double Width { get; set; }

        /// <summary>
        /// Computed on each read, so it follows any change to Left or Width without being stored.
        /// </summary>
        public double Right
        {
            get { return Left + Width; }
        }
        
        /// <summary>
        /// 1分钟到点需要的像素数
        /// </summary>
        public double PerWidth { get; set; }      

        /// <summary>
        /// 每像素点到一分钟需要的次数
        /// </summary>
        public double Per { get; set; }

        /// <summary>
        /// 每个位置的时间值
        /// </summary>
        public List<DateTime> TimeValue { get; set; }
        #endregion

        /// <summary>
        /// 复制对象
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone copies fields shallowly, so a clone shares the same TimeValue list
            // as the original.
            return MemberwiseClone();
        }
    }
}
