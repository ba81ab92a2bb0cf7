using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// Builds the shapes and texts of the charts and draws them, either as children of a Canvas or
    /// straight into a DrawingContextProxy; also the geometry the drawing tools need.
    /// </summary>
    public static class DrawHelper
    {
        /// <summary>
        /// Narrowest bar slot (px) that still gets a body; narrower bars are drawn as lines only.
        /// </summary>
        public const double MinXRectWidth = 3;

        /// <summary>
        /// Widest bar slot (px) when zooming in.
        /// </summary>
        public const double MaxXRectWidth = 30;

        /// <summary>
        /// Whether lines and rectangles are snapped to device pixels.
        /// </summary>
        public static bool DrawToDevicePixels { get; set; } = true;

        /// <summary>
        /// Draws element into drawingContext when there is one, else adds it to canvas; returns
        /// element.
        /// </summary>
        public static T Draw<T>(T element, Canvas canvas, DrawingContextProxy drawingContext = null) where T : FrameworkElement
        {
            if (drawingContext != null)
            {
                Render(element, drawingContext);
            }
            else if (canvas != null && element.Parent == null)
            {
                canvas.Children.Add(element);
            }
            return element;
        }

        private static void Render(FrameworkElement element, DrawingContextProxy dc)
        {
            double left = GetOffset(Canvas.GetLeft(element)) + element.Margin.Left;
            double top = GetOffset(Canvas.GetTop(element)) + element.Margin.Top;
            if (element is Path)
            {
                Path path = (Path)element;
                dc.DrawGeometry(path.Fill, GetPen(path), path.Data);
            }
            else if (element is Shape)
            {
                Shape shape = (Shape)element;
                dc.DrawRectangle(shape.Fill, GetPen(shape), new Rect(left, top, shape.Width, shape.Height));
            }
            else if (element is TextBlock)
            {
                TextBlock textBlock = (TextBlock)element;
                if (textBlock.Background != null)
                {
                    dc.DrawRectangle(textBlock.Background, null, new Rect(new Point(left, top), textBlock.DesiredSize));
                }
                dc.DrawText(new FormattedText(textBlock.Text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                    new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
                    textBlock.FontSize, textBlock.Foreground), new Point(left, top));
            }
            else if (element is Image)
            {
                Image image = (Image)element;
                dc.PushTransform(new TranslateTransform(left, top));
                dc.PushTransform(image.RenderTransform ?? Transform.Identity);
                dc.DrawImage(image.Source, new Rect(0, 0, image.ActualWidth, image.ActualHeight));
                dc.Pop();
                dc.Pop();
            }
        }

        private static double GetOffset(double value)
        {
            return double.IsNaN(value) ? 0 : value;
        }

        private static Pen GetPen(Shape shape)
        {
            if (shape.Stroke == null)
            {
                return null;
            }
            Pen pen = new Pen(shape.Stroke, shape.StrokeThickness);
            if (shape.StrokeDashArray != null && shape.StrokeDashArray.Count > 0)
            {
                pen.DashStyle = new DashStyle(shape.StrokeDashArray, 0);
            }
            return pen;
        }

        /// <summary>
        /// Places element on canvas with pos as the point named by the alignments (Right: pos is
        /// its right edge, Center: its middle).
        /// </summary>
        public static void Move(FrameworkElement element, Point pos, HorizontalAlignment horizontal, VerticalAlignment vertical, Canvas canvas)
        {
            if (canvas != null && element.Parent == null)
            {
                canvas.Children.Add(element);
            }
            Place(element, pos, horizontal, vertical);
        }

        private static void Place(FrameworkElement element, Point pos, HorizontalAlignment horizontal, VerticalAlignment vertical)
        {
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Size size = element.DesiredSize;
            double left = horizontal == HorizontalAlignment.Right ? pos.X - size.Width
                : horizontal == HorizontalAlignment.Center ? pos.X - size.Width / 2 : pos.X;
            double top = vertical == VerticalAlignment.Bottom ? pos.Y - size.Height
                : vertical == VerticalAlignment.Center ? pos.Y - size.Height / 2 : pos.Y;
            Canvas.SetLeft(element, left);
            Canvas.SetTop(element, top);
        }

        public static TextBlock DrawText(string text, Point pos, HorizontalAlignment horizontal, VerticalAlignment vertical, Brush foreground,
            Brush background = null, FontFamily fontFamily = null, double fontSize = 12, FontWeight? fontWeight = null)
        {
            TextBlock textBlock = new TextBlock
            {
                Text = text,
                Foreground = foreground,
                Background = background,
                FontSize = fontSize,
                FontWeight = fontWeight ?? FontWeights.Normal
            };
            if (fontFamily != null)
            {
                textBlock.FontFamily = fontFamily;
            }
            Place(textBlock, pos, horizontal, vertical);
            return textBlock;
        }

        /// <summary>
        /// A line from start to end; dashArray as in StrokeDashArray ("2 2"), empty for solid.
        /// </summary>
        public static Path DrawLine(Point start, Point end, Brush stroke, double thickness = 1, string dashArray = null)
        {
            Path path = new Path { Data = new LineGeometry(start, end), Stroke = stroke, StrokeThickness = thickness };
            if (!string.IsNullOrWhiteSpace(dashArray))
            {
                path.StrokeDashArray = DoubleCollection.Parse(dashArray);
            }
            return path;
        }

        public static Rectangle DrawRectangle(Rect rect, Brush stroke, Brush fill, double thickness = 1)
        {
            Rectangle rectangle = new Rectangle
            {
                Width = rect.Width,
                Height = rect.Height,
                Stroke = stroke,
                Fill = fill,
                StrokeThickness = thickness
            };
            Canvas.SetLeft(rectangle, rect.Left);
            Canvas.SetTop(rectangle, rect.Top);
            return rectangle;
        }

        /// <summary>
        /// One path of separate segments: points are taken in pairs (0-1, 2-3, ...).
        /// </summary>
        public static Path ConnectLineSegment(this List<Point> points, Brush stroke = null, double thickness = 1)
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                for (int i = 0; i + 1 < points.Count; i += 2)
                {
                    context.BeginFigure(points[i], false, false);
                    context.LineTo(points[i + 1], true, false);
                }
            }
            geometry.Freeze();
            return new Path { Data = geometry, Stroke = stroke, StrokeThickness = thickness };
        }

        /// <summary>
        /// A line through all points, smoothed into a curve when isSmooth.
        /// </summary>
        public static Path DrawCurve(List<Point> points, Brush stroke, double thickness, bool isSmooth)
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                if (points.Count > 0)
                {
                    context.BeginFigure(points[0], false, false);
                    if (!isSmooth)
                    {
                        context.PolyLineTo(points.Skip(1).ToList(), true, true);
                    }
                    else
                    {
                        // Catmull-Rom spline through the points, written as cubic Bezier segments.
                        for (int i = 0; i + 1 < points.Count; i++)
                        {
                            Point p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, points.Count - 1)];
                            context.BezierTo(p1 + (p2 - p0) / 6, p2 - (p3 - p1) / 6, p2, true, true);
                        }
                    }
                }
            }
            geometry.Freeze();
            return new Path { Data = geometry, Stroke = stroke, StrokeThickness = thickness };
        }

        /// <summary>
        /// Merges points that fall in the same pixel column. Segment pairs (see ConnectLineSegment)
        /// of one column become one vertical pair from their top to their bottom; the points of a
        /// polyline (isPolyline) of one column become its first, top, bottom and last point (fewer
        /// than three stay as they are).
        /// </summary>
        public static List<Point> CombinVerticalPoints(List<Point> points, bool isPolyline = false)
        {
            List<Point> result = new List<Point>();
            int step = isPolyline ? 1 : 2;
            int start = 0;
            while (start < points.Count)
            {
                double column = Math.Round(points[start].X);
                int end = start;
                while (end < points.Count && Math.Round(points[end].X) == column)
                {
                    end += step;
                }
                end = Math.Min(end, points.Count);
                List<Point> group = points.GetRange(start, end - start);
                double x = points[start].X;
                if (isPolyline && group.Count <= 2)
                {
                    result.AddRange(group);
                }
                else if (isPolyline)
                {
                    result.Add(group[0]);
                    result.Add(new Point(x, group.Min(p => p.Y)));
                    result.Add(new Point(x, group.Max(p => p.Y)));
                    result.Add(group[group.Count - 1]);
                }
                else
                {
                    result.Add(new Point(x, group.Min(p => p.Y)));
                    result.Add(new Point(x, group.Max(p => p.Y)));
                }
                start = end;
            }
            return result;
        }

        /// <summary>
        /// Intersection of the lines through a1-a2 and b1-b2, written to intersection. Returns 0
        /// when they are parallel (intersection unchanged), 1 when the point lies on both segments,
        /// -1 when it lies outside either.
        /// </summary>
        public static int GetIntersection(Point a1, Point a2, Point b1, Point b2, ref Point intersection)
        {
            Vector a = a2 - a1;
            Vector b = b2 - b1;
            double cross = Vector.CrossProduct(a, b);
            if (Math.Abs(cross) < 1e-10)
            {
                return 0;
            }
            double t = Vector.CrossProduct(b1 - a1, b) / cross;
            double u = Vector.CrossProduct(b1 - a1, a) / cross;
            intersection = a1 + t * a;
            const double tolerance = 1e-9;
            return t >= -tolerance && t <= 1 + tolerance && u >= -tolerance && u <= 1 + tolerance ? 1 : -1;
        }

        public static GuidelineSet GetGuidelineSetFromRect(Rect rect, double thickness)
        {
            double half = thickness / 2;
            GuidelineSet guidelineSet = new GuidelineSet();
            guidelineSet.GuidelinesX.Add(rect.Left + half);
            guidelineSet.GuidelinesX.Add(rect.Right + half);
            guidelineSet.GuidelinesY.Add(rect.Top + half);
            guidelineSet.GuidelinesY.Add(rect.Bottom + half);
            return guidelineSet;
        }

        public static GuidelineSet GetGuidelineSetFromGeometry(Geometry geometry, double thickness)
        {
            return GetGuidelineSetFromRect(geometry.Bounds, thickness);
        }

        /// <summary>
        /// Lays out a value axis of height px over min..max: widens max and min to whole steps and
        /// returns the step (1, 2 or 5 times a power of ten, at least one unit of the format's last
        /// decimal) with unitCount steps of about 30 px or more. Values of 100000 and above are
        /// divided by scale (a power of ten) to keep five integer digits; max and min are then in
        /// those units and format shows no decimals.
        /// </summary>
        public static double GetYAxisUnit(double height, ref double max, ref double min, out int scale, out int unitCount, ref string format)
        {
            int decimals = int.Parse(format.Substring(1));
            scale = 1;
            while (Math.Max(Math.Abs(max), Math.Abs(min)) / scale >= 100000)
            {
                scale *= 10;
            }
            if (scale > 1)
            {
                max /= scale;
                min /= scale;
                decimals = 0;
                format = "f0";
            }
            int maxUnits = Math.Max(1, (int)(height / 30));
            double raw = Math.Max((max - min) / maxUnits, Math.Pow(10, -decimals));
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double perValue = new[] { 1d, 2d, 5d, 10d }.Select(x => x * magnitude).First(x => x >= raw * (1 - 1e-9));
            max = Math.Ceiling(max / perValue - 1e-9) * perValue;
            min = Math.Floor(min / perValue + 1e-9) * perValue;
            unitCount = Math.Max(1, (int)Math.Round((max - min) / perValue));
            return perValue;
        }
    }
}
