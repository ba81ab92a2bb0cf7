/*
 * Restores arbitrage order proxies after a timeout by watching record-change events on one future
 * and one stock account. Run attaches the handler to both accounts. The handler filters each
 * record by batch serial, auth code, order mode and account. Under a lock shared by all instances,
 * it loads the arbitrage for that batch, registers the batch and reloads a BatchOrderProxyMgr. On
 * the captured dispatcher it then resets DataManager holdings, builds an
 * ArbitragingOrderProxyInfo, merges it into an OrderProxyInfo with the same arbitrage number or a
 * new one, and passes that to the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Trade;
using Cubic.Business;
using Cubic.GlobalInfo;
using FSArbMessages;

namespace FSArbitragingWindow
{
    public class OrderProxyRestorer
    {
        /// <summary>
        /// Static, so the handler bodies of every restorer instance are serialized against each
        /// other, not only within one instance.
        /// </summary>
        private readonly static object syncRoot = new object();
        private Action<OrderProxyInfo> updateOrderProxy;
        /// <summary>
        /// Groups order records by their BatchSerialNo; AddOrderRecordBase is the only code here
        /// that fills it.
        /// </summary>
        private Dictionary<long, List<OrderRecordBase>> orderDict = new Dictionary<long, List<OrderRecordBase>>();
        private long futureInternalAccountId = 0;
        private long stockInternalAccountId = 0;
        private AcctIDBase futureAccount = null;
        private AcctIDBase stockAccount = null;
        /// <summary>
        /// ToList copies the caller's list, so proxies the caller adds later are not seen here,
        /// though the OrderProxyInfo objects themselves are shared.
        /// </summary>
        private List<OrderProxyInfo> existedOrderProxyInfos = null;
        /// <summary>
        /// Dispatcher of the thread that builds the restorer; the proxy work is run through it
        /// whichever thread raises the record event.
        /// </summary>
        private System.Windows.Threading.Dispatcher currentDispatcher;

        /// <summary>
        /// ArbitrageNo values here filter incoming arbitrages, and their details supply side, flag,
        /// quantity and price for rebuilt items; a null list skips the filter.
        /// </summary>
        private List<FSArbTRDOrderREQ> requests = null;
        /// <summary>
        /// Passed to DataManager.GetArbitrageAfterKnock and, when false, makes the reset zero the
        /// arbitrage's Fact totals and replace matching holdings.
        /// </summary>
        private bool isArbitrageExisted = false;

        public OrderProxyRestorer(long futureInternalAcctId, long stockInternalAcctId, bool arbitrageExistOrNot, List<FSArbTRDOrderREQ> requests, Action<OrderProxyInfo> updateOrderProxy, IList<OrderProxyInfo> existedOrderProxyInfos)
        {
            futureInternalAccountId = futureInternalAcctId;
            stockInternalAccountId = stockInternalAcctId;
            this.updateOrderProxy = updateOrderProxy;
            this.existedOrderProxyInfos = existedOrderProxyInfos.ToList();
            this.requests = requests;
            this.isArbitrageExisted = arbitrageExistOrNot;
            // Resolved once; Run and the handler's cleanup attach to and detach from these same
            // account instances.
            futureAccount = TradeCenter.TraCenter.GetAcctID(futureInternalAcctId);
            stockAccount = TradeCenter.TraCenter.GetAcctID(stockInternalAcctId);
            currentDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Must be called after construction to start listening; calling it twice attaches the
        /// handler twice per account.
        /// </summary>
        public void Run()
        {
            futureAccount.RecordChgEvent += Acct_RecordChgEvent;
            stockAccount.RecordChgEvent += Acct_RecordChgEvent;
        }

        

        /// <summary>
        /// The cheap filters run outside the lock, so unrelated records never contend for it.
        /// </summary>
        private void Acct_RecordChgEvent(object sender, RecordChgEventArgs e)
        {
            if (e.Record == null)
            {
                return;
            }
            long batchSerialSO = e.Record.BatchSerialNo;
            // A batch already restored, by this or another restorer, is ignored.
            if (GlobalInfo.IsBatchSerialNoExisted(batchSerialSO))
            {
                return;
            }
            if (e.Record.AuthCode != GlobalContext.UserContext.AuthCode)
            {
                return;
            }

            // Only records with OrderMode 14 are restored.
            if (e.Record.OrderMode != 14)//期现套利回补不存在的批量代理
            {
                return;
            }

            if (e.Record.InternalAcctId != futureInternalAccountId && e.Record.InternalAcctId != stockInternalAccountId)
            {
                return;
            }
            lock (syncRoot)
            {
                // Checked again under the lock: two records of one batch can both pass the first
                // check before either registers the batch, and only the first to enter may restore
                // it.
                if (GlobalInfo.IsBatchSerialNoExisted(batchSerialSO))
                {
                    return;
                }
                try
                {
                    RestoreArbitrageInfo arbInfo = DataManager.GetArbitrageAfterKnock(batchSerialSO, isArbitrageExisted);
                    if (arbInfo == null)
                    {
                        return;
                    }
                    // Example: requests carrying ArbitrageNo 5 and 7 admit only arbitrages 5 and
                    // 7; if every request has a null or zero ArbitrageNo, any arbitrage passes.
                    if (requests != null)
                    {
                        IEnumerable<FSArbTRDOrderREQ> arbitrageNoHasValue = requests.Where(p => p.ArbitrageNo != null && p.ArbitrageNo != 0);
                        if (arbitrageNoHasValue.Count() > 0)
                        {
                            if (!arbitrageNoHasValue.Any(p => p.ArbitrageNo == arbInfo.ArbitrageNo))
                            {
                                return;
                            }
                        }
                    }

                    // Registered before the proxy is built, so later records of this batch stop at
                    // either existence check even if the steps below throw.
                    GlobalInfo.AddBatchSerialNo(batchSerialSO);

                    BatchOrderProxyMgr proxyMgr = new BatchOrderProxyMgr();
                    proxyMgr.ReloadInit(batchSerialSO);

                    if (proxyMgr != null)
                    {
                        // Invoke blocks until the delegate finishes on the dispatcher thread, so
                        // the holdings reset and the callback complete while the lock is still
                        // held.
                        this.currentDispatcher.Invoke(new Action(delegate()
                        {
                            // An existing proxy with the same arbitrage number takes in this
                            // batch; otherwise a new one is created from this batch and both
                            // account ids.
                            OrderProxyInfo info = existedOrderProxyInfos.FirstOrDefault(p => p.ArbitragingNo == arbInfo.ArbitrageNo);
                            ArbitragingOrderProxyInfo arbProxyItem = new ArbitragingOrderProxyInfo(proxyMgr, arbInfo.BasketName, arbInfo.ArbitrageNo, arbInfo.ArbitrageStatus, batchSerialSO);

                            ResetFSArbitraging(arbInfo.ArbitrageNo, arbProxyItem, isArbitrageExisted);

                            if (info == null)
                            {
                                info = new OrderProxyInfo(batchSerialSO, stockInternalAccountId, futureInternalAccountId);
                                info.IsTimeoutFilling = true;
                                info.OrderInfo.Add(arbProxyItem);
                            }
                            else
                            {
                                info.IsTimeoutFilling = true;
                                info.AddBatchList(batchSerialSO);
                                info.OrderInfo.Add(arbProxyItem);
                            }
                            if (updateOrderProxy != null)
                            {
                                updateOrderProxy(info);
                            }
                        }));
                    }
                }
                catch (Exception ex)
                {
                    GlobalInfo.PlatformProxy.LogErrMsg(ex, "期现套利超时回补出现异常");
                }
                finally
                {
                    // Runs after any outcome inside try, including the filter returns and
                    // exceptions, so a restorer handles at most one batch that gets this far;
                    // returns above the try keep it listening.
                    futureAccount.RecordChgEvent -= Acct_RecordChgEvent;
                    stockAccount.RecordChgEvent -= Acct_RecordChgEvent;
                }
            }
        }

        /// <summary>
        /// Appends to the list for the record's batch, creating the list the first time that batch
        /// is seen.
        /// </summary>
        private void AddOrderRecordBase(OrderRecordBase orderBase)
        {
            if (orderDict.ContainsKey(orderBase.BatchSerialNo))
            {
                orderDict[orderBase.BatchSerialNo].Add(orderBase);
            }
            else
            {
                List<OrderRecordBase> list = new List<OrderRecordBase>() { orderBase };
                orderDict.Add(orderBase.BatchSerialNo, list);
            }
        }

        /// <summary>
        /// Does nothing if DataManager holds no arbitrage with that number; otherwise zeroes Fact
        /// totals only for a new arbitrage, then rebuilds stock items before future items.
        /// </summary>
        private void ResetFSArbitraging(int arbitrageNo, ArbitragingOrderProxyInfo arbProxyItem, bool isExisted)
        {
            FSArbitraging arbitrage=DataManager.ArbitragingList.FirstOrDefault(p=>p.ArbitrageNo==arbitrageNo);
            if (arbitrage == null)
            {
                return;
            }

            if (!isExisted)
            {
                ResetArbitraging(arbitrage);
            }

            FSArbTRDOrderREQ request =GetRequst(arbitrageNo);
           //重新赋值DataManager里的股票持仓
            ResetStockHoldings(arbProxyItem, request, isExisted, arbitrageNo);

            //重新赋值DataManager里的期货持仓
            ResetFutureHoldings(arbProxyItem, request, isExisted, arbitrageNo);
        }

        private void ResetFutureHoldings(ArbitragingOrderProxyInfo arbProxyItem, FSArbTRDOrderREQ request, bool isArbitrageExisted, int arbitrageNo)
        {
            // Loops by index because a matching slot may be replaced with a new holding during the
            // loop.
            for (int i = 0; i < DataManager.ArbFutureHolding.Count; i++)
            {
                FSArbFutureHolding futureHolding = DataManager.ArbFutureHolding[i];
                if (futureHolding.ArbitrageNo == arbitrageNo)
                {
                    // Holdings with no request detail of the same ExchID and StkID are left
                    // unchanged and get no proxy item.
                    var detail = request == null ? null : request.FSArbOrderDetailsGroup.Items.FirstOrDefault(p => p.ExchID == futureHolding.ExchId && p.StkID == futureHolding.StkId);
                    if (detail != null)
                    {
                        if (!isArbitrageExisted)
                        {
                            // A new object replaces the old holding with CurrentQty 0 and the
                            // detail's side and open/close flag; other references to the old
                            // object keep its values.
                            FSArbFutureHolding newFutureHolding = new FSArbFutureHolding();
                            ResetFutureHolding(futureHolding, newFutureHolding);
                            newFutureHolding.BSType = detail.BSType.Value;
                            newFutureHolding.OCFlag = detail.OCFlag.Value;
                            DataManager.ArbFutureHolding[i] = newFutureHolding;
                        }
                        {
                            // Runs for new and existing arbitrages alike; since a detail was
                            // found, the item takes side, flag and quantity from it, and the price
                            // comes from detail.OrderPrice.
                            var item = CreateFutureBatchProxyItem(futureHolding, request);
                            arbProxyItem.AddOrderItem(item, detail.OrderPrice);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pass as ResetFutureHoldings for stock holdings; a replaced stock holding also has
        /// today's buy and sell quantities and amounts zeroed, and only its side comes from the
        /// detail.
        /// </summary>
        private void ResetStockHoldings(ArbitragingOrderProxyInfo arbProxyItem, FSArbTRDOrderREQ request, bool isArbitrageExisted, int arbitrageNo)
        {
            for (int i = 0; i < DataManager.ArbStockHolding.Count; i++)
            {
                FSArbStockHolding stockHolding = DataManager.ArbStockHolding[i];
                if (stockHolding.ArbitrageNo == arbitrageNo)
                {
                    var detail = request == null ? null : request.FSArbOrderDetailsGroup.Items.FirstOrDefault(p => p.ExchID == stockHolding.ExchId && p.StkID == stockHolding.StkId);
                    if (detail != null)
                    {
                        if (!isArbitrageExisted)
                        {
                            FSArbStockHolding newStockHolding = new FSArbStockHolding();
                            ResetStockHolding(stockHolding, newStockHolding);
                            newStockHolding.BSType = detail.BSType.Value;
                            DataManager.ArbStockHolding[i] = newStockHolding;
                        }
                        {
                            var item = CreateStockBatchProxyItem(stockHolding, request);
                            arbProxyItem.AddOrderItem(item, detail.OrderPrice);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies identity, side and cost price and starts the quantity at zero; OCFlag is not
        /// copied, so the caller sets it from the request detail.
        /// </summary>
        private void ResetFutureHolding(FSArbFutureHolding oldHolding, FSArbFutureHolding newHolding)
        {
            newHolding.ArbitrageNo = oldHolding.ArbitrageNo;
            newHolding.BSType = oldHolding.BSType;
            newHolding.ExchId = oldHolding.ExchId;
            newHolding.FutureInternalAcctId = oldHolding.FutureInternalAcctId;
            newHolding.StkId = oldHolding.StkId;
            newHolding.CurrentQty = 0;
            newHolding.FutureCostPrice = oldHolding.FutureCostPrice;
        }

        private void ResetStockHolding(FSArbStockHolding oldHolding, FSArbStockHolding newHolding)
        {
            newHolding.ArbitrageNo = oldHolding.ArbitrageNo;
            newHolding.BSType = oldHolding.BSType;
            newHolding.ExchId = oldHolding.ExchId;
            newHolding.StkId = oldHolding.StkId;
            newHolding.CostPrice = oldHolding.CostPrice;
            newHolding.StockInternalAcctId = oldHolding.StockInternalAcctId;
            newHolding.CurrentQty = 0;
            newHolding.TodayBuyQty = 0;
            newHolding.TodaySellQty = 0;
            newHolding.TodayBuyAmt = 0;
            newHolding.TodaySellAmt = 0;
        }

        /// <summary>
        /// Clears the Fact amount, fee, cost, income and rate fields of the shared arbitrage object
        /// in place.
        /// </summary>
        private void ResetArbitraging(FSArbitraging arbitrage)
        {
            arbitrage.FactAnnualIncomeRate = 0;
            arbitrage.FactBuyAmt = 0;
            arbitrage.FactCloseAmt = 0;
            arbitrage.FactCost = 0;
            arbitrage.FactFutureCloseFee = 0;
            arbitrage.FactFutureOpenFee = 0;
            arbitrage.FactIncome = 0;
            arbitrage.FactOpenAmt = 0;
            arbitrage.FactReplaceCash = 0;
            arbitrage.FactSellAmt = 0;
            arbitrage.FactStkBuyFee = 0;
            arbitrage.FactStkSellFee = 0;
            arbitrage.FactTotalFee = 0;
        }

        /// <summary>
        /// Falls back to the holding's own side and CurrentQty when no detail matches; stock items
        /// always carry open/close flag 'O' and the stock account id.
        /// </summary>
        private BatchOrderProxyItemInfo CreateStockBatchProxyItem(FSArbStockHolding stock, FSArbTRDOrderREQ request)
        {
            var detail = request == null ? null : request.FSArbOrderDetailsGroup.Items.FirstOrDefault(p => p.ExchID == stock.ExchId && p.StkID == stock.StkId);
            char bsType = detail == null ? stock.BSType : detail.BSType.Value;
            long qty = detail == null ? stock.CurrentQty : detail.OrderQty.Value;
            return new BatchOrderProxyItemInfo(stockInternalAccountId, stock.StkId, bsType, stock.ExchId, 'O', qty);
        }

        /// <summary>
        /// Like the stock variant, but the open/close flag also comes from the detail or the
        /// holding, and the future account id is used.
        /// </summary>
        private BatchOrderProxyItemInfo CreateFutureBatchProxyItem(FSArbFutureHolding future, FSArbTRDOrderREQ request)
        {
            var detail = request == null ? null : request.FSArbOrderDetailsGroup.Items.FirstOrDefault(p => p.ExchID == future.ExchId && p.StkID == future.StkId);
            char ocFlag = detail == null ? future.OCFlag : detail.OCFlag.Value;
            char bsType = detail == null ? future.BSType : detail.BSType.Value;
            long qty = detail == null ? future.CurrentQty : detail.OrderQty.Value;
            return new BatchOrderProxyItemInfo(futureInternalAccountId, future.StkId, bsType, future.ExchId, ocFlag, qty);
        }

        /// <summary>
        /// With exactly one request it is returned whatever its ArbitrageNo, so a lone request with
        /// ArbitrageNo 3 is still used for arbNO 8; with two or more, only an exact match is
        /// returned, else null.
        /// </summary>
        private FSArbTRDOrderREQ GetRequst(int arbNO)
        {
            if (requests.Count == 1)
            {
                return requests[0];
            }
            else
            {
                return requests.FirstOrDefault(p => p.ArbitrageNo == arbNO);
            }
        }
    }
}
