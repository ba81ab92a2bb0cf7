/*
 * Lets the user set up a pair open order before confirmation: it edits a PairOpenOrderInfo, binds
 * it to a selected AccountPair, and keeps each order item's account, position record and
 * IsNoRegIdRisk flag in step with that pair and the item's order type. A change of pair, applied
 * once on first activation, moves every item's OrderTypeDetailFlag onto an account that exists and
 * then reruns the per-item update that CheckedCommand also triggers. Two popups edit price
 * strategies, one for a single item and one for all items, and their results are applied when the
 * popup unloads. OnSure validates the order, freezes the order info and passes it to
 * OpenOrderConfirmWindow; the order info is disposed on cancel or after confirmation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.BusinessDialog;
using Cubic.Wizard;
using PairsTradingWindow.Trade;
using PairsTradingWindow.Control;
using PairsTradingWindow.Entity;

namespace PairsTradingWindow
{
    public partial class OpenOrderWindow : WindowBase
    {
        /// <summary>
        /// Binds two-way by default, and its changes go through DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty SelectedAccountPairProperty =
            DependencyProperty.Register(
                "SelectedAccountPair",
                typeof(AccountPair),
                typeof(OpenOrderWindow),
                new FrameworkPropertyMetadata(
                    null,
                    (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                     FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        /// <summary>
        /// This and PriceStrategyCommand are assigned once, in the constructor, after the XAML has
        /// loaded.
        /// </summary>
        public static readonly DependencyProperty CheckedCommandProperty =
            DependencyProperty.Register("CheckedCommand",
                                        typeof(ICommand),
                                        typeof(OpenOrderWindow),
                                        new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty PriceStrategyCommandProperty = DependencyProperty.Register(
            "PriceStrategyCommand", typeof(ICommand), typeof(OpenOrderWindow),
            new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        private PairOpenOrderInfo _orderInfo = null;

        /// <summary>
        /// OrderInfo and the caption are set before the XAML loads; Direction 0 selects the first
        /// caption text and any other value selects the second.
        /// </summary>
        public OpenOrderWindow(PairOpenOrderInfo orderinfo)
        {
            if (orderinfo == null)
            {
                throw new ArgumentNullException("orderinfo");
            }
            OrderInfo = orderinfo;
            this.Caption = orderinfo.Direction == 0 ? "正向开仓设置" : "反向开仓设置";
            Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"OrderWindows\OpenOrderWindow.xaml",
                                                                      UriKind.Relative));
            CheckedCommand = new DelegateCommand<PairOpenOrderInfoItem>(OnOrderTypeChanged);
            PriceStrategyCommand = new DelegateCommand<Label, MouseButtonEventArgs, PairOpenOrderInfoItem>(ChangedPriceStrategyHandler);
        }

        public PairOpenOrderInfo OrderInfo
        {
            get { return _orderInfo; }
            set
            {
                if (_orderInfo == value)
                {
                    return;
                }
                _orderInfo = value;
                OnPropertyChanged("OrderInfo");
            }
        }

        public AccountPair SelectedAccountPair
        {
            get { return (AccountPair) GetValue(SelectedAccountPairProperty); }
            set { SetValue(SelectedAccountPairProperty, value); }
        }

        public event PropertyChangedHandler SelectedAccountPairChanged;

        /// <summary>
        /// Subscribes first and then applies the current pair once, so items are normalized even
        /// when the pair was already set before activation.
        /// </summary>
        protected override void OnFirstActived()
        {
            SelectedAccountPairChanged += OnSelectedAccountPairChanged;
            OnSelectedAccountPairChanged();
        }

        /// <summary>
        /// Opens the per-item strategy popup, anchored to the clicked label and seeded with the
        /// item's current strategy code; the choice comes back through bps_Unloaded when the popup
        /// unloads.
        /// </summary>
        private void ChangedPriceStrategyHandler(Label label, MouseButtonEventArgs mouseButtonEventArgs,
                                                 PairOpenOrderInfoItem arg3)
        {
            BasketPriceStrategy basketPriceStrategy = new BasketPriceStrategy();
            basketPriceStrategy.OpenButton = label;
            basketPriceStrategy.OwnerWindow = Window;
            basketPriceStrategy.PriceStrategyCode = arg3.PriceStrategy;
            basketPriceStrategy.Stock = arg3;
            basketPriceStrategy.SFFlag = 'S';
            basketPriceStrategy.Unloaded += bps_Unloaded;
            basketPriceStrategy.Show();
        }

        /// <summary>
        /// Only a confirmed popup (IsSure) writes its Result back, and only when its Stock is a
        /// PairOpenOrderInfoItem; closing without confirming leaves the item's strategy unchanged.
        /// </summary>
        private void bps_Unloaded(object sender, RoutedEventArgs e)
        {
            BasketPriceStrategy win = sender as BasketPriceStrategy;
            if (win != null && win.IsSure)
            {
                if (win.Stock != null)
                {
                    PairOpenOrderInfoItem item = win.Stock as PairOpenOrderInfoItem;
                    if (item != null)
                    {
                        item.PriceStrategy = win.Result;
                    }
                }
            }
        }

        private void AllPriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AllPriceStrategyCommand.Execute(new object[] { sender, e });
        }

        private void PriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Casts the sender to Label and passes its DataContext as the row item; the array
            // order matches the parameters of ChangedPriceStrategyHandler.
            PriceStrategyCommand.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        /// <summary>
        /// Each read creates a new command. It opens the all-items popup seeded with the order's
        /// buy and sell strategies, and bos_Unloaded handles the result.
        /// </summary>
        public ICommand AllPriceStrategyCommand
        {
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs>((s, e) =>
                                                                            {
                                                                                PairTradingPriceStrategy poortyw =
                                                                                    new PairTradingPriceStrategy();
                                                                                poortyw.OpenButton = s;
                                                                                poortyw.OwnerWindow = Window;
                                                                                poortyw.BuyPriceStrategy =
                                                                                    OrderInfo.BPriceStrategy;
                                                                                poortyw.SellPriceStrategy =
                                                                                    OrderInfo.SPriceStrategy;
                                                                                poortyw.Stock = OrderInfo;
                                                                                poortyw.Unloaded += bos_Unloaded;
                                                                                poortyw.Show();
                                                                            });
            }
        }

        /// <summary>
        /// For a confirmed popup with a Stock, the order-level buy and sell strategies are always
        /// updated. When Stock is a PairOpenOrderInfo, each item then gets the buy strategy if its
        /// BSType is 'B' and the sell strategy otherwise.
        /// </summary>
        private void bos_Unloaded(object sender, RoutedEventArgs e)
        {
            PairTradingPriceStrategy win = sender as PairTradingPriceStrategy;
            if (win != null && win.IsSure)
            {
                if (win.Stock != null)
                {
                    PairOpenOrderInfo pairOrderInfo = win.Stock as PairOpenOrderInfo;
                    OrderInfo.BPriceStrategy = win.BuyPriceStrategy;
                    OrderInfo.SPriceStrategy = win.SellPriceStrategy;
                    if (pairOrderInfo != null)
                    {
                        foreach (PairOpenOrderInfoItem item in pairOrderInfo.OrderItems)
                        {
                            item.PriceStrategy = item.BSType == 'B' ? win.BuyPriceStrategy : win.SellPriceStrategy;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-derives an item's account and position from its flag: "00" uses SAccount and anything
        /// else uses CAccount. Any exception while reading the main reg ID, including one from a
        /// null account, is logged and treated as no ID.
        /// </summary>
        private void OnOrderTypeChanged(PairOpenOrderInfoItem item)
        {
            var isS = item.OrderTypeDetailFlag.Equals("00");
            item.Account = (isS ? OrderInfo.SAccount : OrderInfo.CAccount);
            string hgdm = string.Empty;
            try
            {
                hgdm = item.Account.GetMainRegIDByExchID(item.Symbol.ExchID);
            }
            catch (Exception ex)
            {
                LogHelper.LogDebugMsg(ex.Message);
            }
            // With no ID, the position is cleared and IsNoRegIdRisk is set, which OnSure later
            // refuses. With an ID, the record is looked up by code, exchange and ID, and the
            // CAccount lookup also passes 'B'.
            if (string.IsNullOrEmpty(hgdm))
            {
                item.Position = null;
                item.IsNoRegIdRisk = true;
            }
            else
            {
                item.IsNoRegIdRisk = false;
                // The account's Position is cast to the concrete type that matches the flag, so it
                // must be of that type.
                item.Position = isS ?
                    ((SAcctPosition)item.Account.Position).GetRecord(item.Symbol.Code, item.Symbol.ExchID, hgdm)
                    : ((CAcctPosition)item.Account.Position).GetRecord(item.Symbol.Code, item.Symbol.ExchID, hgdm, 'B');
            }
            // RiskCheck runs in both cases, once Account and Position are settled.
            item.RiskCheck();
        }

        /// <summary>
        /// Does nothing while no pair is selected; otherwise it copies both accounts, either of
        /// which may be null, onto OrderInfo.
        /// </summary>
        private void OnSelectedAccountPairChanged()
        {
            if (SelectedAccountPair == null)
            {
                return;
            }
            OrderInfo.CAccount = SelectedAccountPair.CAccount;
            OrderInfo.SAccount = SelectedAccountPair.SAccount;
            // Flags are normalized in three steps: an empty flag becomes "00" when SAccount exists
            // and "10" otherwise; "00" without an SAccount becomes "10"; any non-"00" flag without
            // a CAccount becomes "00". With only CAccount set, "00" becomes "10". With both
            // accounts null the flag ends as "00", and the item is then marked IsNoRegIdRisk.
            foreach (PairOpenOrderInfoItem item in OrderInfo.OrderItems)
            {
                if (string.IsNullOrEmpty(item.OrderTypeDetailFlag))
                    item.OrderTypeDetailFlag = OrderInfo.SAccount != null ? "00" : "10";
                if (item.OrderTypeDetailFlag == "00" && OrderInfo.SAccount == null)
                    item.OrderTypeDetailFlag = "10";
                if (item.OrderTypeDetailFlag != "00" && OrderInfo.CAccount == null)
                    item.OrderTypeDetailFlag = "00";
                OnOrderTypeChanged(item);

            }
        }

        public ICommand CheckedCommand
        {
            get { return (ICommand)GetValue(CheckedCommandProperty); }
            set
            {
                SetValue(CheckedCommandProperty, value);
            }
        }

        public ICommand PriceStrategyCommand
        {
            get { return (ICommand)GetValue(PriceStrategyCommandProperty); }
            set { SetValue(PriceStrategyCommandProperty, value); }
        }

        /// <summary>
        /// Disposes the order info before closing with a false result.
        /// </summary>
        protected override void OnCancel()
        {
            OrderInfo.Dispose();
            DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Checks run in a fixed order, and each failure shows a warning and returns with the
        /// window left open: any item flagged IsNoRegIdRisk, no selected pair, then each account
        /// that some item uses but whose IsLoginCheck is false.
        /// </summary>
        protected override void OnSure()
        {
            if (OrderInfo.OrderItems.Any(x => x.IsNoRegIdRisk))
            {
                MessageBox.Show("有账户不包含股东账户！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (SelectedAccountPair == null)
            {
                MessageBox.Show("没有可用账户！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (SelectedAccountPair.CAccount != null && !SelectedAccountPair.CAccount.IsLoginCheck && OrderInfo.OrderItems.Any(x => x.Account == SelectedAccountPair.CAccount))
            {
                MessageBox.Show("账户：" + SelectedAccountPair.CAccount.AcctID + "未通过密码验证，请到资金证号管理界面重新验证", "资金账户未通过验证", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (SelectedAccountPair.SAccount != null && !SelectedAccountPair.SAccount.IsLoginCheck && OrderInfo.OrderItems.Any(x => x.Account == SelectedAccountPair.SAccount))
            {
                MessageBox.Show("账户：" + SelectedAccountPair.SAccount.AcctID + "未通过密码验证，请到资金证号管理界面重新验证", "资金账户未通过验证", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // The order info is frozen before the confirmation dialog reads it. If that dialog
            // does not return true, this window stays open and nothing is disposed.
            OrderInfo.Frozen();
            OpenOrderConfirmWindow window = new OpenOrderConfirmWindow(OrderInfo);
            if (window.ShowDialog(this) == true)
            {
                OrderInfo.Dispose();
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
