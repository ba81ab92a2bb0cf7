/*
 * Hands a condition order, its condition list and order input to a view, which returns a
 * ConfirmResult choosing whether to send and whether to remove it.
 */
using System.Collections.Generic;
using Cubic.Trade.BaseBusiness.ConditionOrder;

namespace Cubic.Trade.ViewInterface
{
    public interface IConditionOrderTradeConfirmation
    {
        /// <summary>
        /// 显示交易业务确认框
        /// </summary>
        /// <param name="input">系统报单模型</param>
        /// <param name="conditiondetail">条件单详情列表</param>
        /// <param name="item">条件单项目</param>
        /// <returns>业务确认框结果</returns>
        ConfirmResult TradeConfirmation(OrderInput input, List<ConditionDetail> conditiondetail,ConditionOrderItem item);
    }
}
