/*
 * Paints the price chart into the drawing context that OnRender prepares. Redraw clips to the area
 * below the title strip and lays down the background in order: the Y axis with its ticks and
 * labels, dashed grid lines, day separators for minute periods and the highlighted bar range. It
 * then draws the K-line, the main index, the built-in overlay indexes and the attached K-lines on
 * top. Every step reads its geometry from CanvasInfo, so InitCanvasInfo must already have filled
 * it for the current size. Refresh only asks for a new render pass and draws nothing itself.
 */
using Formula;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Media;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Helpers;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// 坐标系绘图功能
    /// </summary>
    public partial class MainCanvas
    {
        /// <summary>
        /// 重绘坐标系
        /// </summary>
        private void Redraw()
        {
            // Without a data source there is nothing to scale against, so the active CanvasInfo is
            // dropped; the mouse, key and title handlers check CanvasInfo for null and stop early.
            if (DataSource == null)
            {
                this.CanvasInfo = null;
                return;
            }

            if (FormulaDataContext.DataView.Count > 0)
            {
                // Drawing needs more height than the 16 px header plus the top and bottom margins
                // that InitCanvasInfo sets. A smaller control, or a negative axis height, is left
                // blank.
                if (CanvasInfo.Rect.Height > CanvasInfo.YAxisInfo.HeaderHeight + CanvasInfo.YAxisInfo.TopFreeSpace + CanvasInfo.YAxisInfo.BottomFreeSpace
                    && CanvasInfo.YAxisInfo.Height >= 0)
                {
                    // The clip starts at HeaderHeight, so the grid, the focus band and the series
                    // never paint over the title row. It spans the whole Rect width from
                    // XAxisInfo.Left, so the Y axis band stays inside it.
                    var clipGeometry = new RectangleGeometry(new Rect(CanvasInfo.XAxisInfo.Left, CanvasInfo.YAxisInfo.HeaderHeight, CanvasInfo.Rect.Width,
                        CanvasInfo.Rect.Height - CanvasInfo.YAxisInfo.HeaderHeight));
                    this.CanvasInfo.DrawingContext.PushClip(clipGeometry);

                    try
                    {
                        using (new ProcessTime("DrawYAxis,DrawHorizontalLines", true))
                        {
                            // Axis, grid, day separators and focus band are drawn before
                            // DrawLines, so the price and index series land on top of them.
                            DrawYAxis();

                            this.DrawHorizontalLines();

                            this.DrawVerticalLines();

                            DrawFocusedRangeBackground();
                        }

                        using (new ProcessTime("DrawLines", true))
                        {
                            this.DrawLines();
                        }
                    }
                    finally
                    {
                        // Pop sits in finally so the PushClip above is always matched, even when a
                        // drawing call throws.
                        this.CanvasInfo.DrawingContext.Pop();
                    }

                    //加载最新的数据显示之后，重绘之后再处理指标的数据显示区域
                    RefreshTitleInfos();
                }
            }
        }

        /// <summary>
        /// 绘制Y轴
        /// </summary>
        private void DrawYAxis()
        {
            //绘制Y轴线
            int xAxis = (int)(CanvasInfo.Rect.Right - CanvasInfo.YAxisInfo.Width);
            // The axis line sits at the left edge of the YAxisInfo.Width band on the right and is
            // 1.8 thick. It runs the control's full height, cut at the header by the clip.
            DrawHelper.Draw(DrawHelper.DrawLine(new Point(xAxis, 0), new Point(xAxis, ActualHeight), this.CanvasInfo.Colors.AxisLineColor, 1.8),
                this.CanvasInfo.Canvas, this.CanvasInfo.DrawingContext);

            //绘制坐标值
            double top = this.CanvasInfo.YAxisInfo.Top;
            List<Point> points = new List<Point>();
            // Ticks come at every half unit. With UnitCount 4 the loop runs i = 0..8 and gives 9
            // ticks: 5 px long at whole units (even i) and 3 px at the halves between them. Each
            // tick adds its start and end point as a pair for ConnectLineSegment.
            double per = this.CanvasInfo.YAxisInfo.PerHeight / 2;
            double j = 5;
            for (int i = 0; i <= this.CanvasInfo.YAxisInfo.UnitCount * 2; i++)
            {
                // Ticks less than 16 px above Rect.Bottom are skipped. The label loop and
                // DrawHorizontalLines use the same test, so ticks, labels and grid lines stay in
                // step.
                if (this.CanvasInfo.Rect.Bottom - (top + i * per) > 16)
                {
                    j = i % 2 == 1 ? 3 : 5;
                    points.Add(new Point(xAxis, top + i * per));
                    points.Add(new Point(xAxis + j, top + i * per));
                }
            }
            DrawHelper.Draw(DrawHelper.ConnectLineSegment(points, this.CanvasInfo.Colors.AxisLineColor, 1), this.CanvasInfo.Canvas, this.CanvasInfo.DrawingContext);

            bool isDisplay = true;
            // When a unit is under 40 px tall, only whole-unit labels (even k) are written. For
            // example, PerHeight 30 puts ticks 15 px apart but labels only every 30 px.
            if (this.CanvasInfo.YAxisInfo.PerHeight < 40)
            {
                isDisplay = false;
            }
            for (int k = 0; k <= this.CanvasInfo.YAxisInfo.UnitCount * 2; k++)
            {
                if (!isDisplay && k % 2 == 1)
                {
                    continue;
                }
                if (this.CanvasInfo.Rect.Bottom - (top + k * per) > 16)
                {
                    // InitCanvasInfo fills Labels in the same half-unit order as k. Each label is
                    // right-aligned 5 px inside the control's right edge and centered on its tick.
                    DrawHelper.Draw(DrawHelper.DrawText(this.CanvasInfo.YAxisInfo.Labels[k],
                        new Point(this.CanvasInfo.Rect.Right - 5, top + k * per), HorizontalAlignment.Right, VerticalAlignment.Center,
                        this.CanvasInfo.Colors.AxisTextColor, null, null, 11.5), this.CanvasInfo.Canvas, this.CanvasInfo.DrawingContext);
                }
            }
        }

        /// <summary>
        /// 绘制横线
        /// </summary>
        private void DrawHorizontalLines()
        {
            double top = this.CanvasInfo.YAxisInfo.Top;
            double per = this.CanvasInfo.YAxisInfo.PerHeight;
            // One dashed grid line is drawn per whole unit, i = 0..UnitCount, from the left edge
            // to the Y axis line.
            for (int i = 0; i <= this.CanvasInfo.YAxisInfo.UnitCount; i++)
            {
                if (this.CanvasInfo.Rect.Bottom - (top + i * per) > 16)
                {
                    DrawHelper.Draw(DrawHelper.DrawLine(new Point(CanvasInfo.Rect.Left, top + i * per), new Point(CanvasInfo.Rect.Right - CanvasInfo.YAxisInfo.Width, top + i * per),
                        this.CanvasInfo.Colors.GridLineColor, 0.8, "2 2"), this.CanvasInfo.Canvas, this.CanvasInfo.DrawingContext);
                }
            }
        }

        /// <summary>
        /// 绘制日分界线
        /// </summary>
        private void DrawVerticalLines()
        {
            // Day separators are drawn only when the data source's Period name contains "Minute"
            // and the view has bars.
            if (DataSource == null || !DataSource.Period.ToString().Contains("Minute") || this.CanvasInfo.XAxisInfo.DataCount == 0)
            {
                return;
            }

            DataView dv = FormulaDataContext.DataView;
            DateTime date = dv[0].DateTime.Date;
            // Bar 0 sets the starting date and the loop starts at 1, so there is no separator at
            // the left edge. A line goes at the left edge of the first bar of each new date. For
            // example, 240 visible bars of one day followed by the next day puts the line at
            // Rect.Left + 240 * PerWidth.
            for (int i = 1; i < this.CanvasInfo.XAxisInfo.DataCount; i++)
            {
                DateTime date1 = dv[i].DateTime.Date;
                if (date1 != date)
                {
                    date = date1;
                    int x = (int)(CanvasInfo.Rect.Left + CanvasInfo.XAxisInfo.PerWidth * i);
                    DrawHelper.Draw(DrawHelper.DrawLine(new Point(x, CanvasInfo.YAxisInfo.Top), new Point(x, CanvasInfo.YAxisInfo.Bottom),
                        this.CanvasInfo.Colors.AxisLineColor, 0.8, "2 2"), this.CanvasInfo.Canvas, this.CanvasInfo.DrawingContext);
                }
            }
        }

        private void DrawFocusedRangeBackground()
        {
            // FocusedRangeStart and FocusedRangeEnd are absolute data indices. The range is
            // skipped when it lies wholly before or after the visible DataViewInfo window, or when
            // it is inverted. Their default of -1 lies before any window starting at 0 or later,
            // so nothing is drawn.
            if (FocusedRangeEnd < FormulaDataContext.DataViewInfo.Start || FocusedRangeStart > FormulaDataContext.DataViewInfo.End
                || (FocusedRangeStart > FocusedRangeEnd))
            {
                return;
            }

            // The range is converted to view-relative bar positions and clamped to the visible
            // bars. For example, window 100..199 with 100 bars and range 90..105 gives start 0 and
            // end 5, a band 6 bars wide from the left edge.
            int start = Math.Max(0, FocusedRangeStart - FormulaDataContext.DataViewInfo.Start);
            int end = Math.Min(CanvasInfo.XAxisInfo.DataCount - 1, Math.Max(0, FocusedRangeEnd - FormulaDataContext.DataViewInfo.Start));
            // The band runs from the left edge of the start bar for (end - start + 1) bar widths
            // and covers the full height below the header.
            Rect rect = new Rect(CanvasInfo.XAxisInfo.Left + CanvasInfo.XAxisInfo.PerWidth * start, CanvasInfo.YAxisInfo.HeaderHeight,
                (end - start + 1) * CanvasInfo.XAxisInfo.PerWidth, CanvasInfo.Rect.Height - CanvasInfo.YAxisInfo.HeaderHeight);
            DrawHelper.Draw(DrawHelper.DrawRectangle(rect, Brushes.Transparent, CanvasInfo.Colors.FocusedRangeBackground),
                CanvasInfo.Canvas, CanvasInfo.DrawingContext);
        }

        /// <summary>
        /// 绘制线
        /// </summary>
        private void DrawLines()
        {
            // The K-line is drawn first. The main index and the built-in overlay indexes reuse the
            // K-line's CanvasInfo and so share its Y scale. Each attached K-line uses the
            // CanvasInfo that OnRender built from its own value range.
            KIndexRender.Draw(KIndexRender.CanvasInfo, OverlieMode.ByYValue);

            //绘制指标图形
            if (MainIndex != null && MainIndex.IsValid())
            {
                MainIndexRender.Draw(KIndexRender.CanvasInfo, OverlieMode.ByYValue);
            }
            foreach (var ii in InnerAttachedIndexes)
            {
                ii.Draw(KIndexRender.CanvasInfo, OverlieMode.ByYValue);
            }

            foreach (var attachedKLine in AttachedKLines.Values)
            {
                attachedKLine.Draw(attachedKLine.CanvasInfo, OverlieMode.ByYValue);
            }
        }

        /// <summary>
        /// 重绘
        /// </summary>
        public void Refresh()
        {
            // This only invalidates the control. The drawing happens in the next OnRender, which
            // rebuilds every CanvasInfo before calling Redraw.
            InvalidateVisual();
        }
    }
}
