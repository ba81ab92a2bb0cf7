/*
 * Turns a numeric series into per-bar text. NumericToString uses an optional per-bar decimal
 * count, and PriceToString uses the symbol's Decimal from the quotation.
 */
using Formula.Quotations;
using System;

namespace Formula.Functions
{
    /// <summary>字符串转换，"NUMTOSTR"
    /// </summary>
    class NumericToString : StringLine
    {
        private NumericLine Number;
        private NumericLine Decimal;

        /// <summary>创建数值转字符串函数
        /// </summary>
        /// <param name="number">待转换的数值</param>
        public NumericToString(NumericLine number, NumericLine _decimal = null)
            : base(null, number, _decimal)
        {
            this.Number = number;
            this.Decimal = _decimal;
        }

        protected override string OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var value = this.Number[barNum, stkId, variables];
            if (this.Decimal == null)
            {
                // Without a decimal count the value is rounded to 8 places before default
                // formatting, so 0.1 + 0.2 prints as 0.3 rather than 0.30000000000000004.
                return Math.Round(value, 8).ToString();
            }

            // The decimal line's value is placed into a fixed-point format string: 2 gives f2, so
            // 3.14159 becomes 3.14.
            return value.ToString(string.Format("f{0}", this.Decimal[barNum, stkId, variables]));
        }
    }

    /// <summary>字符串转换，"PTOS"
    /// </summary>
    class PriceToString : StringLine
    {
        private NumericLine Number;

        /// <summary>创建数值转字符串函数
        /// </summary>
        /// <param name="number">待转换的数值</param>
        public PriceToString(NumericLine number)
            : base(null, number)
        {
            this.Number = number;
        }

        protected override string OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var value = this.Number[barNum, stkId, variables];
            var name = GetDataSource(stkId).StkID;
            var symbol = this.FormulaDataContext.Quotation.GetSymbol(name);
            if (symbol == null)
            {
                // When no symbol is found, this falls back to the same 8-place rounding as
                // NumericToString.
                return Math.Round(value, 8).ToString();
            }
            // symbol.Decimal sets the digit count; with 2, the value 10.5 prints as 10.50.
            return value.ToString(string.Format("f{0}", symbol.Decimal));
        }
    }

}
