/*
 * Keeps one symbol's minute chart bars for a trend chart and works out the reference prices and
 * the price, volume and amount ranges drawn from them. SetSymbol drops any previous chart
 * subscription, resets the figures and asks the symbol for a minute chart sized to the day count
 * times the trading minutes per day. The reply arrives asynchronously and is handled on the UI
 * dispatcher, where tick and update handlers are attached. Every refresh path runs GetSource to
 * rebuild the bar list, then InitBaseInfo to recompute figures from it, then
 * SynchronizationRefresh to raise OnRefresh on the dispatcher. The bar list is shared between
 * those paths and the public readers, which all lock its SyncRoot.
 */
using System;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using CN = Cubic.Quotation;
using Cubic.Wizard;

using Cubic.CommonComponents;
using Brush = System.Windows.Media.Brush;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// 用于数据代理和存储图表信息，原T1T2xml函数中的相关内容
    /// </summary>
    public class ChartProxy : IDisposable
    {
        /// <summary>
        /// Set from SetSymbol alone: true whenever a non-null symbol is passed, even when it equals
        /// the current one.
        /// </summary>
        public bool IsFine;

        public ChartProxy()
        {
            // Days starts at 1, so GetSource keeps a single trading day until SetSymbol(symbol,
            // days) or SetDays changes it.
            Days = 1;
            this.DataSource = new List<CN.ChartBase.ChartItem>();

            // The static event holds a reference to this proxy until Dispose removes the handler.
            CN.QuotationCenter.QuotCenter.MarketStatusChangedEvent += QuotCenter_MarketStatusChangedEvent;
        }

        /// <summary>
        /// Used only to size the chart request in InitChartBase. SetDays changes Days but not this
        /// field, so later day changes only re-slice bars already requested.
        /// </summary>
        private int _Days = 1;

        /// <summary>
        /// 当前数据代理所指向的品种
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// 当前使用的图表来源对象
        /// </summary>
        public ChartBase ChartBase { get; private set; }

        /// <summary>
        /// 实际使用的分钟走势图数量
        /// </summary>
        public int RealCount { get; private set; }
        /// <summary>
        /// Sum of the trading session lengths in minutes, set by InitChartBase; stays 0 when the
        /// market time list has an odd number of entries.
        /// </summary>
        public int MinutesPerDay;

        /// <summary>
        /// 当前的绘线颜色
        /// </summary>
        public Brush ColorBrush { get; set; }


        /// <summary>
        /// 设置串行的日期
        /// </summary>
        /// <param name="symbol">品种</param>
        /// <param name="days">天数</param>
        public void SetSymbol(SymbolBase symbol, int days)
        {
            // Zero or negative counts become 1; unlike SetDays, no upper limit is applied here.
            Days = days < 1 ? 1 : days;
            _Days = Days;

            // If the symbol is unchanged the inner call returns early, so the new day count is
            // stored but no new chart is requested.
            SetSymbol(symbol);
        }


        /// <summary>
        /// 设置代理的对象,设置对象的时候把原有的初始化，并把品种赋给原有的品种
        /// </summary>
        /// <param name="symbol"></param>
        public void SetSymbol(SymbolBase symbol)
        {
            // Updated before the same-symbol check, so it reflects every call.
            this.IsFine = (symbol != null);

            if (symbol == this.Symbol) return;
            //释放ChartBase对象
            if (ChartBase != null)
            {
                // Handlers are removed before EndChart so the old chart can no longer raise events
                // into this proxy.
                ChartBase.Tick -= new EventHandler<ChartItemEventArgs>(ChartBase_OnTick);
                ChartBase.Updated -= new Action<ChartBase>(ChartBase_Updated);

                ChartBase.EndChart();
                ChartBase = null;
            }



            // Stored before the request is made; CallBack compares the reply's symbol with this
            // value to throw away replies for a symbol that has since been replaced.
            Symbol = symbol;
            //初始化
            ActualDays = 0;
            MaxAmount = 0;
            MaxPrice = 0.0;
            MinPrice = 0.0;
            MinutesPerDay = 0;
            MaxVolumn = 0;

            if (this.DataSource != null)
            {
                // Every reader and writer of DataSource locks this same SyncRoot.
                lock (((ICollection)this.DataSource).SyncRoot)
                {
                    this.DataSource.Clear();
                }
            }

            // A null symbol leaves the proxy empty, with no chart and all figures at 0.
            if (Symbol == null) return;

            InitChartBase();

        }

        private void InitChartBase()
        {
            try
            {
                //获取总分钟.
                int minutes = 0;
                // Each HHMM value is split with x / 100 for the hour and x % 100 for the minute,
                // and placed on today's date. A pair that crosses midnight (2100,0230) gives a
                // negative span, so a day is added to it.
                List<DateTime> times = Symbol.GetMarketTime().Select(x =>
                {
                    DateTime now = DateTimeHelper.Now;
                    return new DateTime(now.Year, DateTimeHelper.Now.Month, DateTimeHelper.Now.Day, x / 100, x % 100, 0);
                }).ToList();

                // Entries are read as open/close pairs, so an odd count is skipped and
                // MinutesPerDay stays 0.
                if (Symbol.GetMarketTime().Count % 2 == 0)
                {
                    for (int i = 0; i < times.Count; i++)
                    {
                        if (i == 0) continue;

                        // Each odd index closes the session opened at the index before it. For
                        // 0930,1130,1300,1500 this adds 120 + 120 = 240; for 2100,0230 the span of
                        // -1110 minutes gets a day added and becomes 330.
                        if (i % 2 == 1)
                        {
                            TimeSpan session = times[i] - times[i - 1];
                            if (session < TimeSpan.Zero) session += TimeSpan.FromDays(1);
                            minutes += (int)session.TotalMinutes;
                        }
                    }
                }

                MinutesPerDay = minutes;
                MarketTimes = times;
                // Asks for one-minute bars covering the whole span, for example 3 days × 240
                // minutes = 720 bars; the reply is delivered to CallBack.
                Symbol.BeginChart(new ChartParameter(ChartCategory.Minute, 1, (uint)(_Days * MinutesPerDay)), CallBack);
            }
            catch (Connection.ConnectionExceptionBase ex)
            {
                // When setup fails this way, ChartBase stays null and the refresh paths return
                // early.
                LogHelper.LogErrMsg(ex, "因为连线中心的错误导致走势图初始化数据源失败");
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "走势图初始化数据源失败");
            }
        }

        public List<DateTime> MarketTimes { get; set; }

        #region CallBack
        /// <summary>
        /// Runs the reply on the dispatcher. A reply whose symbol no longer matches, or whose
        /// parameter differs from an existing chart's, is ended and ignored.
        /// </summary>
        private void CallBack(ChartResponse Response, Exception err)
        {
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (Response.Symbol != Symbol || (ChartBase != null && ChartBase.Parameter != Response.Parameter))
                {
                    Response.Chart.EndChart();
                    return;
                }




                ChartBase = Response.Chart;
                // A reply without a chart leaves the proxy without handlers or data.
                if (ChartBase == null)
                {
                    return;
                }
                ChartBase.Tick += new EventHandler<ChartItemEventArgs>(ChartBase_OnTick);
                ChartBase.Updated += new Action<ChartBase>(ChartBase_Updated);

                // Checked again after the handlers are attached, so a chart that is already
                // disposed is not read.
                if (ChartBase == null || ChartBase.IsDisposed) return;
                OnRefreshData();
            }));
        }
        #endregion
        /// <summary>
        /// Reacts only to the market of the current symbol and only to the Cleared status, which
        /// rebuilds everything through OnRefreshData.
        /// </summary>
        private void QuotCenter_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            if (Symbol != null && Symbol.Market == e.Market)
            {

                if (e.Market.Status == MarketStatus.Cleared)
                {
                    LogHelper.LogMsg(string.Format("ChartProxy收到清盘信号SymbolID={0} Market={1} Status={2}",
                        Symbol.ServerCode, e.Market, e.Market.Status));
                    OnRefreshData();
                }
            }
        }

        /// <summary>
        /// Order matters: InitBaseInfo reads DataSource and ActualDays, which GetSource has just
        /// rebuilt.
        /// </summary>
        private void OnRefreshData()
        {
            try
            {
            if (ChartBase == null || ChartBase.IsDisposed) return;
            GetSource();


            InitBaseInfo();

            #region 事件触发

            SynchronizationRefresh();
            #endregion
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("OnRefreshData ex:{0}", ex);
            }
        }

        /// <summary>
        /// 通用完整获取数据源数据的方法
        /// </summary>
        private void GetSource()
        {
            // Rebuilds the list by walking the chart from its newest bar backwards, then reverses
            // it so the oldest bar comes first.
            lock (((ICollection)this.DataSource).SyncRoot)
            {
                DataSource.Clear();

                int count = ChartBase.Count;
                int actualDays = 1;
                RealCount = 0;
                for (int i = count - 1; i >= 0; i--)
                {
                    // This tests the chart's newest bar, not bar i. If that bar is not on the
                    // market's trade day, the loop ends at once and the list stays empty.
                    if (ChartBase[ChartBase.Count - 1].OccurTime.Date != Symbol.Market.TradeDay.Date)
                        break;

                    // Number of days the chart's real bars span; with RealCount 500 and BarsPerDay
                    // 240, Ceiling(2.08) gives 3. Once that reaches Days, visiting more than
                    // RealCount bars stops the walk, so padding beyond the real data is not taken.
                    int d = (int)Math.Ceiling((double)ChartBase.RealCount / ChartBase.BarsPerDay);
                    //只是找到实际的数据个数，避免仅仅是因为整体的设置长度大于品种日期的总和
                    if ((d >= Days) && (count - i > ChartBase.RealCount))
                    {
                        break;
                    }

                    // The exception leaves the lock and is logged by the calling handler's catch.
                    if (ChartBase[i] == null)
                    {
                        throw new Exception(string.Format("ChartBase[{0}] is null", i));
                    }

                    //只判断除当天外的数据
                    if (RealCount > 0)
                    {
                        // A date change against the last kept bar means an earlier day has begun.
                        // With Days 2, today's and the previous day's bars are kept, and the walk
                        // stops at the first bar of a third date.
                        if (DataSource[RealCount - 1].OccurTime.Date != ChartBase[i].OccurTime.Date)
                        {
                            if (actualDays + 1 > Days)
                                break;
                            actualDays++;
                        }
                    }
                    DataSource.Add(ChartBase[i]);

                    RealCount++;
                }
                //倒置数据源
                DataSource.Reverse();
                // Counts the distinct dates kept. It is 1 even when no bar was added.
                ActualDays = actualDays;
            }
        }

        /// <summary>
        /// 初始化基础参数
        /// </summary>
        private void InitBaseInfo()
        {
            lock (((ICollection)this.DataSource).SyncRoot)
            {
                // For a single day, the reference close is the symbol's previous price. The open
                // is the symbol's close when the first bar is simulated, and otherwise its open
                // price, falling back to the close when the open is 0.
                if (ActualDays == 1)
                {
                    DayClosePrice = Symbol.GetPreviousPrice();
                    if (DataSource.Count > 0 && DataSource[0].IsSimulated)
                    {
                        DayOpenPrice = Symbol.ClosePrice;
                    }
                    else
                    {
                        DayOpenPrice = (Symbol.OpenPrice == 0 ? Symbol.ClosePrice : Symbol.OpenPrice);
                    }
                }
                else if (DataSource != null && DataSource.Count > 0)
                {
                    // For several days, both reference prices come from the oldest kept bar's
                    // open.
                    DayClosePrice = DataSource[0].OpenPrice;
                    DayOpenPrice = DataSource[0].OpenPrice;
                }

                double maxPrice = Symbol.ClosePrice;//初始最高值比较参数，基于昨收价的 
                double minPrice = Symbol.ClosePrice;//初始最低值比较参数，基于昨收价的

                long maxVolumn = 0;
                double maxAmount = 0;
                if (DataSource.Count > 0)
                {
                    for (int i = 0; i < DataSource.Count; i++)
                    {
                        // Null entries are skipped, so they affect none of the maxima.
                        if (DataSource[i] == null) continue;
                        if (DataSource[i].HighPrice > maxPrice)
                            maxPrice = DataSource[i].HighPrice;

                        if (DataSource[i].LowPrice < minPrice)
                            minPrice = DataSource[i].LowPrice;

                        if (DataSource[i].Volume > maxVolumn)
                            maxVolumn = DataSource[i].Volume;

                        if (DataSource[i].Amount > maxAmount)
                            maxAmount = DataSource[i].Amount;
                    }
                    // The reference open is always included in the price range.
                    if (DayOpenPrice > maxPrice) maxPrice = DayOpenPrice;

                    if (DayOpenPrice < minPrice) minPrice = DayOpenPrice;

                    //取两端值之间相对值大的一端作为均衡量   

                    //以58涨停55 跌停46为例 1000已经大于最高区间了，再去除以区间会大于1
                    //黄金原油 价格大于比较参数得到的比值也是大于1的但是不能做循环算
                    //昨价和最高价之差与昨价和最低价之差
                    if (Math.Abs(maxPrice - DayClosePrice) >= Math.Abs(minPrice - DayClosePrice))
                    {
                        double a = Math.Abs((maxPrice - DayClosePrice)) * 1.1;
                        maxPrice = DayClosePrice + a;
                        minPrice = DayClosePrice - a;
                    }
                    else
                    {
                        double a = Math.Abs((DayClosePrice - minPrice)) * 1.1;
                        maxPrice = DayClosePrice + a;
                        minPrice = DayClosePrice - a;
                    }
                    if (ActualDays == 1)
                    {
                        // For a single day, the range is replaced by the symbol's order price
                        // limits when it runs past the upper limit or when a positive minimum
                        // falls below the lower limit.
                        if (maxPrice > Symbol.MaxOrderPrice || (minPrice > 0 && minPrice < Symbol.MinOrderPrice))
                        {
                            maxPrice = Symbol.MaxOrderPrice;
                            minPrice = Symbol.MinOrderPrice;
                        }
                    }
                }
                // With an empty list, the price range stays at the symbol's close on both ends and
                // the volume and amount maxima are 0.
                MaxPrice = maxPrice;
                MinPrice = minPrice;
                MaxVolumn = maxVolumn;
                MaxAmount = maxAmount;
            }
        }



        /// <summary>
        /// Tick handler. A shift rebuilds the whole list; an update overwrites the last kept bar
        /// with the chart's newest one. Figures are recomputed and a refresh is raised in every
        /// case that passes the checks.
        /// </summary>
        private void ChartBase_OnTick(object sender, ChartItemEventArgs e)
        {
            try
            {
                var c = sender as CNCharts;
                if (c == null
                    || ChartBase == null || Symbol == null)
                {
                    return;
                }
                if (ChartBase[ChartBase.Count - 1].OccurTime.Date != Symbol.Market.TradeDay.Date)
                    return;
                if (e.IsShift == true)
                {
                    GetSource();
                }
                else if (e.IsUpdate == true)
                {
                    // An empty list has no last bar to replace, so such an update is ignored.
                    if (DataSource.Count == 0) return;
                    lock (((ICollection)this.DataSource).SyncRoot)
                    {
                        DataSource[DataSource.Count - 1] = ChartBase[ChartBase.Count - 1];
                    }

                }
                InitBaseInfo();
                SynchronizationRefresh();
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("ChartBase_OnTick ex:{0}", ex);
            }
        }

        private void SynchronizationRefresh()
        {
            // Posted asynchronously, so listeners always run on the dispatcher thread; the Symbol
            // check happens at run time, so a refresh queued before Dispose does not fire.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (OnRefresh != null && Symbol != null)
                {
                    OnRefresh();
                }
            }));
        }

        /// <summary>
        /// Full rebuild whenever the chart reports a bulk update.
        /// </summary>
        private void ChartBase_Updated(ChartBase obj)
        {
            try
            {
                if (ChartBase == null || Symbol == null)
                {
                    return;
                }
                if (ChartBase[ChartBase.Count - 1].OccurTime.Date != Symbol.Market.TradeDay.Date)
                    return;
                //出现数据的重合状况
                GetSource();
                InitBaseInfo();
                SynchronizationRefresh();
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("ChartBase_Updated ex:{0}", ex);
            }
        }

        #region - OnRefresh 事件 -
        /// <summary>
        /// Always raised through SynchronizationRefresh, on the dispatcher thread.
        /// </summary>
        public event Action OnRefresh;
        #endregion

        #region - SetDays -
        /// <summary>
        /// Accepts 1 to 5 days. Values outside that range throw inside the try and are only logged,
        /// leaving Days unchanged. The list is re-sliced from bars already loaded, with no new
        /// chart request.
        /// </summary>
        public void SetDays(int days)
        {
            try
            {
                if (Symbol == null || ChartBase == null)
                {
                    return;
                }
                if (ChartBase != null && ChartBase.IsDisposed)
                {
                    return;
                }
                if (days < 1 || days > 5)
                {
                    throw new Exception("日期范围出错:DAYS" + days.ToString());
                }
                Days = days;

                GetSource();

                InitBaseInfo();

                SynchronizationRefresh();
            }
            catch (Exception ex)
            {
                QuadeRia.Common.Helpers.LogHelper.LogErrMsg("SetDays 异常 " + ex.Message.ToString());
            }
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        ///  释放资源
        /// </summary>
        public void Dispose()
        {
            // Removes the static subscription the constructor added, which lets this proxy be
            // released.
            CN.QuotationCenter.QuotCenter.MarketStatusChangedEvent -= QuotCenter_MarketStatusChangedEvent;
            if (ChartBase != null)
            {
                ChartBase.Tick -= new EventHandler<ChartItemEventArgs>(ChartBase_OnTick);
                ChartBase.Updated -= new Action<ChartBase>(ChartBase_Updated);
            }
            if (Symbol != null)
            {
                if (ChartBase != null)
                {
                    // EndChart is called only while a symbol is set.
                    ChartBase.EndChart();
                    ChartBase = null;
                }
                Symbol = null;
            }
        }

        #endregion

        #region - 基础数据处理 -

        /// <summary>
        /// 数据源，为了使用这一段的设想,走势图的原始数据类型包含了Symbol的引用
        /// 可能会导致效率的降低，把Symbol的引用留于外部，实际是加了一个自定义的数据源
        /// </summary>
        private List<CN.ChartBase.ChartItem> DataSource { get; set; }

        /// <summary>
        /// 判断数据源是否可用
        /// </summary>
        public bool IsDataSourceChecked
        {
            get
            {
                // DataSource is assigned in the constructor, so this null check is a guard only.
                if (DataSource == null)
                {
                    return false;
                }
                lock (((ICollection)this.DataSource).SyncRoot)
                {
                    if (DataSource.Count == 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// 取数据源的数据量
        /// </summary>
        public int Count
        {
            get
            {
                // The nested lock taken inside IsDataSourceChecked is on the same monitor, which
                // the thread already holds.
                lock (((ICollection)this.DataSource).SyncRoot)
                {
                    return IsDataSourceChecked ? DataSource.Count : 0;
                }
            }
        }

        /// <summary>
        /// 通过索引取数据源的值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ChartBase.ChartItem GetItemByIndex(int index)
        {
            // Returns null for an empty list or an index outside 0..Count-1, rather than throwing.
            if (!IsDataSourceChecked)
            {
                return null;
            }
            lock (((ICollection)this.DataSource).SyncRoot)
            {
                if (index < 0 || index >= Count)
                {
                    return null;
                }
                return DataSource[index];
            }
        }

        /// <summary>
        /// 取数据源中的值转换为走势图可用
        /// </summary>
        /// <returns></returns>
        public List<CN.ChartBase.ChartItem> GetChartItemDataSource()
        {
            if (DataSource != null)
            {
                lock (((ICollection)this.DataSource).SyncRoot)
                {
                    // Builds a new ChartItem for each bar, so callers get their own objects and
                    // not the list's entries.
                    return DataSource.Select(x => { return new CN.ChartBase.ChartItem(x.Sequence, x.OccurTime,
                        x.OpenPrice, x.HighPrice, x.LowPrice, x.ClosePrice, x.Volume, x.Amount, x.KnockAvgPrice, x.OpenPosition, x.SettlementPrice); }).ToList();
                }

            }
            else
                return null;
        }

        /// <summary>
        /// 取数据源中的现价
        /// </summary>
        /// <returns></returns>
        public List<double> GetClosePriceDataSource()
        {
            if (DataSource != null)
            {
                lock (((ICollection)this.DataSource).SyncRoot)
                {
                    // Returns a new list, so later rebuilds do not change what the caller holds.
                    return DataSource.Select(x => { return x.ClosePrice; }).ToList();
                }

            }
            else
                return null;
        }
        /// <summary>
        /// 取数据源中的均价
        /// </summary>
        /// <returns></returns>
        public List<double> GetAvgPriceDataSource()
        {
            if (DataSource != null)
            {
                lock (((ICollection)this.DataSource).SyncRoot)
                {
                    return DataSource.Select(x => { return x.KnockAvgPrice; }).ToList();
                }
            }
            else
                return null;
        }
        /// <summary>
        /// 取数据源中的成交额
        /// </summary>
        /// <returns></returns>
        public List<double> GetKnockAmtDataSource()
        {
            if (DataSource != null)
            {
                lock (((ICollection)this.DataSource).SyncRoot)
                {
                    return DataSource.Select(x => { return x.Amount; }).ToList();
                }
            }
            else
                return null;
        }

        /// <summary>
        /// 得到数据源中的最大价格
        /// </summary>
        public double MaxPrice { get; private set; }

        /// <summary>
        /// 得到数据源中的最小价格
        /// </summary>
        public double MinPrice { get; private set; }

        /// <summary>
        /// 得到数据源中的最大成交量
        /// </summary>
        public long MaxVolumn { get; private set; }

        /// <summary>
        /// 得到数据源中的最大成交额
        /// </summary>
        public double MaxAmount { get; private set; }

        /// <summary>
        /// 用于标识图表代理中表示的日期可用值
        /// </summary>
        public int Days { get; private set; }

        /// <summary>
        /// 数据源中的实际日期数
        /// </summary>
        public int ActualDays { get; private set; }

        /// <summary>
        /// 数据源中前收价
        /// </summary>
        public double DayClosePrice { get; private set; }

        /// <summary>
        /// 数据源中前开价
        /// </summary>
        public double DayOpenPrice { get; private set; }

        #endregion
    }



}
