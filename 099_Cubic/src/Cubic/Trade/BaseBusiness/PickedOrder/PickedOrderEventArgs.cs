using System;

namespace Cubic.Trade.BaseBusiness.PickedOrder
{
    /// <summary>
    /// 比价单信息
    /// </summary>
    public class PickedOrderEventArgs : EventArgs
    {
        /// <summary>
        /// 比较价格的ID
        /// </summary>
        public int ItemCode { get; set; }

        /// <summary>
        /// 触发价格
        /// </summary>
        public double ConditionPrice { get; set; }

        /// <summary>
        /// 比价参数
        /// </summary>
        public OrderInput OrderInput { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="itemcode">比价单ID信息</param>
        /// <param name="conditionprice">比价单条件价</param>
        /// <param name="input">比价单比价参数</param>
        internal PickedOrderEventArgs(int itemcode, double conditionprice, OrderInput input)
        {
            // The trigger price is a copy of the group's Price1 or Price2 at firing, not the last
            // trade price.
            this.ItemCode = itemcode;
            this.ConditionPrice = conditionprice;
            this.OrderInput = input;
        }
    }
}
