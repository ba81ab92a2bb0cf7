/*
 * Values are set once by the internal constructor and exposed through properties with private
 * setters, so only this class can change them after creation.
 */
namespace Cubic.MarketMonitorWindow
{
    /// <summary> 描述在商品目录树中的一个商品代码实体 </summary>
    internal class StockCatalog
    {
        internal StockCatalog(string exchid, string symbolID, int plateID)
        {
            ExchangeID = exchid;
            SymbolID = symbolID;
            PlateID = plateID;
        }

        public string ExchangeID { get; private set; }

        public string SymbolID { get; private set; }

        public int PlateID { get; private set; }
    }
}
