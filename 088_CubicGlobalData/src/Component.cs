/*
 * Holds a fixed, read-only catalog of component descriptors, each pairing a display name with an
 * assembly file name, a fully qualified type name and two single-character codes. The table is
 * built once in a static list when the type is first used, and callers reach it only through
 * Items. Items hands out a fresh copy of the list, and the private constructor and private setters
 * keep the entries themselves from being changed outside the class.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cubic.GlobalData
{
    /// <summary>
    /// 组件类型
    /// </summary>
    public sealed class Component
    {
        /// <summary>
        /// Each read calls ToList, so it allocates a new list in the table's declared order.
        /// Adding, removing or reordering items in the returned list leaves the shared catalog
        /// unchanged. The Component objects in the copy are the same shared instances, but their
        /// setters are private, so callers cannot alter them.
        /// </summary>
        public static List<Component> Items { get { return items.ToList(); } }

        /// <summary>
        /// There are 25 entries. Every entry uses 'Q' or 'T' for OperateType and 'S' or 'F' for
        /// SymbolType. Neither Name nor Class is unique. The two 自选股行情 entries share a name and a
        /// class and differ only in SymbolType. StockSimpleOrder, FutureSimpleOrder,
        /// SymbolTicksComponent and StockSubPriceComponent each appear twice. A lookup by one field
        /// can therefore match more than one entry, so callers must decide which match to use, for
        /// example by also filtering on SymbolType.
        /// </summary>
        static readonly List<Component> items = new List<Component>
        {
            new Component { Name = "指数走势图", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.IndexTickChart", OperateType = 'Q', SymbolType = 'S' },
            new Component { Name = "个股走势图", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.StockTickChart", OperateType = 'Q', SymbolType = 'S' },
            new Component { Name = "期货走势图", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.DiyFutureTickChart", OperateType = 'Q', SymbolType = 'F' },
            new Component { Name = "个股行情", Binary = "Cubic.QuotationComponents.dll", Class = "Cubic.QuotationComponents.QuotationMultiList", OperateType = 'Q', SymbolType = 'S' },
            new Component { Name = "证券简易下单", Binary = "Cubic.TradeComponents.dll", Class = "Cubic.TradeComponents.StockSimpleOrder", OperateType = 'T', SymbolType = 'S' },
            new Component { Name = "证券简易下单(横向)", Binary = "Cubic.TradeComponents.dll", Class = "Cubic.TradeComponents.StockSimpleOrder", OperateType = 'T', SymbolType = 'S' },
            new Component { Name = "个股交易查询", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.StockTradeInquire", OperateType = 'T', SymbolType = 'S' },
            new Component { Name = "期货交易查询", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.FutureTradeInquire", OperateType = 'T', SymbolType = 'F' },
            new Component { Name = "自选股行情", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.SelfStockQuotation", OperateType = 'Q', SymbolType = 'S' },
            new Component { Name = "自选股行情", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.SelfStockQuotation", OperateType = 'Q', SymbolType = 'F' },
           new Component { Name = "个股五档", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.StockBS5", OperateType = 'Q', SymbolType = 'S' },
            new Component { Name = "个股分时", Binary = "Cubic.QuotationComponents.dll", Class = "Cubic.QuotationComponents.SymbolTicksComponent", OperateType = 'Q', SymbolType = 'S' },
            new Component { Name = "个股价量", Binary = "Cubic.QuotationComponents.dll", Class = "Cubic.QuotationComponents.StockSubPriceComponent", OperateType = 'Q', SymbolType = 'S' },
           new Component { Name = "期货五档", Binary = "Cubic.QuotationComponents.dll", Class = "Cubic.QuotationComponents.FutureSymbolBS5", OperateType = 'Q', SymbolType = 'F' },
            new Component { Name = "期货分时", Binary = "Cubic.QuotationComponents.dll", Class = "Cubic.QuotationComponents.SymbolTicksComponent", OperateType = 'Q', SymbolType = 'F' },
            new Component { Name = "期货价量", Binary = "Cubic.QuotationComponents.dll", Class = "Cubic.QuotationComponents.StockSubPriceComponent", OperateType = 'Q', SymbolType = 'F' },
            new Component { Name = "期货简易下单", Binary = "Cubic.TradeComponents.dll", Class = "Cubic.TradeComponents.FutureSimpleOrder", OperateType = 'T', SymbolType = 'F' },
            new Component { Name = "期货简易下单(横向)", Binary = "Cubic.TradeComponents.dll", Class = "Cubic.TradeComponents.FutureSimpleOrder", OperateType = 'T', SymbolType = 'F' },
            new Component { Name = "在线消息", Binary = "Cubic.OnLineMessServer.dll", Class = "Cubic.OnLineMessServer.OnlineMessageView", OperateType = 'Q', SymbolType = 'S' },
            new Component { Name = "中金所期货行情", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.ZJSFutureQuotation", OperateType = 'Q', SymbolType = 'F' },
            new Component { Name = "上海期货行情", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.SHFutureQuotation", OperateType = 'Q', SymbolType = 'F' },
            new Component { Name = "郑州期货行情", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.ZZFutureQuotation", OperateType = 'Q', SymbolType = 'F' },
            new Component { Name = "大连期货行情", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.DLFutureQuotation", OperateType = 'Q', SymbolType = 'F' },
            new Component { Name = "持仓股", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.StockTreasury", OperateType = 'Q', SymbolType = 'S' },
            new Component { Name = "持仓合约", Binary = "Cubic.DiyComponents.dll", Class = "Cubic.DiyComponents.FutureTreasury", OperateType = 'Q', SymbolType = 'F' },
        };

        /// <summary>
        /// Because the constructor is private, only this class's static initializer can create
        /// instances. The catalog therefore cannot be extended from outside. Adding a component
        /// means adding an entry to the list above.
        /// </summary>
        private Component() { }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 二进制文件
        /// </summary>
        public string Binary { get; private set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string Class { get; private set; }
        /// <summary>
        /// 功能
        /// </summary>
        public char OperateType { get; private set; }
        /// <summary>
        /// 品种
        /// </summary>
        public char SymbolType { get; private set; }
    }
}
