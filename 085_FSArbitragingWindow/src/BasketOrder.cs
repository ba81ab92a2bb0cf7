/*
 * Sends arbitrage basket orders. GroupOrder can first confirm a request in a dialog, then hands
 * its detail lines to a BatchOrderProxyMgr with Order as the send callback. Order turns the
 * proxy's OrderInput back into the request's detail group, sends it on the trade connection, and
 * stores the answer, arbitrage number, batch serial and status on this instance. GroupOrder then
 * reads those stored values to file an ArbitragingOrderProxyInfo in the shared OrderProxyInfo
 * list, merging it with any entry that has the same arbitrage number. Request, Answer and the
 * counters are instance state, so successive calls on one instance overwrite each other's values.
 */
using System;
using static NorraBex.Service;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Trade;
using FSArbMessages;
using Protocol;
using System.Collections.ObjectModel;
using Cubic.Connection;
using NorraBex;
using ClientPlatformInterfaceBase;
using QuadeRia.Common.Helpers;
namespace FSArbitragingWindow
{
    public partial class BasketOrder
    {
        /// <summary>
        /// Taken from the OrderManager singleton rather than created here; group orders add their
        /// entries to that collection.
        /// </summary>
        private ObservableCollection<OrderProxyInfo> ProxyInfoItems;
        public BasketOrder()
        {
            ProxyInfoItems = OrderManager.GetInstance().ProxyInfoItems;
        }
        private FSArbTRDOrderREQ Request { get; set; }
        private FSArbTRDTradeOrderANS Answer { get; set; }
        private int ArbitragingNo { get; set; }
        private int ArbitragingStatus { get; set; }
        private string BasketName { get; set; }
        private long BatchSerialNo { get; set; }

        /// <summary>
        /// The request's detail lines as order items: futures lines (exchange 'F') on the futures
        /// account with their hedge flag, the others on the stock account.
        /// </summary>
        internal OrderInput GetOrderInput(FSArbTRDOrderREQ req)
        {
            var input = new OrderInput();
            foreach (var item in req.FSArbOrderDetailsGroup)
            {
                input.OrderList.Add(new OrderItem
                {
                    InternalAcctId = item.ExchID == 'F' ? req.FutureInternalAcctId : req.StockInternalAcctId,
                    RegID = item.RegID,
                    ExchID = item.ExchID,
                    StkID = item.StkID,
                    BSType = item.BSType,
                    OCFlag = item.OCFlag,
                    OrderQty = item.OrderQty,
                    OrderPrice = (double)item.OrderPrice,
                    MktOrderFlag = item.MktOrderFlag,
                    ByPatchSerialNo = item.ByPatchSerialNo,
                    HedgeFlag = Cubic.Account.F_HedgeFlag.GetFlag(item.F_hedgeFlag)
                });
            }
            return input;
        }

        #region 单组合委托
        /// <summary>
        /// Returns null when the dialog is cancelled, and a tuple of two nulls when req is null.
        /// Throws with the proxy's message when the batch proxy reports an error.
        /// </summary>
        internal Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS> GroupOrder(FSArbTRDOrderREQ req, OrderTypeInfo t, bool showDialog = true)
        {
            ArbitragingOrderProxyInfo proxyInfo = null;
            OrderProxyInfo orderProxyInfo = null;
            if (null != req)
            {
                #region 执行提示窗口

                // Stored first because Order later fills in and sends this same request object.
                this.Request = req;
                if (showDialog)
                {
                    // The dialog gets its own OrderInput built from req; a second one is built
                    // below for the proxy.
                    var dialog = new ConfirmSimpleOrder(false)
                    {
                        Input = this.GetOrderInput(req),
                        BasketName = req.BasketName,
                        OrderType = t,
                        ArbitragingNo = req.ArbitrageNo,
                        FutureStkId = req.FutureStkID
                    };
                    dialog.ShowDialog(GlobalInfo.MainWindowInstance);
                    if (!dialog.IsSuccess)
                    {
                        return null;
                    }
                }

                #endregion 执行提示窗口

                ArbitragingNo = req.ArbitrageNo;
                // Cleared for each group order; Order sets it again from the answer.
                BatchSerialNo = 0;
                var proxy = new BatchOrderProxyMgr(GetOrderInput(req).OrderList, 14, Cubic.Connection.Timeout.Long,
                    null, Order);
                if (!proxy.IsErrorProxy)
                {
                    // Answer, ArbitragingStatus and the batch serial used here are the values that
                    // the last successful Order call stored on this instance.
                    proxyInfo = new ArbitragingOrderProxyInfo(proxy, req.BasketName, ArbitragingNo, ArbitragingStatus, (long)Answer.BatchSerialNo);
                    if (proxyInfo != null)
                    {
                        // Orders with the same arbitrage number share one OrderProxyInfo. An
                        // existing entry has the new batch serial and proxy info appended;
                        // otherwise a new entry is inserted at the front of the list.
                        var first = ProxyInfoItems.FirstOrDefault(p => p.ArbitragingNo == ArbitragingNo);
                        if (first != null)
                        {
                            first.AddBatchList(Answer.BatchSerialNo);
                            first.OrderInfo.Add(proxyInfo);
                        }
                        else
                        {
                            var pinfo = new OrderProxyInfo(Answer.BatchSerialNo, req.StockInternalAcctId,
                                req.FutureInternalAcctId);
                            pinfo.OrderInfo.Add(proxyInfo);
                            ProxyInfoItems.Insert(0, pinfo);
                        }
                        // Looked up again by arbitrage number to get the entry for the returned
                        // tuple.
                        orderProxyInfo = ProxyInfoItems.FirstOrDefault(p => p.ArbitragingNo == ArbitragingNo);
                    }
                }
                else
                {
                    throw new Exception(proxy.ErrorMsg);
                }
            }
            return new Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS>(orderProxyInfo, Answer);
        }
        #endregion 单组合委托

