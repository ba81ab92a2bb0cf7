using Cubic.Trade;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// A covered-stock lock/unlock order on the stock account, for the option account it serves.
    /// </summary>
    public class OptionTransferOrderItem : OrderItem
    {
        public long AttachInternalAcctId { get; set; }
    }
}
