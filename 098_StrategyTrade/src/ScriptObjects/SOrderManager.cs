/*
 * Gives scripts a single entry point for placing orders. Order works out which security to trade,
 * asks the owning ScriptStrategy to send the order, and wraps an accepted order in an SOrder.
 * Failures come back as null rather than as exceptions, so a script has to check the result.
 */
using Formula;
using StrategyTrade.Interfaces;
using System;

namespace StrategyTrade.ScriptObjects
{
    /// <summary>
    /// 脚本委托接口
    /// </summary>
    public class SOrderManager : ScriptObjectBase
    {
        /// <summary>
        /// The owning strategy, which supplies the default security and performs the actual send.
        /// </summary>
        private ScriptStrategy ScriptStrategy { get; set; }

        public SOrderManager(ScriptStrategy scriptStrategy)
        {
            ScriptStrategy = scriptStrategy;
        }

        /// <summary>
        /// 触发并委托
        /// </summary>
        /// <param name="barNum">触发K线</param>
        /// <param name="stkId">证券代码</param>
        /// <param name="price">委托价</param>
        /// <param name="qty">委托数量</param>
        /// <param name="bsFlag">委托方向</param>
        /// <param name="ocFlag">开平标志</param>
        /// <param name="serverCode">服务器代码，优先级大于StkId</param>
        /// <returns></returns>
        [ContextMethod]
        public SOrder Order(int barNum, string stkId, double price, double qty, string bsFlag = null, string ocFlag = null, string serverCode = null)
        {
            // The security code is chosen in order: serverCode if it is not blank, otherwise
            // stkId, otherwise the strategy's StkID. For example, serverCode " " with stkId "X"
            // trades "X".
            serverCode = string.IsNullOrWhiteSpace(serverCode) ? stkId : serverCode;
            if (string.IsNullOrWhiteSpace(serverCode))
            {
                serverCode = ScriptStrategy.StkID;
            }
            OrderBase order = null;
            try
            {
                // qty is truncated to an int, so 150.9 sends 150. An exception from sending is
                // logged and turned into null.
                order = ScriptStrategy.SendOrder(barNum, serverCode, bsFlag, ocFlag, price, (int)qty);
            }
            catch (Exception exp)
            {
                ScriptStrategy.DataContext.LogHelper.LogErrMsg(exp, "委托发生异常:{0}", exp.Message);
                return null;
            }

            // An order that was cancelled, or was not reported as successful, also yields null.
            if (order.IsOrderCanceled || !order.IsOrderSuccess)
            {
                return null;
            }

            return new SOrder(order);
        }
    }
}
