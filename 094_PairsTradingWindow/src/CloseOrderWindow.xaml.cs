/*
 * Collects the price strategies for closing one or more pairs and hands them to a confirmation
 * step. The constructor requires a non-empty list, selects its first pair and wires the per-leg
 * command. Clicking a leg's label opens a BasketPriceStrategy popup, and clicking the all-legs
 * label opens a PairTradingPriceStrategy popup for the selected pair. Both popups report back only
 * through their Unloaded handlers, which copy the chosen strategy into the order data when IsSure
 * is set. OnSure checks the selected pair's accounts, freezes every order, and closes with
 * DialogResult true only if CloseOrderConfirmWindow also returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Business;
using Cubic.BusinessDialog;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using PairsTradingWindow.Control;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow
{
    /// <summary>
    /// CloseOrderWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CloseOrderWindow : WindowBase
    {
        #region 属性

        private List<PairCloseOrderInfo> _orderInfos;

        public List<PairCloseOrderInfo> OrderInfos
        {
            get { return _orderInfos; }
            set
            {
                if (_orderInfos == value)
                {
                    return;
                }
                _orderInfos = value;
                OnPropertyChanged("OrderInfos");
            }
        }
        #endregion

        #region 构造函数
        public CloseOrderWindow(List<PairCloseOrderInfo> orderinfos)
        {
            // A null or empty list is rejected here, so orderinfos[0] below is always valid and
            // the confirmation window never receives an empty list.
            if (orderinfos == null || orderinfos.Count == 0)
            {
                throw new System.ArgumentException("orderinfos");
            }

            OrderInfos = orderinfos;
            Caption = "平仓设置";
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OrderWindows\\CloseOrderWindow.xaml", UriKind.Relative));
            // 价格策略 and 确定 read the selected pair: the first one is selected to start with.
            SelectedOrderInfo = orderinfos[0];
            PriceStrategyCommand = new DelegateCommand<Label, MouseButtonEventArgs, PairCloseOrderInfoItem>(ChangedPriceStrategyHandler);
        }
        #endregion

        #region 修改报价策略命令
        /// <summary>
        /// Two-way by default, so a selector bound to it in the markup writes the user's choice
        /// back here; AllPriceStrategyCommand, bos_Unloaded and OnSure all act on whatever pair
        /// this holds.
        /// </summary>
        public static readonly DependencyProperty SelectedOrderInfoProperty = DependencyProperty.Register("SelectedOrderInfo", typeof(PairCloseOrderInfo), typeof(CloseOrderWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public PairCloseOrderInfo SelectedOrderInfo
        {
            get { return (PairCloseOrderInfo)GetValue(SelectedOrderInfoProperty); }
            set { SetValue(SelectedOrderInfoProperty, value); }
        }

        public event PropertyChangedHandler SelectedOrderInfoChanged;

        public static readonly DependencyProperty PriceStrategyCommandProperty = DependencyProperty.Register("PriceStrategyCommand", typeof(ICommand), typeof(CloseOrderWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        public ICommand PriceStrategyCommand
        {
            get { return (ICommand)GetValue(PriceStrategyCommandProperty); }
            set { SetValue(PriceStrategyCommandProperty, value); }
        }

        /// <summary>
        /// Opens a strategy popup for one leg, seeded with the leg's current code; the chosen code
        /// is not read here but when the popup unloads, in bps_Unloaded.
        /// </summary>
        private void ChangedPriceStrategyHandler(Label label, MouseButtonEventArgs mouseButtonEventArgs, PairCloseOrderInfoItem stockInfo)
        {
            BasketPriceStrategy basketPriceStrategy = new BasketPriceStrategy();
            basketPriceStrategy.OpenButton = label;
            basketPriceStrategy.OwnerWindow = Window;
            basketPriceStrategy.PriceStrategyCode = stockInfo.PriceStrategy;
            basketPriceStrategy.Stock = stockInfo;
            basketPriceStrategy.SFFlag = 'S';
            basketPriceStrategy.Unloaded += bps_Unloaded;
            basketPriceStrategy.Show();
        }

        void bps_Unloaded(object sender, RoutedEventArgs e)
        {
            var bps = sender as BasketPriceStrategy;
            // Only a popup whose IsSure is set changes the leg; any other close leaves the old
            // strategy in place.
            if (bps != null && bps.IsSure && bps.Stock != null)
            {
                var stockInfo = bps.Stock as PairCloseOrderInfoItem;
                if (stockInfo != null)
                {
                    stockInfo.PriceStrategy = bps.Result;
                }
            }
        }
        #endregion

        #region 激活配对价格策略设置命令
        /// <summary>
        /// Sender and event args are packed in the order of the command's type arguments, Label
        /// then MouseButtonEventArgs.
        /// </summary>
        private void AllPriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AllPriceStrategyCommand.Execute(new object[] { sender, e });
        }

        private void PriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The label's DataContext is passed as the third argument, so each leg's label must be
            // bound to the leg it edits.
            PriceStrategyCommand.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        public ICommand AllPriceStrategyCommand
        {
            get
            {
                // Each read of this property builds a new command; the popup is seeded from the
                // pair held in SelectedOrderInfo at the moment of the click.
                return new DelegateCommand<Label, MouseButtonEventArgs>((s, e) =>
                {
                    var pairsTradingPriceStrategy = new PairTradingPriceStrategy();
                    pairsTradingPriceStrategy.OpenButton = s;
                    pairsTradingPriceStrategy.OwnerWindow = Window;
                    pairsTradingPriceStrategy.BuyPriceStrategy = SelectedOrderInfo.BPriceStrategy;
                    pairsTradingPriceStrategy.SellPriceStrategy = SelectedOrderInfo.SPriceStrategy;
                    pairsTradingPriceStrategy.Stock = SelectedOrderInfo;
                    pairsTradingPriceStrategy.Unloaded += bos_Unloaded;
                    pairsTradingPriceStrategy.Show();
                });
            }
        }

        void bos_Unloaded(object sender, RoutedEventArgs e)
        {
            var pPriceStrategy = sender as PairTradingPriceStrategy;
            // On confirm the pair-level buy and sell codes are stored first, then pushed down to
            // every leg: a leg with BSType 'B' takes the buy strategy and any other leg takes the
            // sell strategy, so a pair with one 'B' leg and one 'S' leg gets one code each.
            if (pPriceStrategy != null && pPriceStrategy.IsSure && pPriceStrategy.Stock != null)
            {
                SelectedOrderInfo.BPriceStrategy = pPriceStrategy.BuyPriceStrategy;
                SelectedOrderInfo.SPriceStrategy = pPriceStrategy.SellPriceStrategy;
                var basketPriceStrategyInfo = pPriceStrategy.Stock as PairCloseOrderInfo;
                if (basketPriceStrategyInfo != null)
                {
                    foreach (var cPriceStrategy in basketPriceStrategyInfo.OrderItems)
                    {
                        cPriceStrategy.PriceStrategy = cPriceStrategy.BSType == 'B' ? pPriceStrategy.BuyPriceStrategy : pPriceStrategy.SellPriceStrategy;
                    }
                }
            }
        }

        #endregion

        #region 取消
        protected override void OnCancel()
        {
            // False marks a cancelled close, so the caller can tell it apart from the true set
            // after confirmation.
            DialogResult = false;
            Close();
        }
        #endregion

        #region 确定
        protected override void OnSure()
        {

            // An account that has not passed its login check blocks the close only if some leg in
            // any of the orders trades through it; CAccount is checked before SAccount and the
            // first failing one stops OnSure with its AcctID shown.
            if (SelectedOrderInfo.OrderProcess.CAccount != null && !SelectedOrderInfo.OrderProcess.CAccount.IsLoginCheck
                && OrderInfos.Any(x => x.OrderItems.Any(y => y.Account == SelectedOrderInfo.OrderProcess.CAccount)))
            {
                MessageBox.Show(string.Format("账户：{0}未通过密码验证，请到资金证号管理界面重新验证", SelectedOrderInfo.OrderProcess.CAccount.AcctID),
                   "资金账户未通过验证", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (SelectedOrderInfo.OrderProcess.SAccount != null && !SelectedOrderInfo.OrderProcess.SAccount.IsLoginCheck
                 && OrderInfos.Any(x => x.OrderItems.Any(y => y.Account == SelectedOrderInfo.OrderProcess.SAccount)))
            {
                MessageBox.Show(string.Format("账户：{0}未通过密码验证，请到资金证号管理界面重新验证", SelectedOrderInfo.OrderProcess.SAccount.AcctID),
                    "资金账户未通过验证", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // Freezing happens before the confirmation window opens, whichever way that dialog
            // then ends.
            foreach (var orderInfo in OrderInfos)
            {
                orderInfo.Frozen();
            }
            var confirmOrder = new CloseOrderConfirmWindow(OrderInfos);
            var dr = confirmOrder.ShowDialog(this);
            // ShowDialog returns a nullable bool; only an explicit true closes this window, while
            // false or null leaves it open for more edits.
            if (dr == true)
            {
                DialogResult = true;
                Close();
            }
        }
        #endregion
    }
}
