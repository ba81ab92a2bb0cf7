/*
 * Base class for a quotation market: it holds the market's symbols keyed by server code, tracks
 * status, exchange rates and price-difference sets, and keeps a market clock. The constructor
 * listens to the shared connection center's status events, and Dispose removes that listener
 * again. Connection breaks and resumes are relayed on the thread pool as ConnectBreak and
 * ConnectResume. SubscribeSignal registers the market's broadcast topics, and derived classes
 * handle incoming items in SignalSubscribeCallBack. InitializePriceDiff and InitializeExchRate
 * make blocking requests and pass the answers to SetPriceDiff and SetExchRate, which keep only
 * entries whose version is not older than the stored one.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using QUABETRO;
using Protocol;

namespace Cubic.Quotation
{
    /// <summary>
    /// 市场抽象对象，用于代表一个市场或一组相同属性的商品。在初始化市场时添加商品。
    /// 此对象不能线程安全的暴露给外部，由Service提供市场线程安全的版本。
    /// </summary>
    public abstract class MarketBase : IDisposable
    {
        #region 公开成员

        /// <summary>
        /// 市场代码
        /// </summary>
        public string Code { get; protected set; }

        /// <summary>
        /// 市场名称
        /// </summary>
        public string MarketName { get; protected set; }

        /// <summary>
        /// 市场时间，交易商市场时间
        /// </summary>
        public string MarketTime { get; protected set; }

        /// <summary>
        /// 市场图表时间，例如银行K线图表划分时间
        /// </summary>
        public string MarketQuotationChartTimes { get; protected set; }

        /// <summary>
        /// 市场在连接中心注册的服务类型（如果有）
        /// </summary>
        public NorraBex.Service ConnectionService { get; protected set; }

        /// <summary>
        /// 初始化（注册信号）
        /// </summary>
        internal virtual void Initialize() { }

        /// <summary>
        /// 市场当前交易日，如划分时间点为16:00，
        /// 时间为2010-10-10 16:00交易日则为2010-10-11
        /// </summary>
        public DateTime TradeDay { get; protected set; }

        /// <summary>
        /// 市场状态改变事件
        /// </summary>
        internal event EventHandler<MarketStatusChangedArgs> MarketStatusChangedEvent;
        /// <summary>
        /// Raised by OnClear and OnClose after Status has been set, so handlers read the new status
        /// from the market passed in the args.
        /// </summary>
        protected void OnMarketStatusChanged()
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot cause a null reference.
            EventHandler<MarketStatusChangedArgs> handler = MarketStatusChangedEvent;
            if (handler != null)
                handler(this, new MarketStatusChangedArgs(this));
        }

        //增加改变市场商品信号
        internal event EventHandler<MarketSymbolsChangedArgs> MarketSymbolsChangedEvent;
        /// <summary>
        /// Raised by Add with ChangeType.Add once the symbol is in Symbols; it uses the same
        /// local-copy pattern as the status event.
        /// </summary>
        protected void OnMarketSymbolsChanged(SymbolBase symbol, ChangeType type)
        {
            var handler = MarketSymbolsChangedEvent;
            if (handler != null)
                handler(this, new MarketSymbolsChangedArgs(this, symbol, type));
        }

        /// <summary>
        /// 市场状态
        /// </summary>
        public MarketStatus Status { get; protected set; }

        /// <summary>
        /// The buy, middle and sell rates are written together only by SetExchRate, under
        /// exchRateLock.
        /// </summary>
        public double BuyExchRate { get; protected set; }
        public double ExchRate { get; protected set; }
        public double SellExchRate { get; protected set; }

        /// <summary>
        /// Holds the highest version applied so far; it starts at 0, so the first answer with a
        /// version of 0 or more is accepted.
        /// </summary>
        public double ExchRateVersion { get; protected set; }
        /// <summary>
        /// Static, so one lock is shared by every market instance, not one per market.
        /// </summary>
        private static object exchRateLock = new object();

        /// <summary>
        /// 更改汇率
        /// </summary>
        public event Action ExchRateChanged;
        /// <summary>
        /// Reads the event field directly and fires after every SetExchRate call, whether or not
        /// any rate changed.
        /// </summary>
        public void OnExchRateChanged()
        {
            if (ExchRateChanged != null)
                ExchRateChanged();
        }
        /// <summary>
        /// Created in the constructor and refilled by InitializePriceDiff and SetPriceDiff; writers
        /// lock the collection's SyncRoot while changing it.
        /// </summary>
        public ObservableCollection<PriceDiffSet> PriceDiffSetGroup { get; private set; }

        /// <summary>
        /// 添加商品到商品列表中
        /// </summary>
        /// <param name="symb">商品</param>
        protected void Add(SymbolBase symb)
        {
            // Symbols may only be added while the market is live; a disposed market rejects new
            // symbols.
            if (IsDisposed)
                throw new ObjectDisposedException("Add");
            if (symb == null)
                throw new ArgumentNullException("symb");

            // The server code is the key, so two symbols with the same ServerCode cannot both be
            // stored, even if their other fields differ.
            bool ret = Symbols.TryAdd(symb.ServerCode, symb);
            if (!ret)
            {
                // The market code and the clashing server code are put in the exception's Data so
                // that the log shows which market and symbol collided.
                Exception a = new Exception("尝试向商品列表中加入相同代码的商品");
                a.Data.Add("MarketCode", Code);
                a.Data.Add("ServerCode", symb.ServerCode);
                throw a; //市场下存在重复代码的商品
            }

            // Listeners are told only after the symbol has been stored; when the add fails, no
            // event is raised.
            OnMarketSymbolsChanged(symb, ChangeType.Add);
        }

        /// <summary>
        /// Concurrent dictionary keyed by ServerCode; GetSymbol looks up by that key directly,
        /// while GetSymbols scans all values.
        /// </summary>
        internal ConcurrentDictionary<string, SymbolBase> Symbols { get; private set; }

        /// <summary>
        /// 按服务器代码返回商品对象
        /// </summary>
        /// <param name="serverCode"></param>
        /// <returns>返回商品对象或null</returns>
        public virtual SymbolBase GetSymbol(string serverCode)
        {
            if (IsDisposed)
                throw new ObjectDisposedException("GetSymbol");
            // A null code returns null rather than throwing, because
            // ConcurrentDictionary.TryGetValue throws on a null key.
            if (serverCode == null)
                return null;

            SymbolBase symbol;
            if (Symbols.TryGetValue(serverCode, out symbol))
                return symbol;
            return null;
        }

        /// <summary>
        /// 按市场代码获取商品对象
        /// </summary>
        /// <param name="exchID">交易所</param>
        /// <param name="Code">商品代码</param>
        /// <returns></returns>
        public virtual SymbolBase GetSymbol(string exchID, string Code)
        {
            if (IsDisposed)
                throw new ObjectDisposedException("GetSymbol");
            // The key is formed by plain concatenation, so exchange "AB" with code "123" looks up
            // server code "AB123"; this only finds a symbol whose ServerCode was built the same
            // way.
            return GetSymbol(exchID + Code);
        }

        /// <summary>
        /// 按商品代码获取商品对象，*注意方法返回的是List*
        /// </summary>
        /// <param name="code"></param>
        /// <returns>返回商品对象列表</returns>
        public virtual List<SymbolBase> GetSymbols(string code)
        {
            if (IsDisposed)
                throw new ObjectDisposedException("GetSymbols");
            if (code == null)
                return new List<SymbolBase>();
            // Matches on either Code or ServerCode and copies the result into a new list, so
            // callers can change the list without touching Symbols; no match gives an empty list.
            return new List<SymbolBase>(Symbols.Values.Where(x => x.Code == code || x.ServerCode == code));
        }

        #endregion 公开成员

        #region IDisposable接口

        /// <summary>
        /// 市场是否已被释放
        /// </summary>
        public bool IsDisposed { get; protected set; }

        /// <summary>
        /// 客户端代码调用用于释放连接资源
        /// </summary>
        public virtual void Dispose()
        {
            // The finalizer is suppressed after a full dispose, because the connection handler has
            // already been removed and nothing is left for it to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 由客户端代码或析构函数调用释放资源，派生类必须调用基类的实现
        /// </summary>
        /// <param name="disposing">是否由客户端代码调用（非析构函数调用）</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first, since IsDisposed is set at the end of the
            // first call.
            if (!IsDisposed)
            {
                // Only a dispose called from code unhooks the connection center and the signal
                // subscriptions; the finalizer path only marks the market disposed.
                if (disposing)
                {
                    //去除订阅服务状态)
                    ConnectionCenter.ConnCenter.StatusChanged -= new EventHandler<ConnectionCenterEventArgs>(ConnCenter_StateChange);
                    // An unsubscribe failure of type ConnectionExceptionBase is passed on to the
                    // caller, and IsDisposed then stays false.
                    try
                    {
                        UnSubscribeSignal();
                    }
                    catch (ConnectionExceptionBase)
                    {
                        if (disposing)
                            throw; //仅当客户端代码调用时，才抛出异常，拥有中的调用不抛异常
                    }
                }

                // Set last, so members that check IsDisposed keep working while the unsubscribe
                // steps run.
                IsDisposed = true;
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called, and passes false so that the connection center is
        /// not touched during finalization.
        /// </summary>
        ~MarketBase()
        {
            Dispose(false);
        }

        #endregion IDisposable接口

        #region 构造、初始化市场

        /// <summary>
        /// Markets start in the Cleared status with an empty symbol dictionary, and the clock
        /// baseline is captured here once.
        /// </summary>
        protected internal MarketBase(NorraBex.Service connectionservice, string code, string name)
        {
            ConnectionService = connectionservice;
            Code = code;
            MarketName = name;
            Status = MarketStatus.Cleared;
            // The handler is attached to a static event, so the connection center keeps a
            // reference to this market until Dispose detaches it.
            Symbols = new ConcurrentDictionary<string, SymbolBase>();
            //监听连接状态
            ConnectionCenter.ConnCenter.StatusChanged += new EventHandler<ConnectionCenterEventArgs>(ConnCenter_StateChange);

            // QueryPerformanceFrequency fills frequence with counter ticks per second; if it
            // returns false, Now falls back to DateTime.Now.
            isSupportHighResolutionTimer = QueryPerformanceFrequency(ref frequence);
            if (isSupportHighResolutionTimer)
            {
                // The thread is pinned to CPU 0 for the counter read, and the previous affinity
                // mask returned here is restored afterwards.
                UIntPtr p = SetThreadAffinityMask(GetCurrentThread(), (UIntPtr)1);    //当前线程绑定到cpu0
                QueryPerformanceCounter(ref initTickCount);
                // The counter value and the wall-clock ticks are taken together and form the
                // baseline pair that Now adds elapsed counter time to.
                initDateTime = DateTimeHelper.Now.Ticks;
                SetThreadAffinityMask(GetCurrentThread(), p); //恢复线程绑定
            }

            PriceDiffSetGroup = new ObservableCollection<PriceDiffSet>();
        }

        [DllImport("kernel32.dll")]
        private static extern short QueryPerformanceCounter(ref long x);

        [DllImport("kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(ref long x);

        [DllImport("kernel32.dll")]
        private static extern UIntPtr SetThreadAffinityMask(IntPtr hThread, UIntPtr dwThreadAffinityMask);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentThread();

        protected long StaticVersion = 0;
        protected long DynamicVersion = 0;
        protected long LastStaticVersion = 0;
        protected long LastDynamicVersion = 0;

        /// <summary>
        /// Counter value captured in the constructor, paired with initDateTime as the baseline.
        /// </summary>
        private long initTickCount = 0; //初始计数器值
        private long frequence;
        private bool isSupportHighResolutionTimer;
        /// <summary>
        /// The initializer value is replaced in the constructor when the high-resolution counter is
        /// available.
        /// </summary>
        private long initDateTime = DateTime.Now.Ticks;

        /// <summary>
        /// 当前市场前后报价时间快慢调整值。（默认此市场当前时间能够校正.单笔报价时间快慢）
        /// </summary>
        private TimeSpan RegulateTimeSpan = new TimeSpan();

        /// <summary>
        /// When false, SubscribeSignal subscribes only to the first topic; UnSubscribeSignal still
        /// lists both topics.
        /// </summary>
        protected bool SubscribeBasicInfoFlag = true;

        /// <summary>
        /// 获取当前市场时间，（发布报价时或是本地rgb时间快慢后的时间）
        /// 支持高精度计算器时，用基值+差值的方式计算来避免频繁调用DateTime.Now的效率问题，
        /// DateTime精度为100ns，极端状态下可能有副作用。最长需定期(如30天)更新基值
        /// </summary>
        public DateTime Now
        {
            get
            {
                // Without a high-resolution counter, the clock is simply local time plus the
                // correction offset.
                if (!isSupportHighResolutionTimer)
                    return DateTime.Now + RegulateTimeSpan;

                long time = 0;
                //cpu0
                UIntPtr k = SetThreadAffinityMask(GetCurrentThread(), (UIntPtr)1);
                // Read on CPU 0, as in the constructor, so the value is taken the same way as
                // initTickCount.
                QueryPerformanceCounter(ref time);
                SetThreadAffinityMask(GetCurrentThread(), k);
                // Elapsed seconds are (time − initTickCount) / frequence, times 10,000,000 to get
                // 100 ns ticks; for example, with frequence 10,000,000 and a counter gain of
                // 25,000,000, 2.5 s adds 25,000,000 ticks to initDateTime.
                return new DateTime(initDateTime + (long)((double)((time - initTickCount) / (double)frequence) * 10000000)) + RegulateTimeSpan;
            }
        }

        /// <summary>
        /// 校正时间为服务器时间
        /// </summary>
        /// <param name="serverTime">服务器时间搓</param>
        protected void SetQuotationTime(DateTime serverTime, long milliseconds = 0)
        {
            // Half the round-trip time is taken as the one-way delay; milliseconds 80 adds 40 ms
            // to the server time before the offset is worked out.
            TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, (int)(milliseconds / 2));
            // For example, server time 10:00:00.000 plus 40 ms against a local DateTime.Now of
            // 10:00:01.000 gives an offset of −960 ms, and Now adds that offset from then on.
            RegulateTimeSpan = (serverTime + timeSpan) - DateTime.Now;
            LogHelper.LogMsg(string.Format("校正市场时间：本机时间：{0}，服务器时间：{1}，通讯耗时：{2} ms，校正后时间：{3}", DateTime.Now.ToString(), serverTime.ToString(), milliseconds, Now));
        }

        #endregion 构造、初始化市场

        public override string ToString()
        {
            return string.Format("{0} {1}", Code, MarketName);
        }

        #region 订阅

        /// <summary>
        /// Calling this again is safe, because it first drops any earlier subscription with the
        /// same topics and callback.
        /// </summary>
        internal virtual void SubscribeSignal()
        {

            UnSubscribeSignal();

            //订阅源头市场交易日
            List<string> subscribeList = new List<string> { Code + ":01" };

            if (SubscribeBasicInfoFlag)
            {
                subscribeList.Add(Code + ":02:??????????");
            }

            // The subscription is asynchronous, and items arrive later through
            // SignalSubscribeCallBack.
            ConnectionCenter.ConnCenter.SubscribeAsync(ConnectionService, subscribeList, Code, SignalSubscribeCallBack, null);
        }

        /// <summary>
        /// 取消信号订阅
        /// </summary>
        internal virtual void UnSubscribeSignal()
        {
            // Both topics are always listed, whatever SubscribeBasicInfoFlag was when the market
            // subscribed.
            ConnectionCenter.ConnCenter.Unsubscribe(ConnectionService, new List<string> { Code + ":01" /*订阅源头市场交易日*/, Code + ":02:??????????" }, Code, SignalSubscribeCallBack);
        }

        /// <summary>
        /// Receives every broadcast item for the topics registered in SubscribeSignal; derived
        /// markets decode the items here.
        /// </summary>
        protected abstract void SignalSubscribeCallBack(BroadcastItem item);

        #endregion 订阅

        #region 连接中心服务状态监控

        public event EventHandler ConnectBreak;
        public event EventHandler ConnectResume;

        /// <summary>
        /// Sets the status before raising the event, so handlers see Cleared; OnClose does the same
        /// with Closed.
        /// </summary>
        protected virtual void OnClear()
        {
            Status = MarketStatus.Cleared;
            OnMarketStatusChanged();
        }

        protected virtual void OnClose()
        {
            Status = MarketStatus.Closed;
            OnMarketStatusChanged();
        }

        protected virtual void OnConnectionResumed()
        {

            if (ConnectResume != null)
                ConnectResume(this, EventArgs.Empty);
        }

        protected virtual void OnConnectionClosed()
        {
            if (ConnectBreak != null)
                ConnectBreak(this, EventArgs.Empty);
        }

        private void ConnCenter_StateChange(object sender, ConnectionCenterEventArgs e)
        {
            // Only events that concern this market's own service are handled; events for other
            // services are ignored.
            if (e.Service.IsContainValue(ConnectionService))
            {
                // Handlers run on the thread pool, not on the connection center's thread that
                // raised the event; event types other than reconnect-complete and closed do
                // nothing.
                ThreadPool.QueueUserWorkItem(x =>
                {
                    try
                    {
                        switch (e.EventType)
                        {
                            case ConnectionCenterEventType.ReConnectComplete:
                                OnConnectionResumed();
                                break;

                            case ConnectionCenterEventType.ConnectionClosed:
                                OnConnectionClosed();
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are logged here, because an unhandled exception on a
                        // thread-pool thread would end the process.
                        LogHelper.LogErrMsg("连线状态改变时后续操作异常 {0}", ex.ToString());
                    }
                });
            }
        }

        #endregion 连接中心服务状态监控

        #region 价差

        //得到价差信息
        protected void InitializePriceDiff()
        {
            // Clearing first means that sets the server no longer sends do not remain; if the
            // request then fails, the group stays empty.
            PriceDiffSetGroup.Clear(); //得到价差信息前面要消除

            //通知服务器获取价差信息
            MKTGetPriceDiffReq req = new MKTGetPriceDiffReq();
            req.QuotationSource = Code;
            // Blocking request with the long timeout; any exception it throws passes to the
            // caller.
            var answer = ConnectionHelper.Request<MKTGetPriceDiffANS>(ConnectionCenter.ConnCenter, ConnectionService, req, Cubic.Connection.Timeout.Long);
            // An empty answer is treated as a failure, so callers can tell that no sets were
            // loaded.
            if (answer.PriceDiffSetGroup == null || answer.PriceDiffSetGroup.Count() == 0)
                throw new Exception("取价差信息失败");

            SetPriceDiff(answer);
        }

        //解析
        protected void SetPriceDiff(MKTGetPriceDiffANS answer)
        {
            // The SetPriceDiff call does nothing when the answer has no sets, so existing data
            // stays as it is.
            if (answer.PriceDiffSetGroup != null && answer.PriceDiffSetGroup.Count() > 0)
            {
                if (PriceDiffSetGroup == null)
                {
                    PriceDiffSetGroup = new ObservableCollection<PriceDiffSet>();
                }

                // All changes happen under the collection's SyncRoot, so readers that take the
                // same lock see either the old set or the new one.
                lock (((ICollection)PriceDiffSetGroup).SyncRoot)
                {
                    long newverison;

                    foreach (var pdsg in answer.PriceDiffSetGroup)       //循环得到价差集
                    {
                        // A version that does not parse becomes 0, and such a set only replaces
                        // one whose version is 0 or below.
                        long.TryParse(pdsg.Version, out newverison);
                        // A set is identified by its exchange ID together with its
                        // price-difference code.
                        PriceDiffSet ret = PriceDiffSetGroup.FirstOrDefault(x => x.ExchID == pdsg.ExchID && x.PriceDiffCode == pdsg.PriceDiffCode);//在已存在的价差集中查找是否有相等的价差集

                        // An equal version also replaces, so sending the same version again
                        // refreshes the set.
                        if (ret == null || ret.Version <= newverison)//当不存在或是版本值比当前大时更新
                        {
                            // When ret is null, Remove finds nothing and returns false, so new
                            // sets are simply added.
                            PriceDiffSetGroup.Remove(ret);//删除旧的价差集
                            var ps = new PriceDiffSet();
                            ps.MaxOrderPrice = pdsg.MaxOrderPrice;
                            ps.MinOrderPrice = pdsg.MinOrderPrice;
                            ps.PriceDiffCode = pdsg.PriceDiffCode;
                            ps.StartPrice = pdsg.StartPrice;
                            ps.ExchID = pdsg.ExchID;
                            ps.Version = newverison;
                            //循环价差组
                            if (pdsg.PriceDiffGroupGroup != null)
                            {
                                foreach (var pdg in pdsg.PriceDiffGroupGroup)
                                {
                                    ps.PriceDiffGroup.Add(new PriceDiff
                                    {
                                        GroupEndPrice = pdg.GroupEndPrice,
                                        GroupId = pdg.GroupId,
                                        GroupStartPrice = pdg.GroupStartPrice,
                                        PriceDiffUnit = pdg.PriceDiffUnit
                                    });
                                }
                            }
                            // The new set is appended at the end, so the collection order follows
                            // the order of updates, not the server's order.
                            PriceDiffSetGroup.Add(ps);//将新的价差集加入
                        }
                    }
                }
            }
        }

        #endregion 价差

        #region 汇率

        //得到汇率信息
        protected void InitializeExchRate()
        {
            //通知服务器获取汇率信息
            MKTGetExchRateReq req = new MKTGetExchRateReq();
            req.QuotationSource = Code;
            var answer = ConnectionHelper.Request<MKTGetExchRateANS>(ConnectionCenter.ConnCenter, ConnectionService, req, Cubic.Connection.Timeout.Long);

            if (answer.ExchRateSetGroup == null || answer.ExchRateSetGroup.Count() == 0)
                throw new Exception("取汇率信息失败");

            SetExchRate(answer);
        }

        //解释
        protected void SetExchRate(MKTGetExchRateANS answer)
        {
            long ver;
            // The lock covers the whole loop, so readers taking the same lock never see a buy rate
            // from one item mixed with a sell rate from another.
            lock (exchRateLock)
            {
                if (answer.ExchRateSetGroup != null && answer.ExchRateSetGroup.Count() > 0)
                {
                    foreach (var item in answer.ExchRateSetGroup)
                    {
                        // A version that does not parse becomes 0, which passes the check below
                        // only while the stored version is still 0.
                        long.TryParse(item.Version, out ver);

                        // Every item whose version is not older than the stored one is applied in
                        // turn, so among several items the last one that passes wins.
                        if (ExchRateVersion <= ver)
                        {
                            BuyExchRate = item.BuyExchRate;
                            ExchRate = item.ExchRate;
                            SellExchRate = item.SellExchRate;
                            ExchRateVersion = ver;
                        }
                    }
                }
            }
            // Raised outside the lock, so handlers may read the rates without blocking other
            // markets' updates.
            OnExchRateChanged();//增加改变汇率信号
        }

        #endregion 汇率

        #region 静态报价信息

        /// <summary>
        /// 取静态报价
        /// </summary>
        /// <param name="symbols">对象中是静态报价的META信息</param>
        public void GetQuotations(List<SymbolBase> symbols)
        {
            try
            {
                // Null or empty input returns without a request.
                if (symbols == null || symbols.Count == 0)
                {
                    return;
                }

                String stkIDString = String.Empty;

                foreach (SymbolBase item in symbols)
                {
                    // Server codes are joined with "^"; codes A1 and B2 give "A1^B2^", and the
                    // trailing separator is then cut off.
                    stkIDString += (item.ServerCode + "^");
                }

                if (stkIDString.Length > 0)
                {
                    stkIDString = stkIDString.Substring(0, stkIDString.Length - 1);
                }

                //通知服务器获取商品静态报价
                MKTGetQuotationREQ req = new MKTGetQuotationREQ();
                req.QuotationSource = Code;
                req.StkID = stkIDString;
                req.Flag = 0;   //0表示取全部

                // Blocking request with the short timeout; failures are caught below and only
                // logged, so the caller gets no error.
                var answer = ConnectionHelper.Request<MKTGetQuotationANS>(ConnectionCenter.ConnCenter, ConnectionService, req, Cubic.Connection.Timeout.Short);

                if (answer.SymbolQuotationGroup != null && answer.SymbolQuotationGroup.Count() > 0)
                {
                    foreach (MKTGetQuotationANS.SymbolQuotation.SymbolQuotationItem quot in answer.SymbolQuotationGroup)
                    {
                        // Each answer goes to the first requested symbol with that server code,
                        // and only if that symbol is a CNSymbol; other symbol types are skipped.
                        if (symbols.FirstOrDefault(x => x.ServerCode == quot.StkID) is CNSymbol symbol)
                        {
                            symbol.UpdateSymbolQuotationItem(quot);   
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error from building the request, the call or the update is logged, and
                // symbols not updated before the error keep their old quotations.
                LogHelper.LogErrMsg(ex);
            }
        }

        #endregion 静态报价信息
    }
}
