/*
 * Extends OrderItem with a Group tag that records which group of the pair an order came from, and
 * overrides Clone so a copy keeps that tag.
 */
using Cubic.Trade;

namespace PairsTradingWindow.Trade
{
    public class PairOrderItem : OrderItem
    {
        public int Group { get; set; }

        /// <summary>
        /// The internal constructor limits creation to this assembly, as in the Frozen methods.
        /// </summary>
        internal PairOrderItem() { }

        /// <summary>
        /// Clone builds a new PairOrderItem and copies the listed properties one by one, so any
        /// OrderItem property not listed keeps its default in the copy. OrigOrderItem is copied as
        /// a reference, so the clone and the source share it.
        /// </summary>
        public override OrderItem Clone()
        {
            return new PairOrderItem()
            {
                BSType = this.BSType,
                ByPatchSerialNo = this.ByPatchSerialNo,
                CompactId = this.CompactId,
                ExchID = this.ExchID,
                F_MatchCondition = this.F_MatchCondition,
                F_OrderPriceType = this.F_OrderPriceType,
                Group = this.Group,
                HedgeFlag = this.HedgeFlag,
                InternalAcctId = this.InternalAcctId,
                MktOrderFlag = this.MktOrderFlag,
                OCFlag = this.OCFlag,
                OptionUsedAssureFlag = this.OptionUsedAssureFlag,
                OrderPrice = this.OrderPrice,
                OrderQty = this.OrderQty,
                OrderTypeDetailFlag = this.OrderTypeDetailFlag,
                OrderTypeFlag = this.OrderTypeFlag,
                OrigOrderItem = this.OrigOrderItem,
                RegID = this.RegID,
                StkID = this.StkID,
                StopPrice = this.StopPrice,
            };
        }
    }
}
