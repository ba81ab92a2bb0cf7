using Cubic.Business;
using Cubic.Trade;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 备兑锁定/解锁确认
    /// </summary>
    public class ConfirmFrozenOrder : ConfirmInputOrderWindow { }

    /// <summary>
    /// 期权行权确认
    /// </summary>
    public class ConfirmExecuteOrder : ConfirmInputOrderWindow { }

    /// <summary>
    /// A covered-stock lock/unlock order on the stock account, for the option account it serves.
    /// </summary>
    public class OptionTransferOrderItem : OrderItem
    {
        public long AttachInternalAcctId { get; set; }
    }
}
