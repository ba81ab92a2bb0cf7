using System.Collections.Generic;
using Cubic.Quotation;

namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// 组合下单异常确认框使用的内容
    /// </summary>
    public class GroupOrderErrorConfirmInfo
    {
        /// <summary>
        /// 异常项目清单
        /// </summary>
        public IEnumerable<GroupOrderErrorConfirmItem> Items { get; set; }
    }
}
