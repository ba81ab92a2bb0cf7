/*
 * Holds a symbol and an observable symbol list together as one object; both are set once in the
 * constructor and cannot be changed afterwards.
 */
using System.Collections.ObjectModel;
using Cubic.Quotation;


namespace Cubic.QuotationComponents
{
    public class DragSymbol
    {
        public DragSymbol(SymbolBase symbol, ObservableCollection<SymbolBase> symbollist)
        {
            Symbol = symbol;
            SymbolList = symbollist;
        }
        public ObservableCollection<SymbolBase> SymbolList { get; private set; }

        public SymbolBase Symbol { get; private set; } 

    }
}
