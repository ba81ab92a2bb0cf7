/*
 * Shows a symbol's recent ticks as a fixed number of rows sized to the control's height. The user
 * can page back through older ticks with the keys and the mouse wheel. Changing SymbolId looks up
 * the symbol, picks a column template by symbol type, and requests a tick set asynchronously. The
 * request's callback runs on the dispatcher and subscribes to the set's new-tick and clear events.
 * ViewTicks is a list of reused row objects, and rendering copies tick fields into them instead of
 * replacing them. StartIndex and IsInFirstPage track the scroll position, and while the newest
 * page is shown each incoming tick redraws it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Quotation;
using Cubic.Wizard;
using Cubic.Business;
using System.Collections.ObjectModel;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Controls;
using QuadeRia.Common.Helpers;

namespace Cubic.QuotationComponents
{
    public class SymbolTicksComponent : WindowBase
    {
        /// <summary>
        /// Bindings to Symbol are two-way by default. The component sets it itself when SymbolId
        /// resolves to a different symbol, and clears it on dispose and for unknown ids.
        /// </summary>
        public static readonly DependencyProperty SymbolProperty =
               DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(SymbolTicksComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public SymbolBase Symbol
        {
            get { return (SymbolBase)this.GetValue(SymbolProperty); }
            set { this.SetValue(SymbolProperty, value); }
        }

        public event PropertyChangedHandler SymbolChanged;

        /// <summary>
        /// SymbolId drives loading. OnFirstActived subscribes SymbolIdChanged only at first
        /// activation, so an id set earlier is picked up by the direct handler call made there.
        /// </summary>
        public static readonly DependencyProperty SymbolIdProperty =
                DependencyProperty.Register("SymbolId", typeof(string), typeof(SymbolTicksComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        [AutoTrigger("SymbolID")]
        public string SymbolId
        {
            get { return (string)this.GetValue(SymbolIdProperty); }
            set { this.SetValue(SymbolIdProperty, value); }
        }

        public event PropertyChangedHandler SymbolIdChanged;

        /// <summary>
        /// Loads the XAML first. Outside design mode the row list is created only on the main
        /// thread, and SetItemsCount adds to it without a null check.
        /// </summary>
        public SymbolTicksComponent()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SymbolTicksComponent.xaml", UriKind.Relative));
            if (ViewHelper.IsInDesignMode)
                return;

            if (ApplicaionHelper.IsInMainThread)
            {
                ViewTicks = new ObservableCollection<KnockDetailsItem>();
            }
        }

        #region 重写OnFirstActived和OnDispose

        /// <summary>
        /// Calls the SymbolId handler once directly, then sizes the rows and renders. When a new
        /// tick set was just requested, ticks is still null here because the callback is queued on
        /// the dispatcher, so this render draws nothing until that callback runs.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            SymbolIdChanged += new PropertyChangedHandler(SymbolTicksComponent_SymbolIdChanged);
            SymbolTicksComponent_SymbolIdChanged();
            SetViewColumn();

            SetItemsCount();
            RefreshTicksView();
            this.SizeChanged += new SizeChangedEventHandler(SymbolTicksComponent_SizeChanged);
        }

        /// <summary>
        /// A resize recomputes the row count and redraws at the current position.
        /// </summary>
        void SymbolTicksComponent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetItemsCount();
            RefreshTicksView();
        }

        /// <summary>
        /// Unsubscribes both tick events and releases the tick set before clearing Symbol, so the
        /// set stops calling into this disposed component.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            if (ticks != null)
            {
                ticks.NewTick -= new EventHandler<TickItemEventArgs>(OnNewTick);
                ticks.TickClear -= new EventHandler(ticks_TickClear);
                ticks.ReleaseReference();
                ticks = null;
            }
            if (Symbol != null)
            {
                Symbol = null;
            }
        }

        #endregion

        #region 变量

        /// <summary>
        /// Reference-counted tick source for the current symbol. Wherever it is dropped, both
        /// handlers are removed before ReleaseReference and the field is set to null.
        /// </summary>
        private TickBase ticks;

        /// <summary>
        /// Row count allowed by the height, kept equal to the number of rows SetItemsCount has
        /// added to ViewTicks.
        /// </summary>
        private int ViewTicksCount = 0;

        /// <summary>
        /// True while the view shows the newest ticks; only then do incoming ticks redraw it.
        /// </summary>
        private bool IsInFirstPage = true;

        /// <summary>
        /// Index in ticks of the tick meant for the top row when the view is scrolled back.
        /// </summary>
        private int StartIndex = 0;

        /// <summary>
        /// Element of the current template that takes focus on mouse enter, so key presses reach
        /// OnPreviewKeyDown.
        /// </summary>
        private Grid FocusGrid;

        #endregion

        #region 设置行数并刷新显示

        ///<summary>
        ///设置行数
        ///</summary>
        private void SetItemsCount()
        {
            // Rows are taken as 20 units tall, with one row fewer than fit. For example, an
            // ActualHeight of 205 gives 205 / 20 - 1 = 9 rows. A height under 20 gives a negative
            // count, which is ignored.
            int count = Convert.ToInt32(ActualHeight) / 20 - 1;
            if (count == ViewTicksCount || count < 0)
                return;

            if (count >= ViewTicksCount)
            {
                // Growing adds blank rows and moves StartIndex back by one per row while it is
                // above zero. For example, 40 to 49 with 10 rows becomes 38 to 49 with 12 rows,
                // keeping the same bottom tick.
                for (int i = 0; i < count - ViewTicksCount; i++)
                {
                    ViewTicks.Add(new KnockDetailsItem());
                    if (StartIndex > 0)
                        StartIndex--;
                }
            }
            else
            {
                // Shrinking removes rows from the bottom and moves StartIndex forward, keeping it
                // below ticks.Count - 1. For example, 40 to 49 becomes 42 to 49 with 8 rows.
                for (int i = 0; i < ViewTicksCount - count; i++)
                {
                    if (ViewTicks.Count > 0)
                    {
                        ViewTicks.RemoveAt(ViewTicks.Count - 1);
                        if ((ticks != null) && (StartIndex < ticks.Count - 1))
                            StartIndex++;
                    }
                }
            }
            ViewTicksCount = count;
        }

        /// <summary>
        /// Redraws either the newest page or, when scrolled back, the page at StartIndex, using a
        /// step of 0 so the position does not move.
        /// </summary>
        private void RefreshTicksView(bool isclearview = true)
        {
            if (isclearview)
                ViewClear();

            if (IsInFirstPage)
            {
                SetFirstPage();
                return;
            }
            SetViewByStartindex(0);
        }

        ///<summary>
        ///日内分价数据显示处理
        ///</summary>
        private void SetViewTicks(int startIndex)
        {
            // When a full page of ticks remains, rows are filled forward from startIndex. A null
            // tick is skipped without using up a row, and filling stops at the end of the list.
            if ((startIndex < 0) || (startIndex >= ticks.Count))
                return;

            if (startIndex + ViewTicksCount - 1 < ticks.Count)
            {
                int viewindex = 0;
                int tickIndex = startIndex;
                while (viewindex < ViewTicks.Count)
                {
                    if (tickIndex == ticks.Count)
                        return;
                    if (ticks[tickIndex] != null)
                        CopyInfoToItem(ticks[tickIndex], ViewTicks[viewindex++]);
                    tickIndex++;
                }
            }
            else
            {
                // When less than a page remains, rows are filled from the newest tick backward, so
                // row 0 gets ticks[Count - 1]. For example, 5 ticks and 10 rows put ticks 4 down
                // to 0 into rows 0 to 4, and the other rows keep their previous contents.
                int viewindex = 0;
                int tickIndex = ticks.Count - 1;
                while (viewindex < ViewTicks.Count)
                {
                    if (tickIndex < 0)
                        return;
                    if (ticks[tickIndex] != null)
                        CopyInfoToItem(ticks[tickIndex], ViewTicks[viewindex++]);
                    tickIndex--;
                }
            }
        }

        /// <summary>
        /// Moves the window by num ticks: a positive num goes toward older ticks and a negative num
        /// toward newer ones. It then recomputes IsInFirstPage. For example, 100 ticks, 10 rows,
        /// StartIndex 50 and num 10 give StartIndex 40 and show ticks 40 to 49.
        /// </summary>
        private void SetViewByStartindex(int num)
        {
            if (ticks == null)
                return;

            if ((StartIndex - num >= 0) && (StartIndex - num < ticks.Count))
            {
                StartIndex -= num;

                // If fewer than a page of ticks lie past the new start, the newest page is drawn
                // instead. For example, StartIndex 85 with num -10 gives 95; only 5 ticks remain,
                // so SetFirstPage resets StartIndex to 90.
                if (ViewTicksCount <= (ticks.Count - StartIndex))
                    SetViewTicks(StartIndex);
                else
                    SetFirstPage();
            }
            else if (num >= 0 && StartIndex < num)
            {
                // A step back past the first tick clamps to index 0, while a step forward past the
                // last tick leaves StartIndex unchanged.
                StartIndex = 0;
                SetViewTicks(StartIndex);
            }

            // A window that reaches within one page of the end counts as the newest page, so live
            // ticks redraw it again.
            if (StartIndex + ViewTicksCount >= ticks.Count)
            {
                IsInFirstPage = true;
            }
            else
            {
                IsInFirstPage = false;
            }
        }
        #endregion

        /// <summary>
        /// Blanks the fields of every row but keeps the row objects, so the row count does not
        /// change.
        /// </summary>
        private void ViewClear()
        {
            foreach (var item in ViewTicks)
            {
                if (item != null)
                {
                    item.Diff = null;
                    item.DiffRate = null;
                    item.InnerVolume = null;
                    item.KnockAmt = null;
                    item.KnockPrice = null;
                    item.KnockQty = null;
                    item.KnockTime = null;
                    item.OuterVolume = null;
                    item.PositDiff = null;
                    item.TradeProperties = string.Empty;
                }
            }
        }

        private void SetFirstPage()
        {
           // Does nothing until both a tick set and at least one row exist.
           if ((ticks == null) || (ViewTicksCount == 0))
                return;

            if (ticks.Count >= ViewTicksCount)
            {
                // StartIndex points at the first tick of the last page, and rows are filled
                // bottom-up from the newest tick. For example, 25 ticks and 10 rows give
                // StartIndex 15, with ticks 24 down to 15 in rows 9 to 0. A null tick is skipped,
                // so one older tick is pulled in instead.
                StartIndex = ticks.Count - ViewTicksCount;
                int viewindex = 0;
                for (int tickIndex = ticks.Count - 1; tickIndex >= 0; tickIndex--)
                {
                    if (ticks[tickIndex] != null)
                    {
                        CopyInfoToItem(ticks[tickIndex], ViewTicks[ViewTicks.Count - 1 - viewindex]);
                        viewindex++;
                        if (viewindex == ViewTicks.Count)
                            return;
                    }
                }
            }
            else
            {
                // With fewer ticks than rows, ticks fill the rows from the top in order. nullCount
                // shifts later ticks up over skipped null entries, and the trailing rows are left
                // as they were.
                int nullCount = 0;
                for (int i = 0; i < ticks.Count; i++)
                {
                    if (ticks[i] == null)
                    {
                        nullCount++;
                        continue;
                    }
                    CopyInfoToItem(ticks[i], ViewTicks[i - nullCount]);
                }
            }
        }


        /// <summary>
        /// Copies one tick's fields onto a reused row object. A null tick blanks the row and is
        /// logged.
        /// </summary>
        private void CopyInfoToItem(TickBase.TickItem sourceitem, KnockDetailsItem targetitem)
        {
            if (targetitem == null)
                return;

            if (sourceitem != null)
            {
                targetitem.Diff = sourceitem.Diff;
                targetitem.DiffRate = sourceitem.DiffRate;
                targetitem.InnerVolume = sourceitem.InnerVolume;
                targetitem.KnockAmt = sourceitem.Amount;
                targetitem.KnockPrice = sourceitem.KnockPrice;
                targetitem.KnockQty = sourceitem.Volume;
                targetitem.KnockTime = sourceitem.DateTime;
                targetitem.InnerVolume = sourceitem.InnerVolume;
                targetitem.OuterVolume = sourceitem.OutterVolume;
                targetitem.PositDiff = sourceitem.PositDiff;
                targetitem.TotalKnockQty = sourceitem.TotalVolume;
                // A row whose total volume is 0 shows no trade properties.
                if (targetitem.TotalKnockQty == 0)
                {
                    targetitem.TradeProperties = "";
                }

                else
                {
                    targetitem.TradeProperties = sourceitem.TradeProperties;
                }
            }
            else
            {
                targetitem.Diff = null;
                targetitem.DiffRate = null;
                targetitem.InnerVolume = null;
                targetitem.KnockAmt = null;
                targetitem.KnockPrice = null;
                targetitem.KnockQty = null;
                targetitem.KnockTime = null;
                targetitem.OuterVolume = null;
                targetitem.PositDiff = null;
                targetitem.TradeProperties = string.Empty;
                targetitem.TotalKnockQty = 0;
                LogHelper.LogMsg("客户端发生Tick跳号时，显示空行");
            }
        }

        /// <summary>
        /// Resolves SymbolId through the quotation center. A different symbol resets paging and
        /// requests 50 ticks, an unknown id clears everything, and the same symbol leaves the view
        /// untouched.
        /// </summary>
        private void SymbolTicksComponent_SymbolIdChanged()
        {
            SymbolBase s = BusinessCenter.QuotationCenter.GetSymbol(SymbolId);
            if ((s != null) && (s != Symbol))
            {
                // The old tick set is dropped before Symbol changes, so its events no longer
                // redraw rows that now belong to the new symbol.
                if (ticks != null)
                {
                    ticks.NewTick -= new EventHandler<TickItemEventArgs>(OnNewTick);
                    ticks.TickClear -= new EventHandler(ticks_TickClear);
                    ticks.ReleaseReference();
                    ticks = null;
                }
                ViewClear();
                IsInFirstPage = true;
                StartIndex = 0; 
                Symbol = s;
                SetViewColumn();
                // The reply arrives through GetTickCallBack. Symbol is assigned before this call
                // because the callback discards any tick set whose symbol differs from it.
                Symbol.GetTicksAsync(50, GetTickCallBack);
            }

            if (s == null)
            {
                ViewClear();
                Symbol = null;
                if (ticks != null)
                {
                    ticks.NewTick -= new EventHandler<TickItemEventArgs>(OnNewTick);
                    ticks.TickClear -= new EventHandler(ticks_TickClear);
                    ticks.ReleaseReference();
                    ticks = null;
                }
            }
        }

        /// <summary>
        /// Receives the requested tick set and queues the rest of the work on the dispatcher,
        /// because that work changes ViewTicks and the component's fields.
        /// </summary>
        private void GetTickCallBack(TickBase tb)
        {
            if (tb == null)
                return;

            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (tb.Symbol != Symbol) //若请求的数据与当前组件的数据不匹配，则放弃请求的数据。
                {
                    tb.ReleaseReference();
                    return;
                }

                if (IsDisposed) //若实例已经useless，则放弃请求的数据
                {
                    tb.ReleaseReference();
                    return;
                }

                // Keeps the reference carried by tb and starts listening for new ticks and for
                // clears.
                ticks = tb;
                ticks.NewTick += new EventHandler<TickItemEventArgs>(OnNewTick);
                ticks.TickClear += new EventHandler(ticks_TickClear);

                if (ticks.IsDisposed) //若网络断开，或者发生异常，则重新订阅。
                {
                    ticks.NewTick -= new EventHandler<TickItemEventArgs>(OnNewTick);
                    ticks.TickClear -= new EventHandler(ticks_TickClear);
                    ticks.ReleaseReference();
                    ticks = null;
                    if (Symbol != null)
                        Symbol.GetTicksAsync(50, GetTickCallBack);
                }
                // Draws the newest page. If the set was just dropped and requested again, ticks is
                // null and this returns without drawing.
                SetFirstPage();
            }));
        }

        /// <summary>
        /// Selects the row template from the symbol type. An option whose ExchID is neither 'X' nor
        /// 'F' keeps the previous TemplateKey.
        /// </summary>
        private void SetViewColumn()
        {
            if (Symbol != null)
            {
                if (Symbol.SymbolType == SymbolType.Future)
                {
                    TemplateKey = "FuturesTemplate";
                }
                else if (Symbol.SymbolType == SymbolType.Index)
                {
                    TemplateKey = "IndexTemplate";
                }
                else if (Symbol.SymbolType == SymbolType.Option)
                {
                    if (Symbol.ExchID.Equals('X'))
                        TemplateKey = "SOptionTemplate";
                    else if (Symbol.ExchID.Equals('F'))
                        TemplateKey = "FOptionTemplate";
                }
                else
                {
                    TemplateKey = "StockTemplate";
                }
               
            }
            else
            {
                TemplateKey = "StockTemplate";
            }

            // Fetched again after every template choice, so FocusGrid follows the template just
            // selected.
            FocusGrid = this.GetElementByName<Grid>("focusgrid");//获取模板中的focusgrid
        }

        /// <summary>
        /// Redraws only while the newest page is shown, so a scrolled-back page stays where it is.
        /// Invoke blocks the raising thread until the redraw finishes.
        /// </summary>
        private void OnNewTick(object sender, TickItemEventArgs e)
        {
            if (IsInFirstPage)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    SetFirstPage();
                }));
            }
        }

        /// <summary>
        /// A cleared tick set is dropped. Paging returns to the newest page, and if a symbol is
        /// set, a fresh 50-tick request replaces the set.
        /// </summary>
        void ticks_TickClear(object sender, EventArgs e)
        {

            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                if (ticks != null)
                {
                    ticks.NewTick -= new EventHandler<TickItemEventArgs>(OnNewTick);
                    ticks.TickClear -= new EventHandler(ticks_TickClear);
                    ticks.ReleaseReference();
                    ticks = null;
                }
                ViewClear();
                IsInFirstPage = true;
                StartIndex = 0;
                if (Symbol != null)
                {
                    Symbol.GetTicksAsync(50, GetTickCallBack);
                }
            }));

        }

        #region 响应上下键

        /// <summary>
        /// From the newest page, StartIndex is anchored before stepping. For example, 100 ticks and
        /// 10 rows set it to 89, so ScrollUp(1) shows ticks 88 to 97.
        /// </summary>
        private void ScrollUp(int num)
        {
            if ((num <= 0) || (ticks == null))
                return;

            if (IsInFirstPage)
            {
                if (ticks.Count > ViewTicksCount)
                {
                    StartIndex = ticks.Count - ViewTicksCount - 1;
                    SetViewByStartindex(num);
                }
                else
                {
                    // With no more ticks than rows, StartIndex becomes 0 and the step clamps
                    // there. Because 0 plus the row count reaches the tick count, IsInFirstPage
                    // stays true.
                    StartIndex = 0;
                    SetViewByStartindex(num);
                }
            }
            else
            {
                SetViewByStartindex(num);
            }
        }

        /// <summary>
        /// Has no effect on the newest page; otherwise it moves toward newer ticks by passing a
        /// negative step.
        /// </summary>
        private void ScrollDown(int num)
        {
            if (num <= 0)
                return;

            if (IsInFirstPage)
                return;

            SetViewByStartindex(-num);
        }

        /// <summary>
        /// Focuses the template's grid only while the parent window is active, so arrow and page
        /// keys reach OnPreviewKeyDown.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (ticks == null)
                return;
            if (IsParentWindowActive())
            {
                FocusGrid.Focus();
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (ticks == null)
                return;
            // Passes focus to the next element on leave, but only if the grid still holds it and
            // the window is active.
            if (FocusGrid.IsFocused && IsParentWindowActive())
            {
                FocusGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

            }
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);

            if (ticks == null)
                return;
            if (IsMouseOver == false)
                return;

            // Each wheel direction scrolls a full page; the size of Delta is ignored.
            if (e.Delta > 0)
            {
                ScrollUp(ViewTicksCount);
            }
            else if (e.Delta < 0)
            {
                ScrollDown(ViewTicksCount);
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (ticks == null)
                return;
            if (IsMouseOver == false)
                return;

            // Up and Down step one tick, and PageUp and PageDown step one page. Home steps back by
            // the whole count, which clamps at tick 0, and End returns to the newest page. Each of
            // these keys is marked handled.
            if (e.Key == Key.Up)
            {
                ScrollUp(1);
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                ScrollDown(1);
                e.Handled = true;
            }
            else if (e.Key == Key.PageUp)
            {
                ScrollUp(ViewTicksCount);
                e.Handled = true;
            }
            else if (e.Key == Key.PageDown)
            {
                ScrollDown(ViewTicksCount);
                e.Handled = true;
            }
            else if (e.Key == Key.Home)
            {
                if (ticks != null)
                    ScrollUp(ticks.Count);
                e.Handled = true;
            }
            else if (e.Key == Key.End)
            {
                SetFirstPage();
                IsInFirstPage = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// True only when an enclosing WindowBase exists, has a Window, and that Window is active.
        /// </summary>
        private bool IsParentWindowActive()
        {
            WindowBase wb = this.FindParentWindowBase();
            if ((wb != null) && (wb.Window != null) && wb.Window.IsActive)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region IMouseDoubleClick Members

        /// <summary>
        /// 右边详情双击响应，与左边行情列表双击效果一样
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            // Builds a new command on each read. A double click opens the index, future or stock
            // detail window for SymbolId; other symbol types open nothing.
            get
            {
                return new DelegateCommand<string>(name =>
                {
                    if (Symbol == null)
                        return;

                    WindowBase wb = null;
                    if (Symbol.SymbolType == SymbolType.Index)
                    {
                        wb = Cubic.Wizard.WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTIndexDetail, SymbolId, false);
                    }
                    else if (Symbol.SymbolType == SymbolType.Future)
                    {
                        wb = Cubic.Wizard.WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTFutureDetail, SymbolId, false);
                    }
                    else if (Symbol.SymbolType == SymbolType.Stock)
                    {
                        wb = Cubic.Wizard.WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTStockDetail, SymbolId, false);
                    }


                    if (wb != null)
                        wb.Show(Window, false);

                });

            }
        }

        #endregion

        /// <summary>
        /// Row objects rendered by the template. Within this class, rows are added and removed only
        /// by SetItemsCount and are otherwise updated in place.
        /// </summary>
        public static readonly DependencyProperty ViewTicksProperty =
               DependencyProperty.Register("ViewTicks", typeof(ObservableCollection<KnockDetailsItem>), typeof(SymbolTicksComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public ObservableCollection<KnockDetailsItem> ViewTicks
        {
            get { return (ObservableCollection<KnockDetailsItem>)this.GetValue(ViewTicksProperty); }
            set { this.SetValue(ViewTicksProperty, value); }
        }

        public event PropertyChangedHandler ViewTicksChanged;
    }
}
