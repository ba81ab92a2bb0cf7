/*
 * Six numeric properties that read one buy price level from a stock's live quotation. Each one
 * resolves the data source for the given stock id and looks up that source's StkID in the
 * quotation. It returns BuyPrice1 through BuyPrice6 of the symbol it finds, or NaN when the
 * quotation has no such symbol.
 */
namespace Formula.Functions
{
    /// <summary>买价1
    /// </summary>
    class BuyPrice1 : NumericProperty
    {
        /// <summary>
        /// barNum and variables are not read. The value is the quotation's current price, so every
        /// bar of the line gets the same number.
        /// </summary>
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var dataSource = GetDataSource(stkId);
            var name = dataSource.StkID;
            // The lookup key is the StkID of the resolved data source, not the stkId argument
            // itself.
            var symbol = this.FormulaDataContext.Quotation.GetSymbol(name);
            if (symbol == null)
            {
                // An unknown symbol yields NaN rather than 0, so formulas see a missing value
                // instead of a zero price.
                return double.NaN;
            }
            else
            {
                return symbol.BuyPrice1;
            }
        }
    }
    /// <summary>买价2
    /// </summary>
    class BuyPrice2 : NumericProperty
    {
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var dataSource = GetDataSource(stkId);
            var name = dataSource.StkID;
            var symbol = this.FormulaDataContext.Quotation.GetSymbol(name);
            if (symbol == null)
            {
                // Same path as BuyPrice1; only the level read differs.
                return double.NaN;
            }
            else
            {
                return symbol.BuyPrice2;
            }
        }
    }
    /// <summary>买价3
    /// </summary>
    class BuyPrice3 : NumericProperty
    {
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var dataSource = GetDataSource(stkId);
            var name = dataSource.StkID;
            var symbol = this.FormulaDataContext.Quotation.GetSymbol(name);
            if (symbol == null)
            {
                return double.NaN;
            }
            else
            {
                return symbol.BuyPrice3;
            }
        }
    }
    /// <summary>买价4
    /// </summary>
    class BuyPrice4 : NumericProperty
    {
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var dataSource = GetDataSource(stkId);
            var name = dataSource.StkID;
            // The lookup is the same in all six classes, so a change to how the symbol is found
            // must be repeated in each of them.
            var symbol = this.FormulaDataContext.Quotation.GetSymbol(name);
            if (symbol == null)
            {
                return double.NaN;
            }
            else
            {
                return symbol.BuyPrice4;
            }
        }
    }
    /// <summary>买价5
    /// </summary>
    class BuyPrice5 : NumericProperty
    {
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var dataSource = GetDataSource(stkId);
            var name = dataSource.StkID;
            var symbol = this.FormulaDataContext.Quotation.GetSymbol(name);
            if (symbol == null)
            {
                return double.NaN;
            }
            else
            {
                return symbol.BuyPrice5;
            }
        }
    }
    /// <summary>买价6
    /// </summary>
    class BuyPrice6 : NumericProperty
    {
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var dataSource = GetDataSource(stkId);
            var name = dataSource.StkID;
            var symbol = this.FormulaDataContext.Quotation.GetSymbol(name);
            if (symbol == null)
            {
                // As with the other levels, no symbol means NaN for this level.
                return double.NaN;
            }
            else
            {
                return symbol.BuyPrice6;
            }
        }
    }
}
