/*
 * Keeps one chart's layout (the x and y axis info, the drawing rectangle and the canvas) together
 * with the brushes and pens used to draw it. The constructor builds the axis objects and then
 * calls InitialColors, which looks up each brush by resource key from this element and rebuilds a
 * set of frozen pens from them. The pens are static, so whichever instance last ran InitialColors
 * or OnSkinChanged decides the pens every chart draws with. Clone gives a copy with its own axis
 * info and colours but the same canvas and symbol brush dictionary.
 */
namespace Cubic.TrendAnalysis
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Holds a chart's axis layout, colours and pens; the pens are static, so every instance shares
    /// the last set built.
    /// </summary>
    public class CanvasInfo : FrameworkElement
    {
        /// <summary>
        /// The axis objects are created before InitialColors runs, and YAxisInfo.Width is set after
        /// it. At construction the element has no parent yet, so the resource lookups can reach
        /// only application and theme resources, not those of a window it is later placed in.
        /// </summary>
        public CanvasInfo()
        {
            this.XAxisInfo = new Cubic.TrendAnalysis.XAxisInfo();
            this.YAxisInfo = new Cubic.TrendAnalysis.YAxisInfo();
            this.SymbolBrushDic = new Dictionary<string, System.Windows.Media.Brush>();
            this.InitialColors();
            // Fixed width reserved for the value axis.
            this.YAxisInfo.Width = 60.0;
        }

        /// <summary>
        /// Deep copies the axis and colour objects so the copy can be resized or recoloured alone;
        /// Canvas and SymbolBrushDic stay shared with the source.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies references, so without the three lines below the copy would
            // share its axis info and colours with this instance. Rect is a struct, so it is
            // copied by value here.
            CanvasInfo info = base.MemberwiseClone() as CanvasInfo;
            info.XAxisInfo = this.XAxisInfo.Clone() as Cubic.TrendAnalysis.XAxisInfo;
            info.YAxisInfo = this.YAxisInfo.Clone() as Cubic.TrendAnalysis.YAxisInfo;
            // A clone's Colors is a separate object, so a later InitialColors on either instance
            // refills only its own Colors. The static pens are still replaced for everyone.
            info.Colors = this.Colors.Clone() as DrawingColors;
            return info;
        }

        /// <summary>
        /// Call again after a skin change; resources are looked up from this element, so a key that
        /// cannot be found leaves its brush null.
        /// </summary>
        public void InitialColors()
        {
            // Colors is created only on the first call. Later calls overwrite the brushes of the
            // same object in place, so anything holding a reference to it sees the new brushes.
            if (this.Colors == null)
            {
                this.Colors = new DrawingColors();
            }
            // The cast also yields null when the key exists but holds something other than a
            // Brush.
            this.Colors.ZeroTextColor = base.TryFindResource("ZeroTextColor") as System.Windows.Media.Brush;
            this.Colors.Foreground = base.TryFindResource("Foreground") as System.Windows.Media.Brush;
            this.Colors.AxisLineColor = base.TryFindResource("AxisLineColor") as System.Windows.Media.Brush;
            this.Colors.AxisTextColor = base.TryFindResource("AxisTextColor") as System.Windows.Media.Brush;
            this.Colors.AxisDotLineColor = base.TryFindResource("AxisDotLineColor") as System.Windows.Media.Brush;
            this.Colors.UpColor = base.TryFindResource("UpColor") as System.Windows.Media.Brush;
            this.Colors.DownColor = base.TryFindResource("DownColor") as System.Windows.Media.Brush;
            this.Colors.FocusLineColor = base.TryFindResource("FocusLineColor") as System.Windows.Media.Brush;
            this.Colors.PriceLineColor = base.TryFindResource("PriceLineColor") as System.Windows.Media.Brush;
            this.Colors.AvgPriceLineColor = base.TryFindResource("AvgPriceLineColor") as System.Windows.Media.Brush;
            this.Colors.AreaLineBackground = base.TryFindResource("AreaLineBackground") as System.Windows.Media.Brush;
            this.Colors.VolumnTextColor = base.TryFindResource("VolumnTextColor") as System.Windows.Media.Brush;
            this.Colors.AxisLabelBackground = base.TryFindResource("AxisLabelBackground") as System.Windows.Media.Brush;
            this.Colors.AxisLabelForeground = base.TryFindResource("AxisLabelForeground") as System.Windows.Media.Brush;
            this.Colors.AxisLabelBorder = base.TryFindResource("AxisLabelBorder") as System.Windows.Media.Brush;
            this.Colors.BackGroundColor = base.TryFindResource("BackGroundColor") as System.Windows.Media.Brush;
            // These three brushes use the resource keys IndexLine, CombinLine and DiffLine, which
            // differ from the property names.
            this.Colors.IndexLineBrush = base.TryFindResource("IndexLine") as System.Windows.Media.Brush;
            this.Colors.CombinLineBrush = base.TryFindResource("CombinLine") as System.Windows.Media.Brush;
            this.Colors.DiffLineBrush = base.TryFindResource("DiffLine") as System.Windows.Media.Brush;
            if (this.Colors.BrushList == null)
            {
                this.Colors.BrushList = new List<System.Windows.Media.Brush>();
            }
            // Cleared before refilling so repeated calls do not append duplicates.
            this.Colors.BrushList.Clear();
            // Looks up BrushList1 to BrushList10; missing keys are skipped, so the list can hold
            // fewer than ten brushes and indexes shift past a gap.
            for (int i = 0; i < 10; i++)
            {
                System.Windows.Media.Brush item = base.TryFindResource("BrushList" + (i + 1).ToString()) as System.Windows.Media.Brush;
                if (item != null)
                {
                    this.Colors.BrushList.Add(item);
                }
            }
            // Pens are frozen so they can be shared and used on other threads; rebuilding them
            // replaces the static values for all instances at once.
            NormalPen = new System.Windows.Media.Pen(this.Colors.AxisLineColor, 1.0);
            // A pen built on a null brush (its key was not found) draws nothing, so the matching
            // lines simply do not appear.
            NormalPen.Freeze();
            // This is the only pen thinner than 1; BackgroundLine below uses the same brush at
            // thickness 1.
            DotLinePen = new System.Windows.Media.Pen(this.Colors.AxisDotLineColor, 0.5);
            DotLinePen.Freeze();
            // This pen has the same brush and thickness as NormalPen but is a separate object, so
            // either can be replaced on its own.
            CloseLinePen = new System.Windows.Media.Pen(this.Colors.AxisLineColor, 1.0);
            CloseLinePen.Freeze();
            BackgroundLine = new System.Windows.Media.Pen(this.Colors.AxisDotLineColor, 1.0);
            BackgroundLine.Freeze();
            ZeroColorPen = new System.Windows.Media.Pen(this.Colors.ZeroTextColor, 1.0);
            ZeroColorPen.Freeze();
            UpColorPen = new System.Windows.Media.Pen(this.Colors.UpColor, 1.0);
            UpColorPen.Freeze();
            DownColorPen = new System.Windows.Media.Pen(this.Colors.DownColor, 1.0);
            DownColorPen.Freeze();
            PriceColorPen = new System.Windows.Media.Pen(this.Colors.PriceLineColor, 1.0);
            PriceColorPen.Freeze();
            AvgPricePen = new System.Windows.Media.Pen(this.Colors.AvgPriceLineColor, 1.0);
            AvgPricePen.Freeze();
            IndexLinePen = new System.Windows.Media.Pen(this.Colors.IndexLineBrush, 1.0);
            IndexLinePen.Freeze();
            CombinLinePen = new System.Windows.Media.Pen(this.Colors.CombinLineBrush, 1.0);
            CombinLinePen.Freeze();
            DiffLinePen = new System.Windows.Media.Pen(this.Colors.DiffLineBrush, 1.0);
            DiffLinePen.Freeze();
            AreaLineBackgroundPen = new System.Windows.Media.Pen(this.Colors.AreaLineBackground, 1.0);
            AreaLineBackgroundPen.Freeze();
            VolumnTextPen = new System.Windows.Media.Pen(this.Colors.VolumnTextColor, 1.0);
            VolumnTextPen.Freeze();
            AxisTextPen = new System.Windows.Media.Pen(this.Colors.AxisTextColor, 1.0);
            AxisTextPen.Freeze();
        }

        /// <summary>
        /// Rebuilds colours and pens from the current resources.
        /// </summary>
        public void OnSkinChanged()
        {
            // This is the same work as InitialColors, so it also replaces the static pens for
            // every chart.
            this.InitialColors();
        }

        /// <summary>
        /// All the static pens have public setters; a pen assigned from outside stays in use until
        /// the next InitialColors on any instance overwrites it.
        /// </summary>
        public static System.Windows.Media.Pen AreaLineBackgroundPen { get; set; }

        public static System.Windows.Media.Pen AvgPricePen { get; set; }

        public static System.Windows.Media.Pen BackgroundLine { get; set; }

        public static System.Windows.Media.Pen CloseLinePen { get; set; }

        public static System.Windows.Media.Pen CombinLinePen { get; set; }

        /// <summary>
        /// Replacing this with another object means the next InitialColors refills the new object
        /// instead of the old one.
        /// </summary>
        public DrawingColors Colors { get; set; }

        /// <summary>
        /// Clone copies this reference, so a clone draws onto the same canvas as its source.
        /// </summary>
        public System.Windows.Controls.Canvas Canvas { get; set; }

        public System.Windows.Rect Rect { get; set; }
        /// <summary>
        /// The private setter means these are replaced only inside the class, which happens in
        /// Clone.
        /// </summary>
        public XAxisInfo XAxisInfo { get; private set; }

        public YAxisInfo YAxisInfo { get; private set; }

        public static System.Windows.Media.Pen DiffLinePen { get; set; }

        public static System.Windows.Media.Pen DotLinePen { get; set; }

        public static System.Windows.Media.Pen DownColorPen { get; set; }

        public static System.Windows.Media.Pen IndexLinePen { get; set; }

        public static System.Windows.Media.Pen NormalPen { get; set; }

        public static System.Windows.Media.Pen PriceColorPen { get; set; }

        /// <summary>
        /// This starts empty here, and clones share the same dictionary, so an entry added through
        /// one is visible through all of them.
        /// </summary>
        public Dictionary<string, System.Windows.Media.Brush> SymbolBrushDic { get; set; }

        public static System.Windows.Media.Pen UpColorPen { get; set; }

        public static System.Windows.Media.Pen VolumnTextPen { get; set; }

        public static System.Windows.Media.Pen AxisTextPen { get; set; }

        public static System.Windows.Media.Pen ZeroColorPen { get; set; }
    }
}
