/*
 * Keeps one-minute bars for a symbol over a set number of trading days, along with the price,
 * volume and amount ranges a chart draws against. SetSymbol tears down the previous charts and
 * asks for minute bars without waiting. CallBack accepts the reply only if it matches the current
 * symbol, then subscribes to ticks. Rebuilds run GetSource, then InitBaseInfo, then OnRefresh,
 * under the SyncRoot lock of DataSource. They happen after the callback, on market open, on each
 * tick and in SetDays. Multi-day views fetch a daily chart and wait for it, to take the close and
 * open of the day before the shown range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cubic.Connection;
using Cubic.Quotation;
using static Cubic.Quotation.ChartBase;
using System.Windows;
using QuadeRia.Common.Helpers;

namespace ETFArbitragingWindow.Chart
{
    /// <summary>
    /// K线图数据层
    /// </summary>
    public class ChartProxy : IDisposable
    {
        /// <summary>
        /// Total trading minutes in one day, summed from the open/close time pairs; it stays zero
        /// until InitChartBase runs and SetSymbol resets it.
        /// </summary>
        public int MinutesPerDay;
        /// <summary>
        /// Latest OccurTime in DataSource after the last GetSource pass, or null when that pass
        /// collected nothing.
        /// </summary>
        DateTime? maxOccurTime = null;

        /// <summary>
        /// The market-status subscription made here is removed only in Dispose.
        /// </summary>
        public ChartProxy()
        {
            Days = 1;
            DataSource = new List<ChartItem>();
            QuotationCenter.QuotCenter.MarketStatusChangedEvent += QuotCenter_MarketStatusChangedEvent;

        }

        /// <summary>
        /// 合约编号
        /// </summary>
        public SymbolBase Symbol
        {
            get;
            private set;
        }

        /// <summary>
        /// k线期数据
        /// </summary>
        public ChartBase ChartBase
        {
            get;
            private set;
        }

        /// <summary>
        /// k线日数据
        /// </summary>
        public ChartBase DayChartBase
        {
            get;
            private set;

        }

        /// <summary>
        /// 实际数量
        /// </summary>
        public int RealCount
        {
            get;
            private set;
        }


        public void SetSymbol(SymbolBase symbol, int days)
        {
            // Zero or negative day counts become 1; _Days then sizes both the minute-bar request
            // and the daily-chart request.
            Days = days<1?1:days;
            _Days = Days;
            SetSymbol(symbol);
        }


        /// <summary>
        /// 设置合约，并且读取合约的K线数据
        /// </summary>
        public void SetSymbol(SymbolBase symbol)
        {
            // Symbol is replaced before teardown, so a late reply for the previous symbol fails
            // the check in CallBack and is ended there.
            Symbol = symbol;
            if (ChartBase != null)
            {
                // The tick handler is detached before EndChart so the old chart cannot start
                // another rebuild.
                ChartBase.Tick -= ChartBase_OnTick;
                ChartBase.EndChart();
                ChartBase = null;
            }
            if (DayChartBase != null)
            {
                DayChartBase.EndChart();
                DayChartBase = null;
            }
            if (DataSource != null)
            {
                DataSource.Clear();
            }
            // Derived values read as zero until the new chart arrives and a rebuild fills them.
            ActualDays = 0;
            MaxAmount = 0;
            MaxPrice = 0;
            MinPrice = 0;
            MinutesPerDay = 0;
            MaxVolumn = 0;
            InitChartBase();
        }

        /// <summary>
        /// 根据合约初始化K线数据
        /// </summary>
        private void InitChartBase()
        {
            try
            {                
                int mt = 0;
                // Each market time is an HHMM integer mapped onto today's date, so 930 becomes
                // 09:30 and 1500 becomes 15:00.
                var markettime = Symbol.GetMarketTime().Select(x =>
                {
                    var dt = DateTimeHelper.Now;
                    return new DateTime(dt.Year,
                        DateTimeHelper.Now.Month, DateTimeHelper.Now.Day, x / 100, x % 100, 0);
                }).ToList();
                // Times pair up as open/close, so only odd indexes add minutes: 930,1130,1300,1500
                // gives 120+120=240. A pair that crosses midnight (2100,0230) adds a day.
                if (Symbol.GetMarketTime().Count % 2 == 0)
                {
                    for (int i = 0; i < markettime.Count; i++)
                    {
                        if (i != 0 && i % 2 == 1)
                        {
                            var span = markettime[i] - markettime[i - 1];
                            if (span < TimeSpan.Zero) span += TimeSpan.FromDays(1);
                            mt += (int)span.TotalMinutes;
                        }
                    }
                }
                // With an odd number of market times the loop is skipped, MinutesPerDay stays 0,
                // and the request below asks for zero bars.
                MinutesPerDay = mt;
                MarketTimes = markettime;
                //**请求k线立刻返回，通过回调初始化k线数据
                Symbol.BeginChart(new ChartParameter(ChartCategory.Minute, 1, (uint)(_Days * MinutesPerDay)), CallBack);
            }
            catch (Exception ex)
            {                
                // Any failure while building the times or sending the request is shown to the
                // user, and no chart is requested.
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        public DateTime LastTime
        {
            get;
            set;
        }

        /// <summary>
        /// Today's date at each open and close time, in the order GetMarketTime returns them.
        /// </summary>
        public List<DateTime> MarketTimes
        {
            get;
            set;
        }

        /// <summary>
        /// 请求k线立刻返回，通过回调初始化k线数据
        /// </summary>
        private void CallBack(ChartResponse Response, Exception err)
        {
            //线程安全判断
            if (Response.Symbol != Symbol || (ChartBase != null && ChartBase.Parameter != Response.Parameter))
            {
                Response.Chart.EndChart();
                return;
            }
            ChartBase = Response.Chart;
            // A reply without a chart leaves the proxy with no ChartBase, so ticks, market-open
            // refreshes and SetDays all stay inactive.
            if (ChartBase == null) return;

            ChartBase.Tick += ChartBase_OnTick;
            OnRefreshData();
        }

        
        /// <summary>
        /// Copies the bars under the lock, so the caller can walk the result without holding it;
        /// each entry pairs a bar's high price with its time.
        /// </summary>
        public List<MinuteData> GetHighPriceDataSource() 
        {
            List<MinuteData> list = new List<MinuteData>();
            lock (((ICollection)DataSource).SyncRoot)
            {
                foreach (var item in DataSource)
                {
                    list.Add(new MinuteData(item.HighPrice, item.OccurTime));
                }
                return list;
            }
        }

        /// <summary>
        /// 每次开盘时要初始化数据
        /// </summary>
        void QuotCenter_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // Reacts only to its own market opening, once its chart has arrived, so a new trading
            // day reloads bars and ranges.
            if (Symbol != null && ChartBase != null && Symbol.Market == e.Market && e.Market.Status == MarketStatus.Open)
            {
                OnRefreshData();
            }
        }

        void OnRefreshData()
        {
            // Errors from the rebuild or from OnRefresh subscribers are logged and not rethrown.
            try
            {
            lock (((ICollection)DataSource).SyncRoot)
            {
                GetSource();
                InitBaseInfo();
                if (OnRefresh != null && Symbol != null)
                {
                    OnRefresh();
                }
            }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("OnRefreshData ex:{0}", ex);
            }

        }

        public DateTime? MaxOccurTime
        {
            get { return maxOccurTime; }
        }


        /// <summary>
        /// 取K线数据，这里根据天数以图形的间隔生成数据Days，取K线数据
        /// </summary>
        private void GetSource()
        {
            // Walks the bars from newest to oldest until Days distinct dates are collected, then
            // reverses them; ChartBase must be set before the call.
            DataSource.Clear();
            int count = ChartBase.Count;
            int days = 1;
            RealCount = 0;
            maxOccurTime = null;

            for (int i = count - 1; i >= 0; i--)
            {
                //筛选出交易日那天的数据
                DateTime lastTime = ChartBase[ChartBase.Count - 1].OccurTime;
                // If the newest bar is not on the market's trade day, the pass collects nothing
                // and DataSource stays empty.
                if (lastTime.Date != Symbol.Market.TradeDay.Date)
                {
                    break;
                }
                //实际天数
                int actualDay = (int)Math.Ceiling(ChartBase.RealCount / (double)ChartBase.BarsPerDay);
                // count - i is the number of bars visited, this one included; past the real bars,
                // once enough days are covered, the walk stops.
                if (actualDay >= Days && (count - i) > ChartBase.RealCount) break;
                if (ChartBase[i] == null)
                {
                    throw new Exception(string.Format("ChartBase[{0}] is null", i));
                }
                // A date change from the last added bar counts a new day; with Days 2, the walk
                // stops at the first bar of a third date.
                if (RealCount > 0)
                {
                    DateTime lastDateTime = DataSource[RealCount - 1].OccurTime;
                    if (lastDateTime.Date != ChartBase[i].OccurTime.Date)
                    {
                        if (days + 1 > Days)
                        {
                            break;
                        }
                        days++;
                    }
                }
                DataSource.Add(ChartBase[i]);
                RealCount++;
            }
            // Bars were added newest first, so reversing puts them in time order.
            DataSource.Reverse();

            //get maxOccurTime
            if (DataSource != null && DataSource.Count > 0)
            {
                maxOccurTime = DataSource.Max(x => x.OccurTime);
            }

            // Is 1 even when no bar was collected.
            ActualDays = days;
        }

        /// <summary>
        /// 初始化其它的基础数据
        /// </summary>
        private void InitBaseInfo()
        {
            // Starting from ClosePrice keeps that price inside the range before the bars widen it.
            double maxPrice = Symbol.ClosePrice;
            double minPrice = Symbol.ClosePrice;
            long volumn = 0;
            double amount = 0;
            if (DataSource.Count == 0)
            {
                // With no bars, the range is the symbol's order price limits and is not widened.
                maxPrice = Symbol.MaxOrderPrice;
                minPrice = Symbol.MinOrderPrice;
            }
            if (DataSource.Count > 0)
            {
                for (int i = 0; i < DataSource.Count; i++)
                {
                    if (DataSource[i].HighPrice > maxPrice)
                    {
                        maxPrice = DataSource[i].HighPrice;
                    }
                    if (DataSource[i].LowPrice < minPrice)
                    {
                        minPrice = DataSource[i].LowPrice;
                    }
                    // Volume and amount track the largest single bar, not totals.
                    if (DataSource[i].Volume > volumn)
                    {
                        volumn = DataSource[i].Volume;
                    }
                    if (DataSource[i].Amount > amount)
                    {
                        amount = DataSource[i].Amount;
                    }
                }

                //取昨收盘价
                double closePrice = 0;
                // Future symbols use PreSettlementPrice as the reference. Multi-day views use
                // DayClosePrice from an earlier pass.
                if (ActualDays == 1)
                {
                    closePrice = Symbol.SymbolType == SymbolType.Future ? Symbol.PreSettlementPrice : Symbol.ClosePrice;
                }
                else
                {
                    closePrice = DayClosePrice;
                }
                if (closePrice > maxPrice) maxPrice = closePrice;
                if (closePrice < minPrice) minPrice = closePrice;

                // The range is made symmetric about the reference and padded by 10%: close 10,
                // high 10.5, low 9.8 gives a deviation of 0.5, a half-height of 0.55 and a range
                // of 9.45 to 10.55.
                if (Math.Abs(maxPrice - closePrice) >= Math.Abs(minPrice - closePrice))
                {
                    double disheight = Math.Abs(maxPrice - closePrice) * 1.1;
                    maxPrice = closePrice + disheight;
                    minPrice = closePrice - disheight;
                }
                else
                {
                    double disheight = Math.Abs(closePrice - minPrice) * 1.1;
                    maxPrice = closePrice + disheight;
                    minPrice = closePrice - disheight;
                }
            }
            MaxPrice = maxPrice;
            MinPrice = minPrice;
            MaxVolumn = volumn;
            MaxAmount = amount;
            // A one-day view takes its day prices from the symbol's current values.
            if (ActualDays == 1)
            {
                //取昨收盘价
                if (Symbol.SymbolType == SymbolType.Future)
                {
                    DayClosePrice = Symbol.PreSettlementPrice;
                }
                else
                {
                    DayClosePrice = Symbol.ClosePrice;
                }
                //如果第一笔数据是虚拟数据，则使用当前价做为开盘价
                if (DataSource.Count>0 && DataSource[0].IsSimulated)
                {
                    DayOpenPrice = Symbol.ClosePrice;
                }
                else
                {
                    // An OpenPrice of 0 is treated as no open yet, and ClosePrice stands in.
                    DayOpenPrice = Symbol.OpenPrice == 0 ? Symbol.ClosePrice : Symbol.OpenPrice;
                }
            }
            else
            {
                // Downloads the daily chart and waits for it up to Timeout.Short; it is reused
                // while it still belongs to this symbol.
                if (DayChartBase == null || (DayChartBase != null && !DayChartBase.Symbol.Equals(Symbol)))
                {
                    //**下载然后等待
                    DayChartBase = Symbol.GetCharts(new ChartParameter(ChartCategory.Daily, 1, (uint)_Days), Timeout.Short);
                }
                // Reads the bar just before the shown days: 6 day bars with ActualDays 2 reads
                // index 3. A failed download (null) leaves the day prices as they were.
                if (DayChartBase != null && DayChartBase.Count > 2)
                {
                    DayClosePrice = DayChartBase[DayChartBase.Count - ActualDays - 1].ClosePrice;
                    DayOpenPrice = DayChartBase[DayChartBase.Count - ActualDays - 1].OpenPrice;
                }
            }
        }

        /// <summary>
        /// 如果接收到实时数据，就刷新K线数据
        /// </summary>
        void ChartBase_OnTick(object sender, ChartItemEventArgs e)
        {
            // Runs under the same lock as the other rebuilds; events not from a CNCharts sender,
            // or arriving before a chart and symbol exist, are ignored.
            lock (((ICollection)DataSource).SyncRoot)
            {
                var c = sender as CNCharts;
                if (c == null || ChartBase == null || Symbol == null) return;
                DateTime lastTime = ChartBase[ChartBase.Count - 1].OccurTime;
                if (lastTime.Date != Symbol.Market.TradeDay.Date)
                {
                    return;
                }

                // A shift means a new bar, so the whole window is rebuilt; an update only swaps
                // the latest bar in place.
                if (e.IsShift)
                {
                    GetSource();
                }
                else if (e.IsUpdate)
                {
                    if (DataSource.Count == 0) return;
                    //最后一条记录更新
                    DataSource[DataSource.Count - 1] = ChartBase[ChartBase.Count - 1];
                }
                // Ranges are recomputed for every accepted event, including ones that are neither
                // shift nor update.
                InitBaseInfo();

                if (OnRefresh != null)
                {
                    OnRefresh();
                }
            }
        }


        /// <summary>
        /// 设置天数
        /// </summary>
        public void SetDays(int days)
        {
            // Calls made before the minute chart arrives are ignored.
            if (Symbol == null || ChartBase == null) return;
            // Only 1 to 5 days are accepted; any other value throws.
            if (days < 1 || days > 5)
            {
                throw new Exception(string.Format("日期范围出错:DAYS{0}", days));
            }
            Days = days;
            if (days > 1)
            {
                if (DayChartBase == null || (DayChartBase != null && !DayChartBase.Symbol.Equals(Symbol)))
                {
                    //**下载然后等待
                    DayChartBase = Symbol.GetCharts(new ChartParameter(ChartCategory.Daily, 1, (uint)_Days), Timeout.Short);
                    // Unlike InitBaseInfo, a failed download here throws.
                    if (DayChartBase == null)
                    {
                        throw new Exception("取日线数据失败");
                    }
                }
                if (DayChartBase.Count > 2)
                {
                    // ActualDays still holds the value from the previous pass, because GetSource
                    // runs only below.
                    DayClosePrice = DayChartBase[DayChartBase.Count - ActualDays - 1].ClosePrice;
                    DayOpenPrice = DayChartBase[DayChartBase.Count - ActualDays - 1].OpenPrice;
                }
            }
            else
            {
                // For one day these values are provisional; InitBaseInfo overwrites them with the
                // close and open rules used when ActualDays is 1.
                DayClosePrice = Symbol.ClosePrice;
                DayOpenPrice = Symbol.OpenPrice;
            }
            // Day prices are set first because InitBaseInfo reads DayClosePrice for multi-day
            // views. The rebuild takes the lock the tick handler takes.
            lock (((ICollection)DataSource).SyncRoot)
            {
            GetSource();
            //计算当前数据
            InitBaseInfo();
            if (OnRefresh != null && Symbol != null)
            {
                OnRefresh();
            }
            }
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public event Action OnRefresh;

        #region IDisposable 成员

        public void Dispose()
        {
            // Unsubscribing lets the quotation center stop calling into a disposed proxy.
            QuotationCenter.QuotCenter.MarketStatusChangedEvent -= QuotCenter_MarketStatusChangedEvent;
            if (ChartBase != null)
            {
                ChartBase.Tick -= ChartBase_OnTick;                
            }
            // Both charts are ended only when a symbol and a minute chart exist; DayChartBase
            // keeps its reference.
            if (Symbol != null && ChartBase != null)
            {
                Symbol.EndChart(ChartBase);
                Symbol.EndChart(DayChartBase);
                Symbol = null;
                ChartBase = null;
            }            
        }

        #endregion

        #region 私有属性
        /// <summary>
        /// Day count given to SetSymbol(symbol, days); SetDays changes Days but not this value, so
        /// request sizes keep the older count.
        /// </summary>
        private int _Days = 1;
        #endregion

        #region 公开属性

        /// <summary>
        /// k线图数据源
        /// </summary>
        public List<ChartItem> DataSource
        {
            get;
            private set;
        }

        /// <summary>
        /// Padded upper bound from InitBaseInfo; MinPrice is its mirror about the reference price.
        /// </summary>
        public double MaxPrice
        {
            get;
            private set;
        }

        public double MinPrice
        {
            get;
            private set;
        }

        /// <summary>
        /// Largest single-bar volume in DataSource.
        /// </summary>
        public long MaxVolumn
        {
            get;
            private set;
        }

        public double MaxAmount
        {
            get;
            private set;
        }

        /// <summary>
        /// Requested day count: at least 1 through SetSymbol, 1 to 5 through SetDays.
        /// </summary>
        public int Days
        {
            get;
            private set;
        }

        /// <summary>
        /// Distinct dates GetSource collected, never below 1.
        /// </summary>
        public int ActualDays
        {
            get;
            private set;
        }

        /// <summary>
        /// Reference close: previous close, or pre-settlement price for futures, in one-day views;
        /// otherwise the close of the daily bar before the shown range.
        /// </summary>
        public double DayClosePrice
        {
            get;
            private set;
        }

        public double DayOpenPrice
        {
            get;
            private set;
        }
        #endregion
    }
}
