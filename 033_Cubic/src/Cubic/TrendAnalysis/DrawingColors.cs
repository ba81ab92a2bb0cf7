/*
 * Holds the brushes a trend chart draws with, each exposed as a property. Every setter stores the
 * value and then raises a change notification through the NotifyObjectBase base, so bindings pick
 * up the new brush. Nothing is computed here; each value is whatever a caller last assigned, null
 * until then. Clone returns a shallow copy.
 */
using System;
using System.Windows.Media;
using System.Collections.Generic;

using QuadeRia.Common;


namespace Cubic.TrendAnalysis
{

    /// <summary>
    /// 走势图中所有绘制及（由品种所得知的）相关对象所用的颜色和笔刷
    /// </summary> 
    public class DrawingColors : NotifyObjectBase, ICloneable
    {

		#region - 定义私有变量 -

        /// <summary>
        /// Backing fields, each read and written only through the property of matching name below.
        /// </summary>
        private Brush _Foreground; 
		private Brush _AxisLineColor;
		private Brush _AxisTextColor;
		private Brush _AxisLabelBackground;
		private Brush _AxisLabelForeground;
		private Brush _AxisLabelBorder;
		private Brush _UpColor;
		private Brush _DownColor;
		private Brush _ZeroTextColor;
		private Brush _FocusLineColor;
		/// <summary>
		/// Backing list for BrushList; the property hands out this list itself, not a copy.
		/// </summary>
		private List<Brush> _BurshList;
		private Brush _AxisDotLineColor;
		private Brush _PriceLineColor;
		private Brush _AvgPriceLineColor;
		private Brush _AreaLineBackground;
		private Brush _VolumnTextColor;

		/// <summary>
		/// 底色，即p.GraphBackground,对应FillRectangle(BrushEx.Create(System.Windows.Media.Colors.Black), nHorzOffset, 0, rectView.Width - 20, m_nTopMargin);里的颜色
		/// </summary>
		private Brush _BackGroundColor;

		private Brush diffLineBrush;

		private Brush indexLineBrush;

		private Brush combinLineBrush;
		#endregion

