/*
 * Bundles an order with the account and quote symbol it refers to, looking both up once in the
 * constructor from the shared account and quotation centers.
 */
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Trade;

namespace Cubic.StockGroupOrderWindow
{
    /// <summary>
    /// 母单确认
    /// </summary>
    public class GroupOrderConfirmItem
    {
        /// <summary>
        /// GroupOrderConfirmItem构造
        /// </summary>
        /// <param name="orderItem"></param>
        public GroupOrderConfirmItem( Trade.OrderItem orderItem)
        {
            OrderItem = orderItem;
            // AccountInfo and Symbol are resolved only here, so assigning OrderItem later through
            // its public setter leaves them describing the original order.
            AccountInfo = AccountCenter.Instance.GetAccount(orderItem.InternalAcctId);
            Symbol = Quotation.QuotationCenter.QuotCenter.GetSymbol(orderItem.ExchID + orderItem.StkID);
        }

        /// <summary>
        /// 账户属性
        /// </summary>
        public AccountInfo AccountInfo { get; private set; }

        /// <summary>
        /// 代码
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// 订单属性
        /// </summary>
        public OrderItem OrderItem { get; set; }
    }
}
