using System;

using Cubic.Quotation;

namespace Cubic.Trade.BaseBusiness.PickedOrder
{
    /// <summary>
    /// 比价组  即比价条件和比价单 每个品种只能有两个价格 
    /// 比价组中两个条件时只要一个条件符合即发单并撤销比价组
    /// </summary>
    public class PickedOrderGroup
    {
        /// <summary>
        /// 买单执行锁
        /// </summary>
        internal bool IsPending;
        /// <summary>
        /// 退订盘口
        /// </summary>
        internal SubscribeProxy Sp;

        /// <summary>
        /// 5挡行情 用来获取最新成交价
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// 碰触价格1
        /// </summary>
        public double Price1 { get; private set; }

        /// <summary>
        /// 碰触价格2
        /// </summary>
        public double Price2 { get; private set; }

        /// <summary>
        /// 买卖信息1
        /// </summary>
        public OrderInput Input1 { get; private set; }

        /// <summary>
        /// 买卖信息2
        /// </summary>
        public OrderInput Input2 { get; private set; }

        /// <summary>
        /// 是否显示行情监控
        /// </summary>
        public bool IsShowQuotationMonitor { get; set; }

        /// <summary>
        /// 比价条件的ID
        /// </summary>
        public int Code { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="code">比价条件ID</param>
        /// <param name="symbol">订阅行情</param>
        /// <param name="price1">成交价1</param>
        /// <param name="price2">成交价2</param>
        /// <param name="input1">下单信息1</param>
        /// <param name="input2">下单信息2</param>
        /// <param name="isShowQuotationMonitor">是否显示行情监控</param>
        public PickedOrderGroup(int code, SymbolBase symbol, double price1, double price2, OrderInput input1, OrderInput input2, bool isShowQuotationMonitor)
        {
            // Both order inputs are required, since either trigger can fire and the group has no
            // fallback. A missing one throws a plain Exception, not ArgumentNullException.
            if (input1 == null || input2 == null)
            {
                throw new Exception("比对条件不能为空");
            }

            // The symbol is the key in the manager's symbol-to-condition map and the source of the
            // last trade price, so it cannot be null.
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            this.Code = code;
            this.Symbol = symbol;
            // The prices are not checked against each other. The manager treats Price1 as the
            // upper trigger (fires at or above) and Price2 as the lower one (fires at or below).
            this.Price1 = price1;
            this.Price2 = price2;
            this.Input1 = input1;
            this.Input2 = input2;
            this.IsShowQuotationMonitor = isShowQuotationMonitor;
        }
    }
}
