/*
 * K-line drawing series whose per-bar value is a KLineData built from four caller-supplied numeric
 * lines, each read at the same bar, stock and variables.
 */
using Formula;

namespace Formula.Functions
{
    /// <summary>绘制K线序列
    /// </summary>
    class DRAWKLINE : KLine
    {
        NumericLine High;
        NumericLine Open;
        NumericLine Low;
        NumericLine Close;

        /// <summary>创建绘制K线序列
        /// </summary>
        public DRAWKLINE(NumericLine high, NumericLine open, NumericLine low, NumericLine close)
            : base(high, open, low, close)
        {
            this.High = high;
            this.Open = open;
            this.Low = low;
            this.Close = close;
        }

        protected override KLineData OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // A new KLineData is created on every call, and NaN inputs are copied into it
            // unchanged.
            var result = new KLineData()
            {
                High = High[barNum, stkId, variables],
                Open = Open[barNum, stkId, variables],
                Low = Low[barNum, stkId, variables],
                Close = Close[barNum, stkId, variables],
            };
            return result;
        }
    }
}
