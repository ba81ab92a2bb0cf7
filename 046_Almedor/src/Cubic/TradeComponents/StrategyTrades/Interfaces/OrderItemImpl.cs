/*
 * Adapts a Trade.BatchOrderProxyItemInfo to the StrategyTrade OrderItemBase contract. Nearly every
 * property and operation reads from or calls the wrapped item. The wrapper subscribes to the
 * wrapped item's PropertyChanged in its constructor and re-raises each event under the same
 * property name. Listeners bound to the wrapper therefore see the same change names as the
 * underlying order item.
 */
using System;
using System.ComponentModel;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
    class OrderItemImpl:global::StrategyTrade.Interfaces.OrderItemBase,INotifyPropertyChanged
    {
        #region
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        /// <summary>
        /// The wrapper stays subscribed to the wrapped item's events for as long as that item
        /// raises them.
        /// </summary>
        public OrderItemImpl(Trade.BatchOrderProxyItemInfo oii)
        {
            OII = oii;
            OII.PropertyChanged += OII_PropertyChanged;
        }
        public void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Forwards the name unchanged, so listeners hear about the same property names the
        /// underlying item reports.
        /// </summary>
        private void OII_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private readonly Trade.BatchOrderProxyItemInfo OII;
        /// <summary>
        /// Each read creates a new AccountImpl from the account ID, so two reads never return the
        /// same instance.
        /// </summary>
        public override global::StrategyTrade.Interfaces.AccountBase Account { get { return new AccountImpl(OII.AcctID); } }
        public override long TotalOrderQty { get { return OII.TotalOrderQty; } }
        public override long OrigOrderQty { get { return OII.OrigOrderQty; } }
        /// <summary>
        /// Uses the original order item's price, cast to double, when one exists; otherwise it
        /// returns the private _OrderPrice field.
        /// </summary>
        public override double OrderPrice { get { return OII.OrigOrderItem == null ? _OrderPrice : (double)OII.OrigOrderItem.OrderPrice; } }
        public override long WithdrawQty { get { return OII.WithdrawQty; } }
        public override double TotalKnockAmt { get { return OII.TotalKnockAmt; } }
        public override string ErrorMsg { get { return OII.ErrorMsg; } }
        public override string StkId { get { return OII.StkId; } }
        public override char BSType { get { return OII.BSType; } }
        public override char OCFlag { get { return OII.OCFlag; } }
        public override long TotalKnockQty { get { return OII.TotalKnockQty; } }
        public override long UnKnockQty { get { return OII.UnKnockQty; } }
        public override double KnockAvgPrice { get { return OII.KnockAvgPrice; } }
        public override bool IsWithdrawing { get { return OII.IsWithdrawing; } }
        public override void Withdraw() { OII.WithdrawOrder(); }
        public override bool CanFillOrder() { return OII.CanFillOrder(); }
        /// <summary>
        /// Two wrappers around the same item produce the same hash code.
        /// </summary>
        public override int GetHashCode() { return OII.GetHashCode(); }
        public override void FillOrder(global::StrategyTrade.Interfaces.OrderPriceType opt, double price, char mktOrderFlg)
        {
            // LimitOrder is the starting value, so any enum member not matched below is sent as a
            // limit order.
            Trade.OrderPriceType ot = Trade.OrderPriceType.LimitOrder;
            switch (opt)
            {
                case global::StrategyTrade.Interfaces.OrderPriceType.LimitOrder:
                    ot = Trade.OrderPriceType.LimitOrder;
                    break;
                case global::StrategyTrade.Interfaces.OrderPriceType.MarketOrder:
                    ot = Trade.OrderPriceType.MarketOrder;
                    break;
            }
            OII.FillOrder(ot, price, mktOrderFlg);
        }
        public override void AddFlag(string name, Object value) { OII.AddFlag(name, value); }
        public override void EditFlag(string name, Object value) { OII.EditFlag(name, value); }
        public override Object GetFlag(string name) { return OII.GetFlag(name); }

        public override char ExchId { get { return OII.ExchID; } }

        /// <summary>
        /// Always passes true to the wrapped item's withdrawal check.
        /// </summary>
        public override bool CanWithdrawOrder() { return OII.CanWithdrawOrder(true); }

        public override bool IsComplete { get { return OII.IsComplete; } }
        private double _OrderPrice;
    }
}
