using System.Collections.Generic;
using QuadeRia.Common.Config;
using QuadeRia.Common.Utils;

namespace Cubic.MultiGoodsQuotationWindow.Config
{
    /// <summary>
    /// The symbols of the multi-goods quotation grid, in grid order (user config; a window node, the
    /// kind UserConfig.Save keeps).
    /// </summary>
    public class MultiGoodsQuotationWindow : WindowNode
    {
        public GoodsNode Goods { get; set; } = new GoodsNode();
    }

    // Written and read back under the name of the property that holds it.
    [NodeName("Goods")]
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
