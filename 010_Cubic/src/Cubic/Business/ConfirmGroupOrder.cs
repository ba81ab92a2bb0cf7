using Cubic.Business;

namespace Cubic.CommonComponents.GroupOrder
{
    /// <summary>
    /// 群组下单确认: confirms a group's orders or its refill orders.
    /// </summary>
    public class ConfirmGroupOrder : ConfirmInputOrderWindow
    {
        public ConfirmGroupOrder(bool isFillOrder)
        {
        }
    }
}
