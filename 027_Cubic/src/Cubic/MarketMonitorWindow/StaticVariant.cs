/*
 * Builds in-memory lookups of plates and their member stocks from PlateParam.PlateDetails and
 * answers queries against them. A single instance comes from GetInstance, and its constructor runs
 * Initializer, which clears and refills two static dictionaries. The plate index maps a plate id
 * to its catalog. The stock index maps exchange id, then symbol id, then plate id to a
 * StockCatalog, so one stock can sit under several plates. Because the dictionaries are static,
 * the public static properties and every caller share them.
 */
using System.Collections.Generic;
using Cubic.Quotation;

namespace Cubic.MarketMonitorWindow
{
    internal class StaticVariant
    {
        private const int DefaultPlateID = 99999;
        private const string DefaultPlateName = "其它";
        private static StaticVariant _instance = null;
        /// <summary>
        /// Keyed by plate id; a later plate with the same id overwrites the earlier one.
        /// </summary>
        private static Dictionary<int, PlateCatalog> _plateCatalogs = new Dictionary<int, PlateCatalog>();
        private static Dictionary<string, Dictionary<string, Dictionary<int, StockCatalog>>> _stockCatalogs = new Dictionary<string, Dictionary<string, Dictionary<int, StockCatalog>>>();
        public List<string> Markets { get; set; }

        private StaticVariant()
        {
            Markets = new List<string> { "0", "1", "2", "3" };

            // The first GetInstance call therefore fills the static dictionaries.
            Initializer();
        }

        public static StaticVariant GetInstance()
        {
            if (_instance == null)
            {
                _instance = new StaticVariant();
            }
            return _instance;
        }

        public bool IsInitizlized()
        {
            // False until both indexes hold at least one entry, for example when
            // PlateParam.PlateDetails is empty.
            return _plateCatalogs.Count > 0 && _stockCatalogs.Count > 0;
        }

        public PlateCatalog GetPlateCatalog(int PlateID)
        {
            if (_plateCatalogs.ContainsKey(PlateID))
            {
                return _plateCatalogs[PlateID];
            }
            return null;
        }

        /// <summary>
        /// Returns null for null or empty input, and also when no key matches a known plate.
        /// Otherwise it groups the stock's plates by catalog name.
        /// </summary>
        public Dictionary<string, PlateCatalog> GetPlateCatalog(Dictionary<int, StockCatalog> stockCatalogs)
        {
            if (stockCatalogs == null || stockCatalogs.Count == 0)
            {
                return null;
            }
            Dictionary<string, PlateCatalog> dic = null;
            foreach (int key in stockCatalogs.Keys)
            {
                if (_plateCatalogs.ContainsKey(key))
                {
                    if (dic == null)
                    {
                        dic = new Dictionary<string, PlateCatalog>();
                    }
                    // Only the first plate met under a catalog name is kept. For keys {5, 7} whose
                    // plates share one CatalogName, the result has a single entry.
                    if (!dic.ContainsKey(_plateCatalogs[key].CatalogName))
                    {
                        dic[_plateCatalogs[key].CatalogName] = _plateCatalogs[key];
                    }
                }
            }
            return dic;
        }

        public bool IsExistCatalogName(string CatalogName)
        {
            if (string.IsNullOrEmpty(CatalogName))
            {
                return false;
            }
            foreach (PlateCatalog plateCatalog in _plateCatalogs.Values)
            {
                // string.Equals compares ordinally and is case-sensitive.
                if (plateCatalog.CatalogName.Equals(CatalogName))
                    return true;
            }
            return false;
        }

        public string GetPlateName(int PlateID)
        {
            // An unknown id falls back to DefaultPlateName rather than null.
            PlateCatalog catalog = GetPlateCatalog(PlateID);
            if (catalog != null)
            {
                return catalog.PlateName;
            }
            return DefaultPlateName;
        }

        /// <summary>
        /// Gives the plate-id map for one stock, or null when the exchange or symbol is absent. A
        /// null argument makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public Dictionary<int, StockCatalog> GetStockCatalog(string ExchId, string SymbolId)
        {
            if (!_stockCatalogs.ContainsKey(ExchId))
            {
                return null;
            }
            if (!_stockCatalogs[ExchId].ContainsKey(SymbolId))
            {
                return null;
            }
            return _stockCatalogs[ExchId][SymbolId];
        }

        public static Dictionary<int, PlateCatalog> PlateCatalogs
        {
            get { return _plateCatalogs; }
            // Assigning here replaces the dictionary for all callers. A later Initializer call
            // clears and refills whichever dictionary is then assigned.
            set { _plateCatalogs = value; }
        }

        public static Dictionary<string, Dictionary<string, Dictionary<int, StockCatalog>>> StockCatalogs
        {
            get { return _stockCatalogs; }
            set { _stockCatalogs = value; }
        }

        public void Initializer()
        {
            // Clearing first means a rerun rebuilds from scratch instead of merging with old
            // entries.
            _plateCatalogs.Clear();
            _stockCatalogs.Clear();
            PlateCatalog plateCatalog;
            StockCatalog stockCatalog;

            foreach (KeyValuePair<string, Dictionary<PlateInfo, List<PlateDetail>>> category in PlateParam.PlateDetails)
            {
                foreach (KeyValuePair<PlateInfo, List<PlateDetail>> plate in category.Value)
                {
                    // The category key becomes the catalog name, so every plate in one category
                    // shares that name.
                    plateCatalog = new PlateCatalog(plate.Key.PlateId, plate.Key.PlateName, category.Key);
                    _plateCatalogs[plateCatalog.PlateID] = plateCatalog;

                    foreach (PlateDetail detail in plate.Value)
                    {
                        // ExchId is turned into a string to match the string keys of the outer
                        // level.
                        stockCatalog = new StockCatalog(detail.ExchId.ToString(), detail.StockId, detail.PlateId);
                        if (!_stockCatalogs.ContainsKey(stockCatalog.ExchangeID))
                        {
                            _stockCatalogs[stockCatalog.ExchangeID] = new Dictionary<string, Dictionary<int, StockCatalog>>();
                        }
                        if (!_stockCatalogs[stockCatalog.ExchangeID].ContainsKey(stockCatalog.SymbolID))
                        {
                            _stockCatalogs[stockCatalog.ExchangeID][stockCatalog.SymbolID] = new Dictionary<int, StockCatalog>();
                        }
                        // A stock listed in plates 3 and 8 gets two entries under one symbol, and
                        // a repeated plate id overwrites the earlier entry.
                        _stockCatalogs[stockCatalog.ExchangeID][stockCatalog.SymbolID][stockCatalog.PlateID] = stockCatalog;
                    }
                }
            }
        }
    }
}
