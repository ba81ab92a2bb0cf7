/*
 * Keeps the process-wide quotation state for the client: it builds the markets the user is
 * granted, keeps a sorted flat list of all their symbols, loads the user's self-selected stock
 * groups from the server, and answers symbol lookups, fuzzy searches, latest-price requests and
 * trade-day questions. Initialize sets up the shared database pool, the trade-day calendars and
 * the market-to-exchange map, and CreateQuotationCenter then replaces the single instance in
 * QuotCenter. The constructor starts an asynchronous build: one background job per granted market,
 * followed by a rebuild of the symbol list and a reload of self-stock groups once the parent job
 * finishes. Market state lives in KeyMarkets under MarketLock. The flat symbol list has its own
 * lock, and the self-stock change handler is static and reaches the instance through QuotCenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Database;

using Protocol;
using Cubic.Connection;
using NorraBex;

using Cubic.Quotation.Helper;

using Cubic.GlobalInfo;
using Cubic.GlobalInfo.EntityClass;

using System.IO;

using System.Collections.ObjectModel;

using System.Collections.Specialized;

using QUABETRO;

namespace Cubic.Quotation
{
    /// <summary>
    /// 行情中心, 实现聚合市场,聚合合约的交易
    /// </summary>
    /// 
    public class QuotationCenter : IDisposable
    {
        /// <summary>
        /// Calendar packages keyed by exchange id, filled by Initialize and shared by every
        /// instance; an exchange with no entry is answered by the plain weekday rule in IsTradeDay
        /// and GetTradeDayCount.
        /// </summary>
        static readonly Dictionary<char, TradeDay.TradeDayPackage> TradeDays = new Dictionary<char, TradeDay.TradeDayPackage>();
        /// <summary>
        /// Set once by the static constructor to a Quotation folder under the application data
        /// path; the K-line proxy of each instance reads from it.
        /// </summary>
        static string DataPath;
        /// <summary>
        /// Maps a market code to its exchange id characters; market_MarketStatusChangedEvent uses
        /// it to build the '^'-joined id string for a market whose status changed.
        /// </summary>
        static Dictionary<string, List<char>> dictMarketExchIds = new Dictionary<string, List<char>>();
        /// <summary>
        /// Starts equal to DataPath, and Initialize replaces it with the full path of a non-empty
        /// folder argument; the quotation database file is created here.
        /// </summary>
        static string CommDBFolder = "";

        /// <summary>
        /// Backing field for OptionSetting, created on first read.
        /// </summary>
        private OptionSetting optionSetting;
        /// <summary>
        /// The current instance; CreateQuotationCenter replaces it, and the static self-stock
        /// handler reads SelfStock through it.
        /// </summary>
        public static QuotationCenter QuotCenter { get; private set; }

        /// <summary>
        /// Created by Initialize and disposed and set to null by Uninitialize, so it is null before
        /// the first Initialize and after any Uninitialize.
        /// </summary>
        internal static DBConnectionPool ConnectionPool { get; private set; }


        /// <summary>
        /// Runs before any static member is used, so DataPath and the default CommDBFolder exist
        /// before Initialize or the instance constructor reads them.
        /// </summary>
        static QuotationCenter()
        {
            DataPath = Path.Combine(GlobalContext.AppDataPath, "Quotation");

            CommDBFolder = DataPath;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="folderPath">数据库路径</param>
        public static void Initialize(string folderPath = "")
        {
            // An empty or null argument keeps the previous folder, which is DataPath unless an
            // earlier call changed it.
            if (!string.IsNullOrEmpty(folderPath)) {
                CommDBFolder = Path.GetFullPath(folderPath);
            }

            // Creates the folder if it is absent, so the database file below can be opened in it;
            // an existing folder is left as it is.
            Directory.CreateDirectory(CommDBFolder);
            // The database always lives in a file named quotation.db inside the chosen folder.
            string conn = Path.Combine(CommDBFolder, "quotation.db");
            // The pool is built through DBHelper with QuotationDBUpdater as its type argument.
            ConnectionPool = DBHelper.CreateDBConnectionPool<QuotationDBUpdater>(conn, 1, null);

            // Each configured calendar file is resolved against the execution path; a file that
            // fails to load is skipped silently, and that exchange then uses the weekday rule. A
            // later entry with the same exchange id overwrites an earlier one.
            foreach (var item in GlobalContext.TradeDays) {
                try {
                    var tdp = TradeDay.TradeDayPackage.CreateTradeDayPackage(Path.GetFullPath(Path.Combine(GlobalContext.ExecutionPath, item.FilePath)));
                    TradeDays[item.ExchID] = tdp;
                } catch { }
            }

            // Filled only while empty, so repeated Initialize calls do not hit the
            // ArgumentException that Dictionary.Add raises for a duplicate key.
            if (dictMarketExchIds.Count == 0) {
                dictMarketExchIds.Add("QFF", new List<char>() { 'F' });
                dictMarketExchIds.Add("QSF", new List<char>() { 'S' });
                dictMarketExchIds.Add("QDF", new List<char>() { 'D' });
                dictMarketExchIds.Add("QZF", new List<char>() { 'Z' });
                dictMarketExchIds.Add("QOF", new List<char>() { 'X' });
            }
        }

        /// <summary>
        /// A second call finds the pool already null and does nothing.
        /// </summary>
        public static void Uninitialize()
        {
            if (ConnectionPool != null) {
                ConnectionPool.Dispose();
                ConnectionPool = null;
            }
        }
        /// <summary>
        /// 创建行情中心
        /// </summary>
        /// <param name="authCode">授权码</param>
        public static void CreateQuotationCenter(string authCode)
        {
            // The previous instance's Dispose detaches its SelfStock handler before the static
            // reference moves to the new instance.
            if (QuotCenter != null) {
                QuotCenter.Dispose();
            }
            QuotCenter = new QuotationCenter(authCode);
        }

        /// <summary>
        /// 用户交易密码
        /// </summary>
        public string AuthCode { get; private set; }

        /// <summary>
        /// Serves day-line and minute-line data from files under DataPath, looked up by a symbol's
        /// ServerCode.
        /// </summary>
        readonly QHDAP.DataAccessProxy KDataProxy;

        /// <summary>
        /// Rebuilt as a whole by UpdateAllSymbol, sorted by Code; every read and write holds the
        /// list's SyncRoot.
        /// </summary>
        List<SymbolBase> allSymbols = new List<SymbolBase>();
        /// <summary>
        /// 全部合约
        /// </summary>
        public List<SymbolBase> AllSymbols
        {
            // Returns a copy taken under the lock, so callers can enumerate it while a rebuild
            // replaces the contents.
            get { lock (((System.Collections.ICollection)allSymbols).SyncRoot) { return allSymbols.ToList(); } }
        }

        /// <summary>
        /// 公用集合
        /// </summary>
        List<ETFSymbol> _ETFSymbols = new List<ETFSymbol>();
        /// <summary>
        /// ETF合约
        /// </summary>
        public IEnumerable<ETFSymbol> ETFSymbols
        {
            get
            {
                // Uses the first CNSMarket met in the dictionary's enumeration. The market's list
                // is copied under a lock on that list, and the shared fallback list is used only
                // when no such market is loaded.
                CNSMarket market = null;
                lock (MarketLock) {
                    market = KeyMarkets.Values.FirstOrDefault(x => x is CNSMarket) as CNSMarket;
                }
                if (market != null) {
                    lock (market.ETFSymbols) {
                        return market.ETFSymbols.ToList();
                    }
                } else {
                    return _ETFSymbols;
                }
            }
        }

        /// <summary>
        /// 过户价格信息集合
        /// </summary>
        List<TransferSymbol> _TransferSymbols = new List<TransferSymbol>();
        /// <summary>
        /// 过户
        /// </summary>
        public IEnumerable<TransferSymbol> TransferSymbols
        {
            get
            {
                CNSMarket market = null;
                lock (MarketLock) {
                    // Same pattern as ETFSymbols, except the market must also have code QNQ; any
                    // other CNSMarket falls through to the fallback list.
                    market = KeyMarkets.Values.FirstOrDefault(x => x is CNSMarket && x.Code == "QNQ") as CNSMarket;
                }
                if (market != null) {
                    lock (market.TransferSymbols) {
                        return market.TransferSymbols.ToList();
                    }
                } else {
                    return _TransferSymbols;
                }
            }
        }

        /// <summary>
        /// 组合合约
        /// </summary>
        List<ComboSymbol> comboSymbols = new List<ComboSymbol>();

        /// <summary>
        /// 组合合约
        /// </summary>
        public IEnumerable<ComboSymbol> ComboSymbols
        {
            get
            {
                // Combo symbols come from the market with code QCI. The result is a lazy view over
                // that market's live Symbols values and not a copy, and Cast throws
                // InvalidCastException at enumeration if a value there is not a ComboSymbol.
                ComboMarket cm = this.GetMarket("QCI") as ComboMarket;
                if (cm != null) {
                    return cm.Symbols.Values.Cast<ComboSymbol>();
                }
                return comboSymbols;
            }
        }

        /// <summary>
        /// 期权参数
        /// </summary>
        public OptionSetting OptionSetting
        {
            get
            {
                // Created on first read and returned on every later read.
                if (optionSetting == null) {
                    optionSetting = new OptionSetting();
                }
                return optionSetting;
            }
        }

        /// <summary>
        /// 自选股票
        /// </summary>
        public ObservableCollection<SelfStockGroup> SelfStock { get; private set; }

        /// <summary>
        /// 行情中心的, 构造方法
        /// </summary>
        /// <param name="authCode"></param>
        QuotationCenter(string authCode)
        {
            // The handler is attached before the build starts, so the Clear and Add calls made
            // while loading self-stock groups already run through it.
            SelfStock = new ObservableCollection<SelfStockGroup>();
            SelfStock.CollectionChanged += SelfStock_CollectionChanged;
            this.AuthCode = authCode;

            // The proxy is bound to DataPath and does not depend on the folder chosen in
            // Initialize.
            KDataProxy = new QHDAP.DataAccessProxy(new DirectoryInfo(DataPath));

            // The constructor returns before any market exists; Markets, AllSymbols and the
            // lookups stay empty until the background jobs add markets.
            AsyncBuildMarkets();
        }

        /// <summary>
        /// 市场, 添加市场
        /// </summary>
        readonly object MarketLock = new object();
        /// <summary>
        /// Markets keyed by market code; AddMarket, ClearMarket, Markets and the symbol lookups
        /// take MarketLock around their access.
        /// </summary>
        readonly Dictionary<string, MarketBase> KeyMarkets = new Dictionary<string, MarketBase>();

        #region 新增自选股
        /// <summary>
        /// 新增自选股
        /// </summary>
        /// <param name="groupname"></param>
        public SelfStockGroup AddSelfStockGroup(string groupname)
        {
            // Adding the group raises CollectionChanged, which refreshes the snapshot and the
            // flags of the group's symbols; group names are not checked for duplicates here.
            SelfStockGroup group = new SelfStockGroup();
            group.GroupName = groupname;
            this.SelfStock.Add(group);
            return group;
        }

        /// <summary>
        /// Snapshot of the groups taken after every change other than Reset. A Reset raised by
        /// Clear carries no OldItems, so this snapshot is how the handler finds the groups that
        /// were just removed.
        /// </summary>
        private static ObservableCollection<SelfStockGroup> oldselfstocklist = new ObservableCollection<SelfStockGroup>();
        private static void SelfStock_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //保存之前的自选股
            if (e.Action != NotifyCollectionChangedAction.Reset) {
                // The snapshot is taken after the change has already been applied, so it lists the
                // groups as they now stand.
                oldselfstocklist.Clear();
                foreach (var item in QuotationCenter.QuotCenter.SelfStock) {
                    oldselfstocklist.Add(item);
                }
            }
            // For each removed or replaced group, each of its symbols drops that group from the
            // group list kept for the symbol, and loses IsSelfStockFlag when that list becomes
            // empty.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace) {
                if (e.OldItems != null) {
                    foreach (var item in e.OldItems) {
                        var group = item as SelfStockGroup;
                        if (group != null && group.SymbolList != null) {
                            foreach (var symbol in group.SymbolList) {
                                // The list returned for the symbol is changed in place, so the
                                // removal is seen by later calls for the same symbol.
                                var symboladdedgroups = SelfStockGroup.GetSelfGroupList(symbol);
                                symboladdedgroups.Remove(group);
                                if (symboladdedgroups.Count == 0) {
                                    symbol.IsSelfStockFlag = false;
                                }
                                // The all-group flag is recomputed after the membership list has
                                // changed, whether or not the symbol is still in another group.
                                SelfStockGroup.SetIsInAllGroupFlag(symbol);
                            }
                        }
                    }
                }
            } else if (e.Action == NotifyCollectionChangedAction.Reset) {
                // On Reset, each group that was present before the Clear has its symbol list
                // emptied, and then the snapshot is cleared because none of those groups remain.
                foreach (var item in oldselfstocklist) {
                    item.SymbolList.Clear();
                }
                oldselfstocklist.Clear();
            }
            //修改是否在自选股中
            foreach (var item in QuotationCenter.QuotCenter.SelfStock) {
                // After any kind of change, each symbol still in a group has its all-group flag
                // recomputed, and null groups or groups without a list are skipped.
                if (item != null && item.SymbolList != null) {
                    foreach (var symbol in item.SymbolList) {
                        SelfStockGroup.SetIsInAllGroupFlag(symbol);
                    }
                }
            }
        }
        #endregion
        #region 异步初始化市场
        /// <summary>
        /// Job for the most recent build; each call to AsyncBuildMarkets replaces it and subscribes
        /// a new Finishied handler on the new job.
        /// </summary>
        public AsyncWorker BuildMarketsWorker { get; private set;} 

        /// <summary>
        /// 异步初始化市场信息
        /// </summary>
        public void AsyncBuildMarkets()
        {
            // The parent job clears the current markets and then starts one child job per granted
            // market; each child creates its market through MarketFactory and adds it, and a null
            // market is ignored.
            BuildMarketsWorker = AsyncWorker.CreateChildWork(y => {
                try {
                    ClearMarket();
                    foreach (var mi in GlobalContext.UserContext.GrantMarkets) {
                        // Copying the loop variable into a local gives each child closure its own
                        // market info.
                        var marketInfo = mi;
                        AsyncWorker.CreateChildWork(x => {
                            try {
                                MarketBase mkt = MarketFactory.CreateMarket(marketInfo);
                                // AddMarket uses Dictionary.Add, so a second granted market with
                                // an already-used code throws; that throw is caught below and
                                // logged with the market's name, and the other children carry on.
                                if (mkt != null) AddMarket(mkt);
                            } catch (Exception ex) {
                                LogHelper.LogErrMsg("初始化{0}市场异常, {1}", marketInfo.MarketName, ex.ToString());
                            }
                        }, string.Format("初始化{0}市场", marketInfo.MarketName), 60, true);
                    }
                } catch (Exception ex) {
                    LogHelper.LogErrMsg("获取所有市场证券的基本资料异常 {0}", ex.ToString());
                }
            }, "获取所有市场证券的基本资料", 10, false);
            // Runs when the parent job reports finished: the flat symbol list is rebuilt and the
            // self-stock groups are reloaded from the server. Lookups made here see only the
            // markets added by that time.
            BuildMarketsWorker.Finishied += (d, e) => { 

                UpdateAllSymbol();
                try{
                    // Clear raises a Reset event, and the handler then empties the symbol lists of
                    // the groups that were there before.
                    SelfStock.Clear();
                    //后台获取自选股
                    QRYSelfStockItemsREQ req = new QRYSelfStockItemsREQ();

                    // Asks the query service for the saved self-stock rows with the long timeout;
                    // a null answer or a null group list leaves SelfStock empty until the default
                    // group is added below.
                    QRYSelfStockItemsANS rsp = ConnectionHelper.Request<QRYSelfStockItemsANS>(
                       ConnectionCenter.ConnCenter,
                       (NorraBex.Service)NorraBex.Service.ConstService.Query,
                       req,
                       Timeout.Long);
                    if (rsp != null && rsp.QrySelfStockItemsGroup != null) {
                        foreach (var group in rsp.QrySelfStockItemsGroup) {
                            // Each response row holds one group name and one stock; rows with the
                            // same name go into one group, which is created the first time that
                            // name appears.
                            var s = this.SelfStock.FirstOrDefault(x => x.GroupName == (string)group.GroupName);
                            if (s == null) {
                                s = new SelfStockGroup() { GroupName = (string)group.GroupName };
                                this.SelfStock.Add(s);
                            }
                            // The lookup key is ExchID followed by StkID, searched across all
                            // loaded markets; a row whose symbol is not found is skipped, and a
                            // symbol already in the group is not added twice.
                            SymbolBase symbol = QuotCenter.GetSymbol(group.ExchID + (string)group.StkID);
                            if (symbol != null) {
                                if (!s.SymbolList.Contains(symbol)) {
                                    //默认添加
                                    s.SymbolList.Add(symbol);
                                }
                            }
                        }
                    }
                } catch (Exception ex) {
                    LogHelper.LogErrMsg(ex, "加载自选股信息错误");
                } finally {
                    // Set in finally, so it becomes true whether loading succeeded or threw.
                    this.IsSelfStockLoadSuccess = true;
                }

                // Guarantees at least one group after loading, including when the server returned
                // nothing or the request failed.
                if (this.SelfStock.Count == 0) {
                    this.SelfStock.Add(new SelfStockGroup() { GroupName = "自选股1" });
                }

            };
            this.BuildMarketsWorker.Start(true);

        }
        #endregion
        bool IsSelfStockLoadSuccess = false;
        /// <summary>
        /// 市场行情状态 改变事件
        /// </summary>
        void mkt_MarketSymbolsChangedEvent(object sender, MarketSymbolsChangedArgs e)
        {
            // Any market's change to its symbol set rebuilds the whole flat list before the event
            // is passed on, with this center as sender.
            QuotCenter.UpdateAllSymbol();
            if (MarketSymbolsChangedEvent != null)
                MarketSymbolsChangedEvent(this, e);
        }
        /// <summary>
        /// 市场行情状态 改变事件
        /// </summary>
        void market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // Only markets listed in dictMarketExchIds trigger the call; for market QFF the
            // exchange ids ['F'] are joined into "F", and several ids would be joined as "F^S".
            if (dictMarketExchIds.ContainsKey(e.Market.Code))
            {
                var exchids = dictMarketExchIds[e.Market.Code];

                SystemMarketStatusInfo.GetSystemMarketStatusInfo(string.Join("^", exchids));
            }


            // The status event is passed on for every market, whether or not it was in the map.
            if (MarketStatusChangedEvent != null)
                MarketStatusChangedEvent(this, e);
        }

        internal void UpdateAllSymbol()
        {
            // Symbols are gathered under MarketLock into a temporary list and then moved into
            // allSymbols under the list's own lock, so the two locks are never held at the same
            // time.
            var tempallSymbols = new List<SymbolBase>();
            lock (MarketLock)
            {
                foreach (var item in this.KeyMarkets.Values)
                {
                    foreach (var symbol in item.Symbols.Values)
                    {
                        tempallSymbols.Add(symbol);
                    }
                }
            }
            lock (((System.Collections.ICollection)this.allSymbols).SyncRoot)
            {
                this.allSymbols.Clear();
                // Releases the capacity left over from the previous contents before the new set is
                // added.
                this.allSymbols.TrimExcess();

                // Sorted by Code in ascending order; symbols with the same code from different
                // markets are all kept.
                tempallSymbols.OrderBy(x => x.Code).ToList().ForEach(x=> this.allSymbols.Add(x));
            }
        }

        public event EventHandler<MarketStatusChangedArgs> MarketStatusChangedEvent;
        public event EventHandler<MarketSymbolsChangedArgs> MarketSymbolsChangedEvent;

        /// <summary>
        /// 清空所有市场
        /// </summary>
        void ClearMarket()
        {
            // Each market is unsubscribed before it is disposed, so a disposed market no longer
            // raises events into this center.
            lock (MarketLock)
            {
                foreach (MarketBase m in this.KeyMarkets.Values)
                {
                    m.MarketStatusChangedEvent -= market_MarketStatusChangedEvent;
                    m.MarketSymbolsChangedEvent -= mkt_MarketSymbolsChangedEvent;

                    m.Dispose();
                }
                this.KeyMarkets.Clear();
            }
        }

        /// <summary>
        /// 推送加入一个市场
        /// </summary>
        void AddMarket(MarketBase mkt)
        {
            // A null market is ignored.
            if (mkt == null)
                return;
            lock (MarketLock)
            {
                // Throws ArgumentException if a market with the same code is already present, and
                // in that case no handlers are attached.
                this.KeyMarkets.Add(mkt.Code, mkt);
                mkt.MarketStatusChangedEvent += market_MarketStatusChangedEvent;
                mkt.MarketSymbolsChangedEvent += mkt_MarketSymbolsChangedEvent;
            }
        }

        /// <summary>
        /// 市场集合
        /// </summary>
        public List<MarketBase> Markets
        {
            get
            {
                lock (MarketLock)
                {
                    // Returns a copy taken under the lock, so callers can enumerate it while
                    // markets are added or cleared.
                    return this.KeyMarkets.Values.ToList();
                }
            }
        }

        /// <summary>
        /// 获取市场
        /// </summary>
        /// <param name="MarketCode">市场代码</param>
        /// <returns></returns>
        public MarketBase GetMarket(string MarketCode)
        {
            MarketBase mkt = null;
            // Returns null for an unknown code; TryGetValue throws ArgumentNullException for a
            // null code.
            this.KeyMarkets.TryGetValue(MarketCode, out mkt);
            return mkt;
        }

        /// <summary>
        /// 通过证券服务器族相关的服务器代码查询证券
        /// </summary>
        /// <param name="serverCode">证券服务器代码</param>
        public SymbolBase GetSymbol(string serverCode)
        {
            // Empty or whitespace codes return null. Otherwise the first market in enumeration
            // order that knows the code wins, so a code that several markets share resolves to
            // only one of them.
            SymbolBase symbol = null;
            if (string.IsNullOrWhiteSpace(serverCode))
                return symbol;

            if (serverCode != null)
            {
                lock (MarketLock)
                {
                    foreach (var mkt in KeyMarkets.Values)
                    {
                        symbol = mkt.GetSymbol(serverCode);
                        if (symbol != null) break;
                    }
                }
            }

            return symbol;
        }


        /// <summary>
        /// 查询对应的证券Symbol对象
        /// </summary>
        /// <param name="MarketCode">市场代码</param>
        /// <param name="serverCode">证券服务器代码</param>
        /// <returns></returns>
        public SymbolBase GetSymbol(string MarketCode, string serverCode)
        {
            // Searches only the named market; a blank code or an unknown market gives null.
            SymbolBase symbol = null;
            if (string.IsNullOrWhiteSpace(serverCode))
                return symbol;

            MarketBase mkt;
            lock (MarketLock)
            {
                mkt = GetMarket(MarketCode);
                if (mkt != null)
                    symbol = mkt.GetSymbol(serverCode);
            }

            return symbol;
        }

        /// <summary>
        /// 查询对应的证券Symbol对象
        /// </summary>
        /// <param name="symbolCode">证券代码</param>
        /// <returns></returns>
        public List<SymbolBase> GetSymbols(string symbolCode)
        {
            // Collects matches from every market, so a code listed in two markets returns both
            // symbols.
            var list = new List<SymbolBase>();
            // Only null and empty are rejected here; a whitespace-only code is passed on to the
            // markets.
            if (string.IsNullOrEmpty(symbolCode))
                return list;
            lock (MarketLock)
            {
                foreach (var mkt in KeyMarkets.Values)
                {
                    list.AddRange(mkt.GetSymbols(symbolCode));
                }
            }
            return list;
        }

        /// <summary>
        /// 查询对应的证券Symbol对象
        /// </summary>
        /// <param name="serverCode">证券服务器代码</param>
        /// <returns></returns>
        public List<SymbolBase> GetSymbols(string marketCode, string serverCode)
        {
            // Searches only the named market; a blank code or an unknown market gives an empty
            // list.
            var list = new List<SymbolBase>();
            if (string.IsNullOrWhiteSpace(serverCode))
                return list;

            MarketBase mkt;
            lock (MarketLock)
            {
                mkt = GetMarket(marketCode);
                if (mkt != null)
                    list.AddRange(mkt.GetSymbols(serverCode));
            }

            return list;
        }

        /// <summary>
        /// A symbol matches when its Code, Name or abbreviated names contain codeOrName, ignoring
        /// case, and customFilter, if given, accepts it. Results are ranked 0 for an exact match, 1
        /// for a prefix match and 2 for any other match. For "60" the codes "60", "600000" and
        /// "160000" rank 0, 1 and 2. The second OrderBy sorts again by rank, and because LINQ
        /// ordering is stable, the SymbolType order remains within each rank.
        /// </summary>
        public List<SymbolBase> FilterSymbols(string codeOrName, Func<SymbolBase, bool> customFilter = null,
            IEnumerable<SymbolBase> symbols = null)
        {
            // Without a given collection, the search runs over the copy returned by AllSymbols, so
            // no lock is held during the search.
            if (symbols == null) {
                return AllSymbols.Where(x =>
                    (x.Code.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) >= 0 ||
                    (!string.IsNullOrEmpty(x.Name) &&
                            x.Name.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) >= 0) ||
                            QuotationHelper.ContainsAbbrNames(x, codeOrName)) && (customFilter == null || customFilter(x))
                    ).OrderBy(x => x.SymbolType).OrderBy(x => {

                        if (string.Equals(x.Code, codeOrName, StringComparison.OrdinalIgnoreCase) ||
                                string.Equals(x.Name, codeOrName, StringComparison.OrdinalIgnoreCase) ||
                                QuotationHelper.EqualsAbbrNames(x, codeOrName)) {
                            //精确匹配
                            return 0;
                        } else if (x.Code.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) == 0 ||
                                (!string.IsNullOrEmpty(x.Name) && x.Name.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) == 0) ||
                                QuotationHelper.StartsWithAbbrNames(x, codeOrName)) {
                            return 1;
                        } else {
                            return 2;
                        }
                    }).ToList();
            }
            // Locks on the given collection object and finishes ToList inside the lock; this
            // excludes only other code that locks on the same object.
            lock (symbols) {
                return symbols.Where(x =>
                                (x.Code.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                (!string.IsNullOrEmpty(x.Name) && x.Name.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) >= 0) ||
                                QuotationHelper.ContainsAbbrNames(x, codeOrName))
                                && (customFilter == null || customFilter(x))
                                ).OrderBy(x => x.SymbolType).OrderBy(x => {

                                    if (string.Equals(x.Code, codeOrName, StringComparison.OrdinalIgnoreCase) ||
                                            string.Equals(x.Name, codeOrName, StringComparison.OrdinalIgnoreCase) ||
                                            QuotationHelper.EqualsAbbrNames(x, codeOrName)) {
                                        //精确匹配
                                        return 0;
                                    } else if (x.Code.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) == 0 ||
                                            (!string.IsNullOrEmpty(x.Name) && x.Name.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) == 0) ||
                                                    QuotationHelper.StartsWithAbbrNames(x, codeOrName)) {
                                        return 1;
                                    } else {
                                        return 2;
                                    }
                                }).ToList();
            }
        }

        #region 组合合约
        /// <summary>
        /// 从市场获取组合合约
        /// </summary>
        internal void ReloadComboSymbols()
        {
            // Does nothing when no QCI market is loaded or when it is not a ComboMarket.
            ComboMarket cm = this.GetMarket("QCI") as ComboMarket;
            if (cm != null) {
                cm.ReloadComboSymbols(Timeout.Short);
            }
        }

        /// <summary>
        /// 组合行情状态 改变事件
        /// </summary>
        public event EventHandler<ComboSymbolsChangedArgs> ComboSymbolsChangedEvent;

        /// <summary>
        /// 组合状态发生改变
        /// </summary>
        /// <param name="type">状态</param>
        /// <param name="cs"></param>
        internal void OnComboSymbolsChanged(char type, CustomComboSymbol cs)
        {
            // The combo symbol itself is the event sender, not this center, and the type character
            // is passed on unchanged.
            if (ComboSymbolsChangedEvent != null) {
                ComboSymbolsChangedEvent(cs, new ComboSymbolsChangedArgs(type, cs));
            }
        }


        #endregion

        #region 重新加载ETF
        /// <summary>
        /// 重新加载ETF成份信息后触发
        /// </summary>
        public event EventHandler ETFSymbolReloadEvent;

        /// <summary>
        /// 重新加载ETF成份信息后触发
        /// </summary>
        internal void OnETFSymbolReloadEvent()
        {
            // Raised with this center as sender and empty arguments.
            if (ETFSymbolReloadEvent != null) {
                ETFSymbolReloadEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获取所有Fix交易所分类
        /// </summary>
        /// <returns></returns>
        public List<char> GetAllFExchID() {
            // Ids are added in the fixed order F, D, S, Z, whatever the market order; each check
            // takes a fresh copy of Markets under the lock.
            List<char> exchid = new List<char>();
            //现货交易市场
            if (Markets.Any(x => x.Code == "QFF")) {
                exchid.Add('F');
            }
            //期货交易市场
            if (Markets.Any(x => x.Code == "QDF")) {
                exchid.Add('D');
            }
            //股权交易市场
            if (Markets.Any(x => x.Code == "QSF")) {
                exchid.Add('S');
            }
            //个股期权交易市场
            if (Markets.Any(x => x.Code == "QZF")) {
                exchid.Add('Z');
            }

            return exchid;
        }

        /// <summary>
        /// 获取所有股票交易所分类
        /// </summary>
        /// <returns></returns>
        public List<char> GetAllSExchID() {
            // A fixed list that does not depend on the loaded markets.
            return new List<char>() { '0', '1', '2' ,'3'};
        }

        /// <summary>
        /// 获取多个证券最近成交价，暂停交易的证券获取的成交价为停牌的成交价
        /// </summary>
        /// <param name="symbols"></param>
        /// <returns></returns>
        public Dictionary<SymbolBase, double> GetSymbolsNewPrice(List<SymbolBase> symbols) {
            // Sends one request item per market, with its symbols' ServerCodes each followed by
            // '^'; two symbols A and B in one market give "A^B^". An empty list sends a request
            // with no items.
            if (symbols == null) {
                throw new ArgumentNullException("symbols");
            }
            MKTGetKnockPriceREQ req = new MKTGetKnockPriceREQ();
            req.GetKnockPriceReqGroupGroup = new MKTGetKnockPriceREQ.GetKnockPriceReqGroup();
            foreach (var items in symbols.GroupBy(x => x.Market)) {
                StringBuilder sbid = new StringBuilder();
                foreach (var item in items) {
                    sbid.Append(item.ServerCode + "^");
                }
                req.GetKnockPriceReqGroupGroup.Items.Add(new MKTGetKnockPriceREQ.GetKnockPriceReqGroup.GetKnockPriceReqGroupItem()
                {
                    StkID = sbid.ToString(),
                    QuotationSource = items.Key.Code,
                });
            }

            MKTGetKnockPriceANS rsp = ConnectionHelper.Request<MKTGetKnockPriceANS>(
                   ConnectionCenter.ConnCenter,
                   (NorraBex.Service)NorraBex.Service.ConstService.Quotation,
                   req,
                   Timeout.Short);         

            Dictionary<SymbolBase, double> dic = new Dictionary<SymbolBase, double>();
            if (rsp != null && rsp.GetKnockPriceANSGroupGroup != null) {
                foreach (var item in rsp.GetKnockPriceANSGroupGroup) {
                    // Each answer row is matched to the first input symbol with that ServerCode; a
                    // symbol missing from the answer, or a null response, is simply absent from
                    // the dictionary.
                    var symbol = symbols.FirstOrDefault(x => x.ServerCode == (string)item.StkID);
                    if (symbol != null) {
                        dic[symbol] = item.KnockPrice;
                    }                  
                }
            }
            return dic;
        }

        /// <summary>
        /// 获取证券最近一次成交价，暂停交易的证券获取的成交价为停牌的成交价
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        public double GetSymbolNewPrice(SymbolBase symbol) {
            // Sends one item for the symbol's own market and returns 0 when there is no response
            // or no row for its ServerCode.
            if (symbol == null) {
                throw new ArgumentNullException("symbol");
            }
            double Price = 0;
            MKTGetKnockPriceREQ req = new MKTGetKnockPriceREQ();
            req.GetKnockPriceReqGroupGroup = new MKTGetKnockPriceREQ.GetKnockPriceReqGroup();
            req.GetKnockPriceReqGroupGroup.Items.Add(new MKTGetKnockPriceREQ.GetKnockPriceReqGroup.GetKnockPriceReqGroupItem()
            {
                StkID = symbol.ServerCode.ToString(),
                QuotationSource = symbol.Market.Code,
            });
            MKTGetKnockPriceANS rsp = ConnectionHelper.Request<MKTGetKnockPriceANS>(
                     ConnectionCenter.ConnCenter,
                     (NorraBex.Service)NorraBex.Service.ConstService.Quotation,
                     req,
                     Timeout.Short);
            if (rsp != null && rsp.GetKnockPriceANSGroupGroup != null) {
                var item = rsp.GetKnockPriceANSGroupGroup.FirstOrDefault(x => (string)x.StkID == symbol.ServerCode);
                if (item != null) {
                    Price = item.KnockPrice;
                }
                    
            }
            return Price;
        }

        #endregion


        #region 交易日来源

        /// <summary>
        /// 判断是否交易日
        /// </summary>
        /// <param name="exchid">交易所代码</param>
        /// <param name="tradeday">日期</param>
        /// <returns></returns>
        public bool IsTradeDay(char exchid, int tradeday)
        {
            // The integer date is turned into a DateTime by DateTimeHelper.ToDate and then checked
            // by the overload below.
            return this.IsTradeDay(exchid, QuadeRia.Common.Helpers.DateTimeHelper.ToDate(tradeday));
        }

        /// <summary>
        /// 判断是否交易日
        /// </summary>
        /// <param name="exchid">交易所代码</param>
        /// <param name="dt">日期</param>
        /// <returns></returns>
        public bool IsTradeDay(char exchid, DateTime dt)
        {
            bool IsTradeDay = false;
            TradeDay.TradeDayPackage tdp;
            // The calendar package answers when one is loaded for the exchange; if it throws, or
            // no package exists, the weekday rule is used.
            if (TradeDays.TryGetValue(exchid, out tdp))
            {
                try
                {
                    IsTradeDay = tdp.IsTradeDay(dt);
                }
                catch
                {
                    IsTradeDay = NormalTradeDayRule(dt);
                }
            }
            else
            {
                IsTradeDay = NormalTradeDayRule(dt);
            }
            return IsTradeDay;
        }

        /// <summary>
        /// 计算两个日期之间的交易日数
        /// </summary>
        /// <param name="exchid">交易所代码</param>
        /// <param name="begindate"></param>
        /// <param name="enddate"></param>
        /// <returns></returns>
        public int GetTradeDayCount(char exchid, DateTime begindate, DateTime enddate)
        {
            int tradedaycount = 0;

            // A start after the end gives 0 without consulting any calendar.
            if (begindate > enddate)
                return tradedaycount;

            TradeDay.TradeDayPackage tdp;
            // Same fallback rule as IsTradeDay: a calendar error or a missing calendar falls back
            // to counting weekdays.
            if (TradeDays.TryGetValue(exchid, out tdp))
            {
                try
                {
                    tradedaycount = tdp.TradeDayCount(begindate, enddate);
                }
                catch
                {
                    tradedaycount = GetNormalTradeDayCount(begindate, enddate);
                }
            }
            else
            {
                tradedaycount = GetNormalTradeDayCount(begindate, enddate);
            }
            return tradedaycount;
        }

        /// <summary>
        /// 计算两个日期之间交易日数
        /// </summary>
        /// <param name="begindate"></param>
        /// <param name="enddate"></param>
        /// <returns></returns>
        private int GetNormalTradeDayCount(DateTime begindate, DateTime enddate)
        {
            int tradedaycount = 0;
            // Both ends are included: from a Monday to the following Monday counts six days, and a
            // single weekday counts one.
            for (DateTime i = begindate; i <= enddate; i = i.AddDays(1))
            {
                if (i.DayOfWeek != DayOfWeek.Saturday && i.DayOfWeek != DayOfWeek.Sunday)
                {
                    tradedaycount++;
                }
            }
            return tradedaycount;
        }

        /// <summary>
        /// 普通交易日规则
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private bool NormalTradeDayRule(DateTime dt)
        {
            // Only Saturday and Sunday are non-trading days; holidays are not considered.
            return dt.DayOfWeek != DayOfWeek.Saturday && !(dt.DayOfWeek == DayOfWeek.Sunday);
        }

        #endregion 交易日








        /// <summary>
        /// A null symbol gives null; otherwise bars are read from the local proxy by ServerCode for
        /// the given range.
        /// </summary>
        public List<QHDAP.DayLineItem> GetDayLine(SymbolBase symbol, DateTime begin, DateTime end) {
            if (symbol == null)
                return null;
            return KDataProxy.GetDayLineItems(symbol.ServerCode, begin, end);
        }

        /// <summary>
        /// Same as GetDayLine but returns minute bars.
        /// </summary>
        public List<QHDAP.MinuteLineItem> GetMinuteLine(SymbolBase symbol, DateTime begin, DateTime end) {
            if (symbol == null)
                return null;
            return KDataProxy.GetMinuteLineItems(symbol.ServerCode, begin, end);
        }

        /// <summary>
        /// Detaches the self-stock handler so that changes to this instance's groups no longer run
        /// the static handler.
        /// </summary>
        public void Dispose() {
            this.SelfStock.CollectionChanged -= SelfStock_CollectionChanged;
        }
    }
}
