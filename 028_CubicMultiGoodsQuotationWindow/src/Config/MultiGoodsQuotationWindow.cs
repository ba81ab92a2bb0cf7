using System.Collections.Generic;
using QuadeRia.Common.Utils;

namespace Cubic.MultiGoodsQuotationWindow.Config
{
    /// <summary>
    /// The symbols of the multi-goods quotation grid, in grid order (user config).
    /// </summary>
    public class MultiGoodsQuotationWindow : ConfigNode
    {
        public GoodsNode Goods { get; set; } = new GoodsNode();
    }

    public class GoodsNode : ConfigNode
    {
        public List<SymbolInfo> Node { get; set; } = new List<SymbolInfo>();
    }

    public class SymbolInfo : ConfigNode
    {
        public string SymbolID { get; set; }

        public int GoodsType { get; set; }
    }
}
