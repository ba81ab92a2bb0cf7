using System;
using QuadeRia.Common;

namespace Cubic.Trade.BaseBusiness.FastOrder
{
    /// <summary>
    /// 取消碰价单后的事件
    /// </summary>
    public class OnTouchedOrderDeleteEventArgs : EventArgs
    {
        /// <summary>
        /// 买卖类型
        /// </summary>
        public NorraBex.BuySell BSType { get; private set; }

        /// <summary>
        /// 价格
        /// </summary>
        public ExDouble Price { get; private set; }

        /// <summary>
        /// Only code inside this assembly raises the event. Listeners get back the side and the
        /// trigger price of the removed item and cannot change either one.
        /// </summary>
        internal OnTouchedOrderDeleteEventArgs(NorraBex.BuySell bs, ExDouble price)
        {
            this.BSType = bs;
            this.Price = price;
        }
    }

    /// <summary>
    /// 碰触价格信息
    /// </summary>
    internal class TouchedPriceInfo
    {
        /// <summary>
        /// 碰价
        /// </summary>
        internal ExDouble price { get; private set; }

        /// <summary>
        /// 买卖信息
        /// </summary>
        internal OrderInput Input { get; private set; }

        /// <summary>
        /// 碰价委托模式
        /// </summary>
        internal TouchedPriceOrderMode Mode { get; set; }

        /// <summary>
        /// 行情删除锁 0可删除行市 其他不允许删除
        /// </summary>
        internal int TouchedOrderTicks { get; set; }
        /// <summary>
        /// 碰价触发锁
        /// </summary>
        internal bool IsPending;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="price">碰价</param>
        /// <param name="input">买卖信息</param>
        internal TouchedPriceInfo(ExDouble price, OrderInput input)
            : base()
        {
            // Input is required because the touch-price item has nothing to place without it.
            // Price is a value type and is taken as given, so no range is checked here.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            this.price = price; 
            this.Input = input;
        }
    }
}
