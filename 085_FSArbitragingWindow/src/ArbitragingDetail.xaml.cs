/*
 * Shows the spot-stock and futures holdings of one arbitrage in a WPF window, where each list
 * carries a total row whose No is "合计". The handlers attached to StockHoldingListChanged and
 * FutureHoldingListChanged subscribe to every row's PropertyChanged, number the rows, insert the
 * total row at index 0 and hook the collection's CollectionChanged. After that, any row edit or
 * collection edit queues work through BeginInvoke that re-sums the total row from all other rows.
 * Header clicks on the stock grid go through RankCommand to StockDetailSort, which sorts and
 * renumbers the rows. ExportCommand writes the header values and both lists to an Excel file.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Automation;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using Cubic.Wizard;
using QuadeRia.Common.Collections.ObjectModel;
using FSArbMessages;

namespace FSArbitragingWindow
{
    /// <summary>
    /// 期现套利的持仓明细窗口
    /// </summary>
    public class ArbitragingDetail : WindowBase
    {
        /// <summary>
        /// 套利号
        /// </summary>
        public static readonly DependencyProperty ArbitrageNoProperty = DependencyProperty.Register("ArbitrageNo", typeof(int), typeof(ArbitragingDetail),
         new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Arbitrage number, default 0. Besides being exported, it is put into the error text that
        /// is logged and shown when export fails.
        /// </summary>
        public int ArbitrageNo
        {
            get { return (int)GetValue(ArbitrageNoProperty); }
            set { SetValue(ArbitrageNoProperty, value); }
        }

        /// <summary>
        /// 组合名称
        /// </summary>
        public static readonly DependencyProperty ComboSymbolNameProperty = DependencyProperty.Register("ComboSymbolName", typeof(string), typeof(ArbitragingDetail),
         new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Combo name, default empty string, passed unchanged to the Excel export.
        /// </summary>
        public string ComboSymbolName
        {
            get { return (string)GetValue(ComboSymbolNameProperty); }
            set { SetValue(ComboSymbolNameProperty, value); }
        }

        /// <summary>
        /// 折标系数
        /// </summary>
        public static readonly DependencyProperty ConvertQtyProperty = DependencyProperty.Register("ConvertQty", typeof(int), typeof(ArbitragingDetail),
         new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Passed unchanged to the Excel export along with the other header values. Defaults to 0.
        /// </summary>
        public int ConvertQty
        {
            get { return (int)GetValue(ConvertQtyProperty); }
            set { SetValue(ConvertQtyProperty, value); }
        }

        /// <summary>
        /// 保单数量
        /// </summary>
        public static readonly DependencyProperty OrderQtyPropery = DependencyProperty.Register("OrderQty", typeof(long), typeof(ArbitragingDetail),
         new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Backed by OrderQtyPropery. The metadata default is cast to long because a plain 0
        /// literal is an int, and WPF rejects a default whose type does not match the registered
        /// property type.
        /// </summary>
        public long OrderQty
        {
            get { return (long)GetValue(OrderQtyPropery); }
            set { SetValue(OrderQtyPropery, value); }
        }

        /// <summary>
        /// Registered with a null default. The constructor assigns the real collection and
        /// OnDispose sets it back to null, so any code that runs later through the dispatcher
        /// checks for null first.
        /// </summary>
        public static readonly DependencyProperty StockHoldingListProperty = DependencyProperty.Register("StockHoldingList", typeof(ManualSortedObservableCollection<FSArbStockHolding>), typeof(ArbitragingDetail),
                              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 现货持仓明细列表
        /// </summary>
        public ManualSortedObservableCollection<FSArbStockHolding> StockHoldingList
        {
            get { return (ManualSortedObservableCollection<FSArbStockHolding>)GetValue(StockHoldingListProperty); }
            set { SetValue(StockHoldingListProperty, value); }
        }

        /// <summary>
        /// The constructor attaches ArbitragingDetail_StockHoldingListChanged here. That handler
        /// expects the list to hold only data rows when it runs, because it inserts a fresh total
        /// row.
        /// </summary>
        public event PropertyChangedHandler StockHoldingListChanged;

        public static readonly DependencyProperty FutureHoldingListProperty = DependencyProperty.Register("FutureHoldingList", typeof(ObservableCollection<FSArbFutureHolding>), typeof(ArbitragingDetail),
                             new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 期现持仓明细列表
        /// </summary>
        public ObservableCollection<FSArbFutureHolding> FutureHoldingList
        {
            get { return (ObservableCollection<FSArbFutureHolding>)GetValue(FutureHoldingListProperty); }
            set { SetValue(FutureHoldingListProperty, value); }
        }

        /// <summary>
        /// The constructor attaches ArbitragingDetail_FutureHoldingListChanged here. Like the stock
        /// handler, it numbers the rows and adds a total row on top.
        /// </summary>
        public event PropertyChangedHandler FutureHoldingListChanged;

        /// <summary>
        /// Defaults to RankType.StkId. RankCommand overwrites it before each sort, so it always
        /// names the last requested sort column.
        /// </summary>
        public static readonly DependencyProperty CurrentRankTypeProperty = DependencyProperty.Register("CurrentRankType", typeof(RankType), typeof(ArbitragingDetail),
                                     new FrameworkPropertyMetadata(RankType.StkId,
                                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 根据什么属性排序
        /// </summary>
        public RankType CurrentRankType
        {
            get { return (RankType)GetValue(CurrentRankTypeProperty); }
            set { SetValue(CurrentRankTypeProperty, value); }
        }

        /// <summary>
        /// Defaults to Descending. RankCommand stores the direction chosen by the header click here
        /// before sorting.
        /// </summary>
        public static readonly DependencyProperty CurrentSortDirectionProperty = DependencyProperty.Register("CurrentSortDirection", typeof(ListSortDirection), typeof(ArbitragingDetail),
                             new FrameworkPropertyMetadata(ListSortDirection.Descending, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 排序方式
        /// </summary>
        public ListSortDirection CurrentSortDirection
        {
            get { return (ListSortDirection)GetValue(CurrentSortDirectionProperty); }
            set { SetValue(CurrentSortDirectionProperty, value); }
        }

        public ArbitragingDetail()
        {
            // Loads the XAML named after the class. This must run first so that GetElementByName
            // below can find StockGrid.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri((typeof(ArbitragingDetail)).Name + ".xaml", UriKind.Relative));
            // Both collections start empty, so the list handlers and ExportCommand never see a
            // null list before OnDispose.
            StockHoldingList = new ManualSortedObservableCollection<FSArbStockHolding>();
            FutureHoldingList = new ObservableCollection<FSArbFutureHolding>();
            FutureHoldingListChanged += ArbitragingDetail_FutureHoldingListChanged;
            StockHoldingListChanged += ArbitragingDetail_StockHoldingListChanged;
            // A header click ranks the stocks through RankCommand, which keeps the total row first.
            this.GetElementByName<DataGrid>("StockGrid").Sorting += (s, e) =>
            {
                // Marks the event handled so the DataGrid does not sort its own view, which would
                // move the total row away from index 0.
                e.Handled = true;
                // Toggles the direction. Ascending becomes Descending, while Descending or an
                // unsorted column (null) becomes Ascending, so a first click on any column sorts
                // ascending.
                var direction = e.Column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                // Clears the arrows on every column so that only the clicked column shows a sort
                // glyph.
                foreach (var column in ((DataGrid)s).Columns)
                    column.SortDirection = null;
                e.Column.SortDirection = direction;
                // Enum.Parse needs the column's SortMemberPath to equal a RankType member name
                // exactly (case-sensitive). For example, "StkId" maps to RankType.StkId, while an
                // unknown name throws ArgumentException.
                RankCommand.Execute(new RankArgs { RankType = (RankType)Enum.Parse(typeof(RankType), e.Column.SortMemberPath), SortDirection = direction });
            };
        }

        /// <summary>
        /// 现货持仓列表的属性值发生了改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sitem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The re-sum is queued, not run inline, so it happens after the notifying setter
            // returns. The null check matters because OnDispose may clear the list before the
            // queued action runs.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.StockHoldingList != null && this.StockHoldingList.Count > 0)
                {
                    // The total row is found only by its No text. If none exists, every branch
                    // below is skipped.
                    FSArbStockHolding fSArbStock = this.StockHoldingList.FirstOrDefault(p => p.No == "合计");
                    // Only the column named by the event is re-summed, and any other property name
                    // (such as No during renumbering) is ignored. For example, with data rows of
                    // MarketValue 100 and 250, changing the first to 120 sets the total to 370.
                    if (e.PropertyName == "MarketValue" && fSArbStock != null)//市值
                    {
                        // The total row is excluded from the sum so that its own value is not
                        // counted twice.
                        fSArbStock.MarketValue = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.MarketValue);
                    }
                    if (e.PropertyName == "PositionAmt" && fSArbStock != null)//总值
                    {
                        fSArbStock.PositionAmt = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.PositionAmt);
                    }
                    if (e.PropertyName == "FloatFL" && fSArbStock != null)//浮动盈亏
                    {
                        var sum = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.FloatFL);
                        fSArbStock.FloatFL = sum;
                    }
                    if (e.PropertyName == "RealizedIncome" && fSArbStock != null)//已实现盈亏
                    {
                        fSArbStock.RealizedIncome = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.RealizedIncome);
                    }
                    if (e.PropertyName == "TotalBuyFee" && fSArbStock != null)//买入总费
                    {
                        // Buy and sell fees are summed separately, each over all data rows.
                        fSArbStock.TotalBuyFee = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.TotalBuyFee);
                    }
                    if (e.PropertyName == "TotalSellFee" && fSArbStock != null)//卖出总费  
                    {
                        fSArbStock.TotalSellFee = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.TotalSellFee);
                    }
                }
            }));
        }

        /// <summary>
        /// 期指持仓变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void fitem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Works like the stock handler but covers the futures columns Despoit, TotalOpenFee
            // and TotalCloseFee instead of position amount and buy/sell fees.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.FutureHoldingList != null && this.FutureHoldingList.Count > 0)
                {
                    // When the futures list was empty at setup, no total row was inserted, so this
                    // is null and nothing is updated.
                    FSArbFutureHolding fSArbFuture = this.FutureHoldingList.FirstOrDefault(p => p.No == "合计");
                    if (e.PropertyName == "MarketValue" && fSArbFuture != null)//市值
                    {
                        fSArbFuture.MarketValue = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.MarketValue);
                    }
                    if (e.PropertyName == "Despoit" && fSArbFuture != null)//保证金
                    {
                        // Despoit is the name as declared on FSArbFutureHolding and is matched
                        // literally in the property-name check above.
                        fSArbFuture.Despoit = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.Despoit);
                    }
                    if (e.PropertyName == "FloatFL" && fSArbFuture != null)//浮动盈亏
                    {
                        fSArbFuture.FloatFL = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.FloatFL);
                    }
                    if (e.PropertyName == "RealizedIncome" && fSArbFuture != null)//已实现盈亏
                    {
                        fSArbFuture.RealizedIncome = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.RealizedIncome);
                    }
                    if (e.PropertyName == "TotalOpenFee" && fSArbFuture != null)//开仓手续费
                    {
                        fSArbFuture.TotalOpenFee = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.TotalOpenFee);
                    }
                    if (e.PropertyName == "TotalCloseFee" && fSArbFuture != null)//平仓手续费
                    {
                        fSArbFuture.TotalCloseFee = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.TotalCloseFee);
                    }
                }
            }));
        }

        /// <summary>
        /// 现货持仓记录有增加和删除
        /// </summary>
        private void ArbitragingDetail_StockHoldingListChanged()
        {
            // At this point every row is a data row, because the total row is only inserted at the
            // end of this method.
            foreach (var item in StockHoldingList)
            {
                item.PropertyChanged += new PropertyChangedEventHandler(sitem_PropertyChanged);
            }

            // Numbers the rows "1", "2", … in their current list order, before the total row
            // shifts them down by one index.
            int no = 1;
            foreach (var item in StockHoldingList)
            {
                item.No = no.ToString();
                no++;
            }

            // Hooked before the insert, so the insert itself raises CollectionChanged and queues a
            // full recompute and renumbering.
            StockHoldingList.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(StockHoldingList_CollectionChanged);
            // The sums are taken before the total row exists, so they cover data rows only. For
            // example, MarketValue rows of 100 and 250 give a total of 350. The row is added even
            // when the list is empty, giving all-zero totals.
            StockHoldingList.Insert(0, new FSArbStockHolding()
            {
                No = "合计",
                MarketValue = StockHoldingList.Sum(p => p.MarketValue),
                PositionAmt = StockHoldingList.Sum(p => p.PositionAmt),
                FloatFL = StockHoldingList.Sum(p => p.FloatFL),
                RealizedIncome = StockHoldingList.Sum(p => p.RealizedIncome),
                TotalBuyFee = StockHoldingList.Sum(p => p.TotalBuyFee),
                TotalSellFee = StockHoldingList.Sum(p => p.TotalSellFee)
            });
        }

        /// <summary>
        /// 现货持仓输入有增加和删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StockHoldingList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Runs later on the dispatcher and rebuilds subscriptions, numbering and every total
            // column after any add, remove or move.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (StockHoldingList != null && StockHoldingList.Count > 0)
                {
                    // Removing before adding keeps each existing row at one subscription across
                    // repeated events, since delegates to the same method and target compare
                    // equal. Newly added rows get their first subscription here. The total row
                    // stays unsubscribed, so setting its sums never triggers a re-sum.
                    foreach (var item in StockHoldingList.Where(p => p.No != "合计"))
                    {
                        item.PropertyChanged -= new PropertyChangedEventHandler(sitem_PropertyChanged);
                        item.PropertyChanged += new PropertyChangedEventHandler(sitem_PropertyChanged);
                    }

                    // Renumbers the data rows from 1 while skipping the total row. With the total
                    // row at index 0, the rows at indexes 1 and 2 become "1" and "2".
                    int no = 1;
                    foreach (var item in StockHoldingList.Where(p => p.No != "合计"))
                    {
                        item.No = no.ToString();
                        no++;
                    }

                    // Re-sums all six columns at once, because an add or remove can change any of
                    // them.
                    FSArbStockHolding fSArbStock = this.StockHoldingList.FirstOrDefault(p => p.No == "合计");
                    if (fSArbStock != null)
                    {
                        fSArbStock.MarketValue = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.MarketValue);
                        fSArbStock.PositionAmt = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.PositionAmt);
                        fSArbStock.FloatFL = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.FloatFL);
                        fSArbStock.RealizedIncome = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.RealizedIncome);
                        fSArbStock.TotalBuyFee = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.TotalBuyFee);
                        fSArbStock.TotalSellFee = StockHoldingList.Where(p => p.No != "合计").Sum(p => p.TotalSellFee);
                    }
                }
            }));
        }

        /// <summary>
        /// 期现持仓记录有增加和删除
        /// </summary>
        private void ArbitragingDetail_FutureHoldingListChanged()
        {
            // All rows are data rows here. Each is subscribed so that its later edits reach
            // fitem_PropertyChanged.
            foreach (var item in this.FutureHoldingList)
            {
                item.PropertyChanged += new PropertyChangedEventHandler(fitem_PropertyChanged);
            }

            // Numbers the futures rows from 1 in list order.
            int no = 1;
            foreach (var item in this.FutureHoldingList)
            {
                item.No = no.ToString();
                no++;
            }

            // Hooked before the insert, so the insert queues a full recompute through
            // FutureHoldingList_CollectionChanged.
            FutureHoldingList.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(FutureHoldingList_CollectionChanged);
            // Unlike the stock list, a total row is added only when there is at least one futures
            // row, so an empty futures list stays empty.
            if (FutureHoldingList.Count > 0)
            {
                // The sums are taken before the total row is inserted, so each one covers the data
                // rows only.
                FutureHoldingList.Insert(0, new FSArbFutureHolding()
                {
                    No = "合计",
                    MarketValue = FutureHoldingList.Sum(p => p.MarketValue),
                    Despoit = FutureHoldingList.Sum(p => p.Despoit),
                    FloatFL = FutureHoldingList.Sum(p => p.FloatFL),
                    RealizedIncome = FutureHoldingList.Sum(p => p.RealizedIncome),
                    TotalOpenFee = FutureHoldingList.Sum(p => p.TotalOpenFee),
                    TotalCloseFee = FutureHoldingList.Sum(p => p.TotalCloseFee)
                });
            }
        }

        /// <summary>
        /// 期指持仓有增加和删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FutureHoldingList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Queued so it sees the list after the change completes. It is skipped when the list
            // was cleared by OnDispose or is empty.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.FutureHoldingList != null && this.FutureHoldingList.Count > 0)
                {
                    // The remove-then-add pair keeps each row at one subscription. The total row
                    // is excluded so that updating its sums does not feed back into this work.
                    foreach (var item in FutureHoldingList.Where(p => p.No != "合计"))
                    {
                        item.PropertyChanged -= new PropertyChangedEventHandler(fitem_PropertyChanged);
                        item.PropertyChanged += new PropertyChangedEventHandler(fitem_PropertyChanged);
                    }

                    int no = 1;
                    foreach (var item in FutureHoldingList.Where(p => p.No != "合计"))
                    {
                        item.No = no.ToString();
                        no++;
                    }
                    // When there is no total row, numbering still happens but no totals are
                    // written.
                    FSArbFutureHolding fSArbFuture = this.FutureHoldingList.FirstOrDefault(p => p.No == "合计");
                    if (fSArbFuture != null)
                    {
                        fSArbFuture.MarketValue = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.MarketValue);
                        fSArbFuture.Despoit = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.Despoit);
                        fSArbFuture.FloatFL = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.FloatFL);
                        fSArbFuture.RealizedIncome = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.RealizedIncome);
                        fSArbFuture.TotalOpenFee = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.TotalOpenFee);
                        fSArbFuture.TotalCloseFee = FutureHoldingList.Where(p => p.No != "合计").Sum(p => p.TotalCloseFee);
                    }
                }
            }));
        }

        /// <summary>
        /// Runs the base disposal first, then drops both lists. Callbacks still queued on the
        /// dispatcher then see null and do nothing.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            // Assigning through the dependency property setter goes through
            // DefaultPropertyChangedCallback like any other change.
            StockHoldingList = null;
            FutureHoldingList = null;
        }

        #region Command

        public ICommand RankCommand
        {
            get
            {
                // A new command object is built on every read of the property, so no state is kept
                // between executions except the two dependency properties it sets.
                return new DelegateCommand<RankArgs>(new Action<RankArgs>(s =>
                {
                    CurrentRankType = s.RankType;
                    CurrentSortDirection = s.SortDirection;
                    // Sorts using the values just stored, so CurrentRankType and
                    // CurrentSortDirection always describe the order now shown.
                    StockDetailSort(CurrentRankType, CurrentSortDirection);
                }));
            }
        }

        /// <summary>
        /// 现货列表排序
        /// </summary>
        /// <param name="type"></param>
        public void StockDetailSort(RankType type, ListSortDirection direction)
        {
            // Locks on the collection instance so that two sorts cannot run at the same time on
            // the same list.
            lock (StockHoldingList)
            {
                if (StockHoldingList != null && StockHoldingList.Count > 0)
                {
                    // The comparer is built from both the rank type and the direction, and the
                    // direction is also passed to the collection's Sort.
                    StockHoldingList.Sort(FSArbStockHoldingComparer.Create(type, direction), direction);
                    if (this.StockHoldingList.Count > 0)
                    {
                        // Relabels whatever row sits at index 0 as the total, so this relies on
                        // the sort leaving the total row first. The rows below are then numbered 1
                        // to Count-1.
                        StockHoldingList[0].No = "合计";
                        for (int i = 1; i < StockHoldingList.Count; i++)
                        {
                            StockHoldingList[i].No = i.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        public IControlCommand ExportCommand
        {
            get
            {
                // A new ControlCommand is built on each read. The lists and header values are read
                // when it executes, not when it is created.
                return new Cubic.Wizard.ControlCommand(cc =>
                {
                    // Export stops only when both lists have no rows at all. A list holding just
                    // its total row still counts as non-empty.
                    if (StockHoldingList.Count == 0 && FutureHoldingList.Count == 0)
                    {
                        MessageBox.Show("期货持仓和现货持仓都为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.Title = "请选择您要导出文件的位置";
                    // AddExtension together with DefaultExt appends ".xlsx" when the user types a
                    // name without an extension.
                    dlg.DefaultExt = "xlsx";
                    dlg.AddExtension = true;
                    dlg.Filter = "*.xlsx(2007 工作簿)|*.xlsx|*.xls(Excel 97-2003 工作簿)|*.xls";
                    if (dlg.ShowDialog() == true)
                    {
                        ////2012-05-10添加保存文件名带有特殊字符的如*.xls保存返回异常处理
                        if (dlg.FileName.Substring(dlg.FileName.LastIndexOf("\\") + 1).IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '|', '<', '>' }) > 0)
                        {
                            // Reached when the text after the last backslash contains one of the
                            // listed characters at an index greater than zero. The user is told,
                            // and nothing is written.
                            MessageBox.Show("文件名字带有特殊字符,不能作为Excel名字保存！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        try
                        {
                            // Passes the four header values and both lists, total rows included,
                            // to the Excel writer.
                            ExcelHelper.SaveDetailsToExcel(dlg.FileName, ArbitrageNo, ComboSymbolName, ConvertQty, OrderQty,
                                StockHoldingList, FutureHoldingList);
                            MessageBox.Show("导出成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        catch (Exception ex)
                        {
                            // The same text, naming the arbitrage number, is both logged with the
                            // exception and shown to the user. The window stays open either way.
                            string msg = string.Format("导出期现套利持仓明细到Excel出错！套利号：{0}", ArbitrageNo);
                            GlobalInfo.PlatformProxy.LogErrMsg(ex, msg);
                            MessageBox.Show(msg, "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                });
            }
        }

        #endregion
    }
}
