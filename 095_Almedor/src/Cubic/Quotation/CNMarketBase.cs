/*
 * Keeps a market's in-memory symbols in step with a quotation server and with a local database
 * table of basic info. Initialize first queries the market status, then builds symbols from the
 * table's rows on a background worker while asking the server for basic info from stored static
 * and dynamic versions. After the worker is joined, the server answer updates or creates symbols,
 * and a thread-pool job builds pinyin abbreviations and writes the data back to the table. On
 * disconnect the versions are saved; on resume the status is re-queried and basic info is fetched
 * again from those saved versions, while pushed signals handle close, next-day clear and
 * single-symbol updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Protocol;
using Cubic.Connection;
using QuadeRia.Common;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using QUABETRO;

namespace Cubic.Quotation
{
    /// <summary>
    /// 中国市场基类
    /// </summary>
    public abstract class CNMarketBase : MarketBase
    {
        /// <summary>
        /// Passes all arguments straight to MarketBase and adds no state of its own.
        /// </summary>
        internal CNMarketBase(NorraBex.Service connectionservice, string MarketCode, string marketName)
            : base(connectionservice, MarketCode, marketName)
        {
        }

        /// <summary>
        /// 创建商品实例工厂方法
        /// </summary>
        /// <param name="stktype"></param>
        /// <param name="tradetype"></param>
        /// <param name="exchid"></param>
        /// <param name="servercode"></param>
        /// <param name="stkname"></param>
        /// <returns></returns>
        protected abstract CNSymbol CreateNewSymbol(string stktype, string tradetype, char exchid, string servercode, string stkname);

        /// <summary>
        /// 重载连接关闭过程
        /// </summary>
        protected override void OnConnectionClosed()
        {            
            //记录最后的StaticVersion和DynamicVersion
            LastStaticVersion = StaticVersion;
            // The versions are saved before the base close handling, so a later
            // ResyncSymbolBasicInfo can ask the server for basic info starting from the point of
            // disconnect.
            LastDynamicVersion = DynamicVersion;
            LogHelper.LogDebugMsg("断线时记录市场 {0} - {1} StaticVersion：{2} DynamicVersion {3}", Code, MarketName, LastStaticVersion, LastDynamicVersion);

            // The base handling runs only after the versions have been captured.
            base.OnConnectionClosed();
        }

        /// <summary>
        /// 重载连接继续
        /// </summary>
        protected override void OnConnectionResumed()
        {
            // Status is synced first, so a trade-day change clears symbols before resync applies
            // fresh basic info; the base resume handling runs last.
            SyncMarketStatus();
            ResyncSymbolBasicInfo();
            base.OnConnectionResumed();
        }

        /// <summary>
        /// 同步市场状态
        /// </summary>
        protected void SyncMarketStatus()
        {
            //获得市场状态
            QRYExchsTimeANS ans = ConnectionHelper.Request<QRYExchsTimeANS>(ConnectionCenter.ConnCenter, ConnectionService,
                new QRYExchsTimeREQ	
                {
                    GrantExchList = Code
                }, Timeout.Short);

            // The request names only this market's code, so only the first group item is read;
            // with no item, neither status nor quotation time changes.
            var timeitem = ans.ExchsTimeGroupGroup.Items.FirstOrDefault();
            if (timeitem != null)
            {
                //更新交易日和交易状态
                if (timeitem.TradeDate != null)
                {
                    // TradeDate is nullable; the numeric day is turned into a date with ToDate,
                    // and the status char is cast to MarketStatus.
                    var tradeday = ((int)timeitem.TradeDate).ToDate();
                    var status = (MarketStatus)(char)timeitem.TradeStatus;
                    // DateTime.MinValue means no trade day has been set yet, so the first sync
                    // never clears. If the stored day is A and the server reports B, each symbol
                    // and then the market are cleared, and the market is closed when the new
                    // status is Closed.
                    if (TradeDay != DateTime.MinValue && TradeDay != tradeday)
                    {
                        LogHelper.LogDebugMsg("断线重连之后发现行情{0}交易日变化，之前是：{1}，现在是：{2}", Code, TradeDay, tradeday);
                        //清空原有商品的状态
                        foreach (var symbol in Symbols.Values.ToList())
                        {
                            // A null argument means no per-symbol clear info is available.
                            symbol.OnClear(null);
                        }

                        // This is the parameterless overload, not the one below that takes clear
                        // info.
                        OnClear();
                        // A new day that is already closed gets both the clear and the close.
                        if (status == MarketStatus.Closed)
                            OnClose();

                    }
                    else if ((TradeDay == tradeday) && (Status != status) && (status == MarketStatus.Closed))
                    {
                        // On the same day, close is raised only on a change into Closed, so
                        // repeated syncs while already closed do not call OnClose again.
                        OnClose();
                    }
                    // TradeDay and Status are written only after the comparisons above, which need
                    // the old values.
                    TradeDay = tradeday;
                    Status = status;
                }
                //更新报价时间
                SetQuotationTime(((long)timeitem.TradeTime).ToDateTime());
                
            }
        }

        /// <summary>
        /// 获取市场下所有商品的基本资料更新
        /// 
        /// </summary>                        
        /// <returns>服务器返回的基本资料应答</returns>
        protected MKTGetBasicInfoANS GetBasicInfoAndUpdate(ref long staticVersion,ref  long dynamicVersion)
        {
            //更新内存中的商品信息
            var req = new MKTGetBasicInfoREQ();
            // The caller's versions are sent with the market code; the server's versions in the
            // answer replace them.
            req.QuotationSource = Code;
            req.StockBasicInfoStaticVer = staticVersion;
            req.StockBasicInfoDynamicVer = dynamicVersion;
            // Uses the long timeout, since this answer can carry the whole market's symbol list.
            var ans = ConnectionHelper.Request<MKTGetBasicInfoANS>(ConnectionCenter.ConnCenter, ConnectionService, req, Timeout.PrettyLong);
            // A missing or failed answer throws. Initialize wraps and rethrows it, and
            // ResyncSymbolBasicInfo logs it.
            if (ans == null || ans.ResponseFailed()) throw new Exception("市场行情异常");

            // The ref arguments are overwritten, so the caller's fields (StaticVersion and
            // DynamicVersion from Initialize, or LastStaticVersion and LastDynamicVersion from
            // resync) take the server's values.
            staticVersion = ans.StockBasicInfoStaticVer;
            dynamicVersion = ans.StockBasicInfoDynamicVer;
            MarketTime = ans.MarketTime;
            MarketQuotationChartTimes = ans.MarketQuotationChartTimes;
            // TradeDay is read as long and narrowed to int before ToDate.
            TradeDay = ((int)(long)ans.TradeDay).ToDate();
            // The log shows the new ref values beside the market's StaticVersion and
            // DynamicVersion fields; when called from Initialize these are the same fields.
            LogHelper.LogDebugMsg("同步查询市场 {0} - {1} 基本信息 StaticVersion：{2} DynamicVersion {3} 最新 StaticVersion：{4} 最新 DynamicVersion {5}", Code, MarketName, staticVersion,dynamicVersion,StaticVersion,DynamicVersion);
            // ans is never null here, since a null ans has already thrown.
            return ans!=null?ans:null;
        }

        /// <summary>
        /// 重新同步商品基本资料
        /// </summary>
        protected virtual void ResyncSymbolBasicInfo()
        {
        }

        /// <summary>
        /// 生成代码名称简称
        /// </summary>
        /// <param name="symbols"></param>
        protected void UpdateSymbolAbbrNames(IEnumerable<SymbolBase> symbols)
        {
            // A null sequence is a no-op.
            if (symbols == null) return;
            using (new ProcessTime("根据代码名称生成简称", true))
            {//生成简称（名称的拼音）
                foreach (var symbol in symbols)
                {
                    // Only symbols with no abbreviations are converted, so names that already have
                    // abbreviations are never recomputed.
                    if (symbol.AbbrNames.Count == 0)
                    {
                        // The converted name is split on commas, and each piece becomes one
                        // abbreviation entry.
                        symbol.AbbrNames = HZ2PY.Convert(symbol.Name).Split(',').ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Only syncs the market status; CNMarket&lt;T&gt; overrides this and calls it first.
        /// </summary>
        internal override void Initialize()
        {
            SyncMarketStatus();
        }

        /// <summary>
        /// 重载行情信号订阅回调
        /// </summary>
        /// <param name="Item"></param>
        protected override void SignalSubscribeCallBack(BroadcastItem Item)
        {
            // Incomplete broadcasts are dropped before anything is logged or cast.
            if (Item == null || Item.Package == null || Item.Package.Message == null) return;
                     
            LogHelper.LogDebugMsg("收到市场信息的推送{0}", Item.Package.ToLogString(true));

            MKTSubscribeTradeStatusANS ans;
            switch (Item.Package.Message.Code)
            {                
                case MKTSubscribeTradeStatusANS.MSGCODE://市场状态通知
                    {
                        ans = Item.Package.Message as MKTSubscribeTradeStatusANS;
                        // Status broadcasts for other markets end the handling here.
                        if (ans.QuotationSource != Code) break;
                        //更新市场状态
                        switch ((MarketStatus)(char)ans.TradeStatus)
                        {
                            case MarketStatus.Closed:
                                {
                                    // A Closed status raises close every time it arrives, unlike
                                    // SyncMarketStatus, which checks the status held before.
                                    OnClose();
                                    break;
                                }
                            case MarketStatus.Cleared:
                                {
                                    LogHelper.LogDebugMsg("收到清盘信号！");
                                    //检查是否是次日清盘
                                    if ((int)ans.TradeDate > 0)
                                    {
                                        // A clear signal counts only when its date is later than
                                        // the current trade day. With TradeDay set to day A, a
                                        // clear for A+1 moves TradeDay to A+1 and clears; a repeat
                                        // for A+1 is then ignored.
                                        var clearday = ((int)ans.TradeDate).ToDate();
                                        var tradeday = clearday.Date;
                                        if (tradeday > TradeDay.Date)
                                        {//次日清盘
                                            // TradeDay is advanced before OnClear runs, so the
                                            // clear handling sees the new day.
                                            TradeDay = tradeday;
                                            // The clear signal's per-symbol info is passed, so
                                            // matching symbols get their own clear data.
                                            OnClear(ans.MKTClearStockInfosGroup);
                                        }
                                    }                                    
                                    break;
                                }
                        }
                        break;
                    }
                case 80092://商品基本信息推送
                    {
                        using (new ProcessTime("收到基本资料推送更新"))
                        {
                            // The update is applied first. The versions below use Math.Max, so a
                            // push carrying older versions never lowers them.
                            UpdateSymbolBasicInfo(Item.Package.Message as MKTSubscribeBasicInfoANS);

                            //更新市场静态版本信息
                            StaticVersion = Math.Max(StaticVersion, (Item.Package.Message as MKTSubscribeBasicInfoANS).StockBasicInfoStaticVer);
                            //更新市场动态版本信息
                            DynamicVersion = Math.Max(DynamicVersion, (Item.Package.Message as MKTSubscribeBasicInfoANS).StockBasicInfoDynamicVer);
                        }
                        break;
                    }
                // These message codes are accepted and ignored.
                case MKTGetETFListANS.MSGCODE:
                    break;
                case 80091:
                    break;
            }
        }

        /// <summary>
        /// 根据基本资料中的数据，更新数据模型
        /// </summary>
        /// <param name="ans"></param>
        /// <returns>被更新的市场商品</returns>
        protected virtual SymbolBase UpdateSymbolBasicInfo(MKTSubscribeBasicInfoANS ans)
        {
            // A null answer yields null and changes nothing.
            if (ans == null) return null;

            // The lookup is by StkID; a symbol that is not a CNSymbol counts as not found and goes
            // to the create branch.
            var symbol = GetSymbol(ans.StkID) as CNSymbol;
            if (symbol != null)
            {
                symbol.UpdateBasicInfo(ans);
            }
            else
            {
                // The subclass factory may return null, for example for unsupported types; the
                // symbol is then neither updated nor added, and null is returned.
                symbol = CreateNewSymbol(ans.StkType, ans.TradeType, ans.ExchID, ans.StkID, ans.StkName);
                if (symbol != null)
                {
                    // The basic info is applied before Add, so the symbol is already filled in
                    // when it joins the market.
                    symbol.UpdateBasicInfo(ans);
                    Add(symbol);
                }
            }
            // Returns the updated or new symbol, or null when none was made.
            return symbol;
        }

        /// <summary>
        /// 根据查询到的基本资料(MKTGetBasicInfoANS)逐项更新或新建市场商品
        /// </summary>
        protected void UpdateSymbolBasicInfo(MKTGetBasicInfoANS ans)
        {
            // A missing answer or missing group is a no-op.
            if (ans == null || ans.SymbolBasicInfoGroup == null) return;

            // Each item is upserted like a single push: an existing symbol is updated, otherwise
            // one is created, filled in and added.
            foreach (var item in ans.SymbolBasicInfoGroup.Items)
            {
                var symbol = GetSymbol(item.StkID) as CNSymbol;
                if (symbol != null)
                {
                    symbol.UpdateBasicInfo(item);
                }
                else
                {
                    symbol = CreateNewSymbol(item.StkType, item.TradeType, item.ExchID, item.StkID, item.StkName);
                    if (symbol != null)
                    {
                        symbol.UpdateBasicInfo(item);
                        Add(symbol);
                    }
                }
            }
        }

        /// <summary>
        /// 重载清盘处理，包括商品子清盘信息
        /// </summary>
        protected virtual void OnClear(Protocol.MKTSubscribeTradeStatusANS.MKTClearStockInfos infos)
        {
            // With null info only the market-level clear runs.
            if (infos != null)
            {
                foreach (var symbol in Symbols.Values.ToList())
                {
                    // Rows are matched by StkID against ServerCode; symbols with no row are not
                    // cleared one by one here.
                    var info = infos.Items.FirstOrDefault(x => x.StkID == symbol.ServerCode);
                    if (info != null)
                        symbol.OnClear(info);
                }
            }
            // The market-level clear always runs, and only after the symbol clears.
            OnClear();
        }

    }

    /// <summary>
    /// 交易市场
    /// </summary>
    /// <typeparam name="T">表对应的C#类</typeparam>
    public abstract class CNMarket<T> : CNMarketBase where T : ModelBase<T>
    {        
        /// <summary>
        /// 检测记录是否属于本市场
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected abstract bool IsThisMarket(T record);

        /// <summary>
        /// 基本资料缓存
        /// </summary>
        protected List<T> BaseInfoCache;

        /// <summary>
        /// The table named here is read whole with a select and filtered per market in memory.
        /// </summary>
        protected readonly string TableName;

        internal CNMarket(NorraBex.Service connectionservice, string MarketCode, string marketName, string tablename)
            : base(connectionservice, MarketCode, marketName)
        {
            // The table name is fixed at construction and used by every load and reload.
            TableName = tablename;
        }

        /// <summary>
        /// 生成新的商品对象
        /// </summary>
        /// <param name="record"></param>
        protected abstract CNSymbol LoadSymbol(T record);
        
        #region 合约静动态版本辅助方法
        /// <summary>
        /// 取商品动静态基本资料版本
        /// </summary>
        /// <param name="staticinfoversion"></param>
        /// <param name="dynamicinfoversion"></param>
        protected abstract void GetInfoVersion(out long staticinfoversion,out long dynamicinfoversion);

        /// <summary>
        /// 取当前赋值商品静态资料
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="symbols"></param>
        /// <param name="staticVersion"></param>
        /// <param name="dynamicVersion"></param>
        protected abstract void UpdateBaseInfoCache(DBConnection conn, IEnumerable<SymbolBase> symbols, long staticVersion, long dynamicVersion);

        /// <summary>
        /// 重载初始化方法
        /// </summary>
        internal override void Initialize()
        {
            try
            {
                base.Initialize();

                // The table is read only while the cache is empty; later Initialize calls reuse
                // it.
                if (BaseInfoCache == null)
                {
                    try
                    {
                        using (var conn = QuotationCenter.ConnectionPool.GetConnection())
                        {
                            BaseInfoCache = conn.SetCommand(string.Format("select * from {0}", TableName))
                                .   ExecuteList<T>()
                                .   Where(IsThisMarket).ToList();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is logged here and rethrown wrapped; the outer catch logs it a
                        // second time.
                        LogHelper.LogErrMsg(ex, "加载市场[{0}]本地基本资料出错！", Code);
                        throw new Exception(string.Format("加载市场[{0}]本地基本资料出错！", Code), ex);
                    }
                }
                var task = new AsyncWorker("解析数据库中的证券基本资料", 0);
                // Builds symbols from the cached rows on the worker, while the server request
                // below runs at the same time.
                task.Action = d =>
                {
                    try
                    {
                        // LoadSymbol may return null, and such rows are skipped.
                        if (BaseInfoCache != null)
                            foreach (var info in BaseInfoCache)
                            {
                                var symbol = LoadSymbol(info);
                                if (symbol != null)
                                    Add(symbol);
                            }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("加载证券基本资料失败，原因：{0}", ex.Message), ex);
                    }
                };
                task.Report = false;
                task.Start(true);
                try
                {
                    using (new ProcessTime("从Server查询证券基本资料，并更新内存资料", true))
                    {                        
                        // The subclass supplies the starting versions, which GetBasicInfoAndUpdate
                        // then overwrites with the server's.
                        GetInfoVersion(out StaticVersion, out DynamicVersion);
                        var task_ans = GetBasicInfoAndUpdate(ref StaticVersion, ref DynamicVersion);

                        // Waits for the table-built symbols before applying the server answer, so
                        // server data updates them instead of racing with their creation.
                        task.Join();
                        UpdateSymbolBasicInfo(task_ans);                        

                        // A read-only snapshot is handed to the background job, so it does not
                        // enumerate the live collection.
                        var mylist = Symbols.Values.ToList().AsReadOnly();                        
                        //使用线程执行，不影响收图
                        System.Threading.ThreadPool.QueueUserWorkItem((d) =>
                        {                                              //生成简称（名称的拼音）
                            try
                            {
                                // A failure here is logged and does not stop the database write
                                // below.
                                UpdateSymbolAbbrNames(mylist);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogErrMsg(ex, "生成商品简称发生异常");
                            }

                            try
                            {
                                using (var conn = QuotationCenter.ConnectionPool.GetConnection())
                                {
                                    using (new ProcessTime("更新DB中的基本资料耗时", true))
                                    {//更新数据库中的JSON格式商品基本资料
                                        // Writes the current StaticVersion and DynamicVersion with
                                        // the snapshot, then reloads the cache from the table so
                                        // it matches what was written.
                                        UpdateBaseInfoCache(conn, mylist, StaticVersion, DynamicVersion);
                                        //重新本地商品基本资料
                                        BaseInfoCache = conn.SetCommand(string.Format("select * from {0}", TableName))
                                                            .ExecuteList<T>()
                                                            .Where(IsThisMarket)
                                                            .ToList();
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                // Database errors are only logged, since this job runs after
                                // Initialize has returned.
                                LogHelper.LogErrMsg(ex, "更新DB中的商品基本资料发生异常");
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Server query failures are wrapped with their message and rethrown, so signal
                    // subscription is skipped.
                    throw new Exception(string.Format("查询并更新证券基本资料失败，原因：{0}", ex.Message), ex);
                }
                // Signals are subscribed only after basic info is loaded, so pushes update an
                // already filled symbol set.
                SubscribeSignal();
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "初始化市场[{0}]信息异常", Code);
                // A bare throw keeps the original stack after logging.
                throw;
            }
        }
        #endregion

        #region 重载
        /// <summary>
        /// Runs on resume after SyncMarketStatus. There is no table load here, so no worker join is
        /// needed before applying the answer.
        /// </summary>
        protected override void ResyncSymbolBasicInfo()
        {
            try
            {
                using (new ProcessTime("从Server查询证券基本资料，并更新内存资料", true))
                {
                    // Starts from the versions saved at disconnect and updates them in place.
                    var task_ans = GetBasicInfoAndUpdate(ref LastStaticVersion, ref LastDynamicVersion);

                    UpdateSymbolBasicInfo(task_ans);

                    var mylist = Symbols.Values.ToList().AsReadOnly();                        
                    //使用线程执行，不影响收图
                    System.Threading.ThreadPool.QueueUserWorkItem(d =>
                    {                                              //生成简称（名称的拼音）
                        try
                        {
                            UpdateSymbolAbbrNames(mylist);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg(ex, "生成商品简称发生异常");
                        }
                        try
                        {
                            using (var conn = QuotationCenter.ConnectionPool.GetConnection())
                            {
                                using (new ProcessTime("更新DB中的基本资料耗时", true))
                                {//更新数据库中的JSON格式商品基本资料
                                    // Persists the StaticVersion and DynamicVersion fields, not
                                    // the Last versions passed to the query above.
                                    UpdateBaseInfoCache(conn, mylist, StaticVersion, DynamicVersion);
                                    //重新本地商品基本资料
                                    BaseInfoCache = conn.SetCommand(string.Format("select * from {0}", TableName))
                                                        .ExecuteList<T>()
                                                        .Where(IsThisMarket)
                                                        .ToList();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg(ex, "更新DB中的商品基本资料发生异常");
                        }
                        
                    });
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so OnConnectionResumed still goes on to the
                // base resume handling.
                LogHelper.LogErrMsg(string.Format("查询并更新证券基本资料失败，原因：{0}", ex.Message), ex);
            }
        }
        #endregion
    }
}
