/*
 * Lets the user withdraw or refill one order manager's orders, either one by one from a grid or
 * all at once. Setting OrderManager copies its items into OrderItems and subscribes to its state
 * changes. When the state reaches AllKnocked, IsFinishied becomes true and every action is
 * blocked. Refill prices come from the quote for each order's symbol, at the level chosen in
 * ReOrderPrice on the opposite side of the book. Each per-item action locks its item, so the
 * checks and the action are not interleaved with another locked action on the same item.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Wizard;
using System.Collections.ObjectModel;

namespace Cubic.TradeComponents.StrategyTrades
{
    public partial class ManualWithdrawWindow : WindowBase
    {
        /// <summary>
        /// Starts null; the constructor assigns an empty collection, which the OrderManager setter
        /// relies on.
        /// </summary>
        public static readonly DependencyProperty OrderItemsProperty = DependencyProperty.Register("OrderItems", typeof(ObservableCollection<global::StrategyTrade.Interfaces.OrderItemBase>), typeof(ManualWithdrawWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public ObservableCollection<global::StrategyTrade.Interfaces.OrderItemBase> OrderItems
        {
            get
            {
                return (ObservableCollection<global::StrategyTrade.Interfaces.OrderItemBase>)GetValue(OrderItemsProperty);
            }
            set
            {
                SetValue(OrderItemsProperty, value);
            }
        }
        public event PropertyChangedHandler OrderItemsChanged;

        public static readonly DependencyProperty SelectedOrderItemProperty = DependencyProperty.Register("SelectedOrderItem", typeof(global::StrategyTrade.Interfaces.OrderItemBase), typeof(ManualWithdrawWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public global::StrategyTrade.Interfaces.OrderItemBase SelectedOrderItem
        {
            get
            {
                return (global::StrategyTrade.Interfaces.OrderItemBase)GetValue(SelectedOrderItemProperty);
            }
            set
            {
                SetValue(SelectedOrderItemProperty, value);
            }
        }
        public event PropertyChangedHandler SelectedOrderItemChanged;

        private global::StrategyTrade.Interfaces.OrderBase _OrderManager;
        public global::StrategyTrade.Interfaces.OrderBase OrderManager
        {
            get { return _OrderManager; }
            set
            {
                this._OrderManager = value;
                // Null clears the grid; otherwise the new manager's items are appended and its
                // StateChanged is hooked. A previous manager's handler is not removed here; it
                // unhooks itself the next time it fires, in OrderProxy_StateChanged.
                if (this._OrderManager == null)
                {
                    OrderItems.Clear();
                }
                else
                {
                    foreach (global::StrategyTrade.Interfaces.OrderItemBase oii in this._OrderManager.GetOrderItems())
                    {
                        OrderItems.Add(oii);
                    }
                    this._OrderManager.StateChanged += OrderProxy_StateChanged;
                }
            }
        }

        private bool _IsFinishied = false;
        public bool IsFinishied
        {
            get
            {
                return _IsFinishied;
            }
            set
            {
                _IsFinishied = value;
                // Asks WPF to re-run its command can-execute checks, so commands whose predicates
                // test IsFinishied can update without waiting for the next input event.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                this.OnPropertyChanged("IsFinishied");
            }
        }

        /// <summary>
        /// The chosen price level, as a circled digit from ① to ⑤. Any other value matches no
        /// level, which leaves the price NaN, and ReOrder then sends nothing.
        /// </summary>
        private string _ReOrderPrice;
        public string ReOrderPrice
        {
            get { return _ReOrderPrice; }
            set { _ReOrderPrice = value; this.OnPropertyChanged("ReOrderPrice"); }
        }

        public ManualWithdrawWindow()
        {
            InitializeComponent();
            OrderItems = new ObservableCollection<global::StrategyTrade.Interfaces.OrderItemBase>();
            // The default is level 1, the best price on the opposite side.
            this.ReOrderPrice = "①";
            
        }

        private void OrderProxy_StateChanged(global::StrategyTrade.Interfaces.OrderBase omb)
        {
            // A manager that has since been replaced is ignored and unhooks this handler.
            if (omb != OrderManager)
            {
                omb.StateChanged -= OrderProxy_StateChanged;
                return;
            }
            // Only the fully traded state ends the window's work; other states leave it active.
            if (OrderManager.State == global::StrategyTrade.Interfaces.OrderState.AllKnocked)
            {
                this.IsFinishied = true;
            }
        }

        private void DataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.SelectedOrderItem == null || IsFinishied) return;
            // Monitor locks are reentrant, so WithdrawOrder and ReOrder can lock the same item
            // again on this thread. The outer lock keeps the IsWithdrawing check together with the
            // chosen action.
            lock (SelectedOrderItem)
            {
                if (SelectedOrderItem.IsWithdrawing)
                {
                    System.Windows.MessageBox.Show("委托正在撤单中。。。。。。", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
                // An item that can be refilled is refilled; otherwise it is withdrawn if it still
                // has an unfilled quantity and allows withdrawal.
                if (SelectedOrderItem.CanFillOrder())
                {
                    double newPrice = double.NaN;
                    // The quote key is the exchange ID's string form followed by the stock ID.
                    global::StrategyTrade.Interfaces.SymbolInfoBase sb = global::StrategyTrade.StrategyTradeCenter.Quotation.GetSymbol(SelectedOrderItem.ExchId.ToString() + SelectedOrderItem.StkId);
                    // A buy ('B') is priced from the sell side and anything else from the buy
                    // side, so the refill meets resting opposite orders. For example, ReOrderPrice
                    // "③" on a buy order gives SellPrice3.
                    if (SelectedOrderItem.BSType == 'B')
                    {
                        if (ReOrderPrice == "①")
                            newPrice = sb.SellPrice1;
                        else if (ReOrderPrice == "②")
                            newPrice = sb.SellPrice2;
                        else if (ReOrderPrice == "③")
                            newPrice = sb.SellPrice3;
                        else if (ReOrderPrice == "④")
                            newPrice = sb.SellPrice4;
                        else if (ReOrderPrice == "⑤")
                            newPrice = sb.SellPrice5;
                    }
                    else
                    {
                        if (ReOrderPrice == "①")
                            newPrice = sb.BuyPrice1;
                        else if (ReOrderPrice == "②")
                            newPrice = sb.BuyPrice2;
                        else if (ReOrderPrice == "③")
                            newPrice = sb.BuyPrice3;
                        else if (ReOrderPrice == "④")
                            newPrice = sb.BuyPrice4;
                        else if (ReOrderPrice == "⑤")
                            newPrice = sb.BuyPrice5;
                    }
                    ReOrder(SelectedOrderItem, newPrice);
                    System.Windows.MessageBox.Show("补单委托已发送成功", "提示信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                }
                else
                {
                    if (SelectedOrderItem.UnKnockQty > 0 && SelectedOrderItem.CanWithdrawOrder())
                    {
                        WithdrawOrder(SelectedOrderItem);
                        System.Windows.MessageBox.Show("撤单委托已发送成功", "提示信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    }
                }
            }
        }

        private void WithdrawOrder(global::StrategyTrade.Interfaces.OrderItemBase oii)
        {
            if (oii == null || IsFinishied) return;
            lock (oii)
            {
                // The conditions are checked again under the lock, so an item that is already
                // withdrawing, fully traded or not withdrawable is skipped.
                if (oii.UnKnockQty > 0 && !oii.IsWithdrawing && oii.CanWithdrawOrder())
                {
                    oii.Withdraw();
                    // Records the time of the last action on the item under the LastOptTime flag.
                    oii.EditFlag("LastOptTime", QuadeRia.Common.Helpers.DateTimeHelper.Now);
                }
            }
        }

        private void ReOrder(global::StrategyTrade.Interfaces.OrderItemBase oii, double price)
        {
            if (oii == null || IsFinishied) return;
            lock (oii)
            {             
                // A NaN price, which comes from an unmatched ReOrderPrice, suppresses the order. A
                // refill is always sent as a limit order at the given price.
                if(oii.CanFillOrder() && !oii.IsWithdrawing && !Double.IsNaN(price))
                {                    
                    oii.FillOrder(global::StrategyTrade.Interfaces.OrderPriceType.LimitOrder, price, ' ');
                    oii.EditFlag("LastOptTime", QuadeRia.Common.Helpers.DateTimeHelper.Now);
                }
            }
        }

        public IControlCommand WithdrawAllOrder
        {
            get
            {
                // Each read of the property builds a new command object.
                return new ControlCommand(new Action<ControlCommand>(cc =>
                    {
                        if (OrderManager != null)
                        {
                            // The withdrawal goes to the manager as a whole, so the per-item
                            // checks in WithdrawOrder are not applied here.
                            OrderManager.Withdraw(); 
                            System.Windows.MessageBox.Show("全部撤单请求已发送成功", "提示信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        }
                    }), cc =>
                    {
                        // Enabled only while the window is unfinished, a manager is set and at
                        // least one listed item can still be withdrawn.
                        return !IsFinishied && OrderManager != null && OrderItems.Any(x => x.CanWithdrawOrder());
                    });
            }
        }

        public IControlCommand FillAllOrder
        {
            get
            {
                return new ControlCommand(new Action<ControlCommand>(cc =>
                {
                    if (OrderManager != null)
                    {
                        double newPrice;
                        global::StrategyTrade.Interfaces.SymbolInfoBase sb = null;
                        // Iterates the manager's own items rather than the grid copy; ReOrder
                        // skips any item that cannot be refilled, is withdrawing or has no price.
                        foreach (global::StrategyTrade.Interfaces.OrderItemBase oii in OrderManager.GetOrderItems())
                        {
                            newPrice = Double.NaN;
                            sb = global::StrategyTrade.StrategyTradeCenter.Quotation.GetSymbol(oii.ExchId.ToString() + oii.StkId);
                            if (oii.BSType == 'B')
                            {
                                if (ReOrderPrice == "①")
                                    newPrice = sb.SellPrice1;
                                else if (ReOrderPrice == "②")
                                    newPrice = sb.SellPrice2;
                                else if (ReOrderPrice == "③")
                                    newPrice = sb.SellPrice3;
                                else if (ReOrderPrice == "④")
                                    newPrice = sb.SellPrice4;
                                else if (ReOrderPrice == "⑤")
                                    newPrice = sb.SellPrice5;
                            }
                            else
                            {
                                if (ReOrderPrice == "①")
                                    newPrice = sb.BuyPrice1;
                                else if (ReOrderPrice == "②")
                                    newPrice = sb.BuyPrice2;
                                else if (ReOrderPrice == "③")
                                    newPrice = sb.BuyPrice3;
                                else if (ReOrderPrice == "④")
                                    newPrice = sb.BuyPrice4;
                                else if (ReOrderPrice == "⑤")
                                    newPrice = sb.BuyPrice5;
                            }
                            ReOrder(oii, newPrice);
                        }
                        System.Windows.MessageBox.Show("全部补单请求已发送成功", "提示信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    }
                }), cc =>
                {
                    // Enabled only while the window is unfinished, a manager is set and at least
                    // one listed item can be refilled.
                    return !IsFinishied && OrderManager != null && OrderItems.Any(x => x.CanFillOrder());
                });
            }
        }

        private System.Windows.Visibility _OCFlagVisibility = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility OCFlagVisibility
        {
            get { return _OCFlagVisibility; }
            set
            {
                // DataGrid columns are not in the window's element tree and do not inherit its
                // data context, so the column's visibility is set directly here instead of through
                // a binding.
                _OCFlagVisibility = value;
                this.OCFlagColumn.Visibility = _OCFlagVisibility;
                this.OnPropertyChanged("OCFlagVisibility");
            }
        }
    }
}
