/*
 * Carries a basket trade's totals, split state and order list to a confirmation view; every value
 * is set only by the constructor and cannot be changed from outside the class.
 */
using System.Collections.Generic;
using Cubic.Trade;

namespace Cubic.Trade.ViewInterface
{
    public class BasketTradeConfirmationInfo
    {
        public int TotalQty { get; private set; }

        public int SelectedQty { get; private set; }

        public int UnSelectedQty { get; private set; }

        public List<OrderItem> OrderItems { get; private set; }
        /// <summary>
        /// 是否拆单
        /// </summary>
        public bool IsSplited { get; private set; }
        /// <summary>
        /// 游标处单子耗费的量
        /// </summary>
        public int SplitItemCount { get; private set; }

        /// <summary>
        /// Stores each argument unchanged; orderItems keeps the caller's list reference, so later
        /// changes to that list show here.
        /// </summary>
        public BasketTradeConfirmationInfo(int totalQty,int selectedQty,int unSelectedQty,bool issplited,int splititemcount,List<OrderItem> orderItems)
        {
            TotalQty = totalQty;
            SelectedQty = selectedQty;
            UnSelectedQty = unSelectedQty;
            IsSplited = issplited;
            SplitItemCount = splititemcount;
            OrderItems = orderItems;
        }
    }
}
