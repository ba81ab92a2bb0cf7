/*
 * Draws an icon for each visible data point of an icon line onto a chart canvas and records where
 * each icon landed so that clicks and hovers can find it. Draw must run before HitTest and
 * GetToolTip, because those two only search the rectangle list that Draw rebuilds. An icon comes
 * either from the item's own Source or from a file in an Icons folder next to the entry assembly.
 * A file is converted once into a bitmap and cached by its lower-cased name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Formula;
using System.Windows;
using System.Windows.Media;
using Cubic.Business;
using Cubic.Wizard;
using Cubic.CommonComponents;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.IO;

namespace Cubic.TechnicalAnalysis
{
    public class IconLineRender:LineRenderBase
    {
        public IconLine IconLine { get; protected set; }

        public override double MaxValue
        {
            get
            {
                try
                {
                    if (Double.IsNaN(base.MaxValue))
                    {
                        // This runs only while the base value is NaN, and the result is then kept.
                        // Max throws on an empty sequence, so the catch returns NaN and the value
                        // is tried again on the next read.
                        base.MaxValue = IconLine.Where(x => x != null && !Double.IsNaN(x.Position)).Max(x => x.Position);
                    }
                }
                catch (Exception) { return Double.NaN; }
                return base.MaxValue;
            }
        }
        public override double MinValue
        {
            get
            {
                try
                {
                    if (Double.IsNaN(base.MinValue))
                    {
                        base.MinValue = IconLine.Where(x => x != null && !Double.IsNaN(x.Position)).Min(x => x.Position);
                    }
                }
                catch (Exception) { return Double.NaN; }
                return base.MinValue;
            }
        }

        /// <summary>
        /// Holds the screen rectangles from the last Draw, each paired with its item. Newer entries
        /// go first, so an icon drawn later, and therefore on top, is matched first.
        /// </summary>
        List<KeyValuePair<Rect,IconInfo>> IconInfos = new List<KeyValuePair<Rect,IconInfo>>();
        /// <summary>
        /// The key is the lower-cased file name, so names that differ only in case share one image.
        /// Entries stay for the life of the renderer.
        /// </summary>
        Dictionary<String, ImageSource> Icons = new Dictionary<String, ImageSource>();

        public IconLineRender(Formula.IconLine line)
            :base(line)
        {
            IconLine = line;
        }

        public override void Draw(CanvasInfo info)
        {
            IconInfos.Clear();

            double yratio = info.YAxisInfo.TransPositionScale;
            RectangleGeometry clipRect = null;
            if (info.DrawingContext != null)
            {
                // The clip leaves out the header band, so icons near the top cannot paint over it.
                // The Pop in finally undoes this push only when a context exists.
                clipRect = new RectangleGeometry(new Rect(info.XAxisInfo.Left, info.YAxisInfo.HeaderHeight, info.XAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight));
                info.DrawingContext.PushClip(clipRect);
            }
            try
            {
                for (int i = 0; i < info.XAxisInfo.DataCount; i++)
                {
                    // i counts visible slots, and adding DataView.Start maps each slot to its
                    // index in the full line.
                    IconInfo iconInfo = this.IconLine[i + this.DataView.Start];
                    if (iconInfo != null && !Double.IsNaN(iconInfo.Position))
                    {
                        if (!string.IsNullOrEmpty(iconInfo.FileName) || iconInfo.Source != null)
                        {
                            // For example, with Left 10, PerWidth 8 and i 2, x = 10 + 2.5 * 8 =
                            // 30, the middle of the third slot.
                            double x = info.XAxisInfo.Left + (i + 0.5) * info.XAxisInfo.PerWidth;
                            // Larger positions are drawn higher. For example, with Top 0,
                            // MaxYValue 100, Position 80, Scale 1 and ratio 2, y = (100 - 80) * 2
                            // = 40.
                            double y = info.YAxisInfo.Top + (info.YAxisInfo.MaxYValue - iconInfo.Position / info.YAxisInfo.Scale) * yratio;

                            object source = iconInfo.Source;

                            ImageSource s = null;
                            // This branch only runs when Source is null, and then the check above
                            // guarantees FileName is not empty.
                            if (source == null && !Icons.TryGetValue(iconInfo.FileName.ToLower(), out s))
                            {
                                string path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Icons", iconInfo.FileName);
                                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                                {

                                    BitmapImage bi = new BitmapImage();
                                    bi.BeginInit();
                                    bi.StreamSource = fs;
                                    bi.EndInit();

                                    Image image = new Image();
                                    image.Source = bi;
                                    image.Width = bi.PixelWidth;
                                    image.Height = bi.PixelHeight;
                                    image.Stretch = Stretch.UniformToFill;

                                    Size size = new Size(image.Width, image.Height);
                                    image.Measure(size);
                                    image.Arrange(new Rect(size));

                                    // Rendering at 96 dpi makes the bitmap's size in
                                    // device-independent units equal its pixel size, whatever DPI
                                    // the file declares.
                                    RenderTargetBitmap result = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);
                                    result.Render(image);

                                    s = result;
                                }

                                Icons[iconInfo.FileName.ToLower()] = s;
                                source = s;
                            }
                            else if (source == null)
                            {
                                // On a cache hit, TryGetValue has already filled s.
                                source = s;
                            }

                            // A Source that is not an ImageSource is skipped without drawing
                            // anything or recording a rectangle.
                            ImageSource icon = source as ImageSource;
                            if (icon != null)
                            {
                                double w = icon.Width;
                                double h = icon.Height;
                                // The rectangle is centred on (x, y) at the icon's own width and
                                // height.
                                Rect iconRect = new Rect(x - w / 2, y - h / 2, w, h);
                                info.DrawingContext.DrawImage(icon, iconRect);

                                IconInfos.Insert(0, new KeyValuePair<Rect, IconInfo>(iconRect, iconInfo));
                            }
                        }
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

        public override LineBase HitTest(Point p)
        {
            // The first rectangle containing the point wins, and the method returns the renderer's
            // line rather than the item.
            foreach (var pair in IconInfos)
            {
                if (pair.Key.Contains(p))
                {
                    return Line;
                }
            }
            return null;
        }

        public override object GetToolTip(Point p)
        {
            foreach (var pair in IconInfos)
            {
                if (pair.Key.Contains(p))
                {
                    return pair.Value.Tooltip;
                }
            }
            return null;
        }
    }
}
