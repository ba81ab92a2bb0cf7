/*
 * Window for querying a quote symbol by its ID and showing its most recent chart bars in the bound
 * ChartItems collection. QueryCommand looks up SymbolID in the quotation center and passes the
 * symbol to MySymbolChanged. MySymbolChanged ends the previously received chart, if there is one,
 * builds a ChartParameter from SelectedMode and ItemsCount through GetChartParameter, and starts a
 * new chart with MyChartCallback. The callback runs on the common dispatcher, ends responses that
 * no longer match the current Symbol and MyChartParameter, and otherwise refills ChartItems,
 * capped by the count GetChartParameter left in mycount. OnDispose ends the active chart, and
 * every dependency property has an event whose handler list is updated with a lock-free
 * compare-and-swap loop.
 */
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using ChartItem = Cubic.Quotation.ChartBase.ChartItem;
using Cubic.Wizard;
using System;
using System.Collections.Generic;
using QuadeRia.Common;
using System.Collections.ObjectModel;
using System.Windows;
using QuadeRia.Common.Helpers;

namespace Cubic.TestWindow
{
    public class ChartTestWindow : WindowBase
    {
        #region members
        
        /// <summary>
        /// Chart handle delivered by the last accepted callback; it stays null between BeginChart
        /// and the first matching response, so code that ends charts checks it first.
        /// </summary>
        private ChartBase SymbolChartBase;
        /// <summary>
        /// Parameter of the request in flight; MyChartCallback compares each response against it to
        /// tell current responses from stale ones.
        /// </summary>
        private ChartParameter MyChartParameter;
        /// <summary>
        /// Bar limit chosen by the last GetChartParameter call; MyChartCallback copies at most this
        /// many items, so the two must stay paired.
        /// </summary>
        private uint mycount = 0;

