/*
 * Static routines for the trend-analysis charts, each drawing into a DrawingContext supplied by
 * the caller. They draw pixel-snapped lines and rectangles, text placed relative to axis points,
 * filled price curves, and vertical time grid lines chosen by day count and symbol type. The text
 * helpers measure a throwaway TextBlock for its size, then draw through the TextBlock overload of
 * DrawText. Further helpers split a Y-axis height into an even number of rows and format large
 * amounts with Chinese units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Threading;
using Cubic.Quotation;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// Description: DrawingHelper 
    /// DrawingHelper
    /// </summary>
    public static class DrawingHelper
    {
        /// <summary>
        /// DrawLine
        /// </summary>
        public static void DrawLine(Point x, Point y, DrawingContext drawingContext, System.Windows.Media.Pen pen = null)
        {
            // A null pen falls back to CanvasInfo.NormalPen, so callers may omit it.
            if (pen == null)
            {
                pen = CanvasInfo.NormalPen;
            }

            // Guidelines offset by half the pen thickness make WPF snap the line to device pixels,
            // which keeps thin lines sharp. The guidelines apply only between the Push and the
            // Pop.
            GuidelineSet guidelineSet = new GuidelineSet();
            guidelineSet.GuidelinesX.Add(x.X + pen.Thickness / 2);
            guidelineSet.GuidelinesX.Add(y.X + pen.Thickness / 2);
            guidelineSet.GuidelinesY.Add(x.Y + pen.Thickness / 2);
            guidelineSet.GuidelinesY.Add(y.Y + pen.Thickness / 2);

            drawingContext.PushGuidelineSet(guidelineSet);
            drawingContext.DrawLine(pen, x, y);
            drawingContext.Pop();
        }

        /// <summary>
        /// DrawingRect
        /// </summary>
        public static void DrawingRect(Pen pen, Rect rect, DrawingContext drawingContext)
        {
            // Uses the same half-thickness snapping as DrawLine on all four edges, and the null
            // brush leaves the rectangle unfilled. The pen is read directly, so it must not be
            // null.
            GuidelineSet guidelineSet = new GuidelineSet();
            guidelineSet.GuidelinesX.Add(rect.X + pen.Thickness / 2);
            guidelineSet.GuidelinesX.Add(rect.X + rect.Width + pen.Thickness / 2);
            guidelineSet.GuidelinesY.Add(rect.Y + pen.Thickness / 2);
            guidelineSet.GuidelinesY.Add(rect.Y + rect.Height + pen.Thickness / 2);

            drawingContext.PushGuidelineSet(guidelineSet);
            drawingContext.DrawRectangle(null, pen, rect);
            drawingContext.Pop();
        }

        /// <summary>
        /// DrawText
        /// </summary>
        public static void DrawText(TextBlock txtBlock, Point point, Brush brush, DrawingContext drawingContext)
        {
            // Font family, style, weight, stretch and size come from the TextBlock, with the
            // current UI culture and left-to-right flow. The point is the text's top-left corner.
            Typeface typeface = new Typeface(txtBlock.FontFamily, txtBlock.FontStyle, txtBlock.FontWeight, txtBlock.FontStretch);
            FormattedText formattedText = new FormattedText(txtBlock.Text, System.Threading.Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, typeface, txtBlock.FontSize, brush);
            drawingContext.DrawText(formattedText, point);
        }

        /// <summary>
        /// DrawText
        /// </summary>
        public static void DrawText(string text, Point point, Brush brush, DrawingContext drawingContext)
        {
            TextBlock txtBlock = new TextBlock();
            txtBlock.Text = text;
            txtBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            Typeface typeface = new Typeface(txtBlock.FontFamily, txtBlock.FontStyle, txtBlock.FontWeight, txtBlock.FontStretch);
            FormattedText formattedText = new FormattedText(txtBlock.Text, System.Threading.Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, typeface, txtBlock.FontSize, brush);
            drawingContext.DrawText(formattedText, point);
        }

        /// <summary>
        /// 绘制Y轴文字
        /// </summary>
        public static void DrawYAxisText(string text, Point point, Brush brush, DrawingContext drawingContext, bool isLeft = true)
        {
            TextBlock txtBlock = new TextBlock();
            txtBlock.Text = text;
            txtBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            // With isLeft the text ends 4 units left of the point, as on a left axis; otherwise it
            // starts 4 units right of it. It is also raised by half its height to centre it on the
            // tick. Example: text 30 wide and 16 high at (100, 50) with isLeft is drawn at (66,
            // 42).
            if (isLeft)
            {
                point.X = point.X - (txtBlock.DesiredSize.Width) - 4;
            }
            else
            {
                point.X = point.X + 4;
            }

            point.Y = point.Y - (txtBlock.DesiredSize.Height / 2);
            DrawText(txtBlock, point, brush, drawingContext);
        }

        /// <summary>
        /// DrawGeometry
        /// </summary>
        public static void DrawGeometry(Brush background, Pen stroke, Geometry geometry, DrawingContext drawingContext)
        {
            drawingContext.DrawGeometry(background, stroke, geometry);
        }

        /// <summary>
        /// DrawingVerticalLine
        /// </summary>
        public static void DrawingVerticalLine(DrawingDataProxy drawingDataProxy, CanvasInfo canvasInfo, double actualHeight, DrawingContext drawingContext)
        {
            // This branch covers no proxy, no chart, or a one-day chart, and a missing proxy,
            // chart or symbol draws nothing. Every other chart goes to the multi-day branch.
            if (drawingDataProxy == null || (drawingDataProxy != null && drawingDataProxy.ChartProxy == null) || (drawingDataProxy != null && drawingDataProxy.ChartProxy != null && drawingDataProxy.ChartProxy.Days == 1))
            {
                if (drawingDataProxy == null || drawingDataProxy.ChartProxy == null || drawingDataProxy.ChartProxy.Symbol == null)
                {
                    return;
                }

                if (drawingDataProxy.ChartProxy.Symbol.SymbolType == SymbolType.Option)
                {
                    // For options, offsetX is the width of one minute, and lines are drawn at
                    // minutes 15, 75, 135, 195 and 255. Example: Width 540 with MinutesPerDay 270
                    // gives offsetX 2 and lines at Left+30, +150, +270, +390 and +510.
                    double offsetX = canvasInfo.XAxisInfo.Width / drawingDataProxy.ChartProxy.MinutesPerDay;
                    DrawLine(new Point(canvasInfo.XAxisInfo.Left + (15 * offsetX), 0), new Point(canvasInfo.XAxisInfo.Left + (15 * offsetX), actualHeight), drawingContext, CanvasInfo.BackgroundLine);
                    DrawLine(new Point(canvasInfo.XAxisInfo.Left + (75 * offsetX), 0), new Point(canvasInfo.XAxisInfo.Left + (75 * offsetX), actualHeight), drawingContext, CanvasInfo.BackgroundLine);
                    DrawLine(new Point(canvasInfo.XAxisInfo.Left + (135 * offsetX), 0), new Point(canvasInfo.XAxisInfo.Left + (135 * offsetX), actualHeight), drawingContext, CanvasInfo.BackgroundLine);
                    DrawLine(new Point(canvasInfo.XAxisInfo.Left + (195 * offsetX), 0), new Point(canvasInfo.XAxisInfo.Left + (195 * offsetX), actualHeight), drawingContext, CanvasInfo.BackgroundLine);
                    DrawLine(new Point(canvasInfo.XAxisInfo.Left + (255 * offsetX), 0), new Point(canvasInfo.XAxisInfo.Left + (255 * offsetX), actualHeight), drawingContext, CanvasInfo.BackgroundLine);
                }
                else
                {
                    // Other symbols get four equal spans, with lines at the left edge and at the
                    // first three boundaries but none at the right edge.
                    double widthPerSpan = canvasInfo.XAxisInfo.Width / 4;
                    for (int i = 0; i < 4; i++)
                    {
                        DrawLine(new Point(widthPerSpan * i + canvasInfo.XAxisInfo.Left, actualHeight), new Point(widthPerSpan * i + canvasInfo.XAxisInfo.Left, 0), drawingContext, CanvasInfo.BackgroundLine);
                    }
                }
            }
            else
            {
                // Gives one span per day. Normal-pen lines separate the days, and a background
                // line marks the middle of the last day. Example: Width 300 over 3 days puts
                // separators at Left+100 and Left+200 and the middle line at Left+250.
                double widthPerSpan = canvasInfo.XAxisInfo.Width / drawingDataProxy.ChartProxy.ActualDays;

                for (int i = 1; i < drawingDataProxy.ChartProxy.ActualDays; i++)
                {
                    double x = widthPerSpan * i + canvasInfo.XAxisInfo.Left;
                    DrawLine(new Point(x, actualHeight), new Point(x, 0), drawingContext);
                }

                double xx = widthPerSpan * (drawingDataProxy.ChartProxy.ActualDays - 1);
                double span = widthPerSpan / 2;
                double xxx = span + xx + canvasInfo.XAxisInfo.Left;

                DrawLine(new Point(xxx, actualHeight), new Point(xxx, 0), drawingContext, CanvasInfo.BackgroundLine);
            }
        }

        /// <summary>
        /// 绘制价格曲线
        /// </summary>
        public static void DrawPriceCurve(List<Point> points, bool isFilled, Brush background, Pen pen, double bottom, DrawingContext drawingContext)
        {
            // A null or empty list draws nothing.
            if (points == null || (points != null && points.Count <= 0))
            {
                return;
            }

            StreamGeometry streamGeometry = new StreamGeometry();
            streamGeometry.FillRule = FillRule.EvenOdd;
            using (StreamGeometryContext context = streamGeometry.Open())
            {
                // The curve segments are stroked, while the three closing segments drop to bottom,
                // run back and rise to the first point without a stroke. Only the area under the
                // curve is filled when isFilled is set, and no bottom border is drawn. Example:
                // points (0,10) and (5,4) with bottom 20 add (5,20), (0,20) and (0,10).
                context.BeginFigure(points[0], isFilled, false);
                for (int i = 1; i < points.Count; i++)
                {
                    context.LineTo(points[i], true, true);
                }

                context.LineTo(new Point(points[points.Count - 1].X, bottom), false, false);
                context.LineTo(new Point(points[0].X, bottom), false, false);
                context.LineTo(new Point(points[0].X, points[0].Y), false, false);
            }

            drawingContext.DrawGeometry(background, pen, streamGeometry);
        }

        public static DrawingVisual CreatePriceCurveDrawingVisual(List<Point> points, bool isFilled, Brush background, Pen pen, double bottom)
        {
            // Builds the same geometry as DrawPriceCurve inside a new DrawingVisual, and null or
            // empty input returns an empty visual, not null. RenderOpen must be paired with Close
            // for the content to be kept.
            DrawingVisual drawingVisual = new DrawingVisual();
            if (points != null && points.Count > 0)
            {
                DrawingContext drawingContext = drawingVisual.RenderOpen();
                StreamGeometry streamGeometry = new StreamGeometry();
                streamGeometry.FillRule = FillRule.EvenOdd;
                using (StreamGeometryContext context = streamGeometry.Open())
                {
                    context.BeginFigure(points[0], isFilled, false);
                    for (int i = 1; i < points.Count; i++)
                    {
                        context.LineTo(points[i], true, true);
                    }

                    context.LineTo(new Point(points[points.Count - 1].X, bottom), false, false);
                    context.LineTo(new Point(points[0].X, bottom), false, false);
                    context.LineTo(new Point(points[0].X, points[0].Y), false, false);
                }

                drawingContext.DrawGeometry(background, pen, streamGeometry);
                drawingContext.Close();
            }

            return drawingVisual;
        }

        /// <summary>
        /// DrawingAxisXText
        /// </summary>
        public static void DrawingAxisXText(string text, Point point, Brush brush, DrawingContext drawingContext)
        {
            TextBlock txtBlock = new TextBlock();
            txtBlock.Text = text;
            txtBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            // Centres the text horizontally on point.X, while point.Y stays the top of the text.
            point.X = point.X - (txtBlock.DesiredSize.Width / 2);
            DrawText(txtBlock, point, brush, drawingContext);
        }

        /// <summary>
        /// FigureHeightInfo
        /// </summary>
        public static void FigureHeightInfo(double actualHeight, ref int interval, ref double intervalHeight)
        {
            // Aims for rows about 40 units high. An odd count becomes even by adding a row if rows
            // stay over 20 high, else by removing one. Math.Round rounds halves to even, so a
            // height of 100 gives 2 rows of 50, and 120 gives 3, which becomes 4 rows of 30.
            interval = (int)Math.Round(actualHeight / 40, 0);

            if (interval % 2 == 1)
            {
                double value = actualHeight / interval;
                if (value > 20)
                {
                    interval = interval + 1;
                }
                else
                {
                    interval = interval - 1;
                }
            }

            // A height under 20 rounds to 0 rows, and this double division then gives infinity or
            // NaN instead of throwing.
            intervalHeight = actualHeight / interval;
        }

        /// <summary>
        /// FigureHeightInfo
        /// </summary>
        public static void FigureHeightInfo(CanvasInfo canvasInfo)
        {
            if (canvasInfo == null)
            {
                return;
            }

            // Applies the same row rule as the other overload to YAxisInfo.Height, storing the
            // results in UnitCount and UnitHeight.
            canvasInfo.YAxisInfo.UnitCount = (int)Math.Round(canvasInfo.YAxisInfo.Height / 40, 0);

            if (canvasInfo.YAxisInfo.UnitCount % 2 == 1)
            {
                double value = canvasInfo.YAxisInfo.Height / canvasInfo.YAxisInfo.UnitCount;
                if (value > 20)
                {
                    canvasInfo.YAxisInfo.UnitCount += 1;
                }
                else
                {
                    canvasInfo.YAxisInfo.UnitCount -= 1;
                }
            }

            canvasInfo.YAxisInfo.UnitHeight = canvasInfo.YAxisInfo.Height / canvasInfo.YAxisInfo.UnitCount;
            // MiddleHeight is half of the Bottom minus Top distance, an offset from Top rather
            // than a coordinate.
            canvasInfo.YAxisInfo.MiddleHeight = (canvasInfo.YAxisInfo.Bottom - canvasInfo.YAxisInfo.Top) / 2;
        }

        /// <summary>
        /// FormatAmount
        /// </summary>
        public static string FormatAmount(double amount)
        {
            // Amounts from 100,000,000 up are shown in 亿 with two decimals, amounts above
            // 1,000,000 in 万 with none, and the rest as grouped integers in the current culture.
            // Example: 250,000,000 gives "2.50亿", 3,456,789 gives "346万", and exactly 1,000,000
            // gives "1,000,000".
            if (amount >= 100000000)
            {
                return string.Format("{0:N2}亿", amount / 100000000);
            }
            else if (amount > 1000000)
            {
                return string.Format("{0:N0}万", amount / 10000);
            }
            else
            {
                return amount.ToString("N0");
            }
        }
    }
}
