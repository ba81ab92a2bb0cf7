namespace Cubic.Business
{
    using System.Windows;

    using MenuDllRelation;

    using Cubic.Quotation;
    using Cubic.Wizard;

    /// <summary>
    /// 证券走势窗体
    /// </summary>
    public static class SymbolTendencyWindow
    {
        /// <summary>
        /// 显示证券对应的走势窗体 非模态
        /// </summary>
        /// <param name="symbol">证券对象</param>
        /// <param name="window">父窗体</param>
        public static void Show(SymbolBase symbol, Window window = null)
        {
            // A null symbol, or a type with no chart (see GetWindowBase), opens nothing and raises
            // no error.
            if (symbol == null)
                return;
            var ws = GetWindowBase(symbol);
            if (ws != null)
                ws.Show(window, false);
        }

        /// <summary>
        /// 显示证券对应的走势窗体 非模态
        /// </summary>
        /// <param name="symbol">证券对象</param>
        /// <param name="cb">父窗体</param>
        public static void Show(SymbolBase symbol, ControlBase cb = null)
        {
            if (symbol == null)
                return;
            var ws = GetWindowBase(symbol);
            if (ws != null)
                ws.Show(cb, false);
        }

        /// <summary>
        /// 获取证券走势窗体
        /// </summary>
        /// <param name="symbol">证券对象</param>
        /// <returns>走势窗体</returns>
        private static WindowBase GetWindowBase(SymbolBase symbol)
        {
            // Only Future, Index, Stock and Option map to a chart key; any other type returns
            // null and the callers skip showing.
            WindowBase win = null;
            if (symbol.SymbolType == SymbolType.Future)
            {
                // The chart window is created by key from the symbol's ServerCode, so each symbol
                // type needs its own Relation key.
                win = WindowManager.WindowCreator.CreateWindowByKey(Relation.MKTFutureTendencyChart, symbol.ServerCode, false);
            }
            else if (symbol.SymbolType == SymbolType.Index)
            {
                win = WindowManager.WindowCreator.CreateWindowByKey(Relation.MKTIndexTendencyChart, symbol.ServerCode, false);
            }
            else if (symbol.SymbolType == SymbolType.Stock)
            {
                win = WindowManager.WindowCreator.CreateWindowByKey(Relation.MKTStockTendencyChart, symbol.ServerCode, false);
            }
            else if (symbol.SymbolType == SymbolType.Option)
            {
                win = WindowManager.WindowCreator.CreateWindowByKey(Relation.MKTOptionTendencyChart, symbol.ServerCode, false);
            }
            return win;
        }
    }
}
