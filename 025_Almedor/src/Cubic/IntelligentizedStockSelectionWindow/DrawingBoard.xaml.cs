/*
 * Keeps an editable curve on a grid. The bound Line stores points in grid units, a column index
 * and a row index, and is drawn by multiplying them by the pixel spacing between grid lines; a
 * background panel gets one vertical line per column and one horizontal line per row. Size, count
 * and style changes go through refreshDraw, drawScaleLinesIfRequired or drawLine. In ReadWrite
 * mode an ink stroke is clipped to the width, resampled at the columns it spans and converted to
 * grid units. It is then merged into the current Line or, when there is none, extended to both
 * edges, and assigned to Line, whose callback clears the raw ink and draws the snapped curve.
 * _xScales and _yScales are first filled on Loaded and are needed before the grid or a stroke can
 * use them.
 */
using Cubic.IntelligentizedStockSelectionWindow.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Resources;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    /// <summary>
    /// DrawingBoard.xaml 的交互逻辑
    /// </summary>
    public partial class DrawingBoard : UserControl
    {
        /// <summary>
        /// Drawing waits for Loaded, because ActualWidth and ActualHeight are still zero before
        /// layout and every pixel position here is derived from them.
        /// </summary>
        public DrawingBoard()
        {
            InitializeComponent();
            Loaded += DrawingBoard_Loaded;
        }

        /// <summary>
        /// Pixel X of each vertical grid line: XPointsCount entries spaced getXStep apart from 0 up
        /// to the canvas width. _yScales does the same down the height. Both are replaced by
        /// calculateScales and are null until the first refreshDraw.
        /// </summary>
        private List<Double> _xScales;
        private List<Double> _yScales;
        /// <summary>
        /// Loaded once per type from the assembly's Cursors/pencel.cur resource and shared by every
        /// instance.
        /// </summary>
        private static Cursor _pencelCursor;

        static DrawingBoard()
        {
            StreamResourceInfo info = Application.GetResourceStream(new Uri("Cubic.IntelligentizedStockSelectionWindow;component/Cursors/pencel.cur", System.UriKind.Relative));
            _pencelCursor = new Cursor(info.Stream);
        }

        /// <summary>
        /// After layout the sizes are real, so scales, grid and curve are built here first; later
        /// size changes of the background panel repeat the same refresh.
        /// </summary>
        private void DrawingBoard_Loaded(object sender, RoutedEventArgs e)
        {
            refreshDraw();
            inkCanvasBackGround.SizeChanged += DrawingBoard_SizeChanged;
            // The cursor only overrides the one InkCanvas chooses for its editing mode while
            // ForceCursor is true, which the EditMode callback sets in ReadWrite.
            inkCanvas.Cursor = _pencelCursor;
        }

        private void DrawingBoard_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            refreshDraw();
        }

        /// <summary>
        /// X is a column index and Y a row index, with row 0 at the top because pixel Y is row ×
        /// yStep. Two-way binding by default lets a curve built from a stroke flow back to the
        /// source; every new value redraws.
        /// </summary>
        public static readonly DependencyProperty LineProperty = DependencyProperty.Register("Line", typeof(Line), typeof(DrawingBoard), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(onLinePropertyChanged)));
        public Line Line
        {
            set { SetValue(LineProperty, value); }
            get { return (Line)GetValue(LineProperty); }
        }
        public static void onLinePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DrawingBoard).drawLine();
        }

        public enum Mode
        {
            ReadOnly,
            ReadWrite
        }
        /// <summary>
        /// The callback only runs when EditMode changes, so the canvas editing mode is set here
        /// only once it moves away from the ReadOnly default.
        /// </summary>
        public static readonly DependencyProperty EditModeProperty = DependencyProperty.Register("EditMode", typeof(Mode), typeof(DrawingBoard), new FrameworkPropertyMetadata(Mode.ReadOnly, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(onEditModePropertyChanged)));
        public Mode EditMode
        {
            set { SetValue(EditModeProperty, value); }
            get { return (Mode)GetValue(EditModeProperty); }
        }
        public static void onEditModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var drawingBoard = d as DrawingBoard;
            // ReadOnly turns ink input off, so no stroke reaches inkCanvas_StrokeCollected;
            // ReadWrite turns ink collection on, which feeds that handler.
            if ((Mode)e.NewValue == Mode.ReadOnly)
            {
                drawingBoard.inkCanvas.EditingMode = InkCanvasEditingMode.None;
                drawingBoard.inkCanvas.ForceCursor = false;
            }
            else
            {
                drawingBoard.inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
                drawingBoard.inkCanvas.ForceCursor = true;
            }
        }

        /// <summary>
        /// Counts columns including both edges, so the default 20 gives 19 gaps. Line points are in
        /// column units, so after a change the same Line is spread over the new spacing.
        /// </summary>
        public static readonly DependencyProperty XPointsCountProperty = DependencyProperty.Register("XPointsCount", typeof(int), typeof(DrawingBoard), new FrameworkPropertyMetadata(20, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(onXPointsCountPropertyChanged)));
        public Int32 XPointsCount
        {
            set { SetValue(XPointsCountProperty, value); }
            get { return (Int32)GetValue(XPointsCountProperty); }
        }
        public static void onXPointsCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DrawingBoard).refreshDraw();
        }

        /// <summary>
        /// Rows work like columns: a change rebuilds the scales and rescales the curve vertically.
        /// </summary>
        public static readonly DependencyProperty YPointsCountProperty = DependencyProperty.Register("YPointsCount", typeof(int), typeof(DrawingBoard), new FrameworkPropertyMetadata(20, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(onYPointsCountPropertyChanged)));
        public Int32 YPointsCount
        {
            set { SetValue(YPointsCountProperty, value); }
            get { return (Int32)GetValue(YPointsCountProperty); }
        }
        public static void onYPointsCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DrawingBoard).refreshDraw();
        }

        /// <summary>
        /// Only the grid is redrawn; the scales don't depend on this flag, so they are not
        /// recomputed.
        /// </summary>
        public static readonly DependencyProperty ShowScaleLinesProperty = DependencyProperty.Register("ShowScaleLines", typeof(bool), typeof(DrawingBoard), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(onShowScaleLinesPropertyChanged)));
        public bool ShowScaleLines
        {
            set { SetValue(ShowScaleLinesProperty, value); }
            get { return (bool)GetValue(ShowScaleLinesProperty); }
        }
        public static void onShowScaleLinesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DrawingBoard).drawScaleLinesIfRequired();
        }

        /// <summary>
        /// The colour goes to DefaultDrawingAttributes so fresh ink shows in it, and through
        /// drawLine to the stored curve, whose attributes are built from LineColor.
        /// </summary>
        public static readonly DependencyProperty LineColorProperty = DependencyProperty.Register("LineColor", typeof(Color), typeof(DrawingBoard), new UIPropertyMetadata(Colors.Green, new PropertyChangedCallback(onLineColorPropertyChanged)));
        public Color LineColor
        {
            set { SetValue(LineColorProperty, value); }
            get { return (Color)GetValue(LineColorProperty); }
        }
        public static void onLineColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DrawingBoard).inkCanvas.DefaultDrawingAttributes.Color = (Color)e.NewValue;
            (d as DrawingBoard).drawLine();
        }


        /// <summary>
        /// Rebuilds the grid lines with new brushes and leaves the curve alone.
        /// </summary>
        public static readonly DependencyProperty ScaleLineColorProperty = DependencyProperty.Register("ScaleLineColor", typeof(Color), typeof(DrawingBoard), new UIPropertyMetadata(Colors.Green, new PropertyChangedCallback(onScaleLineColorPropertyChanged)));
        public Color ScaleLineColor
        {
            set { SetValue(ScaleLineColorProperty, value); }
            get { return (Color)GetValue(ScaleLineColorProperty); }
        }
        public static void onScaleLineColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DrawingBoard).drawScaleLinesIfRequired();
        }


        /// <summary>
        /// LineHeight and LineWidth size the ellipse pen tip for both fresh ink and the redrawn
        /// curve.
        /// </summary>
        public static readonly DependencyProperty LineHeightProperty = DependencyProperty.Register("LineHeight", typeof(Double), typeof(DrawingBoard), new UIPropertyMetadata(1.0, new PropertyChangedCallback(onLineHeightPropertyChanged)));
        public Double LineHeight
        {
            set { SetValue(LineHeightProperty, value); }
            get { return (Double)GetValue(LineHeightProperty); }
        }
        public static void onLineHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DrawingBoard).inkCanvas.DefaultDrawingAttributes.Height = (double)e.NewValue;
            (d as DrawingBoard).drawLine();
        }

        public static readonly DependencyProperty LineWidthProperty = DependencyProperty.Register("LineWidth", typeof(Double), typeof(DrawingBoard), new UIPropertyMetadata(1.0, new PropertyChangedCallback(onLineWidthPropertyChanged)));
        public Double LineWidth
        {
            set { SetValue(LineWidthProperty, value); }
            get { return (Double)GetValue(LineWidthProperty); }
        }
        public static void onLineWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DrawingBoard).inkCanvas.DefaultDrawingAttributes.Width = (double)e.NewValue;
            (d as DrawingBoard).drawLine();
        }

        /// <summary>
        /// Scales must exist before the grid is drawn from them; drawLine reads the steps directly,
        /// so it needs only the current size.
        /// </summary>
        private void refreshDraw()
        {
            calculateScales();
            drawScaleLinesIfRequired();
            drawLine();
        }

        /// <summary>
        /// Example: ActualWidth 380 and XPointsCount 20 give xStep 20 and _xScales 0, 20, …, 380,
        /// so the last entry equals the width.
        /// </summary>
        private void calculateScales()
        {
            _xScales = new List<Double>();
            _yScales = new List<Double>();
            double xStep = getXStep();
            double yStep = getYStep();
            for (int x = 0; x < XPointsCount; x++)
            {
                _xScales.Add(xStep * x);
            }
            for (int y = 0; y < YPointsCount; y++)
            {
                _yScales.Add(yStep * y);
            }
        }

        /// <summary>
        /// Children are cleared before either check, so hiding the grid, or a call before the
        /// scales exist, leaves the background empty instead of showing old lines.
        /// </summary>
        private void drawScaleLinesIfRequired()
        {
            inkCanvasBackGround.Children.Clear();
            if (ShowScaleLines == false)
            {
                return;
            }
            if (this._xScales == null || this._yScales == null)
            {
                return;
            }
            // Each column gets a vertical line from the top row to the bottom row, then each row a
            // horizontal line across the full width, each with its own brush from ScaleLineColor.
            for (int i = 0; i < _xScales.Count; i++)
            {
                var xLine = new System.Windows.Shapes.Line();
                xLine.X1 = _xScales[i];
                xLine.X2 = _xScales[i];
                xLine.Y1 = _yScales.First();
                xLine.Y2 = _yScales.Last();
                xLine.Stroke = new SolidColorBrush(ScaleLineColor);
                inkCanvasBackGround.Children.Add(xLine);
            }
            for (int i = 0; i < _yScales.Count; i++)
            {
                var yLine = new System.Windows.Shapes.Line();
                yLine.X1 = _xScales.First();
                yLine.X2 = _xScales.Last();
                yLine.Y1 = _yScales[i];
                yLine.Y2 = _yScales[i];
                yLine.Stroke = new SolidColorBrush(ScaleLineColor);
                inkCanvasBackGround.Children.Add(yLine);
            }
        }


        /// <summary>
        /// Clearing Strokes also removes the raw ink just drawn, so after a stroke reassigns Line
        /// only the snapped curve is left on the canvas.
        /// </summary>
        private void drawLine()
        {
            inkCanvas.Strokes.Clear();
            if (Line == null)
            {
                return;
            }
            var stylusPoints = new StylusPointCollection();
            double xStep = getXStep();
            double yStep = getYStep();
            // Grid units are scaled to pixels: with xStep 20 and yStep 10 the value point (3, 4)
            // lands at (60, 40).
            foreach (var pointX in Line.Points)
            {
                var stylusPoint = new StylusPoint();
                stylusPoint.X = pointX.X * xStep;
                stylusPoint.Y = pointX.Y * yStep;
                stylusPoints.Add(stylusPoint);
            }
            var stroke = new Stroke(stylusPoints);
            // FitToCurve off keeps straight segments between columns and IgnorePressure gives an
            // even width; the attributes come from the properties, not the canvas defaults.
            stroke.DrawingAttributes = new DrawingAttributes()
            {
                FitToCurve = false,
                Color = LineColor,
                Width = LineWidth,
                Height = LineHeight,
                IgnorePressure = true,
                IsHighlighter = false,
                StylusTip = StylusTip.Ellipse
            };
            
            inkCanvas.Strokes.Add(stroke);
        }

        /// <summary>
        /// The stroke just collected is the last one in Strokes. All steps before the final
        /// conversion work in pixels; the list that becomes Line is in grid units.
        /// </summary>
        private void inkCanvas_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            var stroke = inkCanvas.Strokes.LastOrDefault();
            if (stroke == null)
            {
                return;
            }

            List<Point> visualPointsInOneStroke = getVisualPointsFromStroke(stroke);
            // Sorting by X lets a stroke drawn right to left, or one that doubles back, be handled
            // as a left-to-right curve; each later step expects ascending X.
            visualPointsInOneStroke.Sort(comparePointByX);
            //按X轴排序～～
            // 去除画在X轴范围以外的像素～～
            List<Point> visualPoints = removeVisualPointsOutOfRange(visualPointsInOneStroke);
            // 计算每一条X轴刻度上应该有个点～～
            List<Point> visualPointsOnXScales = getVisualPointsOnXScales(visualPoints);

            List<Point> wholeLineVisualPoints;
            // With a curve already present, only the columns this stroke covers change, and no
            // edge padding is added, so the rest of the old curve stays as it was.
            if (Line != null)
            {
                List<Point> valuePoints = convertVisualPointsToValuePoints(visualPointsOnXScales);
                wholeLineVisualPoints = mergeValuePoints(valuePoints, Line.Points);
            }
            else
            {
                // First stroke: the body is extended to the left and right edges while still in
                // pixels, so the new Line spans the whole width before conversion.
                fillLineHead(visualPoints, visualPointsOnXScales);
                fillLineTail(visualPoints, visualPointsOnXScales);
                wholeLineVisualPoints = convertVisualPointsToValuePoints(visualPointsOnXScales);
            }
            // Padding and merging can leave two points that round to the same column, such as an
            // edge point from getVisualPointsOnXScales and the one fillLineTail adds, so the list
            // is sorted and thinned to one point per column.
            sortAndMakeSureSinglePointInSameX(wholeLineVisualPoints);

            Line line = new Line(wholeLineVisualPoints);

            // Setting the property fires onLinePropertyChanged, which replaces the raw ink with
            // the snapped curve, and pushes the value to a two-way binding.
            Line = line;            
        }


        /// <summary>
        /// Points whose Y is NaN are dropped; X is kept even when off the canvas, which
        /// removeVisualPointsOutOfRange handles next.
        /// </summary>
        private List<Point> getVisualPointsFromStroke(Stroke stroke)
        {
            List<Point> points = new List<Point>();
            foreach (StylusPoint p in stroke.StylusPoints)
            {
                Point point = p.ToPoint();
                if (!double.IsNaN(point.Y))
                {
                    points.Add(point);
                }
            }
            return points;
        }

        /// <summary>
        /// Expects points sorted by X. Keeps those from 0 to the last scale and, where the stroke
        /// crossed an edge, adds a point on that edge with Y from LinearInterpolation.getY. With
        /// width 380, points at -10, 15 and 390 become points at 0, 15 and 380.
        /// </summary>
        private List<Point> removeVisualPointsOutOfRange(List<Point> points)
        {
            if (points.Count == 0)
            {
                return points;
            }
            List<Point> rtn = new List<Point>();
            // The last scale stands for the width, so clipping matches the last grid column.
            double canvasWidth = _xScales.Last();
            foreach (Point p in points)
            {
                if (p.X >= 0 && p.X <= canvasWidth)
                {
                    rtn.Add(p);
                }
            }
            // Because the list is sorted, the last point left of 0 is the one nearest the edge, so
            // the added point uses the segment that crosses x = 0; none is added if a kept point
            // already sits at 0.
            if (points.Any(p => p.X < 0))
            {
                //添加刻度上的点～～
                if (rtn.First().X != 0)
                {
                    Point p1 = points.Where(p => p.X < 0).Last();
                    double x1 = p1.X;
                    double y1 = p1.Y;
                    Point p2 = rtn.First();
                    double x2 = p2.X;
                    double y2 = p2.Y;
                    double x3 = 0;
                    double y3 = LinearInterpolation.getY(x1, y1, x2, y2, x3);
                    rtn.Insert(0, new Point(x3, y3));
                }
            }
            // Likewise the first point past the width is the nearest one, pairing with the last
            // kept point to place a point exactly on the right edge.
            if (points.Any(p => p.X > canvasWidth))
            {
                //添加刻度上的点～～
                if (rtn.Last().X != canvasWidth)
                {
                    Point p1 = rtn.Last();
                    double x1 = p1.X;
                    double y1 = p1.Y;
                    Point p2 = points.Where(p => p.X > canvasWidth).First();
                    double x2 = p2.X;
                    double y2 = p2.Y;
                    double x3 = canvasWidth;
                    double y3 = LinearInterpolation.getY(x1, y1, x2, y2, x3);
                    rtn.Add(new Point(x3, y3));
                }
            }
            return rtn;
        }

        /// <summary>
        /// Works on grid units, so rounded X is a whole column index. Each point is compared with
        /// its next neighbour, and the later one is dropped on a match; points at 5.0, 5.2 and 5.4
        /// keep only 5.0.
        /// </summary>
        private void sortAndMakeSureSinglePointInSameX(List<Point> points)
        {
            if (points.Count < 2)
            {
                return;
            }
            points.Sort(comparePointByX);
            List<Point> toDeletePoints = new List<Point>();
            for (int i = 0; i < points.Count - 1; i++)
            {
                Point point = points[i];
                // Math.Round sends halves to the even number, so 4.5 counts as column 4 and 5.5 as
                // column 6.
                if (Math.Round(point.X) == Math.Round(points[i + 1].X))
                {
                    toDeletePoints.Add(points[i + 1]);
                }
            }
            foreach (Point p in toDeletePoints)
            {
                points.Remove(p);
            }
        }

        /// <summary>
        /// Each old point whose rounded X matches a new point is replaced by the first such new
        /// point; the others are kept. Example: an old curve on columns 0–19 and a stroke over
        /// columns 5–8 give columns 5–8 from the stroke and the rest from the old curve.
        /// </summary>
        private List<Point> mergeValuePoints(List<Point> valuePointsOfNewLineSegment, List<Point> oldLine)
        {
            List<Point> rtn = new List<Point>();
            foreach (Point p in oldLine)
            {
                IEnumerable<Point> newPs = valuePointsOfNewLineSegment.Where(newP => Math.Round(newP.X) == Math.Round(p.X));
                if (newPs.Count() > 0)
                {
                    Point newP = newPs.FirstOrDefault();
                    rtn.Add(newP);
                }
                else
                {
                    rtn.Add(p);
                }
            }
            foreach (Point newP in valuePointsOfNewLineSegment)
            {
                // New points not already present by exact value are appended, covering columns the
                // old curve lacked; a second new point in the same column, such as 5.3 beside 5.0,
                // is also appended and left for sortAndMakeSureSinglePointInSameX.
                if (rtn.Contains(newP) == false)
                {
                    rtn.Add(newP);
                }
            }
            rtn.Sort(comparePointByX);
            return rtn;
        }

        /// <summary>
        /// Pixels are divided by the step sizes; X is not limited, since the points were already
        /// clipped to the width.
        /// </summary>
        private List<Point> convertVisualPointsToValuePoints(List<Point> visualPoints)
        {
            List<Point> rtn = new List<Point>();
            double xStep = getXStep();
            double yStep = getYStep();
            foreach (Point p in visualPoints)
            {
                // Y is clamped to rows 0 through YPointsCount−1, so ink above or below the canvas
                // lies on an edge row: with yStep 10 and 20 rows, pixel Y 250 gives 25, which
                // becomes 19.
                double yValue = (p.Y / yStep);
                if (yValue > YPointsCount - 1)
                {
                    yValue = YPointsCount - 1;
                }
                else if (yValue < 0d)
                {
                    yValue = 0;
                }
                rtn.Add(new Point(p.X / xStep, yValue));
            }

            return rtn;
        }

        /// <summary>
        /// Builds one point per grid column that the drawn points span, taking each Y from
        /// LinearInterpolation.getY on the pair of drawn points that bracket the column.
        /// </summary>
        private List<Point> getVisualPointsOnXScales(List<Point> visualPoints)
        {
            double xStep = getXStep();
            double yStep = getYStep();
            List<Point> rtn = new List<Point>();

            if (visualPoints.Count > 1)
            {
                visualPoints.Sort(comparePointByX);
                // Columns ascend, so the bracketing segment for the next column can't lie before
                // the one just used; keeping the start index makes the scan move forward only.
                int visualPointIndexMin = 0;
                foreach (Double xC in _xScales)
                {
                    // The first segment whose ends straddle the column, inclusive at both ends, is
                    // used; columns outside the stroke's span find none and get no point.
                    for (int v = visualPointIndexMin; v < visualPoints.Count - 1; v++)
                    {
                        Point v1 = visualPoints[v];
                        if (v1.X <= xC)
                        {
                            Point v2 = visualPoints[v + 1];
                            if (v2.X >= xC)
                            {
                                double x1 = visualPoints[v].X;
                                double y1 = visualPoints[v].Y;
                                double x2 = visualPoints[v + 1].X;
                                double y2 = visualPoints[v + 1].Y;
                                double x3 = xC;
                                double y3 = LinearInterpolation.getY(x1, y1, x2, y2, x3);
                                visualPointIndexMin = v;
                                rtn.Add(new Point(xC, y3));
                                break;
                            }
                        }
                    }
                }
                // The drawn points all lie between two neighbouring columns, so the column at or
                // left of the first point and the one at or right of the last get points from getY
                // over the first and last drawn points. With xStep 20, a stroke from X 25 to 35
                // yields points at columns 20 and 40.
                if (rtn.Count == 0)
                {
                    //无有效点落在X轴刻度上，那么首尾各取一个点～～
                    double x0 = visualPoints.First().X;
                    double y0 = visualPoints.First().Y;
                    double x1 = visualPoints.Last().X;
                    double y1 = visualPoints.Last().Y;
                    double x2 = _xScales.Where(xC => xC <= x0).Last();
                    double y2 = LinearInterpolation.getY(x0, y0, x1, y1, x2);
                    rtn.Add(new Point(x2, y2));
                    double x3 = _xScales.Where(xC => xC >= x1).First();
                    double y3 = LinearInterpolation.getY(x0, y0, x1, y1, x3);
                    rtn.Add(new Point(x3, y3));
                }
                else
                {
                    {
                        // When a column lies left of the first drawn point, a point on it is added
                        // ahead of the list, with Y from getY over the first drawn point and the
                        // first on-column point, so a stroke starting between columns also reaches
                        // the column before it.
                        double x0 = visualPoints.First().X;
                        double y0 = visualPoints.First().Y;
                        if (_xScales.Any(xC => xC < x0))
                        {
                            double x0ex = _xScales.Where(xC => xC < x0).Last();
                            if (x0ex - x0 < xStep * 0.4)
                            {
                                double x1ex = rtn.First().X;
                                double y1ex = rtn.First().Y;
                                double y0ex = LinearInterpolation.getY(x0, y0, x1ex, y1ex, x0ex);
                                rtn.Insert(0, new Point(x0ex, y0ex));
                            }
                        }
                    }
                    {
                        // The same is done on the right: the first column past the last drawn
                        // point gets a point from getY over the last drawn point and the last
                        // on-column point.
                        double x0 = visualPoints.Last().X;
                        double y0 = visualPoints.Last().Y;
                        if (_xScales.Any(xC => xC > x0))
                        {
                            double x0ex = _xScales.Where(xC => xC > x0).First();
                            if (x0ex - x0 < xStep * 0.4)
                            {
                                double x1ex = rtn.Last().X;
                                double y1ex = rtn.Last().Y;
                                double y0ex = LinearInterpolation.getY(x0, y0, x1ex, y1ex, x0ex);
                                rtn.Add(new Point(x0ex, y0ex));
                            }
                        }
                    }

                }
            }
            else
            {
                //只有一个有效点，那么往左右两边添加点的时候要注意～～如果左侧或右侧离X轴线太近，那么则补该点投影到X轴上
                Point p = visualPoints.First();
                // One drawn point snaps to a column within 0.4 of a step, or is copied at the same
                // Y onto both neighbouring columns. With xStep 20 (threshold 8): X 25 gives column
                // 20, X 37 column 40, X 30 both, and X 20 exactly gives column 20 once.
                double leftX = _xScales.Where(xC => xC <= p.X).Last();
                double rightX = _xScales.Where(xC => xC >= p.X).First();
                if (p.X - leftX < xStep * 0.4)
                {
                    rtn.Add(new Point(leftX, p.Y));
                }
                else if (rightX - p.X < xStep * 0.4)
                {
                    rtn.Add(new Point(rightX, p.Y));
                }
                else
                {
                    rtn.Add(new Point(leftX, p.Y));
                    rtn.Add(new Point(rightX, p.Y));
                }
            }
            return rtn;
        }

        /// <summary>
        /// If the drawing stops short of the right edge, a point is added at the first column past
        /// the last drawn point, with Y from getY over the list's last point and the last drawn
        /// point; each column after it repeats that Y, so the curve runs flat to the edge.
        /// </summary>
        private void fillLineTail(List<Point> bodyVisualPoints, List<Point> wholeLineVisualPoints)
        {
            double lastDrawedPointX = bodyVisualPoints.Last().X;
            double lastDrawedPointY = bodyVisualPoints.Last().Y;

            double lastHeadX = wholeLineVisualPoints.Last().X;
            double lastHeadY = wholeLineVisualPoints.Last().Y;

            //最后已画部分的X坐标没有达到X轴最大值，那么补到最大值
            if (lastDrawedPointX < _xScales.Last())
            {
                double x1 = lastHeadX;
                double y1 = lastHeadY;
                double x2 = lastDrawedPointX;
                double y2 = lastDrawedPointY;
                // Example with width 380 and step 20: last drawn X 305 gives a point at 320, then
                // flat points at 340, 360 and 380.
                double x3 = _xScales.Where(xC => xC > lastDrawedPointX).First();
                double y3 = LinearInterpolation.getY(x1, y1, x2, y2, x3);
                wholeLineVisualPoints.Add(new Point(x3, y3));
                if (x3 < _xScales.Last())
                {
                    for (int i = 0; i < _xScales.Count; i++)
                    {
                        if (_xScales[i] > x3)
                        {
                            Point point = new Point(_xScales[i], y3);
                            wholeLineVisualPoints.Add(point);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Left-edge twin of fillLineTail: a point is inserted at the last column before the first
        /// drawn point, and each column left of it repeats its Y.
        /// </summary>
        private void fillLineHead(List<Point> bodyVisualPoints, List<Point> wholeLineVisualPoints)
        {
            double firstDrawedPointX = bodyVisualPoints.First().X;
            double firstDrawedPointY = bodyVisualPoints.First().Y;

            double firstHeadX = wholeLineVisualPoints.First().X;
            double firstHeadY = wholeLineVisualPoints.First().Y;

            //不足部分写在左侧
            if (firstDrawedPointX > _xScales.First())
            {
                double x1 = firstDrawedPointX;
                double y1 = firstDrawedPointY;
                double x2 = firstHeadX;
                double y2 = firstHeadY;
                double x3 = _xScales.Where(xC => xC < firstDrawedPointX).Last();
                double y3 = LinearInterpolation.getY(x1, y1, x2, y2, x3);
                wholeLineVisualPoints.Insert(0, new Point(x3, y3));
                if (x3 > _xScales.First())
                {
                    // Inserting at index i while i rises puts the flat points in ascending order
                    // ahead of x3; first drawn X 65 with step 20 gives 0, 20 and 40 flat before
                    // the point at 60.
                    for (int i = 0; i < _xScales.Count; i++)
                    {
                        if (_xScales[i] < x3)
                        {
                            Point point = new Point(_xScales[i], y3);
                            wholeLineVisualPoints.Insert(i, point);
                        }
                        else break;
                    }
                }
            }
        }

        /// <summary>
        /// The width is split into XPointsCount−1 gaps, so column 0 sits on the left edge and the
        /// last column on the right; the value follows the live ActualWidth.
        /// </summary>
        protected double getXStep()
        {
            return inkCanvas.ActualWidth / ((double)XPointsCount - 1);
        }

        protected double getYStep()
        {
            return inkCanvas.ActualHeight / ((double)YPointsCount - 1);
        }

        /// <summary>
        /// Comparison for List.Sort giving ascending X; equal X returns 0, and List.Sort is not
        /// stable, so points that share an X keep no set order.
        /// </summary>
        private static Int32 comparePointByX(Point x, Point y)
        {
            if (x.X > y.X)
            {
                return 1;
            }
            else if (x.X == y.X)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
    }
}
