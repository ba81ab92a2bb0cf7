/*
 * Quote-snapshot series for buy prices 7 to 10 and sell prices 1 to 10, with one class per field.
 * Each OnGetData resolves the data source for the stock id, takes its StkID and looks that symbol
 * up in the context's Quotation. It returns the matching field, or NaN when the lookup finds no
 * symbol. barNum and variables are not used, so every bar of such a series carries the same
 * current value.
 */
using Formula.Quotations;

namespace Formula.Functions
{
    /// <summary>买价7
    /// </summary>
    class BuyPrice7 : NumericProperty
    {
        /// <summary>
        /// Every bar returns the same live value, so on a historical chart this draws a flat line
        /// at the symbol's current BuyPrice7.
        /// </summary>
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var dataSource = GetDataSource(stkId);
            var name = dataSource.StkID;
            var symbol = this.FormulaDataContext.Quotation.GetSymbol(name);
            // An unknown symbol gives NaN rather than zero, so arithmetic built on this series
            // yields NaN instead of a number computed from zero.
            if (symbol == null)
            {
                return double.NaN;
            }
            else
            {
                return symbol.BuyPrice7;
            }
        }
    }
    /// <summary>买价8
    /// </summary>
    class BuyPrice8 : NumericProperty
    {
        /// <summary>
        /// Identical to BuyPrice7 except that the field read is BuyPrice8; a change to the lookup
        /// path has to be repeated in every class of this file to keep them consistent.
        /// </summary>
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
                return symbol.BuyPrice8;
            }
        }
    }
    /// <summary>买价9
    /// </summary>
    class BuyPrice9 : NumericProperty
    {
        /// <summary>
        /// Reads BuyPrice9 through the same lookup; stkId selects which data source, and so which
        /// symbol, is queried.
        /// </summary>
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
                return symbol.BuyPrice9;
            }
        }
    }
    /// <summary>买价10
    /// </summary>
    class BuyPrice10 : NumericProperty
    {
        /// <summary>
        /// Reads BuyPrice10 from the symbol snapshot; the bar index only triggers the call and does
        /// not change the value.
        /// </summary>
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
                return symbol.BuyPrice10;
            }
        }
    }
    /// <summary>卖价1
    /// </summary>
    class SellPrice1 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice1, the first sell price; DYNAINO code 21 returns the same field.
        /// </summary>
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
                return symbol.SellPrice1;
            }
        }
    }
    /// <summary>卖价2
    /// </summary>
    class SellPrice2 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice2 through the data source and quotation lookup; a missing symbol yields
        /// NaN.
        /// </summary>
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
                return symbol.SellPrice2;
            }
        }
    }
    /// <summary>卖价3
    /// </summary>
    class SellPrice3 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice3; like the other classes here, the result does not depend on the bar
        /// number or the variables passed in.
        /// </summary>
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
                return symbol.SellPrice3;
            }
        }
    }
    /// <summary>卖价4
    /// </summary>
    class SellPrice4 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice4 from the current quote of the symbol named by the data source's StkID.
        /// </summary>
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
                return symbol.SellPrice4;
            }
        }
    }
    /// <summary>卖价5
    /// </summary>
    class SellPrice5 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice5; the symbol is looked up again on every call, with no caching in this
        /// method.
        /// </summary>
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
                return symbol.SellPrice5;
            }
        }
    }
    /// <summary>卖价6
    /// </summary>
    class SellPrice6 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice6 through the shared data source to symbol lookup, returning NaN for an
        /// unknown name.
        /// </summary>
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
                return symbol.SellPrice6;
            }
        }
    }
    /// <summary>卖价7
    /// </summary>
    class SellPrice7 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice7; only the field read differs from the classes above.
        /// </summary>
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
                return symbol.SellPrice7;
            }
        }
    }
    /// <summary>卖价8
    /// </summary>
    class SellPrice8 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice8 from the snapshot symbol for the resolved stock id.
        /// </summary>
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
                return symbol.SellPrice8;
            }
        }
    }
    /// <summary>卖价9
    /// </summary>
    class SellPrice9 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice9 from the symbol snapshot; when GetSymbol finds nothing, the bar gets
        /// NaN.
        /// </summary>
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
                return symbol.SellPrice9;
            }
        }
    }
    /// <summary>卖价10
    /// </summary>
    class SellPrice10 : NumericProperty
    {
        /// <summary>
        /// Reads SellPrice10, the last sell field exposed in this file, through the same lookup
        /// chain.
        /// </summary>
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
                return symbol.SellPrice10;
            }

        }
    }
}
