/*
 * Builds data that compares a quantity-weighted basket of securities with an index over recent
 * daily bars. GenerateChart fetches the index bars and takes their newest distinct dates. It then
 * maps each of those dates, for every basket symbol, to one bar: the latest bar on or before the
 * date, otherwise the earliest later bar, otherwise a single bar built from the current quote.
 * Next it walks the index from newest to oldest and sums close × ExecuteQty per day, scaled by
 * totalQty × contractTimes, stopping at the first day any symbol lacks a bar. Finally it computes
 * day-over-day change rates for the basket, the index and each symbol. One extra day is requested
 * so the first shown day has a previous close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Helpers;
using Cubic.CombinQuotationWindow.Models;
using Cubic.Quotation;
using ChartItem = Cubic.Quotation.ChartBase.ChartItem;
using Cubic.Connection;

namespace Cubic.CombinQuotationWindow
{
    class TrackingAnalysisChartHelper
    {
        /// <summary>
        /// 生成组合走势图表数据。（走势图数据应与证券的价格等数据币种相同）
        /// </summary>
        /// <param name="indexSymbol">指数证券。</param>
        /// <param name="comboItems">组合成分股列表。</param>
        /// <param name="daysCount">K线展示交易日数。</param>
        /// <param name="totalQty">组合总份数（默认已按份数为单位处理过）。</param>
        /// <returns></returns>
        public static TrackingAnalysisChartData GenerateChart(SymbolBase indexSymbol,
            IEnumerable<ComboItem> comboItems, int daysCount, int contractTimes, int totalQty = 1)
        {
            uint days = (uint)daysCount;
            // Requests daysCount + 1 daily bars. For example, daysCount 20 asks for 21, and the
            // oldest bar only serves as the base for the first change rate.
            var chartPara = new ChartParameter(ChartCategory.Daily, 1, days + 1);
            // A null index chart ends the method with null before any basket symbol is fetched.
            var indexChart = indexSymbol.GetCharts(chartPara, Timeout.Short);
            if (indexChart == null)
            {
                return null;
            }

            // Limited by the bars actually returned. For example, 15 bars with daysCount 20 gives
            // 15.
            int actualDaysCount = Math.Min(indexChart.Count, daysCount + 1);
            var tradeDays = getLastNTradeDays(indexChart, actualDaysCount);

            // Null symbols are not fetched. A combo item with a null Symbol also makes the per-day
            // walk stop on its first day, which yields an empty item list.
            var comboSymbols = comboItems.Where(ci => ci.Symbol != null).Select(ci => ci.Symbol);
            var symbolCharts = getQuotationChartItemsDic(chartPara, tradeDays, comboSymbols);

            TrackingAnalysisChartData chartData = null;
            if (symbolCharts != null)
            {
                var items = generateTrackingAnalysisChartItems(symbolCharts, indexChart, comboItems,
                    actualDaysCount, contractTimes, totalQty);

                // Keeps only the newest daysCount items after the rates are computed. For example,
                // 21 items with daysCount 20 skips the oldest one, which has already served as the
                // base for its successor's rates.
                if (items.Count > daysCount)
                {
                    items = items.Skip(items.Count - daysCount).Take(daysCount).ToList();
                }

                chartData = new TrackingAnalysisChartData(items, contractTimes, totalQty);
            }
            // Ends the index chart only after generateTrackingAnalysisChartItems has finished
            // reading its bars.
            indexChart.EndChart();
            return chartData;
        }

        /// <summary>
        /// Scans from the last bar backwards and collects up to count distinct OccurTime values, so
        /// the list is ordered newest first. Repeated times are skipped.
        /// </summary>
        private static List<DateTime> getLastNTradeDays(ChartBase indexChart, int count)
        {
            List<DateTime> tradeDays = new List<DateTime>();
            for (int i = indexChart.Count - 1; i >= 0 && tradeDays.Count < count; i--)
            {
                var ci = indexChart[i];
                var occurTime = ci.OccurTime;
                if (!tradeDays.Contains(occurTime))
                {
                    tradeDays.Add(occurTime);
                }
            }
            return tradeDays;
        }

        private static IDictionary<SymbolBase, Dictionary<DateTime, ChartItem>>
            getQuotationChartItemsDic(ChartParameter para, List<DateTime> tradeDays,
            IEnumerable<SymbolBase> comboItems)
        {
            // Each symbol gets its own map from trade day to bar. Because Dictionary.Add is used,
            // a symbol that appears twice throws ArgumentException.
            Dictionary<SymbolBase, Dictionary<DateTime, ChartItem>> symbolCharts
                = new Dictionary<SymbolBase, Dictionary<DateTime, ChartItem>>();
            foreach (var symbol in comboItems)
            {
                ChartBase cb = null;
                try
                {
                    cb = symbol.GetCharts(para, Timeout.Short);
                }
                catch (Exception ex)
                {
                    // A failed fetch is logged and then handled like an empty chart, so the symbol
                    // falls back to its current quote.
                    LogHelper.LogErrMsg(ex, "组合行情取成分股ChartBase，SymbolId={0}", symbol.ProductID);
                }

                Dictionary<DateTime, ChartItem> dic = new Dictionary<DateTime, ChartItem>();
                if (cb == null || cb.Count == 0)
                {
                    // With no bars at all, every trade day maps to the same bar built from the
                    // live quote.
                    fillChartItemDicWithQuotation(tradeDays, symbol, dic);
                }
                else
                {
                    // The order matters. The backward fill maps each day to the latest bar on or
                    // before it. The forward fill then covers only days older than the symbol's
                    // first bar.
                    fillChartItemDic_LookBackwardWhenBlank(tradeDays, cb, dic);
                    fillChartItemDic_LookForwardWhenBlank(tradeDays, dic);
                    cb.EndChart();
                }

                symbolCharts.Add(symbol, dic);
            }
            return symbolCharts;
        }

        private static void
            fillChartItemDic_LookForwardWhenBlank(List<DateTime> tradeDays,
            Dictionary<DateTime, ChartItem> dic)
        {
            // Runs only when some days are unmapped and at least one is mapped, because there has
            // to be a bar to copy from.
            if (dic.Count < tradeDays.Count
                && dic.Count > 0)
            {
                foreach (DateTime date in tradeDays)
                {
                    if (!dic.ContainsKey(date))
                    {
                        IEnumerable<ChartItem> chartItems = dic.Values;
                        // Picks the earliest mapped bar dated after the missing day. For example,
                        // if days 3 and 5 are mapped and day 1 is missing, day 1 gets day 3's bar.
                        ChartItem first = chartItems.Where(chartItem => chartItem.OccurTime > date)
                            .OrderBy(chartItem => chartItem.OccurTime)
                            .FirstOrDefault();
                        if (first != null)
                        {
                            dic.Add(date, first);
                        }
                    }
                }
            }
        }

        private static void
            fillChartItemDic_LookBackwardWhenBlank(List<DateTime> tradeDays, ChartBase cb,
            Dictionary<DateTime, ChartItem> dic)
        {
            // Uses one pointer that only moves downwards, which works because tradeDays is newest
            // first. For example, with bars on Monday and Wednesday, Tuesday stops at Monday's
            // bar. If even cb[0] is later than the day, the day stays unmapped.
            int index = cb.Count - 1;
            for (int i = 0; i < tradeDays.Count; i++)
            {
                DateTime tradeDay = tradeDays[i];
                while (cb[index].OccurTime > tradeDay
                    && index > 0)
                {
                    index--;
                }

                if (cb[index].OccurTime <= tradeDay)
                {
                    dic.Add(tradeDays[i], cb[index]);
                }
            }
        }

        private static void
            fillChartItemDicWithQuotation(List<DateTime> tradeDays, SymbolBase symbol,
            Dictionary<DateTime, ChartItem> dic)
        {
            // Refreshes the quote before its prices are read. The single ChartItem is shared by
            // every day, so this symbol's per-day change rate is zero whenever its close is
            // non-zero.
            symbol.GetQuotation(Timeout.Short);

            ChartItem chartItem = new ChartItem(
                0, DateTime.Now,
                symbol.OpenPrice,
                symbol.HighPrice,
                symbol.LowPrice,
                symbol.ClosePrice,
                0L, 0D, 0D, 0L, 0D);
            foreach (DateTime tradeDay in tradeDays)
            {
                dic.Add(tradeDay, chartItem);
            }
        }

        private static List<TrackingAnalysisChartItemData> generateTrackingAnalysisChartItems(
            IDictionary<SymbolBase, Dictionary<DateTime, ChartItem>> chartItemDic,
            ChartBase indexChart, IEnumerable<ComboItem> comboItems,
            int daysCount, int contractTimes, int totalQty)
        {
            List<TrackingAnalysisChartItemData> trackingChartItems = new List<TrackingAnalysisChartItemData>();
            // Walks the index from newest to oldest and keeps at most daysCount items.
            for (int i = indexChart.Count - 1; i >= 0 && trackingChartItems.Count < daysCount; i--)
            {
                ChartItem ciIndex = indexChart[i];
                DateTime occurTime = ciIndex.OccurTime;
                double indexClosePrice = ciIndex.ClosePrice;

                // Compares with the previous index bar, so the oldest bar gets 0.
                double indexProfitRate = calculateProfitRate(indexChart, i);

                // 对组合下所有持仓证券的走势图数据加总
                double combinePrice = 0.0;
                // A day is kept only if every combo item has a symbol and a bar for that date. The
                // first failure ends the walk, so the result is an unbroken run of the newest
                // days.
                bool isAllSuccess = true;
                var comboItemsChartItemDic = new Dictionary<SymbolBase, TrackingAnalysisChartItemData.ComboItemsChartItem>();
                foreach (var comboItem in comboItems)
                {
                    if (comboItem.Symbol == null)
                    {
                        isAllSuccess = false;
                        break;
                    }

                    // Every non-null symbol has a key here, because GenerateChart fetched a map
                    // for each one.
                    var symbolChartItemDic = chartItemDic[comboItem.Symbol];
                    if (symbolChartItemDic.ContainsKey(occurTime))
                    {
                        var chartItem = symbolChartItemDic[occurTime];
                        combinePrice += chartItem.ClosePrice * comboItem.ExecuteQty;

                        comboItemsChartItemDic.Add(comboItem.Symbol,
                            new TrackingAnalysisChartItemData.ComboItemsChartItem
                            {
                                ClosePrice = chartItem.ClosePrice,
                                OpenPrice = chartItem.OpenPrice,
                                Symbol = comboItem.Symbol
                            });
                    }
                    else
                    {
                        isAllSuccess = false;
                        break;
                    }
                }

                if (!isAllSuccess)
                {
                    break;
                }

                // For example, a sum of 10000 with totalQty 10 and contractTimes 100 gives 10.0.
                // Because this is double division, a zero divisor yields infinity or NaN instead
                // of throwing.
                combinePrice = combinePrice / (totalQty * contractTimes);

                TrackingAnalysisChartItemData chartItem_ = new TrackingAnalysisChartItemData
                {
                    DateTime = occurTime,
                    Price = combinePrice,
                    IndexProfitRate = indexProfitRate,
                    IndexPrice = indexClosePrice,
                    ComboItemsChartItemDic = comboItemsChartItemDic
                };
                trackingChartItems.Add(chartItem_);
            }

            // Reverses the list to oldest first. Both rate passes compare each item with the one
            // before it, so they need this order.
            trackingChartItems.Reverse();
            calculateDiffRate(trackingChartItems);
            calculateItemsProfitRate(trackingChartItems);
            return trackingChartItems;
        }

        /// <summary>
        /// Returns the close-to-close change against the previous bar. For example, 200 to 210
        /// gives 0.05. It returns 0 for the first bar or when the previous close is zero.
        /// </summary>
        private static double calculateProfitRate(ChartBase chart, int index)
        {
            if (index > 0)
            {
                int lastIndex = index - 1;
                var currChartItem = chart[index];
                var preChartItem = chart[lastIndex];
                double rate = 0.0;
                if (preChartItem.ClosePrice != 0.0)
                {
                    rate = (currChartItem.ClosePrice - preChartItem.ClosePrice) / preChartItem.ClosePrice;
                }
                else
                {
                    rate = 0.0;
                }
                return rate;
            }
            return 0;
        }

        /// <summary>
        /// The first item keeps its default rates. A zero previous price also leaves the
        /// corresponding rate unset.
        /// </summary>
        private static void calculateDiffRate(List<TrackingAnalysisChartItemData> items)
        {
            if (items.Count > 1)
            {
                for (int i = 1; i < items.Count; i++)
                {
                    if (items[i - 1].Price != 0)
                    {
                        items[i].DiffRate = (items[i].Price - items[i - 1].Price) / items[i - 1].Price;
                    }
                    if (items[i - 1].IndexPrice != 0)
                    {
                        items[i].IndexDiffRate = (items[i].IndexPrice - items[i - 1].IndexPrice)
                            / items[i - 1].IndexPrice;
                    }
                }
            }
        }

        /// <summary>
        /// Every kept item holds the same set of symbols, because a day missing any symbol ends the
        /// list. That is why the lookup on the previous item always finds the key. A zero previous
        /// close leaves ProfitRate unset.
        /// </summary>
        private static void calculateItemsProfitRate(List<TrackingAnalysisChartItemData> items)
        {
            if (items == null || items.Count == 0)
            {
                return;
            }

            for (int i = 1; i < items.Count; i++)
            {
                var currItem = items[i];
                var lastItem = items[i - 1];

                foreach (var symbol in currItem.ComboItemsChartItemDic.Keys)
                {
                    var currItem_ = currItem.ComboItemsChartItemDic[symbol];
                    var lastItem_ = lastItem.ComboItemsChartItemDic[symbol];
                    if (lastItem_.ClosePrice != 0.0)
                    {
                        currItem_.ProfitRate = (currItem_.ClosePrice - lastItem_.ClosePrice) / lastItem_.ClosePrice;
                    }
                }
            }
        }
    }
}
