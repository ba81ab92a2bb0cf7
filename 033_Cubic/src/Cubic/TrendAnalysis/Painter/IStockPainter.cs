/*
 * Shared base painter that draws an intraday price chart and its volume pillars onto a WPF
 * DrawingContext, using scale values kept in a CanvasInfo. DrawCurve and DrawPillar are the two
 * entry points: each checks its inputs, fills CanvasInfo from the data through GetCurveInfo or
 * GetPillarInfo, draws the axis labels and the session separator lines, then draws the series. The
 * drawing steps read fields such as PerWidth, ValueOfPoint and PointOfValue that the fill step
 * writes, so the fill step must come first, and both fill steps write PerWidth and ValueOfPoint.
 * DrawXAxis draws time labels from the symbol's trading sessions, and the remaining helpers
 * convert between screen heights and prices or volumes.
 */
using Cubic.Quotation;
using Cubic.TrendAnalysis.DataInfos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cubic.TrendAnalysis.Painter
{
    /// <summary>
    /// Every method is virtual, so subclasses replace single steps while the call order set in
    /// DrawCurve and DrawPillar stays in place.
    /// </summary>
    public abstract class IStockPainter : IPainter
    {
        /// <summary>
        /// When true, DrawRect adds the dotted bottom border and DrawCurveMark labels the lowest
        /// lower level; when false, both are left out.
        /// </summary>
        public bool IsDrawBottom { get; set; }

        /// <summary>
        /// A null CanvasInfo throws, while a drawing area under 50 in either direction or missing
        /// data returns without drawing. GetCurveInfo must run before the mark and trend steps,
        /// because they read the scale it stores in canvasInfo.
        /// </summary>
        public virtual void DrawCurve(CanvasInfo canvasInfo, DrawingDataProxy dataProxy, DrawingContext drawingContext)
        {
            if (canvasInfo == null)
            {
                throw new Exception("canvasinfo is null");
            }

            if (canvasInfo.XAxisInfo.Width < 50.00 || canvasInfo.YAxisInfo.Height < 50.00)
            {
                return;
            }

            if (dataProxy == null || dataProxy.ChartProxy == null)
            {
                return;
            }

            if (!CheckDrawingInfo(dataProxy))
            {
                return;
            }

            // 获取并设置部分属性
            this.GetCurveInfo(dataProxy, canvasInfo);

            DrawCurveMark(canvasInfo, drawingContext);

            // 绘分割线
            this.DrawSeparateLine(dataProxy, canvasInfo, drawingContext);

            // 绘制价格曲线
            this.DrawStockTrend(dataProxy, canvasInfo, drawingContext);
        }

        /// <summary>
        /// Draws the left, right and top borders, passing a null pen; the dotted bottom border is
        /// drawn only when IsDrawBottom is set.
        /// </summary>
        public virtual void DrawRect(DInfo info, DrawingContext drawingContext)
        {
            DrawingHelper.DrawLine(new Point(info.Left, 0), new Point(info.Left, info.Height), drawingContext, null);
            DrawingHelper.DrawLine(new Point(info.Right, 0), new Point(info.Right, info.Height), drawingContext, null);
            DrawingHelper.DrawLine(new Point(info.Left, 0), new Point(info.Right, 0), drawingContext, null);
            if (IsDrawBottom)
            {
                DrawingHelper.DrawLine(new Point(info.Left, info.Height), new Point(info.Right, info.Height), drawingContext, CanvasInfo.DotLinePen);
            }
        }

        // 绘背景与分割线
        public virtual void DrawBackgroundLine(CurveInfo curveInfo, DrawingContext drawingContext)
        {
            // Draws a solid line at Midpoint, then dotted pairs at Midpoint plus and minus
            // SegHeight*i for i from 1 up to SegCount/2 - 1. With SegCount 8 that is the centre
            // line plus three pairs, six dotted lines. Adding to Midpoint moves down the canvas,
            // since WPF y grows downward.
            if (curveInfo == null)
            {
                throw new Exception("curveinfo is null when drawing backgroundline");
            }

            // 绘允许点波动范围画最中间一根实的
            DrawingHelper.DrawLine(new Point(curveInfo.Left, curveInfo.Midpoint), new Point(curveInfo.Right, curveInfo.Midpoint), drawingContext, CanvasInfo.CloseLinePen);
            // 以此份分割线
            for (Int32 i = 1; i < curveInfo.SegCount / 2; i++)
            {
                // 上半部分
                DrawingHelper.DrawLine(new Point(curveInfo.Left, curveInfo.Midpoint + curveInfo.SegHeight * i), new Point(curveInfo.Right, curveInfo.Midpoint + curveInfo.SegHeight * i), drawingContext, CanvasInfo.DotLinePen);
                
                // 下半部分
                DrawingHelper.DrawLine(new Point(curveInfo.Left, curveInfo.Midpoint - curveInfo.SegHeight * i), new Point(curveInfo.Right, curveInfo.Midpoint - curveInfo.SegHeight * i), drawingContext, CanvasInfo.DotLinePen);
            }
        }

        // 获取一些绘图信息
        public virtual void GetCurveInfo(DrawingDataProxy Data, CanvasInfo canvasInfo)
        {
            // x轴信息
            canvasInfo.XAxisInfo.PerWidth = Data.DisplayMinutePerDay * Data.ChartProxy.ActualDays == 0 ? 0 : canvasInfo.XAxisInfo.Width / (Data.DisplayMinutePerDay * Data.ChartProxy.ActualDays);
            // y轴信息
            canvasInfo.YAxisInfo.OpenValue = Data.ChartProxy.DayOpenPrice;  //开盘价
            // Sets the price curve scale. PerWidth falls back to 0 when there are no displayed
            // minutes or days; the reference price is the day close, and the range starts as the
            // chart's high minus low.
            canvasInfo.YAxisInfo.MidValue = Data.ChartProxy.DayClosePrice;  //K线参照价(昨收/结算价)
            canvasInfo.YAxisInfo.DiffValue = Data.ChartProxy.MaxPrice - Data.ChartProxy.MinPrice;   //最大跌涨价差

            // One order price step of the symbol at its close price, used to widen the range.
            double unit = Data.Symbol.GetOrderPriceUnit(false, Data.Symbol.ClosePrice);

            // If the reference price plus UnitCount steps is above the chart high, the range is
            // replaced by UnitCount steps on each side of the reference. For MidValue 100, a step
            // of 0.5 and UnitCount 4, 102 exceeds a high of 101, so DiffValue becomes 104 - 96 =
            // 8. Only the high is tested.
            if (canvasInfo.YAxisInfo.MidValue + canvasInfo.YAxisInfo.UnitCount * unit > Data.ChartProxy.MaxPrice)
            {
                double maxPrice = canvasInfo.YAxisInfo.MidValue + unit * canvasInfo.YAxisInfo.UnitCount;
                double minPrice = canvasInfo.YAxisInfo.MidValue - unit * canvasInfo.YAxisInfo.UnitCount;

                canvasInfo.YAxisInfo.DiffValue = maxPrice - minPrice;
            }

            canvasInfo.YAxisInfo.ValueFormat = string.Format("N{0}", Data.precision);   // y轴文本格式化
            // Height is truncated before both divisions, and each is guarded: a zero integer
            // height gives ValueOfPoint 0, and a zero range gives PointOfValue 0.
            canvasInfo.YAxisInfo.ValueOfPoint = (Int32)canvasInfo.YAxisInfo.Height == 0 ? 0 : canvasInfo.YAxisInfo.DiffValue / (int)canvasInfo.YAxisInfo.Height;   //每一高度值对价格的
            canvasInfo.YAxisInfo.PointOfValue = canvasInfo.YAxisInfo.DiffValue == 0 ? 0 : (int)canvasInfo.YAxisInfo.Height / canvasInfo.YAxisInfo.DiffValue;   //价格对应的高度

            // 数据条数信息
            canvasInfo.XAxisInfo.DataCount = Data.MinuteCount;
        }

        //绘制走势线及标志区
        public virtual void DrawCurveMark(CanvasInfo canvasInfo, DrawingContext drawingContext)
        {
            //浮点量
            DrawingHelper.DrawYAxisText(canvasInfo.YAxisInfo.GetFormatValue(canvasInfo.YAxisInfo.MidValue), new Point(canvasInfo.XAxisInfo.Left, canvasInfo.YAxisInfo.MiddleHeight), CanvasInfo.ZeroColorPen.Brush, drawingContext, true);
            // The centre shows the reference price on the left and 0% on the right. Each of the
            // UnitCount/2 levels then gets a price on the left and a percentage change on the
            // right, with upper levels in the up colour and lower levels in the down colour.
            DrawingHelper.DrawYAxisText("0%", new Point(canvasInfo.XAxisInfo.Right, canvasInfo.YAxisInfo.MiddleHeight), CanvasInfo.ZeroColorPen.Brush, drawingContext, false);

            for (Int32 i = 1; i <= canvasInfo.YAxisInfo.UnitCount / 2; i++)
            {
                // The highest upper level is drawn at y 0 instead of MiddleHeight - i*UnitHeight,
                // keeping its label on the top edge. With MidValue 100, UnitCount 4, UnitHeight 25
                // and ValueOfPoint 0.05, level 1 shows 101.25 and 1.25%, and level 2 shows 102.5
                // and 2.50% at the top.
                Double p1 = 0;
                Double p2 = 0;
                //上部
                if (i == canvasInfo.YAxisInfo.UnitCount / 2)
                {
                    p1 = 0;
                    p2 = canvasInfo.YAxisInfo.MidValue + (Int32)(i * canvasInfo.YAxisInfo.UnitHeight) * canvasInfo.YAxisInfo.ValueOfPoint;
                }
                else
                {
                    p1 = canvasInfo.YAxisInfo.MiddleHeight - i * canvasInfo.YAxisInfo.UnitHeight;
                    p2 = canvasInfo.YAxisInfo.MidValue + (Int32)(i * canvasInfo.YAxisInfo.UnitHeight) * canvasInfo.YAxisInfo.ValueOfPoint;
                }

                // Percentages are absolute, so both halves show positive values and only the
                // colour gives the direction; a zero reference gives 0%.
                double up = canvasInfo.YAxisInfo.MidValue == 0 ? 0 : Math.Abs((p2 - canvasInfo.YAxisInfo.MidValue) / canvasInfo.YAxisInfo.MidValue);
                DrawingHelper.DrawYAxisText(canvasInfo.YAxisInfo.GetFormatValue(p2), new Point(canvasInfo.XAxisInfo.Left, p1), CanvasInfo.UpColorPen.Brush, drawingContext, true);
                DrawingHelper.DrawYAxisText(up.ToString("P2"), new Point(canvasInfo.XAxisInfo.Right, p1), CanvasInfo.UpColorPen.Brush, drawingContext, false);

                // Without IsDrawBottom, the lowest lower level is skipped, so no label is drawn at
                // the bottom edge.
                if (!IsDrawBottom && i == canvasInfo.YAxisInfo.UnitCount / 2)
                {
                    continue;
                }

                //下部
                Double p3 = canvasInfo.YAxisInfo.MiddleHeight + i * canvasInfo.YAxisInfo.UnitHeight;
                // Lower levels mirror the upper ones: MiddleHeight + i*UnitHeight on screen, and
                // the reference minus the truncated height times ValueOfPoint as the price.
                Double p4 = canvasInfo.YAxisInfo.MidValue - (Int32)(i * canvasInfo.YAxisInfo.UnitHeight) * canvasInfo.YAxisInfo.ValueOfPoint;

                Double down = canvasInfo.YAxisInfo.MidValue == 0 ? 0 : Math.Abs((p4 - canvasInfo.YAxisInfo.MidValue) / canvasInfo.YAxisInfo.MidValue);
                DrawingHelper.DrawYAxisText(canvasInfo.YAxisInfo.GetFormatValue(p4), new Point(canvasInfo.XAxisInfo.Left, p3), CanvasInfo.DownColorPen.Brush, drawingContext, true);
                DrawingHelper.DrawYAxisText(down.ToString("P2"), new Point(canvasInfo.XAxisInfo.Right, p3), CanvasInfo.DownColorPen.Brush, drawingContext, false);
            }
        }

        // 绘制盘口信息（主力股价 + 均线 + 合约成份股）
        public virtual void DrawStockTrend(DrawingDataProxy data, CanvasInfo canvasInfo, DrawingContext drawingContext)
        {
            // 绘制主力股价曲线
            this.DrawMainStock(data, canvasInfo, drawingContext);

            //绘制均线
            this.DrawAvg(data, canvasInfo, drawingContext);

            // 绘总走势曲线
            this.DrawSummStock(data, canvasInfo, drawingContext);
        }

        // 绘制主走势曲线
        public virtual void DrawMainStock(DrawingDataProxy data, CanvasInfo canvasInfo, DrawingContext drawingContext)
        {
            // Builds the main price polyline, starting with an extra point at Left for the opening
            // price, so close i lands at Left + (i+1)*PerWidth.
            List<Point> points = new List<Point>();

            Point startPoint = new Point();
            startPoint.X = canvasInfo.XAxisInfo.Left;

            List<double> listPrice = data.ChartProxy.GetClosePriceDataSource();

            /////绘图用价格/////
            double openPrice = canvasInfo.YAxisInfo.OpenValue;
            // A zero open value falls back to the first close when one exists.
            if (openPrice == 0 && listPrice.Count > 0)
            {
                openPrice = listPrice[0];
            }
            /////绘图用价格/////
            startPoint.Y = canvasInfo.YAxisInfo.MiddleHeight + (canvasInfo.YAxisInfo.MidValue - openPrice) * canvasInfo.YAxisInfo.PointOfValue;//开盘位置

            // Mapping used here: MiddleHeight + (MidValue - price)*PointOfValue, clamped to
            // 0..Height. With MiddleHeight 100, MidValue 100 and PointOfValue 20, a price of 101
            // gives y 80, and 106 gives -20, which is clamped to 0.
            if (startPoint.Y > canvasInfo.YAxisInfo.Height)
            {
                startPoint.Y = canvasInfo.YAxisInfo.Height;
            }
            if (startPoint.Y < 0)
            {
                startPoint.Y = 0;
            }

            points.Add(startPoint);
            for (Int32 i = 0; i < listPrice.Count; i++)
            {
                Point mainPoint = new Point();
                mainPoint.X = canvasInfo.XAxisInfo.Left + (i + 1) * canvasInfo.XAxisInfo.PerWidth;
                mainPoint.Y = canvasInfo.YAxisInfo.MiddleHeight + (canvasInfo.YAxisInfo.MidValue - listPrice[i]) * canvasInfo.YAxisInfo.PointOfValue;

                if (mainPoint.Y > canvasInfo.YAxisInfo.Height)
                {
                    mainPoint.Y = canvasInfo.YAxisInfo.Height;
                }
                if (mainPoint.Y < 0)
                {
                    mainPoint.Y = 0;
                }
                points.Add(mainPoint);
            }

            // Drawn with a fill brush, unlike the average and comparison curves, which pass null.
            DrawingHelper.DrawPriceCurve(points, true, CanvasInfo.AreaLineBackgroundPen.Brush, CanvasInfo.PriceColorPen, canvasInfo.YAxisInfo.Height, drawingContext);
        }

        // 绘制合约成份股走势曲线
        public virtual void DrawSummStock(DrawingDataProxy data, CanvasInfo canvasInfo, DrawingContext drawingContext)
        {
            // Each comparison series is scaled by its own high and low and placed around
            // MiddleHeight relative to its own close: the symbol's close and open for a one-day
            // chart, the day close and open otherwise.
            foreach (KeyValuePair<SymbolBase, ChartProxy> item in data.ChartProxys)
            {
                double closePrice = 0;   //合约's收盘价
                double openPrice = 0;   //合约's开盘价
                if (item.Value.ActualDays == 1)
                {
                    closePrice = item.Value.Symbol.ClosePrice;
                    openPrice = item.Value.Symbol.OpenPrice;
                }
                else
                {
                    closePrice = item.Value.DayClosePrice;
                    openPrice = item.Value.DayOpenPrice;
                }

                // A flat comparison series, with max equal to min, gives 0, so the points after
                // the start point fall on the centre line.
                double valueOfPoint = item.Value.MaxPrice == item.Value.MinPrice ? 0 : canvasInfo.YAxisInfo.Height / (item.Value.MaxPrice - item.Value.MinPrice);   //每一高度值对价格的

                List<Point> pointList = new List<Point>();

                //开盘点
                Point startPoint = new Point();
                startPoint.X = canvasInfo.XAxisInfo.Left;
                // The start point is measured from the top edge as high minus open, not from
                // MiddleHeight like the later points, and it is not clamped. With a height of 200,
                // a high of 110, a low of 100 and an open of 104, it sits at y 120.
                startPoint.Y = (item.Value.MaxPrice - openPrice) * valueOfPoint; //开盘价
                pointList.Add(startPoint);

                List<double> s = item.Value.GetClosePriceDataSource();

                for (Int32 i = 0; i < s.Count; i++)
                {
                    //走势点
                    Point point = new Point();
                    point.X = canvasInfo.XAxisInfo.Left + (i + 1) * canvasInfo.XAxisInfo.PerWidth;
                    // With 20 per price unit, a close of 105 and a price of 103, the point is 40
                    // below MiddleHeight.
                    point.Y = canvasInfo.YAxisInfo.MiddleHeight + (closePrice - s[i]) * valueOfPoint;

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
                // The series colour is replaced by the brush in SymbolBrushDic for the symbol's
                // ServerCode when that key is present.
                Pen pen = new Pen(item.Value.ColorBrush, 1);
                if (canvasInfo.SymbolBrushDic.Keys.Contains(item.Value.Symbol.ServerCode))
                {
                    pen.Brush = canvasInfo.SymbolBrushDic[item.Value.Symbol.ServerCode];
                    pen.Freeze();
                }
                DrawingHelper.DrawPriceCurve(pointList, true, null, pen, canvasInfo.YAxisInfo.MiddleHeight, drawingContext);
            }
        }

        // 绘制平均线
        public virtual void DrawAvg(DrawingDataProxy data, CanvasInfo canvasInfo, DrawingContext drawingContext)
        {
            // Average price line on the same price scale as the main curve. It has no opening
            // point, so value i sits at Left + (i+1)*PerWidth, in line with the main curve's close
            // i, and it is drawn without fill.
            List<double> listPrice = data.ChartProxy.GetAvgPriceDataSource();
            List<Point> points = new List<Point>();
            for (Int32 i = 0; i < listPrice.Count; i++)
            {
                Point avgPoint = new Point();
                avgPoint.X = canvasInfo.XAxisInfo.Left + (i + 1) * canvasInfo.XAxisInfo.PerWidth;
                avgPoint.Y = canvasInfo.YAxisInfo.MiddleHeight + (canvasInfo.YAxisInfo.MidValue - listPrice[i]) * canvasInfo.YAxisInfo.PointOfValue;

                if (avgPoint.Y > canvasInfo.YAxisInfo.Height)
                {
                    avgPoint.Y = canvasInfo.YAxisInfo.Height;
                }
                if (avgPoint.Y < 0)
                {
                    avgPoint.Y = 0;
                }
                points.Add(avgPoint);
            }

            DrawingHelper.DrawPriceCurve(points, true, null, CanvasInfo.AvgPricePen, canvasInfo.YAxisInfo.Height, drawingContext);
        }

        // 绘制柱状线
        public virtual void DrawPillar(CanvasInfo canvasInfo, DrawingDataProxy dataProxy, DrawingContext drawingContext)
        {
            // Volume entry point: an area under 10 in either direction returns, a null CanvasInfo
            // throws, and missing data returns. GetPillarInfo must come first, because the bar
            // step reads PointOfValue from it.
            if (canvasInfo.XAxisInfo.Width < 10.00 || canvasInfo.YAxisInfo.Height < 10.00)
            {
                return;
            }
            if (canvasInfo == null)
            {
                throw new Exception("canvasinfo is null");
            }

            if (!CheckDrawingInfo(dataProxy))
            {
                return;
            }

            // 获取并设置部分属性
            this.GetPillarInfo(dataProxy, canvasInfo);

            DrawPillarMark(canvasInfo, dataProxy, drawingContext);

            // 绘分割线
            this.DrawSeparateLine(dataProxy, canvasInfo, drawingContext);


            // 绘制柱状线
            this.DrawPillarTrend(dataProxy, canvasInfo, drawingContext);
        }

        // 获取柱状信息的方法
        public virtual void GetPillarInfo(DrawingDataProxy Data, CanvasInfo canvasInfo)
        {
            // Sets the volume scale, with the top of the area standing for the chart's MaxVolumn.
            // With MaxVolumn 5000 and a height of 100, ValueOfPoint is 50 volume per unit of
            // height and PointOfValue is 0.02; a zero height or a zero MaxVolumn gives 0 for the
            // matching value.
            if (canvasInfo == null)
            {
                throw new Exception("canvasInfo is null when getpillarinfo");
            }

            // 计算y轴的开口大
            canvasInfo.YAxisInfo.MaxYValue = Data.ChartProxy.MaxVolumn;

            // 计算X轴的开口大小
            canvasInfo.XAxisInfo.PerWidth = canvasInfo.XAxisInfo.Width / (Data.DisplayMinutePerDay * Data.ChartProxy.ActualDays);
            if (canvasInfo.YAxisInfo.Height > 0)
            {
                canvasInfo.YAxisInfo.ValueOfPoint = canvasInfo.YAxisInfo.MaxYValue / (int)canvasInfo.YAxisInfo.Height;
            }
            else
            {
                canvasInfo.YAxisInfo.ValueOfPoint = 0;
            }

            if (canvasInfo.YAxisInfo.MaxYValue > 0)
            {
                canvasInfo.YAxisInfo.PointOfValue = canvasInfo.YAxisInfo.Height / canvasInfo.YAxisInfo.MaxYValue;
            }
            else
            {
                canvasInfo.YAxisInfo.PointOfValue = 0;
            }
        }

        //绘制标志区
        public virtual void DrawPillarMark(CanvasInfo canvasInfo, DrawingDataProxy dataProxy, DrawingContext drawingContext)
        {
            //最左最右边单位
            for (int i = 0; i < canvasInfo.YAxisInfo.UnitCount; i++)
            {
                // Labels UnitCount levels from the top at y = UnitHeight*i on both sides; level 0
                // shows the maximum volume, and the bottom edge gets no label. With a height of
                // 100, UnitHeight 25 and MaxVolumn 5000, level 1 reads 3750 before unit
                // conversion.
                string value = GetPointValumnTxt(canvasInfo.YAxisInfo.UnitHeight * i, canvasInfo.YAxisInfo.Height, dataProxy);
                DrawingHelper.DrawYAxisText(value, new Point(canvasInfo.XAxisInfo.Left, canvasInfo.YAxisInfo.UnitHeight * i), CanvasInfo.VolumnTextPen.Brush, drawingContext, true);
                DrawingHelper.DrawYAxisText(value, new Point(canvasInfo.XAxisInfo.Right, canvasInfo.YAxisInfo.UnitHeight * i), CanvasInfo.VolumnTextPen.Brush, drawingContext, false);
            }
        }

        // 绘制柱状线走势
        public virtual void DrawPillarTrend(DrawingDataProxy Data, CanvasInfo canvasInfo, DrawingContext drawingContext)
        {
            // Draws one vertical bar per chart item at Left + (i+1)*PerWidth, the same x as the
            // price curve's point i.
            List<Cubic.Quotation.ChartBase.ChartItem> volItemList = Data.ChartProxy.GetChartItemDataSource();

            for (int i = 0; i < volItemList.Count; i++)
            {
                // The first bar has no previous item and takes the average line colour. Later bars
                // compare their close with the previous item's close, whether or not that bar was
                // drawn: higher takes the up colour, equal the average colour, lower the down
                // colour.
                Pen stotkPen = new Pen();

                // 判断颜色
                switch (i)
                {
                    // 第一个体用平均线的颜色
                    case 0:
                        stotkPen = CanvasInfo.AvgPricePen;
                        break;
                    default:
                        {
                            if (volItemList[i].ClosePrice > volItemList[i - 1].ClosePrice)
                            {
                                // 比前一个涨，用涨的颜色
                                stotkPen = CanvasInfo.UpColorPen;
                            }
                            else if (volItemList[i].ClosePrice == volItemList[i - 1].ClosePrice)
                            {
                                stotkPen = CanvasInfo.AvgPricePen;
                            }
                            else
                            {
                                // 比前一个跌，用跌的颜色
                                stotkPen = CanvasInfo.DownColorPen;
                            }
                        }
                        break;
                }

                double colPos = (i + 1) * canvasInfo.XAxisInfo.PerWidth + canvasInfo.XAxisInfo.Left;
                Double value = volItemList[i].Volume;
                // Zero or negative volume draws no bar.
                if (value <= 0)
                {
                    continue;
                }
                // The bar runs from the area's Bottom up to (MaxVolumn - volume)*PointOfValue;
                // with MaxVolumn 5000, PointOfValue 0.02 and a volume of 2000, the top is at y 60.
                DrawingHelper.DrawLine(new Point(colPos, canvasInfo.YAxisInfo.Bottom), new Point(colPos, (Data.ChartProxy.MaxVolumn - value) * canvasInfo.YAxisInfo.PointOfValue), drawingContext, stotkPen);
            }
        }

        /// <summary>
        /// Trading sessions come as pairs of integers read as hhmm and split with /100 and %100; an
        /// empty list throws. For a single day, vertical lines mark the end of each session except
        /// the last, whose end is the right edge; for several days, lines mark each day boundary.
        /// </summary>
        public virtual void DrawSeparateLine(DrawingDataProxy Data, CanvasInfo canvasInfo, DrawingContext drawingContext)
        {
            List<Tuple<int, int>> marketTimes = Data.ChartProxy.Symbol.GetMarketQuotationChartTimes();

            if (marketTimes.Count == 0)
            {
                throw new Exception("marketTimes is null");
            }

            int actaulDays = Data.ChartProxy == null ? 1 : Data.ChartProxy.ActualDays;

            // A day count of 0 is handled like a single day.
            if (actaulDays == 1 || actaulDays == 0)
            {
                // Width per trading minute of the day. With sessions 0930-1130 and 1300-1500,
                // MinutesPerDay 240 and a width of 480, this is 2, and the only line is at Left +
                // 120*2 = Left + 240. Breaks between sessions add no width, because only session
                // lengths are summed.
                double perHeight = canvasInfo.XAxisInfo.Width / (Data.ChartProxy.MinutesPerDay);

                double height = 0;
                for (int i = 0; i < marketTimes.Count - 1; i++)
                {
                    DateTime start = DateTime.Parse(string.Format("{0}:{1}", marketTimes[i].Item1 / 100, marketTimes[i].Item1 % 100));
                    DateTime end = DateTime.Parse(string.Format("{0}:{1}", marketTimes[i].Item2 / 100, marketTimes[i].Item2 % 100));

                    TimeSpan ts = end - start;
                    height += ts.TotalMinutes * perHeight;

                    DrawingHelper.DrawLine(new Point(height + canvasInfo.XAxisInfo.Left, canvasInfo.YAxisInfo.Top), new Point(height + canvasInfo.XAxisInfo.Left, canvasInfo.YAxisInfo.Bottom), drawingContext, CanvasInfo.BackgroundLine);
                }
            }
            else
            {
                // With 3 days and a width of 600, full-height lines are drawn at Left + 200 and
                // Left + 400 with a null pen.
                double perHeight = canvasInfo.XAxisInfo.Width / (Data.ChartProxy.ActualDays);

                for (int i = 1; i < Data.ChartProxy.ActualDays; i++)
                {
                    double startHeight = perHeight * i + canvasInfo.XAxisInfo.Left;

                    DrawingHelper.DrawLine(new Point(startHeight, canvasInfo.YAxisInfo.Height), new Point(startHeight, 0), drawingContext, null);
                }
            }
        }

        /// <summary>
        /// Draws the top axis line and the time labels. A width or height under 10 or NaN returns;
        /// a null CanvasInfo, data or symbol, or an empty session list, throws.
        /// </summary>
        public virtual void DrawXAxis(double width, double height, CanvasInfo canvasInfo, DrawingDataProxy dataProxy, DrawingContext drawingContext)
        {
            if (width < 10.00 || height < 10.00 || double.IsNaN(width) || double.IsNaN(height))
            {
                return;
            }
            if (canvasInfo == null)
            {
                throw new Exception("canvasinfo is null");
            }

            if (dataProxy == null || dataProxy.Symbol == null)
            {
                throw new Exception("dataProxy is null or symbol is null");
            }

            /////获取交易时间/////
            List<Tuple<int, int>> marketTimes = dataProxy.ChartProxy.Symbol.GetMarketQuotationChartTimes();

            if (marketTimes.Count == 0)
            {
                throw new Exception("marketTimes is null");
            }

            /////绘制X轴分割线######
            DrawingHelper.DrawLine(new Point(canvasInfo.XAxisInfo.Left, 0), new Point(canvasInfo.XAxisInfo.Right, 0), drawingContext, null);


            // One TextBlock is reused for every label and measured after each text change, so
            // DesiredSize gives the width used to centre the label on its position.
            TextBlock itemTime = new TextBlock();

            int actaulDays = dataProxy.ChartProxy == null ? 1 : dataProxy.ChartProxy.ActualDays;

            if (actaulDays == 1 || actaulDays == 0)
            {
                double top = 0;
                double perHeight = canvasInfo.XAxisInfo.Width / (dataProxy.ChartProxy.MinutesPerDay);

                double PosHeight = 0;
                double left = 0;
                // Single day: the first session's start is labelled at Left, then each session's
                // end at the running sum of session lengths. With sessions 0930-1130 and 1300-1500
                // over a width of 480, labels fall at Left, Left + 240 and Left + 480; the second
                // session's start shares the 240 position and gets no label of its own.
                for (int i = 0; i < marketTimes.Count; i++)
                {
                    DateTime start = DateTime.Parse(string.Format("{0}:{1}", marketTimes[i].Item1 / 100, marketTimes[i].Item1 % 100));
                    DateTime end = DateTime.Parse(string.Format("{0}:{1}", marketTimes[i].Item2 / 100, marketTimes[i].Item2 % 100));

                    TimeSpan ts = end - start;
                    if (i == 0)
                    {
                        // X 轴起始点
                        itemTime.Text = string.Format("{0:00}:{1:00}", marketTimes[0].Item1 / 100D, marketTimes[0].Item1 % 100D);
                        itemTime.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                        left = canvasInfo.XAxisInfo.Left - itemTime.DesiredSize.Width / 2;
                        DrawingHelper.DrawText(itemTime, new Point(left, top + itemTime.ActualHeight), canvasInfo.Colors.AxisTextColor, drawingContext);
                    }

                    // 每个交易时间段的结束
                    itemTime.Text = string.Format("{0:00}:{1:00}", marketTimes[i].Item2 / 100D, marketTimes[i].Item2 % 100D);
                    itemTime.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                    PosHeight += ts.TotalMinutes * perHeight;
                    left = canvasInfo.XAxisInfo.Left - itemTime.DesiredSize.Width / 2 + PosHeight;

                    DrawingHelper.DrawText(itemTime, new Point(left, top + itemTime.ActualHeight), canvasInfo.Colors.AxisTextColor, drawingContext);
                }
            }
            else
            {
                // Several days: every day end gets the same label, the end time of the last
                // session, at Left + i*width/days for days 1 to ActualDays.
                double perHeight = canvasInfo.XAxisInfo.Width / dataProxy.ChartProxy.ActualDays;

                int endMinute = marketTimes[marketTimes.Count - 1].Item2;
                itemTime.Text = string.Format("{0:00}:{1:00}", endMinute / 100D, endMinute % 100D);
                itemTime.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                double centerWidth = itemTime.DesiredSize.Width / 2;
                for (int i = 1; i <= dataProxy.ChartProxy.ActualDays; i++)
                {
                    DrawingHelper.DrawText(itemTime, new Point(canvasInfo.XAxisInfo.Left - centerWidth + i * perHeight, 0 + itemTime.ActualHeight), CanvasInfo.AxisTextPen.Brush, drawingContext);
                }
            }
        }


        /// <summary>
        /// Converts a y position to a price using the scale from GetCurveInfo, truncating the
        /// offset from MiddleHeight toward zero; a null CanvasInfo gives 0.
        /// </summary>
        public virtual double GetPointPrice(double relateivHeight, CanvasInfo canvasInfo)
        {
            if (canvasInfo == null)
            {
                return 0;
            }
            return canvasInfo.YAxisInfo.MidValue - (Int32)(relateivHeight - canvasInfo.YAxisInfo.MiddleHeight) * canvasInfo.YAxisInfo.ValueOfPoint;
        }


        /// <summary>
        /// Inverse of the volume bar mapping: y is measured from the top, so y equal to height
        /// gives 0 and y 0 gives MaxVolumn. With MaxVolumn 5000, a height of 100 and y 25, the
        /// result is 3750. A zero height or missing data gives 0.
        /// </summary>
        public virtual double GetPointValumn(Int32 relateivHeight, Int32 height, DrawingDataProxy dataProxy)
        {
            if (height == 0 || dataProxy == null || dataProxy.ChartProxy == null || dataProxy.ChartProxy.Symbol == null)
            {
                return 0;
            }
            double valueOfPoint = (double)dataProxy.ChartProxy.MaxVolumn / height;  // 每一高度值对成交量值
            return (height - relateivHeight) * valueOfPoint;             //根据position求成交量
        }

        /// <summary>
        /// 求出价格对应的绘图高度
        /// </summary>
        /// <param name="price"></param>
        /// <param name="height"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        public virtual double GetRelativePosition(double price, double height, DrawingDataProxy Data)
        {
            // Maps a price to y around the midpoint of a CurveInfo built for the given height,
            // using the full height over the chart's high-low range, with the day close as the
            // centre price. A zero height, missing data or a flat range returns the height itself.
            // With a height of 200, a high of 110, a low of 100, a close of 105 and a price of
            // 107, the result is the midpoint minus 40, and it is not clamped.
            if (height == 0 || Data == null || Data.ChartProxy == null || Data.ChartProxy.Symbol == null)
            {
                return height;
            }

            CurveInfo curveInfo = new CurveInfo(0, height, 0, 0, 0);
            double diffValue = Data.ChartProxy.MaxPrice - Data.ChartProxy.MinPrice;

            if (diffValue == 0)
            {
                return height;
            }

            double valueOfPoint = height / diffValue;
            return curveInfo.Midpoint + valueOfPoint * (Data.ChartProxy.DayClosePrice - price);
        }

        /// <summary>
        /// True only when the data, its ChartProxy and that proxy's Symbol are all present.
        /// </summary>
        public virtual bool CheckDrawingInfo(DrawingDataProxy Data)
        {
            if (Data != null && Data.ChartProxy != null && Data.ChartProxy.Symbol != null)
            {
                return true;
            }
            return false;
        }

        public virtual String GetPointValumnTxt(double relateivHeight, double height, DrawingDataProxy dataProxy)
        {
            // The position and height are truncated to integers, and the volume is then divided by
            // the symbol's ConvertQty, which is taken as 1 when it is zero or unavailable.
            double value = GetPointValumn((Int32)relateivHeight, (Int32)height, dataProxy);
            int convertQty = 1;
            if (dataProxy != null && dataProxy.ChartProxy != null && dataProxy.ChartProxy.Symbol != null)
            {
                if (dataProxy.ChartProxy.Symbol.ConvertQty != 0)
                {
                    convertQty = dataProxy.ChartProxy.Symbol.ConvertQty;
                }
            }
            value = value / convertQty;
            // Values above 1,000,000 are shown in units of ten thousand with the 万 suffix:
            // 50,000,000 with ConvertQty 1 gives 5000万, while 2,500,000 with ConvertQty 100 gives
            // 25000.
            if (value > 1000000)
            {
                return string.Format("{0:F0}万", value / 10000);
            }
            return value.ToString("F0");
        }
    }
}
