/*
 * Aggregates traded quantity and amount for stock symbols into summaries per market and catalog,
 * and per market, catalog and plate ID, then rolls the catalog summaries into one colored outline
 * row per catalog name. The constructor builds the full key structure once from StaticVariant's
 * markets and plate catalogs, so later passes only fill existing entries. AnalyseMarketData stores
 * the symbol set, calls Reset on every summary item, adds each qualifying symbol to every catalog
 * and plate entry of its market, and finally rebuilds the outline rows. GetCatalogSummary merges
 * one catalog's summaries across several markets, and IsNeedRefresh is a lock-guarded flag for
 * callers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Media;

// ReSharper disable RedundantExtendsListEntry

namespace Cubic.MarketMonitorWindow
{
    internal class DataAnalyser
    {
        public bool IsNeedRefresh
        {
            // Uses the lockTaken overload of Monitor.Enter, so the finally block releases the lock
            // only if it was actually acquired.
            get
            {
                var tmpLock = false;
                bool result;
                try
                {
                    Monitor.Enter(_needRefreshLocker, ref tmpLock);
                    result = _isNeedRefresh;
                }
                finally
                {
                    if (tmpLock) Monitor.Exit(_needRefreshLocker);
                }
                return result;
            }
            set
            {
                var tmpLock = false;

                try
                {
                    Monitor.Enter(_needRefreshLocker, ref tmpLock);
                    _isNeedRefresh = value;
                }
                finally
                {
                    if (tmpLock) Monitor.Exit(_needRefreshLocker);
                }
            }
        }

        /// <summary>
        /// Holds the dictionary passed to the latest AnalyseMarketData call; it stays null until
        /// that method has run.
        /// </summary>
        public ConcurrentDictionary<string, SymbolDetail> Symbols { get; private set; }

        /// <summary>
        /// Keyed by market code, then by catalog name; entries are created in the constructor and
        /// never removed.
        /// </summary>
        public ConcurrentDictionary<string, Dictionary<string, SummaryItem>> CatalogSummaries { get; private set; }

        /// <summary>
        /// Keyed by market code, then catalog name, then plate ID, with the same fixed key set as
        /// CatalogSummaries.
        /// </summary>
        public ConcurrentDictionary<string, Dictionary<string, Dictionary<int, SummaryItem>>> PlateSummaries { get; private set; }

        public ConcurrentDictionary<string, CatalogOutlineInfo> CatalogOutlineInfos { get; private set; }

        public const string MarketCode_SHA = "0";
        public const string MarketName_SHA = "沪A";

        public const string MarketCode_SZA = "1";
        public const string MarketName_SZA = "深A";
        
        private readonly StaticVariant _staticVariant;

        static DataAnalyser _instance;

        private object _needRefreshLocker = new object();

        public static readonly object LockObject = new object();
        public static readonly AutoResetEvent AutoResetEvent = new AutoResetEvent(true);

        /// <summary>
        /// Twenty brushes handed out in order to outline rows; the twenty-first and later catalogs
        /// get black.
        /// </summary>
        private readonly SolidColorBrush[] MyCatalogBrushs = new SolidColorBrush[]
                                                                 {
                                                                     Brushes.Red, Brushes.Green, Brushes.Blue, Brushes.Yellow, Brushes.Gray,
                                                                     Brushes.DarkRed, Brushes.DarkGreen, Brushes.DarkBlue, Brushes.DarkGray,
                                                                     Brushes.DarkCyan, Brushes.DarkOrange,
                                                                     Brushes.LightYellow, Brushes.LightGreen, Brushes.LightGray, Brushes.LightCyan,Brushes.LightPink,Brushes.LightSkyBlue,Brushes.LightSeaGreen,Brushes.LightSalmon,Brushes.LightCoral
                                                                 };
        /// <summary>
        /// Requires StaticVariant and both of its catalog tables to be set up beforehand; otherwise
        /// construction throws and no instance is created.
        /// </summary>
        public DataAnalyser()
        {
            _staticVariant = StaticVariant.GetInstance();
            if (_staticVariant == null ||
                StaticVariant.PlateCatalogs == null ||
                StaticVariant.StockCatalogs == null)
            {
                throw new ArgumentNullException("静态变量没有初始化");
            }

            CatalogSummaries = new ConcurrentDictionary<string, Dictionary<string, SummaryItem>>();
            PlateSummaries = new ConcurrentDictionary<string, Dictionary<string, Dictionary<int, SummaryItem>>>();
            // Must run after both dictionaries are assigned, because it fills them.
            ConstructSummaryDataStruct();

            CatalogOutlineInfos = new ConcurrentDictionary<string, CatalogOutlineInfo>();
        }

        /// <summary>
        /// Starts true, so the first reader of IsNeedRefresh sees that a refresh is pending.
        /// </summary>
        private bool _isNeedRefresh = true;

        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static DataAnalyser GetInstance()
        {
            return _instance ?? (_instance = new DataAnalyser());
        }

        public void AnalyseMarketData(ConcurrentDictionary<string, SymbolDetail> symbols)
        {
            Symbols = symbols;
            // Reset must come before summing because the later steps add to each item's running
            // totals and skip codes already present in an item.
            Reset();
            SummaryAllPlates();
        }

        /// <summary>
        /// 数据清零
        /// </summary>
        private void Reset()
        {
            // Walks the existing key structure only; no entries are added or removed here.
            foreach (var market in CatalogSummaries.Keys)
            {
                foreach (var catalogName in CatalogSummaries[market].Keys)
                {
                    CatalogSummaries[market][catalogName].Reset();
                }
            }
            foreach (var market in PlateSummaries.Keys)
            {
                foreach (var catalogName in PlateSummaries[market].Keys)
                {
                    foreach (var plateId in PlateSummaries[market][catalogName].Keys)
                    {
                        PlateSummaries[market][catalogName][plateId].Reset();
                    }
                }
            }
        }

        //构建数据结构
        private void ConstructSummaryDataStruct()
        {
            // Each check keeps already present entries, so several plate catalogs sharing a
            // catalog name map to one catalog item but get a separate plate item per PlateID.
            foreach (var market in _staticVariant.Markets)
            {
                if (!CatalogSummaries.ContainsKey(market))
                {
                    CatalogSummaries[market] = new Dictionary<string, SummaryItem>();
                }
                if (!PlateSummaries.ContainsKey(market))
                {
                    PlateSummaries[market] = new Dictionary<string, Dictionary<int, SummaryItem>>();
                }

                foreach (var plateCatalog in StaticVariant.PlateCatalogs.Values)
                {
                    if (!CatalogSummaries[market].ContainsKey(plateCatalog.CatalogName))
                    {
                        CatalogSummaries[market][plateCatalog.CatalogName] = new SummaryItem();
                    }

                    if (!PlateSummaries[market].ContainsKey(plateCatalog.CatalogName))
                    {
                        PlateSummaries[market][plateCatalog.CatalogName] = new Dictionary<int, SummaryItem>();
                    }

                    if (!PlateSummaries[market][plateCatalog.CatalogName].ContainsKey(plateCatalog.PlateID))
                    {
                        PlateSummaries[market][plateCatalog.CatalogName][plateCatalog.PlateID] = new SummaryItem();
                    }
                }
            }
        }

        //统计所有板块
        private void SummaryAllPlates()
        {
            // Symbols whose ExchId is "2" or "3" are skipped entirely and show up in no summary.
            foreach (var symbolDetail in Symbols.Values.Where(x => x.ExchId != "2" && x.ExchId != "3")) //只统计沪深A股
            {
                //Symbol支持的板块
                var stockCatalog = _staticVariant.GetStockCatalog(symbolDetail.ExchId, symbolDetail.Code);
                //Symbol归属的板块
                var plateCatalogs = _staticVariant.GetPlateCatalog(stockCatalog);

                // The stock catalogs are passed as well as the plate catalogs, because the
                // plate-level totals need both.
                SummarySingleSymbol(plateCatalogs, stockCatalog, symbolDetail);
            }
            //更新合计行
            RefreshCatalogOutlineInfos();
        }

        public void RefreshCatalogOutlineInfos()
        {
            // The outline rows are rebuilt from scratch on each call, because the totals below use
            // += and would otherwise keep growing.
            CatalogOutlineInfos.Clear();

            // The color index moves only when a new catalog name is first seen, so colors follow
            // the order of first appearance across the markets.
            var i = 0;
            foreach (var market in CatalogSummaries.Keys)
            {
                foreach (var catalogName in CatalogSummaries[market].Keys)
                {
                    var summaryItem = CatalogSummaries[market][catalogName];
                    // The two whole-market catalog names are kept even when they have no symbols;
                    // every other catalog with an empty Symbols set gets no row.
                    if (catalogName != "沪A全市" && catalogName != "深A全市")
                    {
                        if (summaryItem.Symbols.Count == 0)
                            continue;
                    }
                    CatalogOutlineInfo catalogInfo;
                    // Rows are keyed by catalog name alone, so a catalog that exists in both
                    // markets yields one row whose totals are the sum of the two markets.
                    if (!CatalogOutlineInfos.TryGetValue(catalogName, out catalogInfo))
                    {
                        catalogInfo = new CatalogOutlineInfo();
                        catalogInfo.CatalogColor = i < MyCatalogBrushs.Length ? MyCatalogBrushs[i++] : Brushes.Black;
                        CatalogOutlineInfos[catalogName] = catalogInfo;
                    }
                    if (catalogInfo == null)
                        continue;
                    catalogInfo.CatalogName = catalogName;
                    // The totals are added rather than assigned so that the second market's
                    // numbers add to the first's for a shared catalog name.
                    catalogInfo.TotalSymbols += summaryItem.Symbols.Count;
                    catalogInfo.TotalKnockQty += summaryItem.TotalKnockQty;
                    catalogInfo.TotalKnockAmt += summaryItem.TotalKnockAmt;

                    catalogInfo.TotalOtherSymbols += summaryItem.OtherSymbols.Count;
                    catalogInfo.TotalOtherKnockQty += summaryItem.TotalOtherKnockQty;
                    catalogInfo.TotalOtherKnockAmt += summaryItem.TotalOtherKnockAmt;
                }
            }
        }

        //统计单只股票
        private void SummarySingleSymbol(Dictionary<string, PlateCatalog> PlateCatalogs, Dictionary<int, StockCatalog> StockCatalogs, SymbolDetail Symbol)
        {
            // ExchId doubles as the market key; a symbol whose ExchId is empty, or is not a key of
            // a dictionary below, is not counted in that dictionary.
            var market = Symbol.ExchId;
            if (string.IsNullOrEmpty(market)) return;
            //统计板块
            if (CatalogSummaries.ContainsKey(market))
            {
                var keys = CatalogSummaries[market].Keys;
                // Every catalog of the market gets the symbol: in Symbols when the symbol's plate
                // catalogs include that catalog name, otherwise in OtherSymbols.
                foreach (var catalogName in keys)
                {
                    var summaryItem = CatalogSummaries[market][catalogName];

                    if (PlateCatalogs != null && PlateCatalogs.ContainsKey(catalogName))
                    {
                        // The ContainsKey check stops a code that is already present from adding
                        // its quantity and amount to the totals a second time.
                        if (!summaryItem.Symbols.ContainsKey(Symbol.Code))
                        {
                            summaryItem.Symbols[Symbol.Code] = Symbol;
                            summaryItem.TotalKnockQty += Symbol.TotalKnockQty;
                            summaryItem.TotalKnockAmt += Symbol.TotalKnockAmt;
                        }
                    }
                    else
                    {
                        if (!summaryItem.OtherSymbols.ContainsKey(Symbol.Code))
                        {
                            summaryItem.OtherSymbols[Symbol.Code] = Symbol;
                            summaryItem.TotalOtherKnockQty += Symbol.TotalKnockQty;
                            summaryItem.TotalOtherKnockAmt += Symbol.TotalKnockAmt;
                        }
                    }
                }
            }

            //统计板块分类
            if (PlateSummaries.ContainsKey(market))
            {
                var keys = PlateSummaries[market].Keys;
                foreach (var catalogName in keys)
                {
                    var plateIds = PlateSummaries[market][catalogName].Keys;
                    foreach (var plateId in plateIds)
                    {
                        var summaryItem = PlateSummaries[market][catalogName][plateId];

                        // A plate counts the symbol only when the symbol's stock catalogs contain
                        // that plate ID and its plate catalogs contain the catalog name; a match
                        // on only one of the two still puts the symbol under OtherSymbols.
                        if (StockCatalogs != null && StockCatalogs.ContainsKey(plateId) &&
                            PlateCatalogs != null && PlateCatalogs.ContainsKey(catalogName))
                        {
                            if (!summaryItem.Symbols.ContainsKey(Symbol.Code))
                            {
                                summaryItem.Symbols[Symbol.Code] = Symbol;
                                summaryItem.TotalKnockQty += Symbol.TotalKnockQty;
                                summaryItem.TotalKnockAmt += Symbol.TotalKnockAmt;
                            }
                        }
                        else
                        {
                            if (!summaryItem.OtherSymbols.ContainsKey(Symbol.Code))
                            {
                                summaryItem.OtherSymbols[Symbol.Code] = Symbol;
                                summaryItem.TotalOtherKnockQty += Symbol.TotalKnockQty;
                                summaryItem.TotalOtherKnockAmt += Symbol.TotalKnockAmt;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 资金计算的和，只计算非版块的
        /// </summary>
        /// <param name="markets"></param>
        /// <param name="catalogName"></param>
        /// <returns></returns>
        public SummaryItem GetCatalogSummary(string markets, string catalogName)
        {
            if (string.IsNullOrEmpty(markets))
                return null;

            if (string.IsNullOrEmpty(catalogName))
                return null;

            SummaryItem result = null;
            // The markets string may list several codes with any of these separators, e.g. "0|1"
            // gives "0" and "1"; empty pieces from doubled separators simply match no key.
            var marketKeys = markets.Split(new char[] { '|', '^', ',', ';', ' ' });
            foreach (var market in marketKeys)
            {
                // Markets or catalog names that have no entry are skipped without error; if none
                // match, the method returns null.
                if (CatalogSummaries.ContainsKey(market) && CatalogSummaries[market].ContainsKey(catalogName))
                {
                    var item = CatalogSummaries[market][catalogName];
                    if (result == null)
                    {
                        // The first match is cloned, and later matches are passed to Append on
                        // that clone rather than on the item stored in CatalogSummaries, e.g. for
                        // "0,1" the result is the clone of market "0"'s item with market "1"'s
                        // item appended.
                        result = item.Clone() as SummaryItem;
                    }
                    else
                    {
                        result.Append(item);
                    }
                }

            }
            return result;
        }
    }
}
