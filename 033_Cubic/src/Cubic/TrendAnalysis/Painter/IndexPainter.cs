/*
 * Draws an index's minute chart as amount pillars. GetPillarInfo stores the per-minute step and
 * the amount-to-pixel scales in canvasInfo. DrawPillarTrend reads those values to draw one
 * vertical line per chart item, coloured by its close against the previous item's close.
 * GetPointValumn runs the scale backwards, turning a pixel height into an amount.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using static Cubic.Quotation.ChartBase;
using Cubic.GlobalInfo;
using Cubic.Business;
using Cubic.Account;

namespace Cubic.TrendAnalysis.Painter
{
    public class IndexPainter : IStockPainter
    {
        #region IStockPainter 成员

        public override void DrawAvg(DrawingDataProxy data, CanvasInfo canvasInfo, System.Windows.Media.DrawingContext drawingContext)
        {
        }

        public override void GetPillarInfo(DrawingDataProxy Data, CanvasInfo canvasInfo)
        {
            // For example, a width of 480 with 240 minutes per day over 1 day gives 2 pixels per
            // minute.
            canvasInfo.XAxisInfo.PerWidth = canvasInfo.XAxisInfo.Width / ((Data.DisplayMinutePerDay) * (Data.ChartProxy.ActualDays));
            canvasInfo.YAxisInfo.MaxYValue = Data.ChartProxy.MaxAmount;
            // Each scale falls back to 0 when its divisor is zero.
            canvasInfo.YAxisInfo.ValueOfPoint = canvasInfo.YAxisInfo.Height == 0 ? 0 : canvasInfo.YAxisInfo.MaxYValue / (int)canvasInfo.YAxisInfo.Height;
            canvasInfo.YAxisInfo.PointOfValue = canvasInfo.YAxisInfo.MaxYValue == 0 ? 0 : (int)canvasInfo.YAxisInfo.Height / canvasInfo.YAxisInfo.MaxYValue;
        }

        public override void DrawPillarTrend(DrawingDataProxy Data, CanvasInfo canvasInfo, System.Windows.Media.DrawingContext drawingContext)
        {
            List<ChartItem> dataSource = Data.ChartProxy.GetChartItemDataSource();

            for (int dataIndex = 0; dataIndex < dataSource.Count; dataIndex++)
            {
                Pen pen = new Pen();
                if (dataIndex == 0)
                {
                    // The first item has nothing to compare with, so it uses the neutral pen, the
                    // same one an unchanged close gets.
                    pen = CanvasInfo.AvgPricePen;
                }
                else if (dataSource[dataIndex].ClosePrice > dataSource[dataIndex - 1].ClosePrice)
                {
                    pen = CanvasInfo.UpColorPen;
                }
                else if (dataSource[dataIndex].ClosePrice == dataSource[dataIndex - 1].ClosePrice)
                {
                    pen = CanvasInfo.AvgPricePen;
                }
                else
                {
                    pen = CanvasInfo.DownColorPen;
                }

                // Item 0 sits one step right of the axis, not on it.
                double pointX = (dataIndex + 1) * canvasInfo.XAxisInfo.PerWidth + canvasInfo.XAxisInfo.Left;
                double amount = dataSource[dataIndex].Amount;

                if (amount > 0)
                {
                    // The line runs up from the plot bottom. A height of 400 and a MaxYValue of
                    // 200 give a PointOfValue of 2, so an amount of 50 tops out at (200 - 50) * 2
                    // = 300.
                    DrawingHelper.DrawLine(new Point(pointX, (canvasInfo.YAxisInfo.Height)), new Point(pointX, (canvasInfo.YAxisInfo.MaxYValue - amount) * (canvasInfo.YAxisInfo.PointOfValue)), drawingContext, pen);
                }
            }
        }


        public override double GetPointValumn(int relateivHeight, int height, DrawingDataProxy dataProxy)
        {
            if (height == 0 || dataProxy == null || dataProxy.ChartProxy == null || dataProxy.ChartProxy.Symbol == null)
            {
                return 0;
            }

            double valuePerHeight = dataProxy.ChartProxy.MaxAmount / height;
            // relateivHeight counts down from the top. A height of 200, a MaxAmount of 1000 and a
            // relateivHeight of 50 give 150 * 5 = 750.
            return (height - relateivHeight) * valuePerHeight;

        }

        public override string GetPointValumnTxt(double relateivHeight, double height, DrawingDataProxy dataProxy)
        {
            // The int casts truncate any fractional pixel values.
            double value = GetPointValumn((int)relateivHeight, (int)height, dataProxy);
            return DrawingHelper.FormatAmount(value);
        }


        #endregion
    }
}
