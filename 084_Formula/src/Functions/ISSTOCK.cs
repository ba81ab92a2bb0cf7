/*
 * Boolean series that classify the current symbol by its SymbolType from the quotation snapshot.
 * IsStock and IsFuture share the same lookup and answer false when there is no quotation source,
 * no stock id or no matching symbol.
 */
using Formula.Quotations;

namespace Formula.Functions
{
    /// <summary>判断品种是否为股票
    /// </summary>
    class IsStock : BooleanLine
    {
        protected override bool OnGetData(int barNum, string stkId= "", Variables variables = null)
        {
            if (this.FormulaDataContext.Quotation == null)
            {
                return false;
            }

            stkId = GetDataSource(stkId).StkID;
            if (string.IsNullOrWhiteSpace(stkId))
            {
                return false;
            }

            var symbol = FormulaDataContext.Quotation.GetSymbol(stkId);
            if (symbol == null)
            {
                return false;
            }

            // Gives the same value on every bar, since barNum is not used; a symbol of any other
            // kind gives false.
            return symbol.SymbolType == SymbolKind.Stock;
        }
    }

    /// <summary>判断品种是否为期货
    /// </summary>
    class IsFuture : BooleanLine
    {
        protected override bool OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            if (this.FormulaDataContext.Quotation == null)
            {
                return false;
            }

            stkId = GetDataSource(stkId).StkID;
            if (string.IsNullOrWhiteSpace(stkId))
            {
                return false;
            }

            var symbol = FormulaDataContext.Quotation.GetSymbol(stkId);
            if (symbol == null)
            {
                return false;
            }

            // Compares against SymbolKind.Futures; a false result does not distinguish a
            // non-futures symbol from a failed lookup.
            return symbol.SymbolType == SymbolKind.Futures;
        }
    }
}