        /// <summary>
        /// 当前品种的symbol是

        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(ChartTestWindow),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                        ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 当前品种的symbol是
        /// </summary>
        public string SymbolID
        {
            // Read only by QueryCommand; an ID the quotation center does not know leaves the
            // current chart running.
            get { return (string)GetValue(SymbolIDProperty); }
            set { this.SetValue(SymbolIDProperty, value); }
        }
        private PropertyChangedHandler mFunctionChanged;
        /// <summary>
        /// SymbolIDChanged
        /// </summary>
        public event PropertyChangedHandler SymbolIDChanged 
        {
            // Reads the current list, builds a combined list, and stores it only if the field
            // still holds the list it read; otherwise it retries with the newer list, so two
            // threads subscribing at once cannot overwrite each other.
            add
            {
                PropertyChangedHandler h, nh;
                h = mFunctionChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Combine(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mFunctionChanged, eh, nh);
                } while (h != nh);
            }
            // Same retry loop as add, but with Delegate.Remove; removing a handler that is not in
            // the list leaves the list unchanged.
            remove
            {
                PropertyChangedHandler h, nh;
                h = mFunctionChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Remove(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mFunctionChanged, eh, nh);
                } while (h != nh);
            }
        }

        /// <summary>
        /// 具体的每一个报价
        /// </summary>
        public static readonly DependencyProperty ChartItemsProperty =
            DependencyProperty.Register("ChartItems", typeof(ObservableCollection<ChartItem>), typeof(ChartTestWindow),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                        ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 具体的每一个报价
        /// </summary>
        public ObservableCollection<ChartItem> ChartItems
        {
            // Filled only by MyChartCallback and emptied before each new query, so bindings see
            // just the bars of the current symbol.
            get { return (ObservableCollection<ChartItem>)GetValue(ChartItemsProperty); }
            set { this.SetValue(ChartItemsProperty, value); }
        }
        private PropertyChangedHandler mChartItemsChanged;
        /// <summary>
        /// ChartItemsChanged
        /// </summary>
        public event PropertyChangedHandler ChartItemsChanged
        {
            // Same compare-and-swap subscription loop as SymbolIDChanged, applied to
            // mChartItemsChanged.
            add
            {
                PropertyChangedHandler h, nh;
                h = mChartItemsChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Combine(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mChartItemsChanged, eh, nh);
                } while (h != nh);
            }
            remove
            {
                PropertyChangedHandler h, nh;
                h = mChartItemsChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Remove(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mChartItemsChanged, eh, nh);
                } while (h != nh);
            }
        }

        /// <summary>
        /// 当前正在K线图的品种
        /// </summary>
        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(ChartTestWindow),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                        ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 当前正在K线图的品种
        /// </summary>
        public SymbolBase Symbol
        {
            // Set by MySymbolChanged and compared with Response.Symbol in MyChartCallback;
            // clearing it makes any later response count as stale.
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { this.SetValue(SymbolProperty, value); }
        }
        private PropertyChangedHandler mSymbolChanged;
        /// <summary>
        /// 当前的

        /// </summary>
        public event PropertyChangedHandler SymbolChanged
        {
            add
            {
                PropertyChangedHandler h, nh;
                h = mSymbolChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Combine(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mSymbolChanged, eh, nh);
                } while (h != nh);
            }
            remove
            {
                PropertyChangedHandler h, nh;
                h = mSymbolChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Remove(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mSymbolChanged, eh, nh);
                } while (h != nh);
            }
        }


        /// <summary>
        /// 当前图形的显示模式集合 
        /// </summary>
        public static readonly DependencyProperty ModesProperty =
            DependencyProperty.Register("Modes", typeof(ObservableCollection<ChartMode>), typeof(ChartTestWindow),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                        ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 当前图形的显示模式集合
        /// </summary>
        public ObservableCollection<ChartMode> Modes
        {
            // Filled by the constructor with the selectable modes; GetChartParameter only has
            // branches for the ten values it handles.
            get { return (ObservableCollection<ChartMode>)GetValue(ModesProperty); }
            set { this.SetValue(ModesProperty, value); }
        }
        private PropertyChangedHandler mModesChanged;
        /// <summary>
        /// 当前图形的显示模式集合 
        /// </summary>
        public event PropertyChangedHandler ModesChanged
        {
            add
            {
                PropertyChangedHandler h, nh;
                h = mModesChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Combine(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mModesChanged, eh, nh);
                } while (h != nh);
            }
            remove
            {
                PropertyChangedHandler h, nh;
                h = mModesChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Remove(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mModesChanged, eh, nh);
                } while (h != nh);
            }
        }
        /// <summary>
        /// 当前选择的switch
        /// </summary>
        public static readonly DependencyProperty SelectedModeProperty =
            DependencyProperty.Register("SelectedMode", typeof(ChartMode), typeof(ChartTestWindow),
                                        new FrameworkPropertyMetadata(ChartMode.Onemin, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                        ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 当前选择的switch
        /// </summary>
        public ChartMode SelectedMode
        {
            // Defaults to ChartMode.Onemin and is read only when a query starts, so changing it
            // has no effect on the running chart until QueryCommand runs again.
            get { return (ChartMode)GetValue(SelectedModeProperty); }
            set { this.SetValue(SelectedModeProperty, value); }
        }
        private PropertyChangedHandler mSelectedModeChanged;
        /// <summary>
        /// SelectedModeChanged
        /// </summary>
        public event PropertyChangedHandler SelectedModeChanged
        {
            add
            {
                PropertyChangedHandler h, nh;
                h = mSelectedModeChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Combine(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mSelectedModeChanged, eh, nh);
                } while (h != nh);
            }
            remove
            {
                PropertyChangedHandler h, nh;
                h = mSelectedModeChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Remove(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mSelectedModeChanged, eh, nh);
                } while (h != nh);
            }
        }
        /// <summary>
        /// 当前选择获取的条数
        /// </summary>
        public static readonly DependencyProperty ItemsCountProperty =
            DependencyProperty.Register("ItemsCount", typeof(uint), typeof(ChartTestWindow),
                                        new FrameworkPropertyMetadata((uint)0, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                        ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 当前选择获取的条数
        /// </summary>
        public uint ItemsCount
        {
            // Zero means "use the default for the mode": 240 bars for one-minute charts and 100
            // for all the other modes in GetChartParameter.
            get { return (uint)GetValue(ItemsCountProperty); }
            set { this.SetValue(ItemsCountProperty, value); }
        }
        private PropertyChangedHandler mItemsCountChanged;
        /// <summary>
        /// 当前选择获取的条数
        /// </summary>
        public event PropertyChangedHandler ItemsCountChanged
        {
            add
            {
                PropertyChangedHandler h, nh;
                h = mItemsCountChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Combine(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mItemsCountChanged, eh, nh);
                } while (h != nh);
            }
            remove
            {
                PropertyChangedHandler h, nh;
                h = mItemsCountChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Remove(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mItemsCountChanged, eh, nh);
                } while (h != nh);
            }
        }

        #endregion

        #region 构造函数和析构函数
        //构造函数
        public ChartTestWindow()
        {
            // Loads the XAML first; ChartItems and Modes are assigned afterwards, so bindings made
            // during loading receive the new collections through property change notification.
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("ChartTestWindow.xaml", UriKind.Relative));

            ChartItems = new ObservableCollection<ChartItem>();

            Modes = new ObservableCollection<ChartMode>();
            // Casts the integers 1 through 10 to ChartMode, so the list order follows the enum's
            // numeric values.
            for (int i = 1; i <= 10; i++)
            {
                Modes.Add((ChartMode)i);
            }
        }
       
   
        
        #endregion

        #region 资源回收内容

        /// <summary>
        /// 销毁
        /// </summary>
        public override void OnDispose()
        {
            // Base cleanup runs first, then the active chart is ended; nothing is ended if no
            // response has been accepted yet.
            base.OnDispose();

            if(Symbol != null && SymbolChartBase != null)
            {
                // Ends the subscription on the symbol that started it, then drops all three
                // references so a late callback fails the Symbol match and ends its own chart.
                Symbol.EndChart(SymbolChartBase);
                Symbol = null;
                SymbolChartBase = null;
                MyChartParameter = null;
            }
        }

        #endregion

        #region 成员函数

        /// <summary>
        /// 设置品种的symbol
        /// </summary>
        /// <param name="newsymbol"></param>
        private void MySymbolChanged(SymbolBase newsymbol)
        {
            // Both checks are needed: before the first matching callback SymbolChartBase is null,
            // and that pending chart is instead ended by MyChartCallback when it arrives and no
            // longer matches.
            if(SymbolChartBase != null && Symbol != null)
            {
                Symbol.EndChart(SymbolChartBase);
                Symbol = null;
                SymbolChartBase = null;
                MyChartParameter = null;
            }

            // Clears the old bars right away, so the list is empty until the new chart's first
            // response.
            ChartItems.Clear();

            Symbol = newsymbol;
            // Sets mycount as a side effect; it must run before BeginChart so the callback caps
            // the copy with the count of this request.
            MyChartParameter = GetChartParameter(SelectedMode);
            // Assumes newsymbol is not null; QueryCommand only calls this method after its own
            // null check.
            Symbol.BeginChart(MyChartParameter, MyChartCallback);
        }

        /// <summary>
        /// 线路回调
        /// </summary>
        /// <param name="Response"></param>
        /// <param name="err"></param>
        private void MyChartCallback(ChartResponse Response,Exception err)
        {
            // Invoke blocks the caller until the body finishes on the dispatcher, so Symbol,
            // MyChartParameter and ChartItems are only read or changed there.
            QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(() =>
            {

                // A response for an earlier symbol or parameter is ended and dropped here, which
                // also releases charts started before a newer query.
                if (Response.Symbol !=  Symbol || MyChartParameter != Response.Parameter)
                {
                    Response.Chart.EndChart();
                    return;
                }

                // Keeps the chart handle so the next query or OnDispose can end it.
                SymbolChartBase = Response.Chart;
                // Each response replaces the whole list instead of appending, so repeated
                // callbacks on the same chart do not duplicate bars.
                ChartItems.Clear();

                int i = SymbolChartBase.Count;
                // i is an int and mycount a uint; both are widened to long for this comparison.
                // Example: Count 300 and mycount 240 take this branch.
                if (i >= mycount)
                {
                    // Reads from the highest index down; with Count 300 and mycount 240 it copies
                    // indices 299 down to 60. Null entries are skipped, so fewer than mycount
                    // items can appear.
                    for (int tempint = 1; tempint <= mycount; tempint++)
                    {
                        ChartItem tempitem = SymbolChartBase[i - tempint];
                        if (tempitem != null)
                        {
                            ChartItems.Add(tempitem);
                        }
                    }
                    return;
                }

                // Fewer bars than requested: copies all of them from the top down, e.g. Count 50
                // gives indices 49 down to 0; if Count is 0 nothing is added.
                for (int tempint = 1; tempint <= i; tempint++)
                {
                    ChartItem tempitem = SymbolChartBase[i - tempint];
                    if (tempitem != null)
                    {
                        ChartItems.Add(tempitem);
                    }
                }
                return;
            });
        }

        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private ChartParameter GetChartParameter(ChartMode mode)
        {
            // Stays null when mode matches none of the branches below; in that case mycount also
            // keeps its previous value.
            ChartParameter ChartParameter = null;
            if (mode == ChartMode.Onemin)
            {
                // For example, ItemsCount 0 gives mycount 240 and a one-minute request for 240
                // bars, while ItemsCount 500 gives 500.
                mycount = (this.ItemsCount == 0) ? 240 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Minute, 1, mycount);
            }
            else if(mode == ChartMode.Fivemin)
            {
                // Every mode except one-minute defaults to 100 bars; the branches below differ
                // only in category and period.
                mycount = (this.ItemsCount == 0) ? 100 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Minute, 5, mycount);
            }
            else if(mode == ChartMode.Fifteenmin)
            {
                mycount = (this.ItemsCount == 0) ? 100 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Minute, 15, mycount);
            }
            else if (mode == ChartMode.Thirtymin)
            {
                mycount = (this.ItemsCount == 0) ? 100 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Minute, 30, mycount);
            }
            else if(mode == ChartMode.Sixtymin)
            {
                mycount = (this.ItemsCount == 0) ? 100 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Minute, 60, mycount);
            }
            else if(mode == ChartMode.Day)
            {
                // The daily and longer modes use period 1 of their own category instead of a
                // number of minutes.
                mycount = (this.ItemsCount == 0) ? 100 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Daily, 1, mycount);
            }
            else if(mode== ChartMode.Week)
            {
                mycount = (this.ItemsCount == 0) ? 100 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Weekly, 1, mycount);
            }
            else if(mode == ChartMode.Month)
            {
                mycount = (this.ItemsCount == 0) ? 100 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Monthly, 1, mycount);
            }
            else if(mode == ChartMode.Quarterly)
            {
                mycount = (this.ItemsCount == 0) ? 100 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Quarterly, 1, mycount);
            }
            else if(mode == ChartMode.Year)
            {
                mycount = (this.ItemsCount == 0) ? 100 : this.ItemsCount;
                ChartParameter = new ChartParameter(ChartCategory.Yearly, 1, mycount);
            }

            return ChartParameter;

        }
        #endregion

        #region 命令

        /// <summary>
        /// 查询命令
        /// </summary>
        public IControlCommand QueryCommand
        {
            get
            {
                // Each read of the property builds a new command object; the lambda ignores its
                // argument.
                return new ControlCommand((cc) =>
                {
                    // Resolves the ID typed into SymbolID; a null result does nothing, so the
                    // current chart and ChartItems stay as they are.
                    var symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                    if (symbol != null)
                    {
                        MySymbolChanged(symbol);
                    }
                    return;
                });
            }
        }
        #endregion
    }
}
