/*
 * Lists the quotation symbols of positions held in logged-in accounts and keeps that list current
 * as positions change. On first activation a thread-pool job picks accounts matching the symbol
 * type and subscribes to their position-change events. It then builds a fresh symbol collection
 * and assigns it to DataSource on the UI thread. Each later change event is handled off the UI
 * thread and either removes its symbol or inserts it at the top, again through the Dispatcher. The
 * accounts set records which accounts were subscribed, so OnDispose can detach the same handlers.
 */
namespace Cubic.DiyComponents
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using Cubic.Account;
    using Cubic.Account.Position;
    using Cubic.Quotation;
    using Cubic.Wizard;
    using QuadeRia.Common.Helpers;

    /// <summary>
    /// 股票库
    /// </summary>
    public partial class StockTreasury : WindowBase
    {
        /// <summary>
        /// 代码数据
        /// </summary>
        public ObservableCollection<SymbolBase> DataSource
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// 双击或回车是否弹出下单窗口
        /// </summary>
        public bool PopUpOrder
        {
            get { return (bool)GetValue(PopUpOrderProperty); }
            set { SetValue(PopUpOrderProperty, value); }
        }

        /// <summary>
        /// Defaults to null, binds two-way by default, and routes changes through the shared
        /// DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(ObservableCollection<SymbolBase>),
       typeof(StockTreasury),
       new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Defaults to true, so double-click or Enter opens the order window unless a binding turns
        /// it off.
        /// </summary>
        public static readonly DependencyProperty PopUpOrderProperty = DependencyProperty.Register("PopUpOrder", typeof(bool),
            typeof(StockTreasury),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        // 双击或回车是否弹出下单窗口
        public event PropertyChangedHandler PopUpOrderChanged;

        /// <summary>
        /// Accounts whose PositionChanged event this window subscribed to; HashSet.Add returns
        /// false for an account already present, so the handler is attached at most once per
        /// account.
        /// </summary>
        private readonly HashSet<AccountInfo> accounts = new HashSet<AccountInfo>();

        /// <summary>
        /// Copy of SymbolType that worker threads can read, since a DependencyProperty can only be
        /// read on its owning UI thread; null means no account filter.
        /// </summary>
        private SymbolType? symbolType = null;

        public StockTreasury()
            : base()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockTreasury.xaml", UriKind.Relative));
            // Keeps the cached symbolType in step with SymbolType whenever SymbolTypeChanged is
            // raised.
            SymbolTypeChanged += StockTreasury_SymbolTypeChanged;
        }

        private void StockTreasury_SymbolTypeChanged()
        {
            symbolType = SymbolType;
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // Account and position scans run off the UI thread; the two separate try blocks let
            // SetPosition still run with whatever accounts were added if SetAccounts throws
            // partway.
            ThreadPool.QueueUserWorkItem(x =>
                {
                    try
                    {
                        SetAccounts();
                    }

                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg("设置账户异常 {0}", ex.ToString());
                    }

                    try
                    {
                        SetPosition();
                    }

                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg("添加持仓股异常 {0}", ex.ToString());
                    }
                }
            ); 
        }

        private void SetAccounts()
        {
            ClearAccounts();

            List<AccountInfo> accountInfos = null;

            // Filters on the cached type: Stock keeps logged-in accounts with AcctAttribute 'S' or
            // 'C', Future keeps 'F', and null or any other type keeps every logged-in account.
            if (symbolType == Cubic.Quotation.SymbolType.Stock)
            {
                accountInfos = AccountCenter.Instance.AccountInfos.Where(x => x.IsLoginCheck && (x.AcctAttribute == 'S' || x.AcctAttribute == 'C')).ToList();
            }

            else if (symbolType == Cubic.Quotation.SymbolType.Future)
            {
                accountInfos = AccountCenter.Instance.AccountInfos.Where(x => x.IsLoginCheck && x.AcctAttribute == 'F').ToList();
            }

            else
            {
                accountInfos = AccountCenter.Instance.AccountInfos.Where(x => x.IsLoginCheck).ToList();
            }

            foreach (AccountInfo account in accountInfos)
            {
                // An account with a null Position still goes into the set but gets no handler.
                if (accounts.Add(account) && account.Position != null)
                {
                    account.Position.PositionChanged += Position_PositionChanged;
                }
            }
        }

        private void ClearAccounts()
        {
            foreach (AccountInfo account in accounts)
            {
                if (account.Position != null)
                {
                    account.Position.PositionChanged -= Position_PositionChanged;
                }
            }
        }

        private void SetPosition()
        {
            // The collection is filled on the worker thread and only assigned on the UI thread, so
            // bound views never see it half-filled.
            ObservableCollection<SymbolBase> dataSource = new ObservableCollection<SymbolBase>();

            foreach (AccountInfo account in accounts)
            {
                if (account.Position != null)
                {
                    AddPosition(account.Position, dataSource);
                }
            }

            // Invoke with Send priority blocks the worker until DataSource has been assigned.
            Dispatcher.Invoke(new Action(() =>
                {
                    DataSource = dataSource;
                }),
            DispatcherPriority.Send);
        }

        private void AddPosition(AcctPositionBase position, ObservableCollection<SymbolBase> dataSource)
        {
            if (position == null || position.Positions == null)
            {
                return;
            }

            if (position.Positions.Count() > 0)
            {
                foreach (var positionRecord in position.Positions)
                {
                    // A record counts if any of the three quantities is nonzero; for example, a
                    // position fully closed today has RealTimePositionQty 0 but a nonzero
                    // TdTotalCloseQty, so it is still listed.
                    if (positionRecord.RealTimePositionQty != 0 || positionRecord.TdTotalCloseQty != 0 || positionRecord.TdTotalOpenQty != 0)
                    {
                        // The symbol key is the exchange ID followed directly by the stock ID;
                        // records with no matching symbol are skipped.
                        SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(positionRecord.ExchID + positionRecord.StkID);

                        // Prevents duplicates when the same symbol appears in several accounts or
                        // records.
                        if (symbol != null && !dataSource.Contains(symbol))
                        {
                            dataSource.Add(symbol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 界面销毁时调用
        /// </summary>
        public override void OnDispose()
        {
            // Detaches the handlers so account positions stop calling into this window after it is
            // disposed.
            ClearAccounts();

            base.OnDispose();
        }

        private void Position_PositionChanged(object sender, PositionChangeArgs e)
        {
            // The event may be raised on any thread, so the work is queued to the pool and only
            // the collection edits are marshalled to the Dispatcher.
            ThreadPool.QueueUserWorkItem(x =>
                {
                    try
                    {
                        if (e.Position == null)
                        {
                            return;
                        }

                        SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(e.Position.ExchID + e.Position.StkID);

                        if (symbol == null)
                        {
                            return;
                        }

                        // Mirrors the AddPosition rule: the symbol is removed only when all three
                        // quantities are zero, and otherwise it is kept or added.
                        if (e.Position.RealTimePositionQty == 0 && e.Position.TdTotalCloseQty == 0 && e.Position.TdTotalOpenQty == 0)
                        {
                            RemoveDataSource(symbol);
                        }

                        else
                        {
                            UpdateDataSource(symbol);
                        }
                    }

                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg(string.Format("持仓变动回调异常:{0}", ex.ToString()));
                    }
                }
            );
        }

        private void RemoveDataSource(SymbolBase symbol)
        {
            // DataSource may still be null if a change arrives before SetPosition has assigned the
            // initial collection.
            Dispatcher.Invoke(new Action(() =>
            {
                if (DataSource != null)
                {
                    DataSource.Remove(symbol);
                }
            }),
        DispatcherPriority.Send);
        }

        private void UpdateDataSource(SymbolBase symbol)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (DataSource == null)
                {
                    // Creates the collection on demand when a change arrives before the initial
                    // load has assigned one.
                    DataSource = new ObservableCollection<SymbolBase>();
                }

                if (!DataSource.Contains(symbol))
                {
                    // Symbols that newly appear go to the top, while the initial load keeps the
                    // order in which accounts and records were scanned.
                    DataSource.Insert(0, symbol);
                }
            }),
        DispatcherPriority.Send);
        }

        /// <summary>
        /// 代码类型
        /// </summary>
        public SymbolType? SymbolType
        {
            get { return (SymbolType?)GetValue(SymbolTypeProperty); }
            set { SetValue(SymbolTypeProperty, value); }
        }
        /// <summary>
        /// Defaults to null, which SetAccounts treats as accepting every logged-in account.
        /// </summary>
        public static readonly DependencyProperty SymbolTypeProperty =
            DependencyProperty.Register("SymbolType", typeof(SymbolType?), typeof(StockTreasury),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SymbolTypeChanged;

        /// <summary>
        /// 是否可以下单
        /// </summary>
        public bool CanOrder
        {
            get { return (bool)GetValue(CanOrderProperty); }
            set { SetValue(CanOrderProperty, value); }
        }
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly DependencyProperty CanOrderProperty =
            DependencyProperty.Register("CanOrder", typeof(bool), typeof(StockTreasury),
            new FrameworkPropertyMetadata(false,  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CanOrderChanged;
    }
}
