/*
 * Draws a price series as candlesticks (K, KR), OHLC bars (BAR) or a close-price line (CLOSE)
 * inside a clip over the plot area, and answers hit tests against what the last draw produced.
 * Draw maps each visible bar's prices to screen y. It then sorts wick or bar points into three
 * lists by whether the close is above, below or equal to the open, and draws each list in one
 * colour. Wick paths and body rectangles are kept in Paths and Rects until the next Draw, so
 * HitTest sees only the latest frame. The CLOSE style hands drawing to a child NumericLineRender
 * held by reference count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Formula;
using QuadeRia.Common.Utils;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// K线指标的绘制
    /// </summary>
    public class KLineRender : LineRenderBase
    {
        public override double MaxValue
        {
            get
            {
                // When the base holds no value yet (NaN), this takes the highest High of the whole
                // KLine, not just the visible range, and caches it in the base so later reads skip
                // the scan.
                if (double.IsNaN(base.MaxValue))
                {
                    base.MaxValue = this.KLine.Max(x => x.High);
                }
                return base.MaxValue;
            }
        }

        public override double MinValue
        {
            get
            {
                // Same caching as MaxValue, using the lowest Low across all bars.
                if (double.IsNaN(base.MinValue))
                {
                    base.MinValue = this.KLine.Min(x => x.Low);
                }
                return base.MinValue;
            }
        }

        private NumericLineRender _CloseLineRender;

        public NumericLineRender CloseLineRender
        {
            get { return _CloseLineRender; }
            // The old renderer is released before the new one is stored and AddRef'd, so assigning
            // null, as Draw and OnDispose do, drops the hold on the previous child; assigning the
            // same instance releases and then re-adds it.
            set 
            {
                if (_CloseLineRender != null)
                {
                    _CloseLineRender.Release();
                }
                _CloseLineRender = value;
                if (_CloseLineRender != null)
                {
                    _CloseLineRender.AddRef();
                }
            }
        }

        public KLine KLine
        {
            get;
            set;
        }

        /// <summary>
        /// Wick and bar paths from the most recent Draw, read by HitTest and cleared at the start
        /// of each Draw.
        /// </summary>
        List<Path> Paths = new List<Path>();

        /// <summary>
        /// Candle body rectangles from the most recent Draw, used by HitTest for point-in-rectangle
        /// checks.
        /// </summary>
        List<Rect> Rects = new List<Rect>();

        public KLineRender(KLine line)
            : base(line)
        {
            this.KLine = line;
        }

        public override void Draw(CanvasInfo info)
        {
            // Without a colour scheme nothing is drawn, and the previous Paths, Rects and child
            // renderer are left as they were.
            if (info.Colors == null)
            {
                return;
            }

            double top = info.YAxisInfo.Top;
            double xPerWidth = info.XAxisInfo.PerWidth;
            double MaxValue = info.YAxisInfo.MaxYValue;
            Brush downColor = ConvertColor(info.Colors.DownColor), upcolor = ConvertColor(info.Colors.UpColor), evenColor = ConvertColor(info.Colors.Foreground);

            const int ZJQJ_Width_Min = 60;
            // Spacing in bars between focus markers, so they fall about 60 pixels apart; Math.Max
            // keeps it at least 1 so the modulo below never divides by zero. For example, PerWidth
            // 10 gives 60/10 = 6, marking bars 6, 12, 18 and so on.
            int Max_MarkPoint_Num = (int)Math.Max(1, Math.Round(ZJQJ_Width_Min / info.XAxisInfo.PerWidth, 0));
            List<Point> focusedPath = new List<Point>();
            // Drops the previous frame's child renderer and hit-test shapes before drawing again.
            this.CloseLineRender = null;
            this.Paths.Clear();
            this.Rects.Clear();

            if (info.DrawingContext != null)
            {
                // The clip starts below the header and spans the x-axis width. It is pushed only
                // when drawing into a DrawingContext, and the finally block pops it under the same
                // condition, so pushes and pops stay balanced even if drawing throws.
                RectangleGeometry ClipGeometry = new RectangleGeometry(new System.Windows.Rect(info.XAxisInfo.Left, info.YAxisInfo.HeaderHeight, info.XAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight));
                info.DrawingContext.PushClip(ClipGeometry);
            }

            try
            {
                if (this.KLine.LineType == KLineType.K || 
                    this.KLine.LineType == KLineType.KR)
                {
                    // Wick endpoints, two points per bar, split by direction: purplePath holds
                    // rises drawn in the up colour, deepredpath holds falls, and redpath holds
                    // unchanged bars.
                    List<Point> purplePath = new List<Point>(2 * info.XAxisInfo.DataCount);
                    List<Point> deepredpath = new List<Point>(2 * info.XAxisInfo.DataCount);
                    List<Point> redpath = new List<Point>(2 * info.XAxisInfo.DataCount);
                    List<Rectangle> victorialines = new List<Rectangle>();

                    using (ProcessTime time = new ProcessTime("准备KLine数据点"))
                    {
                        for (int i = 0; i < info.XAxisInfo.DataCount; i++)
                        {
                            // Bars are read from the view's Start offset; null entries leave a gap
                            // and add no shapes.
                            var data = KLine[this.DataView.Start + i];

                            if (data == null)
                            {
                                continue;
                            }

                            // Prices map to y as (MaxYValue - price) * TransPositionScale + top,
                            // so higher prices sit nearer the top; for example, MaxYValue 100,
                            // price 90, scale 2 and top 10 give y 30.
                            double OpenPos = (MaxValue - data.Open) * info.YAxisInfo.TransPositionScale + top;
                            double ClosePos = (MaxValue - data.Close) * info.YAxisInfo.TransPositionScale + top;
                            double HighPos = (MaxValue - data.High) * info.YAxisInfo.TransPositionScale + top;
                            double LowPos = (MaxValue - data.Low) * info.YAxisInfo.TransPositionScale + top;
                            // Horizontal centre of slot i, relative to the plot; for example, i 3
                            // with width 10 gives 35.
                            double left = (i + 0.5) * xPerWidth;

                            // Index 0 is skipped; each marker is a 6-pixel horizontal tick at the
                            // close, offset by the x-axis Left.
                            if (Focused && i % Max_MarkPoint_Num == 0 && i > 0)
                            {
                                double x = info.XAxisInfo.Left + (i + 0.5) * info.XAxisInfo.PerWidth;
                                double y = ClosePos;
                                focusedPath.Add(new Point(x - 3, y));
                                focusedPath.Add(new Point(x + 3, y));
                            }

                            Brush splineColor = upcolor;
                            // For K a rising bar is hollow (filled with background), while for
                            // KR it is filled with the rise colour.
                            Brush stripColor = this.KLine.LineType == KLineType.KR ? upcolor : info.Colors.Background;
                            List<Point> selectPath = purplePath;
                            // Screen y grows downward, so a larger ClosePos means the close price
                            // is below the open, which is a falling bar.
                            if (ClosePos > OpenPos)
                            {
                                selectPath = deepredpath;
                                splineColor = stripColor = downColor;
                            }
                            else if (ClosePos == OpenPos)
                            {
                                selectPath = redpath;
                                splineColor = stripColor = evenColor;
                            }

                            selectPath.Add(new Point(left, HighPos));
                            selectPath.Add(new Point(left, LowPos));

                            // Wide slots get a body covering the middle 60% of the slot between
                            // open and close; for example, i 3 with width 10 spans x 32 to 38.
                            if (xPerWidth >= DrawHelper.MinXRectWidth)
                            {
                                Rect rect = new Rect(new Point((i + 0.2) * xPerWidth, Math.Min(ClosePos, OpenPos)), new Size(0.6 * xPerWidth, Math.Abs(OpenPos - ClosePos)));
                                victorialines.Add(DrawHelper.DrawRectangle(rect, splineColor, stripColor));
                                Rects.Add(rect);
                            }
                            else if (Math.Round(HighPos,3) == Math.Round(LowPos,3))
                            {
                                // A narrow bar whose high equals its low, to three decimals, has a
                                // zero-length wick, so a 0.001-high sliver of half the slot width
                                // keeps it visible.
                                Rect rect = new Rect(new Point((i + 0.5) * xPerWidth, LowPos), new Size(0.5 * xPerWidth, 0.001));
                                victorialines.Add(DrawHelper.DrawRectangle(rect, splineColor, stripColor));
                                Rects.Add(rect);
                            }
                        }
                    }

                    using (ProcessTime time = new ProcessTime("合并KLine数据点"))
                    {
                        // Rounded bars per pixel. Above 1 (PerWidth under about 0.67, where 0.25
                        // gives 4), several wicks share a pixel column, so stacked vertical points
                        // are merged before drawing.
                        int xdensity = (int)Math.Round(1 / info.XAxisInfo.PerWidth, 0);
                        if (xdensity > 1)
                        {
                            purplePath = DrawHelper.CombinVerticalPoints(purplePath);
                            deepredpath = DrawHelper.CombinVerticalPoints(deepredpath);
                            redpath = DrawHelper.CombinVerticalPoints(redpath);
                        }
                    }

                    using (ProcessTime time = new ProcessTime("KLine画线"))
                    {
                        double strokeThickness = 1.0;
                        // Runs exactly once.
                        for (int i = 0; i < 1; i++)
                        {
                            // A path needs at least one point pair; each drawn Path is kept for
                            // HitTest.
                            if (purplePath.Count >= 2)
                            {
                                Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(purplePath, upcolor, strokeThickness), info.Canvas, info.DrawingContext));
                            }
                            if (deepredpath.Count >= 2)
                            {
                                Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(deepredpath, downColor, strokeThickness), info.Canvas, info.DrawingContext));
                            }
                            if (redpath.Count >= 2)
                            {
                                Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(redpath, evenColor, strokeThickness), info.Canvas, info.DrawingContext));
                            }
                            // Bodies are drawn after the wicks, so they cover the wick segment
                            // between open and close.
                            victorialines.ForEach(x => DrawHelper.Draw(x, info.Canvas, info.DrawingContext));
                            if (focusedPath.Count > 0)
                            {
                                // Focus ticks are drawn 6 pixels thick in the foreground colour.
                                DrawHelper.Draw(focusedPath.ConnectLineSegment(info.Colors.Foreground, 6), info.Canvas, info.DrawingContext);
                            }
                        }
                    }
                }
                else if (this.KLine.LineType == KLineType.BAR)
                {
                    // BAR draws OHLC bars: path1 holds rises in the up colour, path2 holds falls,
                    // and path3 holds unchanged bars.
                    List<Point> path1 = new List<Point>();
                    List<Point> path2 = new List<Point>();
                    List<Point> path3 = new List<Point>();

                    for (int i = 0; i < info.XAxisInfo.DataCount; i++)
                    {
                        var data = KLine[this.DataView.Start + i];
                        if (data == null)
                        {
                            continue;
                        }
                        double OpenPos = (info.YAxisInfo.MaxYValue - data.Open) * info.YAxisInfo.TransPositionScale + top;
                        double ClosePos = (info.YAxisInfo.MaxYValue - data.Close) * info.YAxisInfo.TransPositionScale + top;
                        double HighPos = (info.YAxisInfo.MaxYValue - data.High) * info.YAxisInfo.TransPositionScale + top;
                        double LowPos = (info.YAxisInfo.MaxYValue - data.Low) * info.YAxisInfo.TransPositionScale + top;

                        if (Focused && i % Max_MarkPoint_Num == 0 && i > 0)
                        {
                            double x = info.XAxisInfo.Left + (i + 0.5) * info.XAxisInfo.PerWidth;
                            double y = ClosePos;
                            focusedPath.Add(new Point(x - 3, y));
                            focusedPath.Add(new Point(x + 3, y));
                        }

                        List<Point> selectPath = null;
                        if (ClosePos < OpenPos)
                        {
                            selectPath = path1;
                        }
                        else if (ClosePos == OpenPos)
                        {
                            selectPath = path3;
                        }
                        else if (ClosePos > OpenPos)
                        {
                            selectPath = path2;
                        }

                        // With a wide slot, each bar is an open tick from 10% to 50% of the slot,
                        // a high-low stem at the centre and a close tick from 50% to 90%; narrow
                        // slots get the stem only.
                        if (xPerWidth >= DrawHelper.MinXRectWidth)
                        {
                            selectPath.Add(new Point((i + 0.1) * xPerWidth, OpenPos));
                            selectPath.Add(new Point((i + 0.5) * xPerWidth, OpenPos));
                        }
                        // A narrow bar with high equal to low would have a zero-length stem, so it
                        // becomes a flat stroke across 80% of the slot instead.
                        if (LowPos == HighPos && xPerWidth < DrawHelper.MinXRectWidth)
                        {
                            selectPath.Add(new Point((i + 0.1) * xPerWidth, LowPos));
                            selectPath.Add(new Point((i + 0.9) * xPerWidth, HighPos));
                        }
                        else
                        {
                            selectPath.Add(new Point((i + 0.5) * xPerWidth, LowPos));
                            selectPath.Add(new Point((i + 0.5) * xPerWidth, HighPos));
                        }
                        if (xPerWidth >= DrawHelper.MinXRectWidth)
                        {
                            selectPath.Add(new Point((i + 0.5) * xPerWidth, ClosePos));
                            selectPath.Add(new Point((i + 0.9) * xPerWidth, ClosePos));
                        }
                    }

                    // Only path1 and path2 are merged when bars outnumber pixels; path3 keeps
                    // every point.
                    int xdensity = (int)Math.Round(1 / info.XAxisInfo.PerWidth, 0);
                    if (xdensity > 1)
                    {
                        path1 = DrawHelper.CombinVerticalPoints(path1);
                        path2 = DrawHelper.CombinVerticalPoints(path2);
                    }

                    double strokeThickness = 1.0;

                    if (path1.Count >= 2)
                    {
                        Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(path1, upcolor, strokeThickness), info.Canvas, info.DrawingContext));
                    }
                    if (path2.Count >= 2)
                    {
                        Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(path2, downColor, strokeThickness), info.Canvas, info.DrawingContext));
                    }
                    if (path3.Count >= 2)
                    {
                        Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(path3, evenColor, strokeThickness), info.Canvas, info.DrawingContext));
                    }

                    if (focusedPath.Count > 0)
                    {
                        DrawHelper.Draw(focusedPath.ConnectLineSegment(info.Colors.Foreground, 6), info.Canvas, info.DrawingContext);
                    }
                }
                else if (this.KLine.LineType == KLineType.CLOSE)
                {
                    // CLOSE builds a NumericLine with no cached inputs that reads each bar's Close
                    // from the data source of the same formula context.
                    NumericLine line = new NumericLine(new ICacheLine[0]);
                    line.FormulaDataContext = this.Line.FormulaDataContext;
                    line.GetDataFunc = (barNum, stkId, variables) =>
                        {
                            return line.GetDataSource(stkId)[barNum].Close;
                        };
                    // Assigned through the property, so the child is AddRef'd here and released on
                    // the next Draw or on dispose; it inherits the gray and focus state below.
                    this.CloseLineRender = new NumericLineRender(line, false) { LineColor = upcolor };
                    this.CloseLineRender.IsGray = this.IsGray;
                    this.CloseLineRender.Focused = this.Focused;
                    this.CloseLineRender.Draw(info);
                }
            }
            finally
            {
                if (info.DrawingContext != null)
                {
                    info.DrawingContext.Pop();
                }
            }
        }


        /// <summary>
        /// 命中指标线
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public override LineBase HitTest(Point p)
        {
            foreach (Path pathline in Paths)
            {
                if (pathline != null)
                {
                    // Strokes are tested with a 5-pixel pen, so thin wicks can be hit near the
                    // line and not only exactly on it.
                    Pen pen = new Pen(pathline.Stroke, 5);
                    if (pathline.Data.StrokeContains(pen, p))
                    {
                        return this.Line;
                    }
                }
            }

            foreach (var rect in Rects)
            {
                // Body rectangles count as hits anywhere inside them.
                if (rect.Contains(p))
                {
                    return this.Line;
                }
            }

            // The CLOSE style stores no shapes of its own, so the test goes to the child renderer
            // from the last Draw.
            if (this.KLine.LineType == KLineType.CLOSE)
            {
                if (this.CloseLineRender != null)
                {
                    if (this.CloseLineRender.HitTest(p) != null)
                    {
                        return this.Line;
                    }
                }
            }

            return null;
        }

        protected override void OnDispose()
        {
            // Releases the reference on the child renderer before the base disposes.
            this.CloseLineRender = null;
            base.OnDispose();
        }
    }
}
