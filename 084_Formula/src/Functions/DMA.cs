/*
 * Recursive weighted average with a per-stock cache. Each stock's dictionary maps bar numbers to
 * computed values; it is seeded at bar 0 with the input and extended forward from its highest
 * cached bar. OnRemoveLastCachedValue and OnClearCacheData drop entries so that later requests
 * recompute them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Formula;
using System.Linq.Expressions;

namespace Formula.Functions
{
    /// <summary>直接使用前向和当前的数值，缓存计算加权平均值（DMA）
    /// </summary>
    class DMA : NumericLine
    {
        NumericLine Line;
        NumericLine Days;

        public DMA(NumericLine l, NumericLine days)
            : base(l, days)
        {
            Line = l;
            Days = days;
        }

        /// <summary>
        /// Keyed by stkId, then by bar number; each value is built from the value of the bar before
        /// it.
        /// </summary>
        Dictionary<string, Dictionary<int, double>> CacheDatas = new Dictionary<string, Dictionary<int, double>>();

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var result = double.NaN;
            if (barNum < 0)
            {
                return double.NaN;
            }
            Dictionary<int, double> data = null;
            if (!CacheDatas.TryGetValue(stkId, out data) || data == null)
            {
                data = new Dictionary<int, double>();
                CacheDatas[stkId] = data;
            }

            if (data.TryGetValue(barNum, out result))
            {
                return result;
            }

            if (data.Count == 0)
            {
                // Bar 0 seeds the recursion with the raw input, so DMA equals the input at bar 0.
                data[0] = Line[0, stkId, variables];
            }

            var maxBarNum = data.Keys.Max();

            // Fills up to 1000 bars past the request in one pass, capped at the data source's bar
            // count; a barNum at or beyond that count stays uncached and yields NaN.
            var maxArNum = Math.Min(barNum + 1000, Line.GetDataSource(stkId).Count);

            var line = data[maxBarNum];

            for (var i = maxBarNum + 1; i < maxArNum; i++)
            {
                // Exponential smoothing by each bar's own weight: with weight 0.2, prior 10 and
                // input 15, the result is 11.
                line = (Line[i, stkId, variables] - line) * Days[i, stkId, variables] + line;
                data[i] = line;
            }

            if (data.TryGetValue(barNum, out result))
            {
                return result;
            }

            return double.NaN;
        }

        protected internal override void OnRemoveLastCachedValue(int barNum)
        {
            base.OnRemoveLastCachedValue(barNum);

            foreach (var item in CacheDatas.Values)
            {
                // The bar is removed from every stock's cache, not just from one stock's.
                item.Remove(barNum);
            }
        }

        protected override void OnClearCacheData(FormulaDataContext dataContext)
        {
            base.OnClearCacheData(dataContext);

            CacheDatas.Clear();
        }
    }
}
