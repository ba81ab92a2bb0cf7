/*
 * Numeric formula functions built from other lines: a windowed sum, pairwise max and min, a
 * conditional pick, a recursive smoothed average, and a count of bars since a condition first
 * held, plus a number-to-string wrapper. Each constructor hands its input lines to the base and
 * keeps them in fields. OnGetData reads them through the indexer with the same stkId and
 * variables. Only SMA keeps its own state: a per-stock list of computed values, which its
 * cache-removal and cache-clear overrides trim or empty together with the base cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Formula.Functions
{
    /// <summary>求和：N为0时从第一根K线累加
    /// </summary>
    class SUM : NumericLine
    {
        NumericLine Line;
        NumericLine Count;

        public SUM(NumericLine line, NumericLine count)
            : base(line, count)
        {
            Line = line;
            Count = count;
        }

        /// <summary>
        /// Like COUNT, a window reaching before bar 0 gives NaN.
        /// </summary>
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // The window length is read at barNum itself and truncated to int, so a count of 3.7
            // uses 3.
            int count = (int)Count[barNum, stkId, variables];
            // Windows that start exactly at bar 0 are allowed. barNum 2 with count 3 gives 2 - 3 =
            // -1, which is not below -1, so bars 0 to 2 are summed. barNum 1 with count 3 gives -2
            // and returns NaN.
            if (barNum - count < -1)
                return double.NaN;
            // A count of 0 sums from bar 0. Otherwise the window holds the last count bars ending
            // at barNum; for example barNum 4 with count 3 sums bars 2, 3 and 4.
            var start = count == 0 ? 0 : barNum - count + 1;
            double result = 0;
            for (int i = start; i <= barNum; i++)
                result += Line[i, stkId, variables];
            return result;
        }
    }

    /// <summary>较大值
    /// </summary>
    class MAX : NumericLine
    {
        NumericLine Value1;
        NumericLine Value2;

        public MAX(NumericLine value1, NumericLine value2)
            : base(value1, value2)
        {
            Value1 = value1;
            Value2 = value2;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Math.Max returns NaN when either input is NaN, so a missing value on one side is not
            // hidden by the other.
            return Math.Max(Value1[barNum, stkId, variables], Value2[barNum, stkId, variables]);
        }
    }

    /// <summary>较小值
    /// </summary>
    class MIN : NumericLine
    {
        NumericLine Value1;
        NumericLine Value2;

        public MIN(NumericLine value1, NumericLine value2)
            : base(value1, value2)
        {
            Value1 = value1;
            Value2 = value2;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // As with MAX, a NaN on either side gives NaN.
            return Math.Min(Value1[barNum, stkId, variables], Value2[barNum, stkId, variables]);
        }
    }

    /// <summary>条件选择：条件成立取第一个值，否则取第二个值
    /// </summary>
    class IIF : NumericLine
    {
        BooleanLine Condition;
        NumericLine Value1;
        NumericLine Value2;

        public IIF(BooleanLine condition, NumericLine value1, NumericLine value2)
            : base(condition, value1, value2)
        {
            Condition = condition;
            Value1 = value1;
            Value2 = value2;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Only the chosen branch is evaluated at this bar; the other line is not read.
            return Condition[barNum, stkId, variables] ? Value1[barNum, stkId, variables] : Value2[barNum, stkId, variables];
        }
    }

    /// <summary>移动平均：Y=(M*X+(N-M)*Y')/N，从第一个有效值开始
    /// </summary>
    class SMA : NumericLine
    {
        NumericLine Line;
        NumericLine N;
        NumericLine M;

        public SMA(NumericLine line, NumericLine n, NumericLine m)
            : base(line, n, m)
        {
            Line = line;
            N = n;
            M = m;
        }

        /// <summary>
        /// Values so far per stock id, so a later bar goes on from the last one computed.
        /// </summary>
        Dictionary<string, List<double>> CacheDatas = new Dictionary<string, List<double>>();

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Negative bars have no value, and this check keeps data[barNum] below from using a
            // negative index.
            if (barNum < 0)
                return double.NaN;
            List<double> data;
            // There is one list per stkId, so lines for different stocks never share history.
            if (!CacheDatas.TryGetValue(stkId, out data))
                CacheDatas[stkId] = data = new List<double>();
            // The list is extended from the first uncomputed bar up to barNum, so each bar is
            // computed once. Asking for bar 10 first fills bars 0 to 10 in order, because every
            // step needs the result of the step before.
            for (var i = data.Count; i <= barNum; i++)
            {
                var x = Line[i, stkId, variables];
                // y starts as the previous result; bar 0 has none.
                var y = i == 0 ? double.NaN : data[i - 1];
                // With no valid earlier result, the current input is taken as it is, so the
                // average starts at the first valid value. If y is valid but x is NaN, y is
                // carried forward unchanged.
                if (double.IsNaN(y))
                    y = x;
                else if (!double.IsNaN(x))
                {
                    // N and M are read at the current bar i, not at barNum. Example with N 3, M 1,
                    // previous 10 and input 13: (1*13 + 2*10) / 3 = 11.
                    var n = N[i, stkId, variables];
                    var m = M[i, stkId, variables];
                    y = (m * x + (n - m) * y) / n;
                }
                // The list index always equals the bar number, which data[barNum] relies on.
                data.Add(y);
            }
            return data[barNum];
        }

        /// <summary>
        /// Removes this bar and all later bars from every stock's list, so the next request
        /// recomputes them from the value before. Example: a list of 12 entries with barNum 10
        /// loses bars 10 and 11. Lists that are already shorter are left alone.
        /// </summary>
        protected internal override void OnRemoveLastCachedValue(int barNum)
        {
            base.OnRemoveLastCachedValue(barNum);
            foreach (var data in CacheDatas.Values)
                if (data.Count > barNum)
                    data.RemoveRange(barNum, data.Count - barNum);
        }

        /// <summary>
        /// Empties every stock's history along with the base cache, so the next read recomputes
        /// from bar 0.
        /// </summary>
        protected override void OnClearCacheData(FormulaDataContext dataContext)
        {
            base.OnClearCacheData(dataContext);
            CacheDatas.Clear();
        }
    }

    /// <summary>条件第一次成立到当前的周期数；从未成立为NaN
    /// </summary>
    class BARSSINCE : NumericLine
    {
        BooleanLine Condition;

        public BARSSINCE(BooleanLine condition)
            : base(condition)
        {
            Condition = condition;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // The scan runs forward from bar 0, so it finds the first bar where the condition
            // held, not the latest. Example: with the condition true at bars 3 and 7 and barNum 9,
            // the result is 6.
            for (int i = 0; i <= barNum; i++)
            {
                if (Condition[i, stkId, variables])
                    return barNum - i;
            }
            // Reached only when the condition was false at every bar from 0 to barNum.
            return double.NaN;
        }
    }

    /// <summary>数值转字符串
    /// </summary>
    class CON2STR : NumericToString
    {
        /// <summary>
        /// All behaviour is inherited from NumericToString; the constructor only passes the number
        /// line on.
        /// </summary>
        public CON2STR(NumericLine number)
            : base(number)
        {
        }
    }
}