		#region - 定义公共属性 -
		/// <summary>
		/// 底色，即PlotArea,对应FillRectangle(BrushEx.Create(System.Windows.Media.Colors.Black), nHorzOffset, 0, rectView.Width - 20, m_nTopMargin);里的颜色
		/// </summary>
		public Brush Foreground
		{
			get { return _Foreground; }
			// The setter does not compare with the old value, so assigning the same brush still
			// raises a notification.
			set { _Foreground = value; OnPropertyChanged("Foreground"); }
		} 
		/// <summary>
		/// 轴线和分隔线的颜色
		/// </summary>
		public Brush AxisLineColor
		{
			get { return _AxisLineColor; }
			set { _AxisLineColor = value; OnPropertyChanged("AxisLineColor"); }
		}
		/// <summary>
		/// 轴的字体色
		/// </summary>
		public Brush AxisTextColor
		{
			get { return _AxisTextColor; }
			set { _AxisTextColor = value; OnPropertyChanged("AxisTextColor"); }
		}
		/// <summary>
		/// 轴的字体底色
		/// </summary>
		public Brush AxisLabelBackground
		{
			get { return _AxisLabelBackground; }
			set { _AxisLabelBackground = value; OnPropertyChanged("AxisLabelBackground"); }
		}
		/// <summary>
		/// 轴的字体前景色
		/// </summary>
		public Brush AxisLabelForeground
		{
			get { return _AxisLabelForeground; }
			set { _AxisLabelForeground = value; OnPropertyChanged("AxisLabelForeground"); }
		}
		/// <summary>
		/// 轴坐标用的选中颜色
		/// </summary>
		public Brush AxisLabelBorder
		{
			get { return _AxisLabelBorder; }
			set { _AxisLabelBorder = value; OnPropertyChanged("AxisLabelBorder"); }
		}
		/// <summary>
		/// 数据为涨时线条的颜色
		/// </summary>
		public Brush UpColor
		{
			get { return _UpColor; }
			set { _UpColor = value; OnPropertyChanged("UpColor"); }
		}
		/// <summary>
		/// 数据为跌时线条的颜色
		/// </summary>
		public Brush DownColor
		{
			get { return _DownColor; }
			set { _DownColor = value; OnPropertyChanged("DownColor"); }
		}
		/// <summary>
		/// 图表中间平盘线上字体的颜色
		/// </summary>
		public Brush ZeroTextColor
		{
			get { return _ZeroTextColor; }
			set { _ZeroTextColor = value; OnPropertyChanged("ZeroTextColor"); }
		}
		/// <summary>
		/// 图中绘制鼠标线时的颜色
		/// </summary>
		public Brush FocusLineColor
		{
			get { return _FocusLineColor; }
			set { _FocusLineColor = value; OnPropertyChanged("FocusLineColor"); }
		}
		/// <summary>
		/// 刷子数组，可用于商品列表中显示自己的颜色
		/// </summary>
		public List<Brush> BrushList
		{
			// Returns the stored list, so adding or removing brushes in it raises no notification;
			// only assigning a new list does.
			get { return _BurshList; }
			set { _BurshList = value; OnPropertyChanged("BurshList"); }
		}
		/// <summary>
		/// 图表中绘制栅格线时虚线所用的颜色
		/// </summary>
		public Brush AxisDotLineColor
		{
			get { return _AxisDotLineColor; }
			set { _AxisDotLineColor = value; OnPropertyChanged("AxisDotLineColor"); }
		}
		/// <summary>
		/// 图表中绘制价格线时不同划分区间线所用的颜色
		/// </summary>
		public Brush PriceLineColor
		{
			get { return _PriceLineColor; }
			set { _PriceLineColor = value; OnPropertyChanged("PriceLineColor"); }
		}
		/// <summary>
		/// 分时图中绘制均价线时的颜色
		/// </summary>
		public Brush AvgPriceLineColor
		{
			get { return _AvgPriceLineColor; }
			set { _AvgPriceLineColor = value; OnPropertyChanged("AvgPriceLineColor"); }
		}
		/// <summary>
		/// 分时图中绘制价格时区间线的颜色
		/// </summary>
		public Brush AreaLineBackground
		{
			get { return _AreaLineBackground; }
			set { _AreaLineBackground = value; OnPropertyChanged("AreaLineBackground"); }
		}
		/// <summary>
		/// 分时图中绘制柱状图时文字边框的颜色
		/// </summary>
		public Brush VolumnTextColor
		{
			get { return _VolumnTextColor; }
			set { _VolumnTextColor = value; OnPropertyChanged("VolumnTextColor"); }
		}
		/// <summary>
		/// 底色，即p.GraphBackground,对应FillRectangle(BrushEx.Create(System.Windows.Media.Colors.Black), nHorzOffset, 0, rectView.Width - 20, m_nTopMargin);里的颜色
		/// </summary>
		public Brush BackGroundColor
		{
			get { return _BackGroundColor; }
			set { _BackGroundColor = value; OnPropertyChanged("BackGroundColor"); }
		}

		/// <summary>
		/// Unlike the properties above, these three have no doc comment; they follow the same
		/// store-then-notify pattern, with the notified name matching the property name.
		/// </summary>
		public Brush DiffLineBrush
		{
			get { return diffLineBrush; }
			set
			{
				diffLineBrush = value;
				this.OnPropertyChanged("DiffLineBrush");
			}
		}

		public Brush IndexLineBrush
		{
			get { return indexLineBrush; }
			set
			{
				indexLineBrush = value;
				this.OnPropertyChanged("IndexLineBrush");
			}
		}

		public Brush CombinLineBrush
		{
			get { return combinLineBrush; }
			set
			{
				combinLineBrush = value;
				this.OnPropertyChanged("CombinLineBrush");
			}
		}

 
		#endregion
        #region ICloneable 成员

        public object Clone()
        {
            // MemberwiseClone copies the field values, so the copy shares the same brush objects
            // and the same BrushList list with the original; replacing a brush on the copy leaves
            // the original alone, but changing the shared list affects both.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
