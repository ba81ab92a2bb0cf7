/*
 * Holds the brushes used to paint a technical-analysis chart canvas, each behind a property that
 * raises a change notification when assigned. The constructor fills in a default scheme, and
 * DefaultColors keeps one shared instance of it. CanvasInfo's constructor assigns that instance
 * itself, and a CanvasInfo gets its own copy only when it is cloned. SetBrushDictionary later
 * overwrites the brushes from a theme's BrushDictionary; it writes the fields directly and raises
 * the notifications itself. Clone makes a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using QuadeRia.Common;
using QuadeRia.Common.Themes;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// 画板的颜色设置
    /// </summary>
    public class TechnicalAnalysicCanvasColor : NotifyObjectBase, ICloneable
    {
        #region 默认设置
        /// <summary>
        /// Not readonly, and shared: a change made through any holder of this object shows in all
        /// of them until a holder swaps in a clone.
        /// </summary>
        internal static TechnicalAnalysicCanvasColor DefaultColors = new TechnicalAnalysicCanvasColor();
        #endregion

        #region declare

        /// <summary>
        /// 底色
        /// </summary>
        private Brush _Background;

        /// <summary>
        /// 顶色
        /// </summary>
        private Brush _Foreground;

        /// <summary>
        /// 画板中网格线的颜色
        /// </summary>
        private Brush _GridLineColor;

        /// <summary>
        /// 坐标轴中心线颜色
        /// </summary>
        private Brush _AxisLineColor;

        /// <summary>
        /// 坐标轴文字颜色
        /// </summary>
        private Brush _AxisTextColor;

        /// <summary>
        /// 横坐标Lable的背景
        /// </summary>
        private Brush _AxisLabelBackground;

        /// <summary>
        /// 横坐标Lable的前景
        /// </summary>
        private Brush _AxisLabelForeground;

        /// <summary>
        /// 上升
        /// </summary>
        private Brush _UpColor;

        /// <summary>
        /// 下降
        /// </summary>
        private Brush _DownColor;

        /// <summary>
        /// K线的颜色
        /// </summary>
        private Brush _StickLineColor;

        /// <summary>
        /// 零轴的颜色
        /// </summary>
        private Brush _ZeroLineColor;

        /// <summary>
        /// 焦点线颜色
        /// </summary>
        private Brush _FocusLineColor;

        /// <summary>
        /// Brushes picked by curve position. The constructor leaves 24 entries here, and
        /// SetBrushDictionary leaves 20.
        /// </summary>
        private List<Brush> _CurvedLineColors;

        /// <summary>
        /// 鼠标左键拖动选定范围的背景色
        /// </summary>
        private Brush _FocusedRangeBackground;

        /// <summary>
        /// 标题的背景色
        /// </summary>
        private Brush _TitleBackground;
        #endregion

        #region Property

        /// <summary>
        /// 底色
        /// </summary>
        public Brush Background { get { return _Background; } set { _Background = value; OnPropertyChanged("Background"); } }

        /// <summary>
        /// 顶色
        /// </summary>
        public Brush Foreground { get { return _Foreground; } set { _Foreground = value; OnPropertyChanged("Foreground"); } }

        /// <summary>
        /// 画板中网格线的颜色
        /// </summary>
        public Brush GridLineColor { get { return _GridLineColor; } set { _GridLineColor = value; OnPropertyChanged("GridLineColor"); } }

        /// <summary>
        /// 坐标轴中心线颜色
        /// </summary>
        public Brush AxisLineColor { get { return _AxisLineColor; } set { _AxisLineColor = value; OnPropertyChanged("AxisLineColor"); } }

        /// <summary>
        /// 坐标轴文字颜色
        /// </summary>
        public Brush AxisTextColor { get { return _AxisTextColor; } set { _AxisTextColor = value; OnPropertyChanged("AxisTextColor"); } }

        /// <summary>
        /// 横坐标Lable的背景
        /// </summary>
        public Brush AxisLabelBackground { get { return _AxisLabelBackground; } set { _AxisLabelBackground = value; OnPropertyChanged("AxisLabelBackground"); } }

        /// <summary>
        /// 横坐标Lable的前景
        /// </summary>
        public Brush AxisLabelForeground { get { return _AxisLabelForeground; } set { _AxisLabelForeground = value; OnPropertyChanged("AxisLabelForeground"); } }

        /// <summary>
        /// 上升
        /// </summary>
        public Brush UpColor { get { return _UpColor; } set { _UpColor = value; OnPropertyChanged("UpColor"); } }

        /// <summary>
        /// 下降
        /// </summary>
        public Brush DownColor { get { return _DownColor; } set { _DownColor = value; OnPropertyChanged("DownColor"); } }

        /// <summary>
        /// K线的颜色
        /// </summary>
        public Brush StickLineColor { get { return _StickLineColor; } set { _StickLineColor = value; OnPropertyChanged("StickLineColor"); } }

        /// <summary>
        /// 零轴的颜色
        /// </summary>
        public Brush ZeroLineColor { get { return _ZeroLineColor; } set { _ZeroLineColor = value; OnPropertyChanged("ZeroLineColor"); } }

        /// <summary>
        /// 焦点线颜色
        /// </summary>
        public Brush FocusLineColor { get { return _FocusLineColor; } set { _FocusLineColor = value; OnPropertyChanged("FocusLineColor"); } }

        /// <summary>
        /// Only assigning a new list notifies. Add or Clear on the current list does not, which is
        /// why SetBrushDictionary raises the change itself.
        /// </summary>
        public List<Brush> CurvedLineColors { get { return _CurvedLineColors; } set { _CurvedLineColors = value; OnPropertyChanged("CurvedLineColors"); } }

        /// <summary>
        /// 鼠标左键拖动选定范围的背景色
        /// </summary>
        public Brush FocusedRangeBackground { get { return _FocusedRangeBackground; } set { _FocusedRangeBackground = value; OnPropertyChanged("FocusedRangeBackground"); } }

        /// <summary>
        /// 标题的背景色
        /// </summary>
        public Brush TitleBackground { get { return _TitleBackground; } set { _TitleBackground = value; OnPropertyChanged("TitleBackground"); } }
        #endregion

        #region implement

        /// <summary>
        /// 构造函数
        /// </summary>
        public TechnicalAnalysicCanvasColor()
        {
            // Parses the ARGB hex strings below into brushes. The casts succeed because each
            // string is a colour.
            var brushConvert = new BrushConverter();
            // Going through the setters raises one change notification per brush during
            // construction.
            this.Background = Brushes.Black;
            this.Foreground = Brushes.White;
            this.ZeroLineColor = Brushes.White;
            // GridLineColor and AxisLineColor start from the same hex string but are separate
            // brush objects.
            this.GridLineColor = (Brush)brushConvert.ConvertFromString("#FFB00000");
            this.AxisLineColor = (SolidColorBrush)brushConvert.ConvertFromString("#FFB00000");
            this.AxisTextColor = Brushes.Red;
            this.DownColor = (Brush)brushConvert.ConvertFromString("#FF54FFFF");
            this.UpColor = (Brush)brushConvert.ConvertFromString("#FFFF0000");
            this.StickLineColor = (Brush)brushConvert.ConvertFromString("#FFFF00FF");
            this.FocusLineColor = Brushes.White;
            this.AxisLabelBackground = (Brush)brushConvert.ConvertFromString("#660000FF");
            this.AxisLabelForeground = Brushes.White;
            this.FocusedRangeBackground = (Brush)brushConvert.ConvertFromString("#33FFFF00");
            this.TitleBackground = (Brush)brushConvert.ConvertFromString("#55555555");

            // The four listed brushes serve the first curves, and the loop below pads the list to
            // 24 entries.
            this.CurvedLineColors = new List<Brush>()
            {
                Brushes.White,
                Brushes.Yellow,
                (Brush)brushConvert.ConvertFromString("#FFFF00FF"),
                (Brush)brushConvert.ConvertFromString("#FF00FF00"),
            };

            //默认最多支持20个，如果个数超过20个的用户自定义更多的曲线颜色的话，则超出范围均用坐标轴颜色表示
            for (int i = 0; i < 20; i++)
            {
                // Adds the AxisLineColor brush object itself 20 times. Assigning AxisLineColor
                // later does not change these entries.
                this.CurvedLineColors.Add(this.AxisLineColor);
            }
        }


        public void SetBrushDictionary(BrushDictionary bd)
        {
            // A null dictionary leaves every brush as it was.
            if (bd == null)
            {
                return;
            }

            // The fields are passed as out arguments, so TryGetValue always writes them. A key the
            // dictionary lacks does not keep the old brush; the field takes whatever TryGetValue
            // assigns on a miss. Writing the fields bypasses the setters, which is why each one is
            // followed by an explicit OnPropertyChanged.
            bd.TryGetValue("Background", out _Background);
            OnPropertyChanged("Background");
            bd.TryGetValue("Foreground", out _Foreground);
            OnPropertyChanged("Foreground");
            bd.TryGetValue("ZeroLineColor", out _ZeroLineColor);
            OnPropertyChanged("ZeroLineColor");
            bd.TryGetValue("GridLineColor", out _GridLineColor);
            OnPropertyChanged("GridLineColor");
            bd.TryGetValue("AxisLineColor", out _AxisLineColor);
            OnPropertyChanged("AxisLineColor");
            bd.TryGetValue("AxisTextColor", out _AxisTextColor);
            OnPropertyChanged("AxisTextColor");
            bd.TryGetValue("DownColor", out _DownColor);
            OnPropertyChanged("DownColor");
            bd.TryGetValue("UpColor", out _UpColor);
            OnPropertyChanged("UpColor");
            bd.TryGetValue("StickLineColor", out _StickLineColor);
            OnPropertyChanged("StickLineColor");
            bd.TryGetValue("FocusLineColor", out _FocusLineColor);
            OnPropertyChanged("FocusLineColor");
            bd.TryGetValue("AxisLabelBackground", out _AxisLabelBackground);
            OnPropertyChanged("AxisLabelBackground");
            bd.TryGetValue("AxisLabelForeground", out _AxisLabelForeground);
            OnPropertyChanged("AxisLabelForeground");

            bd.TryGetValue("FocusedRangeBackground", out _FocusedRangeBackground);
            OnPropertyChanged("FocusedRangeBackground");
            bd.TryGetValue("TitleBackground", out _TitleBackground);
            OnPropertyChanged("TitleBackground");

            // The list is cleared in place, not replaced, so a clone that shares it through
            // MemberwiseClone sees the new entries too. Afterwards it holds 20 entries, not 24.
            this.CurvedLineColors.Clear();
            // This starting brush is never used as a fallback, because the out argument in the
            // loop overwrites it on every pass.
            Brush tempBrush = Brushes.White;
            for (int i = 0; i < 20; i++)//默认最多支持20个，如果个数超过20个的用户自定义更多的曲线颜色的话，则超出范围均用坐标轴颜色表示
            {
                // Keys run from CurvedLineColors0 to CurvedLineColors19. A missing key adds
                // TryGetValue's miss value at that position.
                bd.TryGetValue("CurvedLineColors" + i, out tempBrush);
                this.CurvedLineColors.Add(tempBrush);
            }
            // One notification covers all 20 in-place additions above.
            OnPropertyChanged("CurvedLineColors");
        }
        #endregion

        #region ICloneable 成员
        public object Clone()
        {
            // Copies the brush references and the CurvedLineColors list reference. Assigning a
            // brush on the copy leaves the original alone, but changing the list through either
            // object changes both.
            return this.MemberwiseClone();
        }
        #endregion
    }
}
