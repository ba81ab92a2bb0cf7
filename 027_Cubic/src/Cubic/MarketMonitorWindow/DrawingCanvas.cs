/*
 * Renders a map of stock and plate rectangles onto one retained DrawingVisual and raises a tooltip
 * string when the pointer moves over a drawn area. DrawBlocks is the entry point. It first paints
 * every valid block and records each plate's and stock's area into dictionaries the caller passes
 * in. It then reads those plate areas back to place captions, so the block pass must run first. It
 * also keeps a copy of the drawing list, which mouse moves hit-test against until the next
 * DrawBlocks call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace Cubic.MarketMonitorWindow
{
    internal class DrawingCanvas : Canvas
    {
        /// <summary>
        /// Raised with the tooltip text of the first drawn entry under the pointer; nothing happens
        /// when no handler is attached.
        /// </summary>
        public event Action<String> ShowToolTip;


        private readonly DrawingVisual _drawingVisual = new DrawingVisual();
        private readonly List<Rect> _rects = new List<Rect>();
        /// <summary>
        /// Snapshot of the list last passed to DrawBlocks; while it is null, mouse moves do
        /// nothing.
        /// </summary>
        private List<Tuple<IDrawingInfo, DrawingArea>> _drawings;



        public DrawingCanvas()
        {
            // Registering the visual as both a visual and a logical child, together with the
            // overrides at the end of the class, makes WPF render it as this canvas's content.
            AddVisualChild(_drawingVisual);
            AddLogicalChild(_drawingVisual);
            this.MouseMove += OnMouseMove;
        }

        private void OnMouseMove(object sender, MouseEventArgs mouseEventArgs)
        {
            if (ShowToolTip == null || _drawings == null) return;
            // Entries without info, area or tooltip text are dropped. The rest are checked in list
            // order and only the first whose area contains the pointer is reported, so earlier
            // entries win where areas overlap. The event fires on every move inside an area, even
            // when the text is unchanged.
            var information = _drawings.FindAll(x => x.Item1 != null && x.Item2 != null && x.Item1.ToolTipString != null);
            foreach (var tuple in information)
            {
                if (tuple.Item2.Contains(mouseEventArgs.GetPosition(this)))
                {
                    ShowToolTip(tuple.Item1.ToolTipString);
                    break;
                }
            }
        }

        public void DrawBlocks(List<Tuple<IDrawingInfo, DrawingArea>> drawings, Dictionary<int, Dictionary<string, DrawingArea>> stockDrawingAreas, Dictionary<int, DrawingArea> plateDrawingAreas, List<IDrawingInfo> plateDrawingInfoList)
        {
            // RenderOpen replaces whatever the visual showed before, and disposing the context at
            // the end of the using block commits the new content.
            using (var dc = _drawingVisual.RenderOpen())
            {
                DrawingStockBlocks(drawings, stockDrawingAreas, plateDrawingAreas, dc);
                DrawingPlateBlockCaption(plateDrawingInfoList, plateDrawingAreas, dc);
            }
        }

        private void DrawingStockBlocks(List<Tuple<IDrawingInfo, DrawingArea>> drawings, Dictionary<int, Dictionary<string, DrawingArea>> stockDrawingAreas, Dictionary<int, DrawingArea> plateDrawingAreas, DrawingContext dc)
        {
            _rects.Clear();
            _drawings = new List<Tuple<IDrawingInfo, DrawingArea>>(drawings);
            foreach (var tuple in drawings)
            {
                // Entries with missing info or area, any NaN coordinate or size, or a zero or
                // negative width or height are neither drawn nor recorded in the area
                // dictionaries.
                if (tuple.Item1 == null || tuple.Item2 == null || double.IsNaN(tuple.Item2.Top) || double.IsNaN(tuple.Item2.Left) || double.IsNaN(tuple.Item2.Width) || double.IsNaN(tuple.Item2.Height) || tuple.Item2.Width <= 0 || tuple.Item2.Height <= 0) continue;
                var brush = Brushes.Black;
                var brushBorder = new SolidColorBrush();
                // Stocks are filled with their own color and keep a default border brush. Any
                // other type is treated as a plate, filled black and outlined in its border color.
                // Stock areas are keyed by plate and then by symbol, and a repeated key overwrites
                // the earlier area.
                if (tuple.Item1.DrawingType == DrawingType.Stock)
                {
                    var solidColorBrush = new SolidColorBrush { Color = tuple.Item1.FillColor };
                    brush = solidColorBrush;
                    if (!stockDrawingAreas.ContainsKey(tuple.Item1.PlateId))
                    {
                        stockDrawingAreas[tuple.Item1.PlateId] = new Dictionary<string, DrawingArea>();
                    }
                    stockDrawingAreas[tuple.Item1.PlateId][tuple.Item1.SymbolId] = tuple.Item2;
                }
                else
                {
                    var solidColorBrush = new SolidColorBrush { Color = tuple.Item1.BorderColor };
                    brushBorder = solidColorBrush;
                    plateDrawingAreas[tuple.Item1.PlateId] = tuple.Item2;
                }

                var rect = new Rect(tuple.Item2.Left, tuple.Item2.Top, tuple.Item2.Width, tuple.Item2.Height);
                // A border thickness of zero or less falls back to 2.
                dc.DrawRectangle(brush, new Pen(brushBorder, tuple.Item1.BorderThickness > 0 ? tuple.Item1.BorderThickness : 2), rect);
                _rects.Add(rect);
            }
        }

        /// <summary>
        /// Places each plate's caption inside the area recorded for it by trying one horizontal
        /// line, then one character per line, then two characters per line. A plate is skipped when
        /// it has no recorded area or when none of these fit.
        /// </summary>
        private void DrawingPlateBlockCaption(List<IDrawingInfo> plateDrawingInfoList, Dictionary<int, DrawingArea> plateDrawingAreas, DrawingContext dc)
        {
            foreach (var old in plateDrawingInfoList)
            {
                if (!plateDrawingAreas.ContainsKey(old.PlateId)) continue;
                var drawingArea = plateDrawingAreas[old.PlateId];
                var caption = "";
                var point = new Point();
                var widthCpy = 0;
                var heightCpy = 0;

                // Estimated size: a character in 0x4E00–0x9FBB adds 14 to the width and any other
                // character adds 6, while every character adds 15 to the stacked height. For
                // example, "AB" plus one wide character gives width 26 and height 45.
                foreach (var chr in old.Caption.ToUpper().ToCharArray())
                {
                    if (chr >= 0x4E00 && chr <= 0x9FBB)
                    {
                        widthCpy += 14; heightCpy += 15;
                    }
                    else
                    {
                        widthCpy += 6; heightCpy += 15;
                    }
                }

                // A single line is used when the estimated width fits, centered horizontally and
                // vertically around an assumed line height of 20. For example, width 26 in an area
                // 100 wide starts at Left + 37.
                if (widthCpy < drawingArea.Width)
                {
                    caption = old.Caption;
                    var widthTop = drawingArea.Top + (drawingArea.Height - 20) / 2;
                    var widthLeft = drawingArea.Left + (drawingArea.Width - widthCpy) / 2;
                    point.X = widthLeft;
                    point.Y = widthTop;
                }
                else if (heightCpy < drawingArea.Height && drawingArea.Width > 20)
                {
                    // One character per line is used when the stacked height fits and the area is
                    // wider than 20. For example, 4 characters give height 60, so in an area 80
                    // tall the text starts at Top + 10.
                    var sbCaption = new System.Text.StringBuilder();
                    for (var i = 0; i < old.Caption.Length; i++)
                    {
                        sbCaption.Append(old.Caption.Substring(i, 1) + "\n");
                    }
                    caption = sbCaption.ToString().TrimEnd('\n');
                    var heightTop = drawingArea.Top + (drawingArea.Height - heightCpy) / 2;
                    var heightLeft = drawingArea.Left + (drawingArea.Width - 20) / 2;
                    point = new Point(heightLeft, heightTop);
                }
                else if (heightCpy > drawingArea.Height && Math.Round((double)heightCpy / 2) < drawingArea.Height && drawingArea.Width > 40)
                {
                    // Two characters per line are used when the full stack is too tall but half of
                    // it fits and the area is wider than 40. Captions containing a Latin letter
                    // are skipped instead.
                    var hasLetter = false;
                    foreach (var chr in old.Caption.ToUpper().ToCharArray())
                    {
                        if (chr >= 'A' && chr <= 'Z')
                        {
                            hasLetter = true;
                            break;
                        }
                    }
                    if (hasLetter) continue;
                    var sbCaption = new System.Text.StringBuilder();
                    var i = 0;
                    // The loop stops two short of the end, so the last one or two characters form
                    // the final line with no trailing newline. Five characters give lines of 2, 2
                    // and 1; four give 2 and 2.
                    for (; i < old.Caption.Length - 2; i += 2)
                    {
                        sbCaption.Append(old.Caption.Substring(i, 2) + "\n");
                    }
                    sbCaption.Append(old.Caption.Substring(i));
                    caption = sbCaption.ToString();
                    var twoTop = drawingArea.Top + (drawingArea.Height - (heightCpy / 2)) / 2;
                    var twoLeft = drawingArea.Left + (drawingArea.Width - 40) / 2;
                    point = new Point(twoLeft, twoTop);
                }
                else
                {
                    continue;
                }
                // Every caption uses the same fixed culture and typeface at size 12, in white.
                var formattedTextCaption = new FormattedText(caption,
                CultureInfo.GetCultureInfo("zh-cn"),
                FlowDirection.LeftToRight,
                new Typeface("Microsoft YaHei"),
                12,
                Brushes.White);
                dc.DrawText(formattedTextCaption, point);
            }
        }

        /// <summary>
        /// Returns the drawing visual for any index, since it is the only visual child reported.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _drawingVisual;
        }
        protected override int VisualChildrenCount => 1;
    }
}
