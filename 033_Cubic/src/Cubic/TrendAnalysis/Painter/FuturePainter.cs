/*
 * Overrides the shared stock painter for futures, changing how the price scale is set up, how
 * comparison series are laid out and how a screen height maps back to a price. GetCurveInfo runs
 * first inside the inherited DrawCurve and fills the CanvasInfo scale fields that the inherited
 * mark, main curve and average drawing then read. DrawSummStock is reached through the inherited
 * DrawStockTrend and places each comparison series day by day against the main chart.
 * GetPointPrice reads the MidValue and ValueOfPoint that GetCurveInfo stored, so it depends on an
 * earlier GetCurveInfo call on the same CanvasInfo.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Cubic.Quotation;
using Cubic.TrendAnalysis.DataInfos;
using System.Windows.Media;


namespace Cubic.TrendAnalysis.Painter
{
    /// <summary>
    /// Everything else, including the draw order in DrawCurve and all volume pillar drawing, is
    /// inherited from IStockPainter.
    /// </summary>
    public class FuturePainter :IStockPainter
    {

        /// <summary>
        /// For a one-day chart the reference and open prices come from the symbol's pre-settlement
        /// and open prices; for several days the chart's day close and day open are used. Unlike
        /// the base version, the price range is always MaxPrice minus MinPrice with no widening by
        /// price steps, and XAxisInfo.DataCount is left unset.
        /// </summary>
        public override void GetCurveInfo(DrawingDataProxy Data, CanvasInfo canvasInfo)
        {
            canvasInfo.YAxisInfo.MidValue = Data.ChartProxy.ActualDays == 1 ? Data.ChartProxy.Symbol.PreSettlementPrice : Data.ChartProxy.DayClosePrice;  //K线参照价(昨结/结算价)
            canvasInfo.YAxisInfo.OpenValue = Data.ChartProxy.ActualDays == 1 ? Data.ChartProxy.Symbol.OpenPrice : Data.ChartProxy.DayOpenPrice;  //开盘价

            // Horizontal step per displayed minute: a width of 480 with 240 displayed minutes over
            // 1 day gives 2 per minute.
            canvasInfo.XAxisInfo.PerWidth = canvasInfo.XAxisInfo.Width / (Data.DisplayMinutePerDay * Data.ChartProxy.ActualDays);   // x轴汇图与交易时间比例
            canvasInfo.YAxisInfo.DiffValue = Data.ChartProxy.MaxPrice - Data.ChartProxy.MinPrice;   //最大跌涨价差
            // Height is truncated to an integer before dividing. For a height of 200.7 and a range
            // of 10, ValueOfPoint is 10 / 200 = 0.05 price per unit of height and PointOfValue is
            // 200 / 10 = 20; a zero range makes PointOfValue 0, so every price maps to
            // MiddleHeight.
            canvasInfo.YAxisInfo.ValueOfPoint = canvasInfo.YAxisInfo.DiffValue / (Int32)canvasInfo.YAxisInfo.Height;   //每一高度值对价格的
            canvasInfo.YAxisInfo.PointOfValue = canvasInfo.YAxisInfo.DiffValue == 0 ? 0 : (Int32)canvasInfo.YAxisInfo.Height / canvasInfo.YAxisInfo.DiffValue;   //价格对应的高度

            canvasInfo.YAxisInfo.ValueFormat = string.Format("N{0}", Data.precision);   // y轴文本格式化
        }



        /// <summary>
        /// Draws each comparison series in data.ChartProxys against the main chart's day count,
        /// each scaled by its own high and low so series at different price levels fill the same
        /// height.
        /// </summary>
        public override void DrawSummStock(DrawingDataProxy data, CanvasInfo canvasInfo, DrawingContext drawingContext)
        {
            int actaulDays = data.ChartProxy.ActualDays;

            foreach (KeyValuePair<SymbolBase, ChartProxy> item in data.ChartProxys)
            {
                // Each series gets its own scale: a height of 200 with a high of 110 and a low of
                // 100 gives 20 per price unit, and a flat series gives 0.
                double valueOfPoint = (item.Value.MaxPrice - item.Value.MinPrice) == 0 ? 0 : canvasInfo.YAxisInfo.Height / (item.Value.MaxPrice - item.Value.MinPrice);
                Pen pen = new Pen(item.Value.ColorBrush, 1);

                List<double> s = item.Value.GetClosePriceDataSource();

                // Non-index series get a gap of 15 horizontal steps before and after each day;
                // index series are drawn without those gaps.
                if (item.Key.SymbolType != SymbolType.Index)
                {
                    int diffDays = actaulDays - item.Value.ActualDays;

                    // A series with fewer days than the main chart starts later: with 3 main days
                    // and 2 series days it shifts right by one day, MinutesPerDay steps of the
                    // main chart.
                    double starPos = canvasInfo.XAxisInfo.Left + diffDays * data.ChartProxy.MinutesPerDay * canvasInfo.XAxisInfo.PerWidth;

                    List<Point> pointList = new List<Point>();

                    for (int i = 1; i <= actaulDays; i++)
                    {
                        starPos += 15 * canvasInfo.XAxisInfo.PerWidth;
                        int start = item.Value.MinutesPerDay * (i - 1);
                        // Slice of the series for day i; the loop stops before end, so it covers
                        // indices start to end - 1, cut short at Count when the series has fewer
                        // points.
                        int end = (item.Value.MinutesPerDay * i) - 1;
                        if (end > item.Value.Count)
                        {
                            end = item.Value.Count;
                        }

                        for (int j = start; j < end; j++)
                        {
                            starPos += canvasInfo.XAxisInfo.PerWidth;

                            //走势点
                            Point point = new Point();
                            point.X = starPos;
                            // Points sit around MiddleHeight relative to the series' day close:
                            // with 20 per unit, a close of 105 and a price of 107, the point is 40
                            // above the centre, then clamped to 0..Height.
                            point.Y = canvasInfo.YAxisInfo.MiddleHeight + (item.Value.DayClosePrice - s[j]) * valueOfPoint;

                            if (point.Y > canvasInfo.YAxisInfo.Height)
                            {
                                point.Y = canvasInfo.YAxisInfo.Height;
                            }
                            if (point.Y < 0)
                            {
                                point.Y = 0;
                            }
                            pointList.Add(point);
                        }
                        starPos += 15 * canvasInfo.XAxisInfo.PerWidth;

                        // This runs once per day, with pointList still holding the points of all
                        // earlier days.
                        DrawingHelper.DrawPriceCurve(pointList, true, null, pen, canvasInfo.YAxisInfo.Height, drawingContext);
                    }
                }
                else
                {
                    int diffDays = actaulDays - item.Value.ActualDays;

                    double starPos = canvasInfo.XAxisInfo.Left + diffDays * data.ChartProxy.MinutesPerDay * canvasInfo.XAxisInfo.PerWidth;

                    List<Point> pointList = new List<Point>();

                    for (int i = 1; i <= actaulDays; i++)
                    {
                        // Day slices and the y mapping match the non-index branch, but x advances
                        // one step per point with no day gaps.
                        int start = item.Value.MinutesPerDay * (i - 1);
                        int end = (item.Value.MinutesPerDay * i) - 1;
                        if (end > item.Value.Count)
                        {
                            end = item.Value.Count;
                        }

                        for (int j = start; j < end; j++)
                        {
                            starPos += canvasInfo.XAxisInfo.PerWidth;

                            //走势点
                            Point point = new Point();
                            point.X = starPos;
                            point.Y = canvasInfo.YAxisInfo.MiddleHeight + (item.Value.DayClosePrice - s[j]) * valueOfPoint;

                            if (point.Y > canvasInfo.YAxisInfo.Height)
                            {
                                point.Y = canvasInfo.YAxisInfo.Height;
                            }
                            if (point.Y < 0)
                            {
                                point.Y = 0;
                            }
                            pointList.Add(point);
                        }
                    }
                    // For index series the whole multi-day list is drawn once, after the day loop.
                    DrawingHelper.DrawPriceCurve(pointList, true, null, pen, canvasInfo.YAxisInfo.Height, drawingContext);
                }
            }
        }



        public override double GetPointPrice(double relateivHeight, CanvasInfo canvasInfo)
        {
            if (canvasInfo == null)
            {
                return 0;
            }
            // Maps a y position back to a price, truncating the offset from MiddleHeight toward
            // zero first. With MidValue 100, MiddleHeight 100, ValueOfPoint 0.05 and y 80.6, the
            // offset -19.4 becomes -19 and the price is 100.95; a null CanvasInfo gives 0.
            return canvasInfo.YAxisInfo.MidValue - (Int32)(relateivHeight - canvasInfo.YAxisInfo.MiddleHeight) * canvasInfo.YAxisInfo.ValueOfPoint;
        }



    }
}
