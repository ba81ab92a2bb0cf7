using Cubic.Trade;
using Protocol;
using QUABETRO;

namespace Cubic.CreditOrderWindow
{
    /// <summary>
    /// 担保品划转委托: an order between the credit account and its attached normal account; the
    /// attached account's registration goes out as the order's target registration.
    /// </summary>
    public class AssureTransferOrderItem : OrderItem
    {
        public long AttachInternalAcctId { get; set; }
        public string AttachRegId { get; set; }

        protected override TRDTradeOrderREQ.OrderDetails.OrderDetailsItem ConvertToMsgItem()
        {
            var msgitem = base.ConvertToMsgItem();
            msgitem.TargetRegId = (StringField)AttachRegId;
            return msgitem;
        }
    }
}
