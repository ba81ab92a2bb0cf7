/*
 * Runs the market monitor refresh loop. A one-shot timer calls Refresh on a thread-pool thread,
 * which waits on the shared DataAnalyser.AutoResetEvent and checks that quotation markets and the
 * 0000001 symbol are available. It then pulls monitor data into _symbols, analyses it and redraws
 * on the dispatcher. Each handled path releases the event and then re-arms the timer (5 s when not
 * ready, 10 s after a redraw) or disposes it on error. A market status change forces a refresh
 * after 50 ms, and a lost connection stops polling until ConnCenter_StateChange sees the quotation
 * service ready again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QUABETRO;
using Protocol;
using System.Threading;
using QuadeRia.Common.Utils;
using Cubic.Business;
using Timeout = System.Threading.Timeout;

// ReSharper disable AssignNullToNotNullAttribute

// ReSharper disable EmptyNamespace

namespace Cubic.MarketMonitorWindow
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : WindowBase
    {
        /// <summary>
        /// One-shot timer: every start and Change passes Timeout.Infinite as the period, so each
        /// Refresh pass decides when the next one runs; null means polling is stopped.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Latest monitor data per stock code, kept across refreshes so UpdateMarketData updates
        /// existing entries in place and removes stale codes; AnalyseMarketData reads it.
        /// </summary>
        private readonly ConcurrentDictionary<string, SymbolDetail> _symbols = new ConcurrentDictionary<string, SymbolDetail>();

        /// <summary>
        /// Guards every read, Change and Dispose of _timer, because the timer callback, the
        /// dispatcher callback and the event handlers run on different threads.
        /// </summary>
        private readonly object _timerLock = new object();

        public MainWindow()
        {
            InitializeComponent();

            if (IsInDesignTime == false)
            {
                Initialize();

                // Opens the gate so the first Refresh, due 50 ms later, can pass its WaitOne.
                DataAnalyser.AutoResetEvent.Set();

                _timer = new Timer(Refresh, null, 50, Timeout.Infinite);

                // Forces the first pass through the analysis even if the monitor reports closed.
                DataAnalyser.GetInstance().IsNeedRefresh = true;

                QuotationCenter.QuotCenter.MarketStatusChangedEvent += MarketBaseOnMarketStatusChangedEvent;

                MarketMonitor.MarketPieChart = MarketPieChart;
            }
        }

        /// <summary> 处理 市场监控用到的市场开闭市的情况 </summary>
        private void MarketBaseOnMarketStatusChangedEvent(object sender,
                                                          MarketStatusChangedArgs marketStatusChangedArgs)
        {
            // Waits up to 10 s for a running refresh to release the shared gate; on timeout the
            // status change is dropped and no refresh is forced.
            if (DataAnalyser.AutoResetEvent.WaitOne(10000) == false)
            {
                return;
            }

            DataAnalyser.AutoResetEvent.Reset();

            lock (_timerLock)
            {
                // IsNeedRefresh lets the next Refresh run the full analysis even while monitoring
                // is closed, so the display picks up the status change.
                DataAnalyser.GetInstance().IsNeedRefresh = true;

                if (_timer != null)
                {
                    _timer.Change(50, Timeout.Infinite);
                }
            }

            DataAnalyser.AutoResetEvent.Set();
        }

        private void ConnCenter_StateChange(object sender, ConnectionCenterEventArgs e)
        {
            if (e.EventType == ConnectionCenterEventType.ConnectionReady)
            {
                // Only a connection carrying the Quot_CNS service restarts polling, and the
                // handler then detaches itself so later ready events are ignored.
                if (e.Connection.Service.IsContainValue(NorraBex.Service.ConstService.Quot_CNS))
                {
                    lock (_timerLock)
                    {
                        // The NotConnectException path sets _timer to null, so it is recreated
                        // here; otherwise it is only re-armed.
                        if (_timer == null)
                        {
                            _timer = new Timer(Refresh, null, 100, Timeout.Infinite);
                        }
                        else
                        {
                            _timer.Change(100, Timeout.Infinite);
                        }
                    }

                    ConnectionCenter.ConnCenter.StatusChanged -= ConnCenter_StateChange;
                }
            }
        }

        /// <summary>
        /// 初始化静态变量
        /// </summary>
        private void Initialize()
        {
            // Runs the StaticVariant initializer only if it has not run yet, so constructing the
            // window again does not repeat it.
            if (!StaticVariant.GetInstance().IsInitizlized())
            {
                StaticVariant.GetInstance().Initializer();
            }
        }

        public override void OnDispose()
        {
            base.OnDispose();

            // Setting _timer to null under the lock makes any later Change from Refresh or the
            // handlers skip the timer.
            lock (_timerLock)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }

            ConnectionCenter.ConnCenter.StatusChanged -= ConnCenter_StateChange;
            QuotationCenter.QuotCenter.MarketStatusChangedEvent -= MarketBaseOnMarketStatusChangedEvent;
        }

        private void Refresh(object obj)
        {
            try
            {
                // If another pass or a status handler still holds the gate after 10 s, this tick
                // returns without re-arming, leaving the next run to whichever path holds the
                // gate.
                if (DataAnalyser.AutoResetEvent.WaitOne(10000) == false)
                {
                    return;
                }

                DataAnalyser.AutoResetEvent.Reset();

                DataAnalyser analyser = DataAnalyser.GetInstance();

                // Each not-ready case below releases the gate before re-arming, so other waiters
                // are not held for the 5 s retry.
                if (BusinessCenter.QuotationCenter == null)
                {
                    DataAnalyser.AutoResetEvent.Set();

                    lock (_timerLock)
                    {
                        if (_timer != null)
                        {
                             _timer.Change(5000, Timeout.Infinite);
                        }
                    }
                    
                    return;
                }

                if (BusinessCenter.QuotationCenter.Markets == null || BusinessCenter.QuotationCenter.Markets.Count == 0)
                {
                    LogHelper.LogDebugMsg("市场集合为空");

                    DataAnalyser.AutoResetEvent.Set();

                    lock (_timerLock)
                    {
                        if (_timer != null)
                        {
                            _timer.Change(5000, Timeout.Infinite);
                        }
                    }

                    return;
                }

                //如果市场中没有类型是DCE和SHFE的市场，那么直接返回
                if (BusinessCenter.QuotationCenter.Markets.Count(x => x.Code == "Q01" || x.Code == "Q02") == 0)
                {
                    // Releases the gate and retries in 5 s.
                    DataAnalyser.AutoResetEvent.Set();

                    lock (_timerLock)
                    {
                        if (_timer != null)
                        {
                            _timer.Change(5000, Timeout.Infinite);
                        }
                    }

                    return;
                }

                // IsMarketMonitorOpened on the 0000001 symbol decides below whether monitoring
                // counts as open.
                var symbol = QuotationCenter.QuotCenter.GetSymbol("0000001");

                if (symbol == null)
                {
                    DataAnalyser.AutoResetEvent.Set();

                    lock (_timerLock)
                    {
                        if (_timer != null)
                        {
                            _timer.Change(5000, Timeout.Infinite);
                        }
                    }

                    return;
                }

                // Because the earlier check guarantees at least one Q01 or Q02 market, this holds
                // exactly when the 0000001 symbol reports monitoring closed and no refresh has
                // been forced.
                if (BusinessCenter.QuotationCenter.Markets.Where(x => x.Code == "Q01" || x.Code == "Q02").Any(y => !symbol.IsMarketMonitorOpened()) && !DataAnalyser.GetInstance().IsNeedRefresh)
                {
                    LogHelper.LogDebugMsg("所有市场都关闭了");

                    DataAnalyser.AutoResetEvent.Set();

                    lock (_timerLock)
                    {
                        if (_timer != null)
                        {
                            _timer.Change(5000, Timeout.Infinite);
                        }
                    }

                    return;
                }

                #region 市场监控分析计算section

                // 获取服务端商品的数据的实体.
                if (!UpdateMarketData())
                {
                    // A failed or empty update skips analysis and redraw, so the previous display
                    // stays, and retries in 5 s.
                    DataAnalyser.AutoResetEvent.Set();

                    lock (_timerLock)
                    {
                        if (_timer != null)
                        {
                            _timer.Change(5000, Timeout.Infinite);
                        }
                    }

                    return;
                }

                // Cleared only after a successful data update, so a forced refresh keeps applying
                // until data arrives.
                DataAnalyser.GetInstance().IsNeedRefresh = false;

                // Analysis runs on this thread, before the UI redraw is queued.
                analyser.AnalyseMarketData(_symbols);

                #endregion

                // The gate stays held until the UI thread has redrawn the outline and monitor, so
                // no other Refresh can re-analyse mid-draw; only then is the timer re-armed for 10
                // s.
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                                                                       {
                                                                           MarketOutline.RefreshOutlineData();
                                                                           MarketMonitor.Redraw();

                                                                           DataAnalyser.AutoResetEvent.Set();

                                                                           lock (_timerLock)
                                                                           {
                                                                               if (_timer != null)
                                                                               {
                                                                                   _timer.Change(10000, Timeout.Infinite);
                                                                               }
                                                                           }
                                                                       }));
            }
            catch (NotConnectException)
            {
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                                                                       {
                                                                           MessageBox.Show("网络断开，信息已停止更新，网络连接后信息将继续更新。", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                                                       }));

                // Polling stops: the timer is disposed and ConnCenter_StateChange is attached so
                // that it can restart polling once the quotation service reconnects.
                DataAnalyser.AutoResetEvent.Set();

                lock (_timerLock)
                {
                    if (_timer != null)
                    {
                        _timer.Dispose();
                        _timer = null;
                    }
                }

                ConnectionCenter.ConnCenter.StatusChanged += ConnCenter_StateChange;
            }
            catch (Exception ex)
            {
                DataAnalyser.AutoResetEvent.Set();

                // Any other error also stops polling and is logged.
                lock (_timerLock)
                {
                    // Unlike the NotConnectException path, no StatusChanged handler is attached
                    // here, and MarketBaseOnMarketStatusChangedEvent only re-arms a non-null
                    // timer.
                    if (_timer != null)
                    {
                        _timer.Dispose();
                        _timer = null;
                    }

                    LogHelper.LogMsg(ex);
                }
            }
        }

        private bool UpdateMarketData()
        {
            bool ret;

            try
            {
                var reqMessage = new MKTGetMarketMonitorDataREQ
                                     {
                                         QuotationSource = (StringField) "Q01" //固定写Q01 获取上海的数据就行
                                     };

                // Sent with the short timeout; a null or failed response, a missing package or
                // message, or a message code other than the monitor answer all count as failure.
                ResponseItem resItem = ConnectionCenter.ConnCenter.Request(
                    NorraBex.Service.ConstService.Quot_CNS, reqMessage, Cubic.Connection.Timeout.Short);

                if (resItem == null || !resItem.IsSuccess ||
                    resItem.Package == null || resItem.Package.Message == null || resItem.Package.Message.Code != MKTGetMarketMonitorDataANS.MSGCODE)
                {
                    // The diagnostic lines dereference resItem and its Package even when they are
                    // null, so a NullReferenceException is caught and logged here; the method
                    // returns false either way.
                    try
                    {
                        LogHelper.LogDebugMsg("市场监控更新市场信息错误，其中:");

                        LogHelper.LogDebugMsg("RI===null?:{0}", resItem == null);
                        LogHelper.LogDebugMsg("!RI.IsSuccess:{0}", !resItem.IsSuccess);
                        LogHelper.LogDebugMsg("RI.Package == null:{0}", resItem.Package == null);
                        LogHelper.LogDebugMsg("RI.Package.Message == null:{0}", resItem.Package != null && resItem.Package.Message == null);
                        LogHelper.LogDebugMsg("RI.Package.Message == null:{0}", !(resItem.Package.Message.Code == MKTGetMarketMonitorDataANS.MSGCODE));
                    }
                    catch (NullReferenceException ex)
                    {
                        LogHelper.LogDebugMsg("市场监控更新市场信息时发生空引用异常:" + ex);
                    }

                    return false;
                }

                var resMessage = resItem.Package.Message as MKTGetMarketMonitorDataANS;
                // Codes of the stocks seen in this response; entries of _symbols not listed here
                // are removed afterwards.
                List<string> codes = new List<string>();

                foreach (
                    MKTGetMarketMonitorDataANS.MarketMonitorData.MarketMonitorDataItem item in
                        resMessage.MarketMonitorDataGroup)
                {
                    SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol((string) item.StkID);

                    // Unknown symbols and non-stock types are skipped, and so they also drop out
                    // of _symbols.
                    if (symbol != null && symbol.SymbolType == SymbolType.Stock)
                    {
                        if (_symbols.ContainsKey(symbol.Code))
                        {
                            _symbols[symbol.Code].ReadFromSymbolBase(item, symbol);
                        }
                        else
                        {
                            // New details take the exchange ID and code from the quotation symbol.
                            var detail = new SymbolDetail(symbol.ExchID, symbol.Code);

                            detail.ReadFromSymbolBase(item, symbol);

                            _symbols.TryAdd(symbol.Code, detail);
                        }

                        codes.Add(symbol.Code);
                    }
                }

                bool predicate(KeyValuePair<string, SymbolDetail> code)
                {
                    return !codes.Contains(code.Key);
                }

                // ToList snapshots the stale entries before removal; e.g. with _symbols holding A,
                // B and C and a response listing A and C, only B is removed.
                foreach (KeyValuePair<string, SymbolDetail> pair in _symbols.Where(predicate).ToList())
                {
                    SymbolDetail tempDetail;

                    _symbols.TryRemove(pair.Key, out tempDetail);
                }

                // True when at least one stock remains; Refresh treats false as "retry in 5 s".
                ret = _symbols.Any();
            }
            catch (Exception ex)
            {
                // Any exception during the request or parsing is logged and reported as failure.
                LogHelper.LogErrMsg(ex);

                ret = false;
            }
            
            return ret;
        }
    }
}