        #region 多组合委托
        /// <summary>
        /// Sends each request in turn without the confirmation dialog. An exception from one
        /// request stops the loop, and results gathered so far are not returned. An empty list
        /// yields an empty result.
        /// </summary>
        internal List<Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS>> GroupOrder(List<FSArbTRDOrderREQ> req, OrderTypeInfo t)
        {
            var list = new List<Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS>>();
            if (req.Count > 0)
            {
                foreach (var source in req)
                {
                    list.Add(GroupOrder(source, t, false));
                }
            }
            return list;
        }
        #endregion 多组合委托

        /// <summary>
        /// Send callback for the batch proxy: rebuilds the request's detail group from input, sends
        /// it, and maps the answer to an OrderANS. Returns null when the answer carries a
        /// non-success error code. A missing ErrorMessage or ErrCode counts as success.
        /// </summary>
        public OrderANS Order(OrderInput input, Cubic.Connection.Timeout timeout)
        {
            var details = new FSArbTRDOrderREQ.FSArbOrderDetails();
            foreach (var item in input.OrderList)
            {
                var order = new FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem()
                {
                    BSType = item.BSType,
                    RegID = item.RegID,
                    ExchID = item.ExchID,
                    StkID = item.StkID,
                    OrderQty = item.OrderQty,
                    OrderPrice = (double)item.OrderPrice,
                    OCFlag = item.OCFlag,
                    MktOrderFlag = item.MktOrderFlag,
                    ByPatchSerialNo = item.ByPatchSerialNo//撤单编号
                };
                // Only futures lines carry a hedge flag, so HedgeFlag.Value is read only for them.
                if (item.ExchID == 'F')
                {
                    order.F_hedgeFlag = item.HedgeFlag.Value;
                }
                details.Items.Add(order);
            }
            this.Request.FSArbOrderDetailsGroup = details;
            this.Request.ArbitrageNo = ArbitragingNo;
            // A zero serial in input leaves the request's existing BatchSerialNo untouched.
            if (input.BatchSerialNo != 0)
            {
                this.Request.BatchSerialNo = input.BatchSerialNo;
            }
            var ans = BusinessCenter.ConnectionCenter.Request<FSArbTRDTradeOrderANS>(ConstService.Trade, this.Request, Cubic.Connection.Timeout.Short);
            if (ans.ErrorMessage != null && ans.ErrorMessage.ErrCode != null
                && (string)ans.ErrorMessage.ErrCode != ErrorMessages.SUCCESS)
            {
                return null;
            }
            else
            {
                // A non-positive arbitrage number is replaced by the number from the answer and
                // kept for later calls on this instance.
                if (ArbitragingNo <= 0)
                {
                    ArbitragingNo = ans.ArbitrageNo.Value;
                }
                BatchSerialNo = ans.BatchSerialNo;
                ArbitragingStatus = (int)Request.ArbitrageStatus;
                BasketName = Request.BasketId;
                // Stored for GroupOrder, which reads the answer's batch serial after the proxy is
                // built.
                Answer = ans;
                #region 构造返回结果
                var result = new OrderANS();
                result.BatchSerialNo = ans.BatchSerialNo;
                result.SuccessCount = ans.SuccessCount;
                result.FailCount = ans.FailCount;
                result.BatchSerialNo = BatchSerialNo;
                result.ErrCode = ErrorMessages.SUCCESS;
                foreach (var r in ans.FSArbTradeOrderANSDetailsGroup)
                {
                    // A blank per-line error code is reported as SUCCESS. OrderTime arrives as a
                    // long and is converted with the ToDateTime extension.
                    result.OrderANSItems.Add(new OrderANSDetailItem()
                    {
                        BSType = r.BSType,
                        OrderQty = r.OrderQty,
                        StkID = r.StkID,
                        ErrCode = string.IsNullOrWhiteSpace(r.ErrCode) ? ErrorMessages.SUCCESS : r.ErrCode.Value,
                        InternalAcctId = r.InternalAcctId,
                        OrderPrice = r.OrderPrice,
                        OrderTime = ((long)r.OrderTime).ToDateTime(),
                        ExchID = r.ExchID,
                        RegID = r.RegID,
                        SerialNo = r.SerialNo
                    });
                }
                #endregion
                return result;
            }

        }
    }
}
