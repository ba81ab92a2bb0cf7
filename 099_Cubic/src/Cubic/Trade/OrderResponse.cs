/*
 * Turns a raw trade-server reply into an order result. OrderResponseCreator filters out null or
 * unsuccessful replies, logging their error code and message, and only then runs the private
 * constructor. The constructor uses the message code to tell a trade-order answer from a
 * pre-trade-order answer and stores the matching typed message. It sets IsOrderAllSuccess only
 * when ConnectionHelper.ResponseFailed reports no failure, and otherwise logs the details at debug
 * level instead of throwing. Callers must therefore check for null and then check
 * IsOrderAllSuccess.
 */
using System.Text;
using Cubic.Connection;
using NorraBex;
using Protocol;
using QUABETRO;
using QuadeRia.Common.Helpers;

namespace Cubic.Trade
{
    /// <summary>
    /// 下单响应
    /// </summary>
    public class OrderResponse
    {
        /// <summary>
        /// 工厂方法，使用此方法创建，防止内部异常出现。
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        internal static OrderResponse OrderResponseCreator(ResponseItem r)
        {
            // A null reply and a reply whose IsSuccess is false both yield null, so callers never
            // get an object built from an unchecked reply.
            if (r != null)
            {
                if (r.IsSuccess)
                {
                    return new OrderResponse(r);
                }
                else
                {
                    LogHelper.LogErrMsg("下单发生错误，错误码：{0},错误信息：{1}", r.ErrorCode, r.ErrorMessage);
                }
            }
            return null;
        }

        private OrderResponse(ResponseItem r)
        {
            // Starts false. Any other message code, a failed cast or a failed answer leaves it
            // false; in those cases at most one of the two answer properties is set.
            IsOrderAllSuccess = false;
            RI = r;
            if (RI.Package != null && RI.Package.Message != null)
            {
                if (RI.Package.Message.Code == TRDTradeOrderANS.MSGCODE)
                {
                    // The code check picks the branch, but the as-cast still guards against a
                    // message with a matching code and a different type, which leaves the property
                    // null.
                    TRDTradeOrderANS = RI.Package.Message as TRDTradeOrderANS;
                    if (TRDTradeOrderANS != null)
                    {
                        if (!ConnectionHelper.ResponseFailed(TRDTradeOrderANS))
                        {
                            IsOrderAllSuccess = true;
                            return;
                        }
                        else
                        {
                            // The failure text has one line for the package-level error if
                            // present, then one line per non-null detail item with account,
                            // exchange, instrument, side, price, flags, quantity, serial numbers
                            // and the item's own error.
                            StringBuilder sb = new StringBuilder();
                            if (TRDTradeOrderANS.ErrorMessage != null)
                            {
                                sb.AppendFormat("下单失败，整体数据包的ErrCode：{0}，ErrMsg：{1}\n", TRDTradeOrderANS.ErrorMessage.ErrCode, TRDTradeOrderANS.ErrorMessage.ErrMsg);
                            }
                            if (TRDTradeOrderANS.TradeOrderDetailsGroup != null)
                            {
                                foreach (var x in TRDTradeOrderANS.TradeOrderDetailsGroup.Items)
                                {
                                    if (x != null)
                                    {
                                        sb.AppendFormat("资金帐号：{0}，市场代码：{1}，商品代码{2}，买卖：{3}，委托价格：{4}，市价标志：{5}，开平：{6}，委托数量：{7}，原始委托号：{8}，ByPatchSerialNo：{9}，ErrCode：{10}，ErrMsg：{11}\n", x.InternalAcctId, x.ExchID, x.StkID, x.BSType, x.OrderPrice, x.MktOrderFlag, x.OCFlag, x.OrderQty, x.SerialNo, x.ByPatchSerialNo, x.ErrCode, x.ErrMsg);
                                    }
                                }
                            }
                            // This is logged at debug level only; the caller learns of the failure
                            // because IsOrderAllSuccess stays false.
                            LogHelper.LogDebugMsg(sb.ToString());
                            return;
                        }
                    }
                }
                else if (RI.Package.Message.Code == TRDPreTradeOrderANS.MSGCODE)
                {
                    TRDPreTradeOrderANS = RI.Package.Message as TRDPreTradeOrderANS;
                    if (TRDPreTradeOrderANS != null)
                    {
                        if (!ConnectionHelper.ResponseFailed(TRDPreTradeOrderANS))
                        {
                            IsOrderAllSuccess = true;
                            return;
                        }
                        else
                        {
                            // Pre-trade answers log only the package-level error; no per-item
                            // details are read here.
                            StringBuilder sb = new StringBuilder();
                            if (TRDPreTradeOrderANS.ErrorMessage != null)
                            {
                                sb.AppendFormat("下单失败，整体数据包的ErrCode：{0}，ErrMsg：{1}\n", TRDPreTradeOrderANS.ErrorMessage.ErrCode, TRDPreTradeOrderANS.ErrorMessage.ErrMsg);
                            }
                            LogHelper.LogDebugMsg(sb.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The reply this object was built from; it is read only during construction.
        /// </summary>
        private ResponseItem RI { get; set; }
        public TRDTradeOrderANS TRDTradeOrderANS { get; private set; }
        public TRDPreTradeOrderANS TRDPreTradeOrderANS { get; private set; }
        /// <summary>
        /// True only when the reply parsed as one of the two order answers and ResponseFailed
        /// returned false for it.
        /// </summary>
        public bool IsOrderAllSuccess { get; private set; }
    }
}
