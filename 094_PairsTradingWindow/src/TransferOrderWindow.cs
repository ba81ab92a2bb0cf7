/*
 * Lets the user review pair transfer orders, switch each leg between the pair's SAccount and
 * CAccount, and set price strategies before confirming. The constructor normalizes each leg's
 * account flag and binds its Account and Position, then loads the XAML and selects the first pair.
 * Two command properties open price-strategy popups, and their choices are written back when those
 * popups unload. OnSure checks account login state, totals and freezes every pair, and passes the
 * list to TransferOrderConfirmWindow, closing with success only if that dialog returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PairsTradingWindow.Trade;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Account.Position;

namespace PairsTradingWindow
{
    public partial class TransferOrderWindow : WindowBase
    {
        /// <summary>
        /// Executed with a PairTransferOrderInfoItem; the constructor points it at
        /// OnOrderTypeChanged, so running it re-binds that leg's account and position.
        /// </summary>
        public static readonly DependencyProperty CheckedCommandProperty = DependencyProperty.Register("CheckedCommand", typeof(ICommand), typeof(TransferOrderWindow), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));
        public ICommand CheckedCommand
        {
            get { return (ICommand)GetValue(CheckedCommandProperty); }
            set { SetValue(CheckedCommandProperty, value); }
        }

        /// <summary>
        /// Takes a Label, the mouse event and the leg; PriceStrategy_MouseLeftButtonUp supplies
        /// these three as an object array.
        /// </summary>
        public static readonly DependencyProperty PriceStrategyCommandProperty = DependencyProperty.Register("PriceStrategyCommand", typeof(ICommand), typeof(TransferOrderWindow), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));
        public ICommand PriceStrategyCommand
        {
            get { return (ICommand)GetValue(PriceStrategyCommandProperty); }
            set { SetValue(PriceStrategyCommandProperty, value); }
        }

        /// <summary>
        /// OnOrderTypeChanged, AllPriceStrategyCommand and OnSure all read accounts or strategies
        /// from this pair, so it must be non-null before they run; the constructor sets it to the
        /// first pair.
        /// </summary>
        public static readonly DependencyProperty SelectedOrderInfoProperty = DependencyProperty.Register("SelectedOrderInfo", typeof(PairTransferOrderInfo), typeof(TransferOrderWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public PairTransferOrderInfo SelectedOrderInfo
        {
            get { return (PairTransferOrderInfo)GetValue(SelectedOrderInfoProperty); }
            set { SetValue(SelectedOrderInfoProperty, value); }
        }
        public event PropertyChangedHandler SelectedOrderInfoChanged;

        /// <summary>
        /// Holds the same list instance the caller passed; legs are edited in place and the list is
        /// later handed to the confirm window.
        /// </summary>
        public List<PairTransferOrderInfo> OrderInfos { get; set; }

        public static readonly DependencyProperty SelectedOrderInfoItemProperty = DependencyProperty.Register("SelectedOrderInfoItem", typeof(PairTransferOrderInfoItem), typeof(TransferOrderWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public PairTransferOrderInfoItem SelectedOrderInfoItem
        {
            get { return (PairTransferOrderInfoItem)GetValue(SelectedOrderInfoItemProperty); }
            set { SetValue(SelectedOrderInfoItemProperty, value); }
        }
        public event PropertyChangedHandler SelectedOrderInfoItemChanged;

        public TransferOrderWindow(List<PairTransferOrderInfo> orderinfos)
        {
            if (orderinfos == null || orderinfos.Count == 0) throw new ArgumentException("orderinfos");

            // Runs before LoadComponent, so every leg already has a valid flag, Account and
            // Position when the window content is built.
            this.SetDefaultOrderTypeDetailFalg(orderinfos);

            OrderInfos = orderinfos;

            Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"OrderWindows\TransferOrderWindow.xaml", UriKind.Relative));
            // 价格策略 and 确定 read the selected pair: the first one is selected to start with.
            SelectedOrderInfo = orderinfos[0];

            // The commands are created after the XAML loads; because they are dependency
            // properties, setting them notifies any bindings already in place.
            this.CheckedCommand = new DelegateCommand<PairTransferOrderInfoItem>(this.OnOrderTypeChanged);
            this.PriceStrategyCommand = new DelegateCommand<Label, MouseButtonEventArgs, PairTransferOrderInfoItem>(ChangedPriceStrategyHandler);
        }
        /// <summary>
        /// Normalizes each leg's OrderTypeDetailFlag against the accounts on its pair's
        /// OrderProcess, then binds Account and Position. "00" selects SAccount with an
        /// SAcctPosition lookup, and any other value selects CAccount with a CAcctPosition lookup.
        /// The three checks run in order (default, SAccount fallback, CAccount fallback), and each
        /// pair is expected to have at least one of the two accounts, because the chosen Account is
        /// dereferenced.
        /// </summary>
        private void SetDefaultOrderTypeDetailFalg(List<PairTransferOrderInfo> orderinfos)
        {
            if (orderinfos != null)
            {
                foreach (PairTransferOrderInfo po in orderinfos)
                {
                    foreach (PairTransferOrderInfoItem poi in po.OrderItems)
                    {
                        // A missing flag defaults to "00" when the pair has an SAccount, and to
                        // "10" otherwise.
                        if (string.IsNullOrEmpty(poi.OrderTypeDetailFlag))
                        {
                            poi.OrderTypeDetailFlag = po.OrderProcess.SAccount != null ? "00" : "10";
                        }

                        // A "00" flag without an SAccount becomes "10"; for example, a stored "00"
                        // on a pair that holds only a CAccount ends as "10" and keeps it through
                        // the next check.
                        if (poi.OrderTypeDetailFlag == "00" && po.OrderProcess.SAccount == null)
                        {
                            poi.OrderTypeDetailFlag = "10";
                        }

                        // Any non-"00" flag without a CAccount falls back to "00"; for example,
                        // "10" on a pair that holds only an SAccount ends as "00".
                        if (poi.OrderTypeDetailFlag != "00" && po.OrderProcess.CAccount == null)
                        {
                            poi.OrderTypeDetailFlag = "00";
                        }

                        // The position record is found by symbol code and exchange, and the
                        // CAcctPosition lookup also passes 'B'; each as-cast requires the
                        // account's Position to be of the matching type.
                        if (poi.OrderTypeDetailFlag.Equals("00"))
                        {
                            poi.Account = po.OrderProcess.SAccount;
                            poi.Position = (poi.Account.Position as SAcctPosition).GetRecord(poi.Symbol.Code, poi.Symbol.ExchID, null);
                        }
                        else
                        {
                            poi.Account = po.OrderProcess.CAccount;
                            poi.Position = (poi.Account.Position as CAcctPosition).GetRecord(poi.Symbol.Code, poi.Symbol.ExchID, null, 'B');
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Re-binds a leg after its flag changes, using the same "00"/other split as
        /// SetDefaultOrderTypeDetailFalg. The accounts come from SelectedOrderInfo rather than the
        /// leg's own pair, so the leg is expected to belong to the selected pair. The fallback
        /// rules are not re-run, so the flag must already name an account that exists.
        /// </summary>
        private void OnOrderTypeChanged(PairTransferOrderInfoItem item)
        {
            if (item.OrderTypeDetailFlag.Equals("00"))
            {
                item.Account = this.SelectedOrderInfo.OrderProcess.SAccount;
                item.Position = (item.Account.Position as SAcctPosition).GetRecord(item.Symbol.Code, item.Symbol.ExchID, null);
            }
            else
            {
                item.Account = this.SelectedOrderInfo.OrderProcess.CAccount;
                item.Position = (item.Account.Position as CAcctPosition).GetRecord(item.Symbol.Code, item.Symbol.ExchID, null, 'B');
            }
        }
        /// <summary>
        /// Opens a BasketPriceStrategy popup anchored at the clicked label and seeded with the
        /// leg's current strategy; nothing is applied here, and the choice is read back in
        /// bps_Unloaded.
        /// </summary>
        private void ChangedPriceStrategyHandler(Label label, MouseButtonEventArgs mouseButtonEventArgs, PairTransferOrderInfoItem arg3)
        {
            var bps = new Cubic.BusinessDialog.BasketPriceStrategy();
            bps.OpenButton = label;
            bps.OwnerWindow = Window;
            bps.PriceStrategyCode = arg3.PriceStrategy;
            bps.Stock = arg3;
            bps.SFFlag = 'S';
            bps.Unloaded += bps_Unloaded;
            bps.Show();
        }
        /// <summary>
        /// Runs when the popup unloads; the leg's PriceStrategy changes only if the user confirmed
        /// and the popup's Stock is a PairTransferOrderInfoItem, so closing without confirming
        /// leaves it untouched.
        /// </summary>
        private void bps_Unloaded(object sender, RoutedEventArgs e)
        {
            var bps = sender as Cubic.BusinessDialog.BasketPriceStrategy;
            if (bps != null && bps.IsSure && bps.Stock != null)
            {
                var po = bps.Stock as PairTransferOrderInfoItem;
                if (po != null)
                {
                    po.PriceStrategy = bps.Result;
                }
            }
        }

        /// <summary>
        /// Passes the label and the event as an object array matching the command's two typed
        /// parameters.
        /// </summary>
        private void AllPriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AllPriceStrategyCommand.Execute(new object[] { sender, e });
        }

        /// <summary>
        /// Adds the label's DataContext as the third argument, so the sender must be a Label whose
        /// DataContext is the row's PairTransferOrderInfoItem.
        /// </summary>
        private void PriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PriceStrategyCommand.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        /// <summary>
        /// A new DelegateCommand is built on every read of this property. It opens a
        /// PairTradingPriceStrategy popup seeded with the selected pair's buy and sell strategies,
        /// and the choice is applied in pairTradingPriceStrategy_Unloaded.
        /// </summary>
        public ICommand AllPriceStrategyCommand
        {
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs>((s, e) =>
                {
                    var pps = new Control.PairTradingPriceStrategy();
                    pps.OpenButton = s;
                    pps.OwnerWindow = this.Window;
                    pps.BuyPriceStrategy = this.SelectedOrderInfo.BPriceStrategy;
                    pps.SellPriceStrategy = this.SelectedOrderInfo.SPriceStrategy;
                    pps.Stock = this.SelectedOrderInfo;
                    pps.Unloaded += pairTradingPriceStrategy_Unloaded;
                    pps.Show();
                });
            }
        }

        /// <summary>
        /// Applies a confirmed pair-level choice: it stores both strategies on the pair, then
        /// copies them to each leg by side, overwriting any per-leg strategy set earlier.
        /// </summary>
        private void pairTradingPriceStrategy_Unloaded(object sender, RoutedEventArgs e)
        {
            var pps = sender as Control.PairTradingPriceStrategy;
            if (pps != null && pps.IsSure && pps.Stock != null)
            {
                var po = pps.Stock as PairTransferOrderInfo;
                po.BPriceStrategy = pps.BuyPriceStrategy;
                po.SPriceStrategy = pps.SellPriceStrategy;
                if (po != null)
                {
                    foreach (var item in po.OrderItems)
                    {
                        // 'B' legs get the buy strategy and every other leg gets the sell
                        // strategy; for example, a pair with one 'B' and one 'S' leg ends with one
                        // leg on each.
                        item.PriceStrategy = item.BSType == 'B' ? pps.BuyPriceStrategy : pps.SellPriceStrategy;
                    }
                }
            }
        }

        /// <summary>
        /// Reports false to the caller; edits already made in place to the order list are not
        /// undone.
        /// </summary>
        protected override void OnCancel()
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Confirms in four steps: it gates on account login checks, fills each pair's totals,
        /// freezes the pairs, and then defers the final decision to the confirm dialog.
        /// </summary>
        protected override void OnSure()
        {
            // Blocks confirmation while the selected pair's CAccount has not passed its login
            // check and some leg of any pair uses it; this gate runs first, so at most one message
            // is shown per attempt.
            if (this.SelectedOrderInfo.OrderProcess.CAccount != null
                && !this.SelectedOrderInfo.OrderProcess.CAccount.IsLoginCheck
                && OrderInfos.Any(x => x.OrderItems.Any(y => y.Account == this.SelectedOrderInfo.OrderProcess.CAccount)))
            {
                MessageBox.Show(string.Format("账户：{0}未通过密码验证，请到资金证号管理界面重新验证", this.SelectedOrderInfo.OrderProcess.CAccount.AcctID), "资金账户未通过验证", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The same gate for SAccount, reached only after the CAccount gate passes.
            if (this.SelectedOrderInfo.OrderProcess.SAccount != null
                && !this.SelectedOrderInfo.OrderProcess.SAccount.IsLoginCheck
                && OrderInfos.Any(x => x.OrderItems.Any(y => y.Account == this.SelectedOrderInfo.OrderProcess.SAccount)))
            {
                MessageBox.Show(string.Format("账户：{0}未通过密码验证，请到资金证号管理界面重新验证", this.SelectedOrderInfo.OrderProcess.SAccount.AcctID), "资金账户未通过验证", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            foreach (var po in OrderInfos)
            {
                // Amounts are quantity times price, summed per side; for example, buy legs of 100
                // at 10.5 and 200 at 5 give TotalBuyAmt 1050 + 1000 = 2050. Legs whose BSType is
                // neither 'B' nor 'S' count toward neither side.
                po.TotalBuyAmt = po.OrderItems.Where(x => x.BSType == 'B').Sum(x => x.OrderQty * x.OrderPrice);
                po.TotalSellAmt = po.OrderItems.Where(x => x.BSType == 'S').Sum(x => x.OrderQty * x.OrderPrice);
                // BuyQty and SellQty count legs, not shares, so the two buy legs above give BuyQty
                // 2.
                po.BuyQty = po.OrderItems.Where(x => x.BSType == 'B').Count();
                po.SellQty = po.OrderItems.Where(x => x.BSType == 'S').Count();
                // Frozen is called on every pair before the confirm window opens; if that window
                // is cancelled, this window stays open with the pairs already frozen.
                po.Frozen();
            }

            // The confirm window receives the same list instance, including the totals just
            // computed.
            TransferOrderConfirmWindow toc = new TransferOrderConfirmWindow(OrderInfos);
            var dresult = toc.ShowDialog(this);
            // Only an explicit true from the confirm dialog closes this window with success; false
            // or null leaves it open for more edits.
            if (dresult.GetValueOrDefault() && dresult.HasValue)
            {
                DialogResult = true;
                Close();
            }
        }
    }
}
