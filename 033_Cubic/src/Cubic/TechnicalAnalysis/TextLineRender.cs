/*
 * Draws a text annotation series on a chart. For each visible data slot whose TextInfo has a
 * numeric position and non-empty content, it puts a small arrow image at the slot centre and the
 * text beside it. The arrow is rendered once from a vector path into a bitmap-backed Image and
 * reused for every point; its rotation and margin are reset for each point. MaxValue and MinValue
 * are computed lazily and cached in the base class. When a DrawingContext is supplied, drawing is
 * clipped to the plot area and the clip is popped in a finally block.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Cubic.TechnicalAnalysis;
using Formula;
using Image = System.Windows.Controls.Image;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// 标注线绘图类
    /// </summary>
    internal class TextLineRender : LineRenderBase
    {
        /// <summary>
        /// 箭头
        /// </summary>
        private Image ArrowHead;

        /// <summary>
        /// 箭头的大小
        /// </summary>
        private Size ArrowHeadSize;

        /// <summary>
        /// 标注线
        /// </summary>
        public TextLine TextLine { get; set; }

        /// <summary>
        /// 最大值
        /// </summary>
        public override double MaxValue
        {
            get
            {
                try
                {
                    if (double.IsNaN(base.MaxValue))
                    {
                        // Runs only while the cached base value is NaN, skipping null entries and
                        // NaN positions.
                        base.MaxValue = TextLine.Where(x => x != null && !double.IsNaN(x.Position)).Max(x => x.Position);
                    }
                }
                catch (Exception)
                {
                    // Max throws on an empty sequence, so a line with no usable positions yields
                    // NaN. The cache stays NaN and is recomputed on the next read.
                    return double.NaN;
                }

                return base.MaxValue;
            }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public override double MinValue
        {
            get
            {
                try
                {
                    if (double.IsNaN(base.MinValue))
                    {
                        base.MinValue = TextLine.Where(x => x != null && !double.IsNaN(x.Position)).Min(x => x.Position);
                    }
                }
                catch (Exception)
                {
                    return double.NaN;
                }

                return base.MinValue;
            }
        }

        public TextLineRender(TextLine line)
            : base(line)
        {
            TextLine = line;
            // The arrow bitmap is 21 by 8 pixels. Because the path uses Stretch.Fill, its larger
            // geometry is squeezed into this box.
            ArrowHeadSize = new System.Windows.Size(21, 8);
        }

        /// <summary>
        /// 绘制标注线
        /// </summary>
        /// <param name="info"></param>
        public override void Draw(Cubic.TechnicalAnalysis.CanvasInfo info)
        {
            if (info.Colors == null)
                return;

            Brush color = info.Colors.Foreground;
            // Pixels per axis unit, used below to turn a position into a y coordinate.
            double scale = (double)info.YAxisInfo.TransPositionScale;

            // Built once with the foreground brush of the first draw. The colour is baked into the
            // bitmap, so later colour changes do not affect the arrow.
            if (ArrowHead == null)
            {
                var path = new System.Windows.Shapes.Path();
                path.Stroke = color;
                path.StrokeThickness = 2;
                // Three strokes share a tip on the left edge: a shaft and two barbs. The arrow
                // therefore points left, back toward the data point.
                path.Data = Geometry.Parse("M0.5,10.207992 L34.662984,10.207992 M0.5,10.207992 L16.839987,0.49999999 M0.5,10.207992 L16.839986,19.641983");
                path.Stretch = Stretch.Fill;
                path.SnapsToDevicePixels = true;
                ArrowHead = ConvertPathToImage(path, ArrowHeadSize);
                ArrowHead.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            }

            ArrowHead.Margin = new System.Windows.Thickness(0);

            // Measuring and arranging gives ArrowHead a valid ActualWidth, which the text position
            // below depends on.
            ArrowHead.Measure(ArrowHeadSize);
            ArrowHead.Arrange(new System.Windows.Rect(ArrowHeadSize));

            if (info.DrawingContext != null)
            {
                // The clip starts at the x axis left edge just below the header and spans the
                // remaining height of the canvas rectangle.
                var clip = new RectangleGeometry(new System.Windows.Rect(info.XAxisInfo.Left,
                            info.YAxisInfo.HeaderHeight, info.XAxisInfo.Width,
                            info.Rect.Height - info.YAxisInfo.HeaderHeight));

                info.DrawingContext.PushClip(clip);
            }

            try
            {
                for (int i = 0; i < info.XAxisInfo.DataCount; i++)
                {
                    // Visible slot i maps to data index i + DataView.Start.
                    TextInfo txtInfo = TextLine[i + DataView.Start, "", null];
                    if (txtInfo == null)
                        continue;

                    if (double.IsNaN(txtInfo.Position))
                        continue;

                    if (string.IsNullOrEmpty(txtInfo.Content))
                        continue;

                    // Centre of the slot. For example, Left 10, PerWidth 6 and i 2 give 10 + 2.5 ×
                    // 6 = 25.
                    double xpos = info.XAxisInfo.Left + (i + 0.5) * info.XAxisInfo.PerWidth;
                    //调整箭头在y轴上的坐标定位
                    double ypos = info.YAxisInfo.Top + (info.YAxisInfo.MaxYValue - (txtInfo.Position / info.YAxisInfo.Scale)) * scale;

                    // A degenerate Scale or scale can make ypos NaN. Such points are logged and
                    // skipped so no NaN margin reaches layout.
                    if (double.IsNaN(ypos))
                    {
                        System.Diagnostics.Trace.WriteLine(string.Concat("TextLineRender_Draw, ypos=NaN, txtInfo.Position=", txtInfo.Position,
                            ", info.YAxisInfo.Scale=", info.YAxisInfo.Scale, ", scale=", scale));
                        continue;
                    }

                    //计算文字起始位置
                    var typeface = new Typeface(
                        new FontFamily(), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

                    // Used only to measure the text for the edge checks. The visible text is drawn
                    // later by DrawHelper.DrawText at the same size of 12.
                    var formattedText = new FormattedText(txtInfo.Content,
                        System.Threading.Thread.CurrentThread.CurrentUICulture,
                        FlowDirection.LeftToRight, typeface, 12, color);

                    double angle = (0d);
                    var rotate = new RotateTransform(angle, 0, 0);
                    ArrowHead.RenderTransform = rotate;
                    ArrowHead.Margin = new System.Windows.Thickness(xpos + 1, ypos + 1, 0, 0);

                    var txtVertical = System.Windows.VerticalAlignment.Center;
                    var txtHorizontal = System.Windows.HorizontalAlignment.Left;

                    //文字默认位置
                    var pos = new Point(xpos + ArrowHead.ActualWidth, ypos);

                    //调整文字位置
                    if (ypos - (formattedText.Height / 2) <= (info.YAxisInfo.Top + info.YAxisInfo.HeaderHeight))
                    {
                        // Text too close to the header tilts the arrow by 25 degrees and anchors
                        // the text at its top.
                        angle = 25;
                        txtVertical = System.Windows.VerticalAlignment.Top;
                    }

                    if (ypos + (formattedText.Height / 2) >= info.Rect.Bottom)
                    {
                        // Checked after the top test, so when both apply the bottom case wins.
                        angle = -25;
                        txtVertical = System.Windows.VerticalAlignment.Bottom;
                    }

                    // Mirrors the angle to 180, 155 or 205 degrees. Because rotation pivots on the
                    // arrow's top-left corner, the margin drops by the arrow height. The text then
                    // sits left of the point and is right-aligned.
                    if ((xpos + ArrowHeadSize.Width + formattedText.Width) >= info.XAxisInfo.Right)
                    {
                        angle = 180 - angle;
                        ArrowHead.Margin = new System.Windows.Thickness(xpos, ypos + ArrowHeadSize.Height, 0, 0);
                        pos = new Point(xpos - ArrowHeadSize.Width, ypos);
                        txtHorizontal = System.Windows.HorizontalAlignment.Right;
                    }

                    // Updates the RotateTransform instance already assigned to ArrowHead, so the
                    // final angle takes effect.
                    rotate.Angle = angle;

                    // The same ArrowHead instance is drawn for every point, using the margin and
                    // angle set above.
                    DrawHelper.Draw(ArrowHead, info.Canvas, info.DrawingContext);

                    DrawHelper.Draw(DrawHelper.DrawText(txtInfo.Content, pos, txtHorizontal, txtVertical
                        , color, null, null, 12, FontWeights.Normal), info.Canvas, info.DrawingContext);
                }
            }
            finally
            {
                if (info.DrawingContext != null)
                {
                    // Guarded by the same null check as PushClip, so the push and pop stay paired.
                    info.DrawingContext.Pop();
                }
            }
        }

        /// <summary>
        /// 将图形转换为图片
        /// </summary>
        /// <param name="path"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private Image ConvertPathToImage(System.Windows.Shapes.Path path, System.Windows.Size size)
        {
            if (path == null)
                return null;

            path.Measure(size);
            path.Arrange(new Rect(size));

            // Sizes are truncated to whole pixels at 96 DPI, giving 21 by 8 for the arrow.
            var bmp = new System.Windows.Media.Imaging.RenderTargetBitmap((int)size.Width, (int)size.Height,
                    96d, 96d, System.Windows.Media.PixelFormats.Pbgra32);

            bmp.Render(path);

            var img = new Image();
            img.Source = bmp;
            img.SnapsToDevicePixels = true;

            // Measure and Arrange give the image layout dimensions even though it is never added
            // to a visual tree.
            img.Measure(size);
            img.Arrange(new Rect(size));

            return img;
        }
    }
}
