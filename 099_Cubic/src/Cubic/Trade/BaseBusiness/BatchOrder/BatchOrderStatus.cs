namespace Cubic.Trade.BaseBusiness.BatchOrder
{
    /// <summary>
    /// 全日交易状态
    /// </summary>
    public class BatchOrderStatus
    {
        /// <summary>
        /// 新建
        /// </summary>
        public const string NewOrder = "0";
        /// <summary>
        /// 执行中
        /// </summary>
        public const string Execute = "1";
        /// <summary>
        /// 全部成交
        /// </summary>
        public const string Completed = "2";
        /// <summary>
        /// 失败
        /// </summary>
        public const string OrderFail = "3";
        /// <summary>
        /// 委托完成
        /// </summary>
        public const string OrderFinished = "4";
        /// <summary>
        /// 撤单完成
        /// </summary>
        public const string WithDrawFinished = "5";
    }
}
