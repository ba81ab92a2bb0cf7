/*
 * Stateless WPF drawing helpers for charts, each drawing straight into the DrawingContext it is
 * given. They cover pixel-aligned lines and text set in a TextBlock's default font. They also
 * place Y-axis labels beside an axis, draw price curves that can be filled down to a baseline,
 * split a height into grid rows and format money amounts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Threading;

namespace ETFArbitragingWindow.Chart
{
    public static class DrawingHelper
    {
        /// <summary>
        /// 画直线
        /// </summary>
        public static void DrawLine(Point x, Point y, Pen pen, DrawingContext drawingContext)
        {
            // The guidelines sit at half the pen thickness so the line snaps to device pixels;
            // they are pushed and popped around this one line only.
            GuidelineSet guidelines = new GuidelineSet();
            guidelines.GuidelinesX.Add(x.X + pen.Thickness / 2);
            guidelines.GuidelinesX.Add(x.X + pen.Thickness / 2);
            guidelines.GuidelinesY.Add(x.Y + pen.Thickness / 2);
            guidelines.GuidelinesY.Add(y.Y + pen.Thickness / 2);
            drawingContext.PushGuidelineSet(guidelines);
            drawingContext.DrawLine(pen, x, y);
            drawingContext.Pop();
        }


        /// <summary>
        /// 画文字
        /// </summary>
        public static void DrawText(string text, Point point, Brush brush, DrawingContext drawingContext)
        {
            // A TextBlock created just for this call supplies the default font family, style,
            // weight, stretch and size.
            TextBlock txtBlock = new TextBlock();
            txtBlock.Text = text;
            txtBlock.Measure(new Size(double.PositiveInfinity,
            double.PositiveInfinity));
            Typeface typeface = new Typeface(txtBlock.FontFamily, txtBlock.FontStyle,
            txtBlock.FontWeight, txtBlock.FontStretch);
            FormattedText formatText = new FormattedText(txtBlock.Text,
            Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight,
            typeface, txtBlock.FontSize, brush);

            drawingContext.DrawText(formatText, point);
        }

        public static void DrawYAxisText(string text, Point point, Brush brush, DrawingContext drawingContext,bool isLeft=true)
        {
            TextBlock txtBlock = new TextBlock();
            txtBlock.Text = text;
            txtBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // Left labels end 4 units left of the point and right labels start 4 units right of
            // it; a label 16 high is moved up 8 to sit centred on the point.
            point.X = isLeft ? point.X - txtBlock.DesiredSize.Width-4 : point.X + 4;
            point.Y = point.Y- txtBlock.DesiredSize.Height / 2;

            DrawText(txtBlock, point, brush, drawingContext);
        }


        /// <summary>
        /// 画文字
        /// </summary>
        public static void DrawText(TextBlock txtBlock, Point point, Brush brush, DrawingContext drawingContext)
        {
            Typeface typeface = new Typeface(txtBlock.FontFamily, txtBlock.FontStyle,
            txtBlock.FontWeight, txtBlock.FontStretch);
            FormattedText formatText = new FormattedText(txtBlock.Text,
            Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight,
            typeface, txtBlock.FontSize, brush);

            drawingContext.DrawText(formatText, point);
        }


        public static void DrawGeometry(Brush background, Pen stroke, Geometry geometry, DrawingContext drawingContext)
        {
            drawingContext.DrawGeometry(background, stroke, geometry);
        }

        /// <summary>
        /// 画价格曲线
        /// </summary>
        public static void DrawPriceCurve(List<Point> points, bool isFilled, Brush background, Pen pen, double bottom, DrawingContext drawingContext)
        {
            // A null or empty point list draws nothing.
            if (points != null && points.Count > 0)
            {
                StreamGeometry myGeometry = new StreamGeometry();
                myGeometry.FillRule = FillRule.EvenOdd;
                using (StreamGeometryContext ctx = myGeometry.Open())
                {
                    // The figure is filled only when isFilled is set; the three unstroked segments
                    // below close it down to the bottom line without drawing those edges.
                    ctx.BeginFigure(points[0], isFilled, false);
                    for (int i = 1; i < points.Count; i++)
                    {
                        ctx.LineTo(points[i], true, true);
                    }
                    ctx.LineTo(new Point(points[points.Count - 1].X, bottom), false, false);
                    ctx.LineTo(new Point(points[0].X, bottom), false, false);
                    ctx.LineTo(new Point(points[0].X, points[0].Y), false, false);
                }
                drawingContext.DrawGeometry(background, pen, myGeometry);
            }
        }

        public static void DrawPriceCurve(List<Point> points, Pen pen, DrawingContext drawingContext)
        {
            if (points != null && points.Count > 0)
            {
                StreamGeometry myGeometry = new StreamGeometry();
                myGeometry.FillRule = FillRule.EvenOdd;
                using (StreamGeometryContext ctx = myGeometry.Open())
                {
                    // An open, unfilled figure, so only the stroke is drawn.
                    ctx.BeginFigure(points[0], false, false);
                    for (int i = 1; i < points.Count; i++)
                    {
                        ctx.LineTo(points[i], true, true);
                    }
                }
                drawingContext.DrawGeometry(null, pen, myGeometry);
            }
        }


        /// <summary>
        /// 确定高度分割值
        /// </summary>
        public static void FigureHeightInfo(double actualHeight, ref int interval, ref int intervalHeight)
        {
            //分40份，有左右两个轴，所以是20份
            interval = (int)Math.Round(actualHeight / 40, 0);
            if (interval % 2 == 1)
            {
                double segmentHeight = actualHeight / interval;
                if (segmentHeight > 20)
                {
                    interval = interval + 1;
                }
                else
                {
                    interval = interval - 1;
                }
            }
            intervalHeight = (int)Math.Round(actualHeight / interval, 0);
        }







        public static string FormatAmount(double amount)
        {
            // 250,000,000 gives "2.50亿", 2,500,000 gives "250万", and 1,000,000 or less is printed
            // as a whole number.
            if (amount >= 100000000)
            {
                return string.Format("{0:F2}亿", amount / 100000000);
            }
            else if (amount > 1000000)
            {
                return string.Format("{0:F0}万", amount / 10000);
            }
            return amount.ToString("F0");
        }

    }
}
