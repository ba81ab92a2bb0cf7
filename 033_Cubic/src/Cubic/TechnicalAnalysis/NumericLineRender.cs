/*
 * Draws one numeric indicator series onto a chart panel in one of three styles: a curve, sticks
 * rising or falling from the zero line, or volume bars coloured by each bar's direction. MaxValue
 * and MinValue work out the axis range from the finite values only, and cache the result in the
 * base properties while those are NaN. Draw walks the visible slots and turns each value into
 * pixel coordinates. It sorts the points into lists by style, merges them when slots are narrower
 * than a pixel, and strokes them inside a clip region. Each Draw refills Paths and Rects, so
 * HitTest always answers against the shapes from the most recent Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cubic.Quotation;
using Formula;
using QuadeRia.Common;
using QuadeRia.Common.Utils;
using System.Windows.Controls;
using System.Windows.Shapes;


namespace Cubic.TechnicalAnalysis
{
    public class NumericLineRender : LineRenderBase
    {
        /// <summary>
        /// 扩展属性
        /// </summary>
        private LineExtendInfo ExtendInfo;

        /// <summary>
        /// 获取最大值，用于最大最小值的计算
        /// </summary>
        public override double MaxValue
        {
            get
            {
                try
                {
                    // The extreme is recomputed only while the base value is NaN, so a computed
                    // maximum stays cached until the base resets it; if no value is finite it
                    // stays NaN.
                    if (double.IsNaN(base.MaxValue))
                    {
                        // NaN and infinite entries are dropped so that a gap in the series can't
                        // become the axis extreme.
                        var dataList = NumericLine.Where(x => !double.IsNaN(x) && !double.IsInfinity(x)).ToList();
                        if (dataList.Count() > 0)
                        {
                            base.MaxValue = dataList.Max();
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                return base.MaxValue;
            }
        }

        /// <summary>
        /// 获取最小值，用于最大最小值的计算
        /// </summary>
        public override double MinValue
        {
            get
            {
                try
                {
                    if (double.IsNaN(base.MinValue))
                    {
                        var dataList = NumericLine.Where(x=>!double.IsNaN(x) && !double.IsInfinity(x)).ToList();
                        if (dataList.Count() > 0)
                        {
                            base.MinValue = dataList.Min();
                        }
                        else
                        {
                            base.MinValue = double.NaN;
                        }
                        // Stick styles are drawn from zero, so zero must lie inside the axis
                        // range; values 3..8 give MinValue 0, while Math.Min(0, NaN) keeps an
                        // all-gap series at NaN.
                        if (NumericLine.LineType == LineType.VOLSTICK || NumericLine.LineType == LineType.COLORSTICK || NumericLine.LineType == LineType.STICK)
                        {
                            base.MinValue = Math.Min(0,base.MinValue);
                        }
                    }

                }
                catch (Exception)
                {
                    // Unlike MaxValue, a failure here yields NaN instead of propagating.
                    return double.NaN;
                }

                return base.MinValue;
            }
        }


        public NumericLine NumericLine { get; private set; }

        public Brush LineColor { get; set; }

        /// <summary>
        /// Shapes kept from the last Draw; HitTest reads them, and Draw clears them first.
        /// </summary>
        private List<Path> Paths = new List<Path>();
        private List<Rect> Rects = new List<Rect>();

        /// <summary>
        /// The colour comes from the line's LineExtendInfo when it has one; otherwise Draw resolves
        /// it on first use.
        /// </summary>
        public NumericLineRender(NumericLine line, bool cache = false)
            : base(line)
        {
            this.NumericLine = line;
            this.ExtendInfo = line.ExtendInfo as LineExtendInfo;
            if (ExtendInfo != null)
            {
                LineColor = ExtendInfo.Color;
            }
        }

        public override void Draw(CanvasInfo info)
        {
            // Without a colour scheme nothing is drawn, and Paths and Rects keep what the previous
            // Draw left there.
            if (info.Colors == null)
            {
                return;
            }

            //初始化变量
            if (LineColor == null)
            {
                // The colour is resolved once and then kept; without extend info it falls back to
                // the scheme's foreground.
                this.ExtendInfo = NumericLine.ExtendInfo as LineExtendInfo;
                if (ExtendInfo != null)
                {
                    LineColor = ExtendInfo.Color;
                }
                else
                {
                    LineColor = info.Colors.Foreground;
                }
            }

            Paths.Clear();
            Rects.Clear();

            Brush lineColor = ConvertColor(LineColor);
            Brush downColor = ConvertColor(info.Colors.DownColor);
            Brush upColor = ConvertColor(info.Colors.UpColor);
            Brush stickLineColor = ConvertColor(info.Colors.StickLineColor);

            double scale = info.YAxisInfo.TransPositionScale;
            List<Point> linePoints = new List<Point>();
            List<Point> columnUpPoints = new List<Point>();
            List<Point> columnDownPoints = new List<Point>();
            List<Point> signPoints = new List<Point>();
            // Pixel Y of the value 0, the same formula as positionY with offsetValue 0; for Top
            // 10, MaxYValue 50 and scale 2 it is 110, and a value whose offsetValue is 20 lands at
            // 10 + 30*2 = 70.
            double zeroPosition = info.YAxisInfo.Top + info.YAxisInfo.MaxYValue * scale;
            // Spacing of focus markers in slots, about one per 60 px; PerWidth 8 gives
            // Math.Round(7.5) = 8 slots, and PerWidth 100 gives round(0.6) = 0, raised to 1 so
            // that every slot after the first gets a marker.
            int offsetCount = (int)Math.Max(1, Math.Round(60 / info.XAxisInfo.PerWidth));
            //准备数据
            using (new ProcessTime("准备数据点"))
            {
                for (int i = 0; i < info.XAxisInfo.DataCount; i++)
                {
                    // Screen slot i maps to series index DataView.Start + i.
                    double value = NumericLine[DataView.Start + i, "", null];
                    // A NaN or infinite value records no point for that slot in any list.
                    if (double.IsNaN(value) || double.IsInfinity(value))
                    {
                        continue;
                    }

                    //价格值离最大值的偏移值
                    double offsetValue = value / info.YAxisInfo.Scale;

                    //X轴位置
                    double positionX = info.XAxisInfo.Left + (i + 0.5) * info.XAxisInfo.PerWidth;
                    //Y轴位置
                    double positionY = info.YAxisInfo.Top + (info.YAxisInfo.MaxYValue - offsetValue) * scale;

                    // Each marker is a pair of points 3 px either side of the value, later stroked
                    // 6 px thick.
                    if (Focused)
                    {
                        if (i % offsetCount == 0 && i != 0)
                        {
                            signPoints.Add(new Point(positionX - 3, positionY));
                            signPoints.Add(new Point(positionX + 3, positionY));
                        }
                    }

                    switch (NumericLine.LineType)
                    {
                        case LineType.LINE:
                            linePoints.Add(new Point(positionX, positionY));
                            break;
                        case LineType.COLORSTICK:
                        case LineType.STICK:
                            // Screen Y grows downward, so a tip below zeroPosition is a negative
                            // value and goes to the down list; each stick adds two points, the
                            // base on the zero line and the tip.
                            List<Point> lstPoint = positionY > zeroPosition ? columnDownPoints : columnUpPoints;
                            lstPoint.Add(new Point((i + 0.5) * info.XAxisInfo.PerWidth, zeroPosition));
                            lstPoint.Add(new Point((i + 0.5) * info.XAxisInfo.PerWidth, positionY));
                            break;
                        case LineType.VOLSTICK:
                            Brush columnColor = upColor;
                            Brush backColor = info.Colors.Background;

                            // A bar counts as falling when it opens above its close, or when it is
                            // flat and closes below the previous bar's close.
                            if (DataView[i].Open > DataView[i].Close || (i > 0 && DataView[i].Open == DataView[i].Close && DataView[i].Close < DataView[i - 1].Close))
                            {
                                columnColor = backColor = downColor;
                            }

                            // Wide slots get a rectangle over the middle 60% of the slot (PerWidth
                            // 10: left edge at i*10 + 2, width 6) and it is drawn here inside the
                            // loop; narrower slots fall back to vertical segments that are stroked
                            // later.
                            if (info.XAxisInfo.PerWidth >= DrawHelper.MinXRectWidth)
                            {
                                var rect = new Rect((i + 0.2) * info.XAxisInfo.PerWidth, Math.Min(zeroPosition, positionY),
                                    0.6 * info.XAxisInfo.PerWidth, Math.Abs(zeroPosition - positionY)
                                    );
                                Rects.Add(rect);
                                DrawHelper.Draw(DrawHelper.DrawRectangle(rect, columnColor, backColor, 0.8), info.Canvas, info.DrawingContext);
                            }
                            else
                            {
                                var candlePoints = DataView[i].Open > DataView[i].Close ? columnDownPoints : columnUpPoints;
                                candlePoints.Add(new Point((i + 0.5) * info.XAxisInfo.PerWidth, zeroPosition));
                                candlePoints.Add(new Point((i + 0.5) * info.XAxisInfo.PerWidth, positionY));
                            }
                            break;
                    }
                }
            }

            // Point lists are merged only when several slots share one pixel; PerWidth 0.3 gives
            // round(3.33) = 3 and merges, while PerWidth 0.7 gives 1 and does not.
            int pixelOffsetCount = (int)Math.Round(1 / info.XAxisInfo.PerWidth, 0);
            if (pixelOffsetCount > 1)
            {
                using (new ProcessTime("合并数据点"))
                {
                    linePoints = DrawHelper.CombinVerticalPoints(linePoints, true);
                    columnUpPoints = DrawHelper.CombinVerticalPoints(columnUpPoints);
                    columnDownPoints = DrawHelper.CombinVerticalPoints(columnDownPoints);
                }
            }

            RectangleGeometry rectangle = null;
            if (info.DrawingContext != null)
            {
                //裁剪区域，防止因为标题的设置改变，造成影响其他框图部分
                rectangle = new RectangleGeometry(new Rect(info.XAxisInfo.Left, info.YAxisInfo.HeaderHeight,
                    info.XAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight));
                // The clip spans the X axis width, from below the header to the bottom of the
                // panel; the finally block pops it, so the push and pop stay balanced even if
                // drawing throws.
                info.DrawingContext.PushClip(rectangle);
            }

            try
            {
                using (new ProcessTime("画线"))
                {
                    double thickness = 1d;
                    switch (NumericLine.LineType)
                    {
                        case LineType.VOLSTICK:
                            // Each column takes two points, so fewer than two means nothing can be
                            // stroked.
                            if (columnUpPoints.Count >= 2)
                            {
                                Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(columnUpPoints, upColor, thickness),
                                info.Canvas, info.DrawingContext));
                            }
                            if (columnDownPoints.Count >= 2)
                            {
                                Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(columnDownPoints, downColor, thickness),
                                info.Canvas, info.DrawingContext));
                            }
                            break;
                        case LineType.COLORSTICK:
                        case LineType.STICK:
                            if (columnUpPoints.Count >= 2)
                            {
                                // The COLORSTICK type uses up/down colours. The STICK type draws both
                                // lists in the single stick colour.
                                Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(columnUpPoints, NumericLine.LineType == LineType.COLORSTICK ? upColor : stickLineColor, thickness),
                                info.Canvas, info.DrawingContext));
                            }
                            if (columnDownPoints.Count >= 2)
                            {
                                Paths.Add(DrawHelper.Draw(DrawHelper.ConnectLineSegment(columnDownPoints, NumericLine.LineType == LineType.COLORSTICK ? downColor : stickLineColor, thickness),
                                info.Canvas, info.DrawingContext));
                            }
                            break;
                        case LineType.LINE:
                            // The last argument tells DrawCurve whether the slots are at least
                            // MinXRectWidth wide.
                            Paths.Add(DrawHelper.Draw(DrawHelper.DrawCurve(linePoints, lineColor, 1, info.XAxisInfo.PerWidth >= DrawHelper.MinXRectWidth),
                                info.Canvas, info.DrawingContext));
                            break;
                    }
                    if (signPoints.Count > 0)
                    {
                        // Focus markers are not added to Paths, so HitTest ignores them.
                        DrawHelper.Draw(DrawHelper.ConnectLineSegment(signPoints, info.Colors.Foreground, 6), info.Canvas, info.DrawingContext);
                    }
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
        /// Each stored path is tested with a 5-unit pen so that clicks near a thin stroke still
        /// count, and Rects holds only the wide VOLSTICK bars; the first match returns the base
        /// Line, and no match returns null.
        /// </summary>
        public override LineBase HitTest(Point p)
        {
            foreach (var path in Paths)
            {
                if (path != null)
                {
                    var pen = new Pen(path.Stroke, 5d);
                    if (path.Data.StrokeContains(pen, p))
                    {
                        return Line;
                    }
                }
            }
            foreach (var rect in Rects)
            {
                if (rect.Contains(p))
                {
                    return Line;
                }
            }
            return null;
        }
    }
}
