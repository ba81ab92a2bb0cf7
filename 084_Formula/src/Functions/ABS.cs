/*
 * Absolute-value series: each bar reads the wrapped line at the same bar, stock and variables.
 */
using System;
using Formula;

namespace Formula.Functions
{
    /// <summary>取绝对值
    /// </summary>
    class ABS : NumericLine
    {
        NumericLine Value;

        public ABS(NumericLine value)
            : base( value)
        {
            this.Value = value;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var value = this.Value[barNum, stkId, variables];
            // NaN is handed straight back; Math.Abs of NaN would also be NaN, so this only returns
            // early.
            if (double.IsNaN(value))
            {
                return value;
            }

            return Math.Abs(value);
        }
    }
}
