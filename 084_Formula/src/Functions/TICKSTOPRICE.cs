/*
 * Converts a tick count into a price distance using the symbol's OrderPriceUnit, for either an
 * explicitly named stock or the series' own data source.
 */
using Formula.Quotations;
using System;

namespace Formula.Functions
{
    /// <summary>TICKSTOPRICE
    /// </summary>
    class TicksToPrice : NumericLine
    {
        NumericLine Ticks;
        StringLine StkId;

        public TicksToPrice(NumericLine ticks, StringLine stkId = null)
            : base(ticks, stkId)
        {
            this.Ticks = ticks;
            this.StkId = stkId;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            if (this.FormulaDataContext.Quotation == null)
            {
                return double.NaN;
            }

            var name = this.StkId == null ? GetDataSource(stkId).StkID : this.StkId[barNum, stkId, variables];
            var symbol = FormulaDataContext.Quotation.GetSymbol(name);
            if (symbol == null)
            {
                return double.NaN;
            }

            // Math.Round rounds halves to even, so 2.5 ticks become 2; 3 ticks with a unit of 0.01
            // give 0.03.
            var ticks = (int)Math.Round(this.Ticks[barNum, stkId, variables]);
            return ticks * symbol.OrderPriceUnit;
        }
    }
}
