/*
 * Formula lines that read bar data, in three kinds. BarField subclasses take one field of the bar
 * at barNum from the data source. ViewExtreme subclasses fold one field over every bar of the data
 * view using Math.Max or Math.Min. TFILT passes another line through only for bars inside the
 * view's range. A missing source or bar, or a bar outside the view, gives NaN rather than a
 * number.
 */
using System;

namespace Formula.Functions
{
    /// <summary>
    /// A field of the bars of the line's data source; NaN where the source has no bar.
    /// </summary>
    abstract class BarField : NumericLine
    {
        /// <summary>
        /// Returns the single field a subclass reports; it is only called with a non-null bar.
        /// </summary>
        protected abstract double Field(LineData data);

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var dataSource = GetDataSource(stkId);
            LineData data;
            // There are three ways to get NaN here: no data source, no bar stored at barNum
            // (TryGetValue returns false), or a null entry stored at that bar.
            if (dataSource == null || !dataSource.TryGetValue(barNum, out data) || data == null)
                return double.NaN;
            return Field(data);
        }
    }

    /// <summary>开盘价
    /// </summary>
    class OPEN : BarField
    {
        protected override double Field(LineData data) { return data.Open; }
    }

    /// <summary>最高价
    /// </summary>
    class HIGH : BarField
    {
        protected override double Field(LineData data) { return data.High; }
    }

    /// <summary>最低价
    /// </summary>
    class LOW : BarField
    {
        protected override double Field(LineData data) { return data.Low; }
    }

    /// <summary>收盘价; also the KLine marker for a close line
    /// </summary>
    class CLOSE : BarField
    {
        protected override double Field(LineData data) { return data.Close; }
    }

    /// <summary>成交量
    /// </summary>
    class VOL : BarField
    {
        protected override double Field(LineData data) { return data.Vol; }
    }

    /// <summary>
    /// The highest or lowest value of a field over the bars in the data view.
    /// </summary>
    abstract class ViewExtreme : NumericLine
    {
        /// <summary>
        /// Field picks the value for one bar; Pick combines the running result with the next value.
        /// </summary>
        protected abstract double Field(LineData data);
        protected abstract double Pick(double a, double b);

        /// <summary>
        /// Returns true: the value at every bar depends on which bars are in the view.
        /// </summary>
        public override bool InvalidCacheOnViewChanged { get { return true; } }

        /// <summary>
        /// barNum is not read, so every bar of this line gets the extreme of the whole view.
        /// </summary>
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var view = GetDataView(stkId);
            // Starting at NaN means an empty view, or a view holding only null bars, returns NaN.
            double result = double.NaN;
            foreach (var item in view)
            {
                if (item.Value == null)
                    continue;
                var value = Field(item.Value);
                // The first value seeds the result and later values are folded in with Pick.
                // Example for DHIGH with highs 5, 8, 6: the result goes 5, then Max(5, 8) = 8,
                // then Max(8, 6) = 8.
                result = double.IsNaN(result) ? value : Pick(result, value);
            }
            return result;
        }
    }

    /// <summary>视图内最高价
    /// </summary>
    class DHIGH : ViewExtreme
    {
        protected override double Field(LineData data) { return data.High; }
        protected override double Pick(double a, double b) { return Math.Max(a, b); }
    }

    /// <summary>视图内最低价
    /// </summary>
    class DLOW : ViewExtreme
    {
        protected override double Field(LineData data) { return data.Low; }
        protected override double Pick(double a, double b) { return Math.Min(a, b); }
    }

    /// <summary>视图过滤：视图内的值，视图外为NaN
    /// </summary>
    class TFILT : NumericLine
    {
        NumericLine Line;

        public TFILT(NumericLine line)
            : base(line)
        {
            Line = line;
        }

        /// <summary>
        /// Returns true because which bars pass through depends on the view's Start and End.
        /// </summary>
        public override bool InvalidCacheOnViewChanged { get { return true; } }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var view = DataViewInfo;
            // Start and End are both inclusive. With Start 10 and End 20, bars 10 and 20 pass
            // through, while bars 9 and 21 give NaN; a null view gives NaN for every bar.
            if (view == null || barNum < view.Start || barNum > view.End)
                return double.NaN;
            return Line[barNum, stkId, variables];
        }
    }
}
