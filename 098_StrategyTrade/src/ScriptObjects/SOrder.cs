/*
 * Wraps a trading order for scripts and exposes the order's first item as read-only quantities,
 * prices, flags and status, along with withdraw and fill actions. Every member reads from or acts
 * on that single item, which is captured once at construction. Any further items of the order
 * cannot be reached through this object.
 */
using Formula;
using StrategyTrade.Interfaces;
using System.Linq;

namespace StrategyTrade.ScriptObjects
{
    public class SOrder : ScriptObjectBase
    {
        public OrderBase Order { get; private set; }

        /// <summary>
        /// This is the item that every property and action below delegates to.
        /// </summary>
        public OrderItemBase OrderItem { get; private set; }

        public SOrder(OrderBase order)
        {
            Order = order;
            // The first item is taken once, so later changes to the order's item list are not
            // reflected here.
            OrderItem = Order.GetOrderItems().FirstOrDefault();
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double OrderQty { get => OrderItem.OrigOrderQty; }

        /// <summary>
        /// 撤单数量
        /// </summary>
        public double WithdrawQty { get => OrderItem.WithdrawQty; }

        /// <summary>
        /// 确认成交总额
        /// </summary>
        public double TotalKnockAmt { get => OrderItem.TotalKnockAmt; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StkId { get => OrderItem.StkId; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public string BSType { get => OrderItem.BSType.ToString(); }

        /// <summary>
        /// 开仓平仓
        /// </summary>
        public string OCFlag { get => OrderItem.OCFlag.ToString(); }

        /// <summary>
        /// 确认成交数量
        /// </summary>
        public double TotalKnockQty { get => OrderItem.TotalKnockQty; }

        /// <summary>
        /// 未成交数量
        /// </summary>
        public double UnKnockQty { get => OrderItem.UnKnockQty; }

        /// <summary>
        /// 平均确认成交价
        /// </summary>
        public double KnockAvgPrice { get => OrderItem.KnockAvgPrice; }

        /// <summary>
        /// 是否正在撤单
        /// </summary>
        public bool IsWithdrawing { get => OrderItem.IsWithdrawing; }

        /// <summary>
        /// 是否最终完成
        /// </summary>
        public bool IsComplete { get => OrderItem.IsComplete; }

        /// <summary>
        /// 报错信息
        /// </summary>
        public string ErrorMsg { get => OrderItem.ErrorMsg; }

        /// <summary>
        /// 撤销委托
        /// </summary>
        public void Withdraw()
        {
            // Delegates the withdrawal to the item; CanWithdrawOrder can be checked first.
            OrderItem.Withdraw();
        }
        /// <summary>
        /// 是否可以撤单
        /// </summary>
        /// <returns></returns>
        public bool CanWithdrawOrder() { return OrderItem.CanWithdrawOrder(); }
        /// <summary>
        /// 是否可以成交
        /// </summary>
        /// <returns></returns>
        public bool CanFillOrder() { return OrderItem.CanFillOrder(); }

        /// <summary>
        /// Fills as a limit order at the given price and passes a space as the flag character.
        /// </summary>
        public void FillOrder(double price)
        {
            OrderItem.FillOrder(OrderPriceType.LimitOrder, price, ' ');
        }

        /// <summary>
        /// Fills as a market order with price NaN, passing only the first character of mktOrderFlg;
        /// for example, "ABC" sends 'A'. An empty string throws IndexOutOfRangeException.
        /// </summary>
        public void FillOrder(string mktOrderFlg)
        {
            OrderItem.FillOrder(OrderPriceType.MarketOrder, double.NaN, mktOrderFlg[0]);
        }
    }
}
