/*
 * Holds a named list of batch order rows, keeps quote subscriptions for their symbols, and keeps
 * running buy, sell and balance totals. Rows enter through AddBatchOrderTemplateItem, which hooks
 * the row's OrderInfoChanged event. The first time a symbol is seen, it also subscribes to that
 * symbol's quote fields and listens to its Init and Update events. Bid/ask updates then re-price
 * the matching rows on a thread-pool thread, and CalTradeAmt re-sums the totals, with the
 * collection's SyncRoot as the lock shared by adding, re-pricing and summing. GetOrderItems turns
 * the rows into OrderItem objects, and GetErrorConfirmItem uses GetOrderQty to list rows whose
 * entered quantity differs from the quantity after rounding or adjustment against the position's
 * usable quantity.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Cubic.Quotation;
using QuadeRia.Common;
using Cubic.Connection;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Account.Position;
using System.Collections;

namespace Cubic.Trade.BaseBusiness.BatchOrder
{
    /// <summary>
    /// 批量下单模板
    /// </summary>
    public class BatchOrderTemplateBase : NotifyObjectBase, IDisposable
    {
        /// <summary>
        /// Starts with an empty collection; the items setter is private and is only assigned here,
        /// so the same collection instance, and therefore the same SyncRoot lock, is used for the
        /// object's whole lifetime.
        /// </summary>
        public BatchOrderTemplateBase(string templateName)
        {
            TemplateName = templateName;
            BatchOrderTemplateItems = new ObservableCollection<BatchOrderTemplateItem>();
        }

        /// <summary>
        /// 模板名称
        /// </summary>
        private string templateName;
        public string TemplateName
        {
            get
            {
                return templateName;
            }
            set
            {
                if (templateName != value)
                {
                    templateName = value;
                    this.OnPropertyChanged("TemplateName");
                }
            }
        }

        /// <summary>
        /// 模板数据信息
        /// </summary>
        private ObservableCollection<BatchOrderTemplateItem> batchOrderTemplateItems;
        public ObservableCollection<BatchOrderTemplateItem> BatchOrderTemplateItems
        {
            get
            {
                return batchOrderTemplateItems;
            }
            private set
            {
                if (batchOrderTemplateItems != value)
                {
                    batchOrderTemplateItems = value;
                    this.OnPropertyChanged("BatchOrderTemplateItems");
                }
            }
        }

        /// <summary>
        /// Ignores a null row or a row without a symbol and adds nothing. The row is hooked before
        /// it is added, so later edits to its quantity, direction or price strategy re-sum the
        /// totals.
        /// </summary>
        public void AddBatchOrderTemplateItem(BatchOrderTemplateItem item)
        {
            if (item == null || this.BatchOrderTemplateItems == null || item.Symbol == null)
            {
                return;
            }
            item.OrderInfoChanged += item_OrderInfoChanged;
            lock (((ICollection)BatchOrderTemplateItems).SyncRoot)
            {
                this.BatchOrderTemplateItems.Add(item);
            }
            // HashSet.Add returns false for a symbol already held, so each distinct symbol is
            // subscribed and gets its handlers only once, however many rows use it; a second row
            // on the same symbol just joins the list.
            if (symbols.Add(item.Symbol))
            {
                subscribeProxy.SubscribeAsync(item.Symbol, null, 0);
                item.Symbol.Update += Symbol_Update;
                // Init goes to the same handler as Update, so the initial quote load re-prices
                // rows in the same way as a live bid/ask change.
                item.Symbol.Init += Symbol_Update;
            }
            // Recomputed at once so the new row's current OrderAmt is counted without waiting for
            // a quote.
            CalTradeAmt();
        }

        void item_OrderInfoChanged()
        {
            CalTradeAmt();
        }
        /// <summary>
        /// Quote fields requested for every subscribed symbol: close, settle, exec and
        /// declare-ratio values plus five levels of buy and sell price and volume.
        /// </summary>
        private static SymbolField[] subscribeFields = new SymbolField[] {                
                SymbolField.ClosePrice,
                SymbolField.SettlePrice,
                SymbolField.SettleParam,
                SymbolField.ExecPrice,
                SymbolField.DeclareRatio,
                SymbolField.SellVol,
                SymbolField.SellPrice,   // 1-5
                SymbolField.BuyVol,
                SymbolField.BuyPrice,
                SymbolField.SellVol2,
                SymbolField.SellPrice2,   // 6-10
                SymbolField.BuyVol2,
                SymbolField.BuyPrice2,
                SymbolField.SellVol3,
                SymbolField.SellPrice3,   // 11-15
                SymbolField.BuyVol3,
                SymbolField.BuyPrice3,
                SymbolField.SellVol4,
                SymbolField.SellPrice4,   // 16-20
                SymbolField.BuyVol4,
                SymbolField.BuyPrice4,
                SymbolField.SellVol5,
                SymbolField.SellPrice5,   // 21-25
                SymbolField.BuyVol5,
                SymbolField.BuyPrice5};
        /// <summary>
        /// Distinct symbols currently subscribed and hooked; add puts symbols in, delete and
        /// dispose take them out again.
        /// </summary>
        HashSet<SymbolBase> symbols=new HashSet<SymbolBase>();
        /// <summary>
        /// One proxy per template, shared by all rows and built with the field list above.
        /// </summary>
        SubscribeProxy subscribeProxy = new SubscribeProxy(subscribeFields);
        /// <summary>
        /// Handles both Init and Update events. The work is queued to the thread pool, so
        /// re-pricing does not run on the thread that raised the event. Any exception is caught and
        /// logged, because an unhandled exception in a thread-pool work item ends the process.
        /// </summary>
        void Symbol_Update(object sender, UpdateEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(para =>
            {
                try
                {
                    List<BatchOrderTemplateItem> list;
                    // Only messages containing the bid/ask marker act; other update kinds change
                    // nothing.
                    if (e.Message.Contains(CNSymbol.Message_BidAsk))
                    {
                        SymbolBase symbol = sender as SymbolBase;
                        if(symbol!=null)
                        {
                            lock (((ICollection)BatchOrderTemplateItems).SyncRoot)
                            {
                                // Rows are matched by reference to the sending SymbolBase, not by
                                // code, and each match is re-priced while the lock is held.
                                list = BatchOrderTemplateItems.Where(x => x.Symbol == symbol).ToList();
                                foreach (var item in list)
                                {
                                    item.UpdateInfo();
                                }
                            }
                        }
                        // Runs after the lock is released; CalTradeAmt takes the same lock itself.
                        CalTradeAmt();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "重新计算模板信息异常");
                }
            });
        }

        /// <summary>
        /// Sums OrderAmt per direction under the shared lock; a row whose BSType is neither the buy
        /// nor the sell code adds to neither sum. Example: buys of 1000 and 500 and a sell of 2000
        /// give BuyTotalAmt 1500, SellTotalAmt 2000 and Balance 2000 - 1500 = 500. With no rows,
        /// all three become 0.
        /// </summary>
        public void CalTradeAmt()
        {
            double buySum = 0;
            double sellSum = 0;
            lock (((ICollection)BatchOrderTemplateItems).SyncRoot)
            {
                foreach (BatchOrderTemplateItem item in BatchOrderTemplateItems)
                {
                    if (item.BSType == NorraBex.Trade.BuyBSType)
                    {
                        buySum += item.OrderAmt;
                    }
                    else if (item.BSType == NorraBex.Trade.SellBSType)
                    {
                        sellSum += item.OrderAmt;
                    }
                }
            }
            this.SellTotalAmt = sellSum;
            this.BuyTotalAmt = buySum;
            // Balance is sell minus buy, so it is negative when more is bought than sold; each
            // setter raises PropertyChanged only when its value actually changes.
            this.Balance = this.SellTotalAmt - this.BuyTotalAmt;
        }

        /// <summary>
        /// 委托总成交金额
        /// </summary>
        private double buyTotalAmt;
        public double BuyTotalAmt
        {
            get
            {
                return buyTotalAmt;
            }
            internal set
            {
                if (buyTotalAmt != value)
                {
                    buyTotalAmt = value;
                    this.OnPropertyChanged("BuyTotalAmt");
                }
            }
        }

        /// <summary>
        /// 卖出总成交金额
        /// </summary>
        private double sellTotalAmt;
        public double SellTotalAmt
        {
            get
            {
                return sellTotalAmt;
            }
            internal set
            {
                if (sellTotalAmt != value)
                {
                    sellTotalAmt = value;
                    this.OnPropertyChanged("SellTotalAmt");
                }
            }
        }

        /// <summary>
        /// 账务平衡
        /// </summary>
        private double balance;
        public double Balance
        {
            get
            {
                return balance;
            }
            internal set
            {
                if (balance != value)
                {
                    balance = value;
                    this.OnPropertyChanged("Balance");
                }
            }
        }
        /// <summary>
        /// Unhooks and disposes the row before removing it, then recomputes the totals. Unlike add,
        /// this reads item.Symbol without a null check, so the row must have a symbol.
        /// </summary>
        public void DeleteBatchOrderTemplateItem(BatchOrderTemplateItem item)
        {
            if (item == null || this.BatchOrderTemplateItems == null)
            {
                return;
            }
            item.OrderInfoChanged -= item_OrderInfoChanged;
            item.Dispose();
            this.BatchOrderTemplateItems.Remove(item);
            // Symbols are compared here by ServerCode, and the feed stays while any remaining row
            // has the same code. Example: with two rows on one symbol, deleting one keeps the feed
            // for the other. Deleting the second then unhooks and unsubscribes the symbol.
            if (!this.BatchOrderTemplateItems.Any(x => x.Symbol.ServerCode == item.Symbol.ServerCode))
            {
                symbols.Remove(item.Symbol);
                item.Symbol.Init -= Symbol_Update;
                item.Symbol.Update -= Symbol_Update;
                subscribeProxy.UnSubscribe(item.Symbol);
            }
            CalTradeAmt();
        }

        /// <summary>
        /// Unsubscribes everything first, then unhooks and disposes each row, detaches Init/Update
        /// from every tracked symbol and empties both collections. A later add therefore subscribes
        /// afresh.
        /// </summary>
        public void Dispose()
        {
            if (subscribeProxy!=null)
                subscribeProxy.UnSubscribeAll();
            if (this.BatchOrderTemplateItems != null)
            {
                foreach (BatchOrderTemplateItem item in this.BatchOrderTemplateItems)
                {
                    item.OrderInfoChanged -= item_OrderInfoChanged;
                    item.Dispose();
                }
                if (symbols != null)
                {
                    foreach (SymbolBase symbol in symbols)
                    {
                        symbol.Init -= Symbol_Update;
                        symbol.Update -= Symbol_Update;
                    }
                }
                this.BatchOrderTemplateItems.Clear();
                symbols.Clear();
            }
        }

        /// <summary>
        /// Builds one OrderItem per row whose symbol's SuspendedFlag is not 'T' and whose OrderQty
        /// is non-zero; other rows are skipped without notice. OrderQty is sent as entered and is
        /// not passed through GetOrderQty. With no rows, an empty list is returned.
        /// </summary>
        public List<OrderItem> GetOrderItems()
        {
            List<OrderItem> orderItems = new List<OrderItem>();
            if (batchOrderTemplateItems != null && batchOrderTemplateItems.Count > 0)
            {
                foreach (var item in batchOrderTemplateItems)
                {
                    if (item.Symbol.SuspendedFlag != 'T')
                    {
                        if (item.OrderQty != 0)
                        {
                            // Bid/ask and quotation data are fetched for the row's symbol before
                            // its order is built.
                            item.Symbol.GetBidAsks(10000);
                            item.Symbol.GetQuotation(10000);
                            #region 计算挂单类型
                            OrderItem orderItem = new OrderItem();
                            orderItem.InternalAcctId = item.AccountInfo.InternalAcctId;
                            orderItem.StkID = item.Symbol.TradeCode;
                            orderItem.BSType = item.BSType;
                            orderItem.OCFlag = item.OCFlag;
                            orderItem.ExchID = item.Symbol.ExchID;
                            // With the "MP" strategy the price is 0 and MktOrderFlag is 'A'; any
                            // other strategy sends the row's OrderPrice with MktOrderFlag set to
                            // NorraBex.Trade.LimitOrderFalg.
                            orderItem.OrderPrice = item.PriceStrategy == "MP" ? 0 : item.OrderPrice;
                            orderItem.MktOrderFlag = item.PriceStrategy == "MP" ? 'A' : NorraBex.Trade.LimitOrderFalg;
                            orderItem.OrderQty = item.OrderQty;
                            // The registration ID comes from the account for the symbol's
                            // exchange. For exchange F, the hedge flag is then copied from the
                            // RegList entry with that ID, so such an entry has to exist.
                            orderItem.RegID = item.AccountInfo.GetMainRegIDByExchID(item.Symbol.ExchID, null);
                            orderItem.OrderTypeFlag = item.OrderTypeFlag;
                            orderItem.OrderTypeDetailFlag = item.OrderTypeDetailFlag;
                            if (item.Symbol.ExchID == ExchID.F)
                            {
                                RegInfo regInfo = item.AccountInfo.RegList.FirstOrDefault(p => p.RegID == orderItem.RegID);
                                orderItem.HedgeFlag = regInfo.F_hedgeFlag;
                            }
                            orderItem.PriceStrategy = item.PriceStrategy;
                            // Option rows also get OptionUsedAssureFlag 0 and a match condition of
                            // "IOC" under "MP", or "GFD" otherwise.
                            if (item.Symbol.SymbolType == SymbolType.Option)
                            {
                                orderItem.OptionUsedAssureFlag = 0;
                                orderItem.F_MatchCondition = item.PriceStrategy == "MP" ? "IOC" : "GFD";
                            }
                            #endregion
                            orderItems.Add(orderItem);
                        }
                    }
                }
            }
            // The whole list goes through TrySplitOrder, and the caller gets the list as that call
            // leaves it.
            Cubic.Trade.OrderInput.TrySplitOrder(orderItems);
            return orderItems;
        }

        /// <summary>
        /// 确认本次批量订单可挂数量
        /// </summary>
        public List<ViewInterface.GroupOrderErrorConfirmItem> GetErrorConfirmItem()
        {
            // Reports each row with a non-suspended symbol whose entered OrderQty differs from the
            // quantity GetOrderQty would place, along with the usable quantity from the position.
            // Rows with a null symbol are skipped, and an empty result means every checked row
            // would go out as entered.
            List<ViewInterface.GroupOrderErrorConfirmItem> returnList = new List<ViewInterface.GroupOrderErrorConfirmItem>();
            foreach (var item in this.BatchOrderTemplateItems)
            {
                if (item.Symbol != null && item.Symbol.SuspendedFlag != 'T')
                {
                    long usableQty = 0;
                    long orderQty = 0;
                    this.GetOrderQty(item, out usableQty, out orderQty);
                    if (item.OrderQty != orderQty)
                    {
                        returnList.Add(new ViewInterface.GroupOrderErrorConfirmItem()
                        {
                            AcctId = item.AccountInfo.AcctID,
                            BsType = item.BSType,
                            UsableQty = usableQty,
                            OrderQty = item.OrderQty,
                            Symbol = item.Symbol
                        });
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// 获取可用与实际挂单量
        /// </summary>
        /// <param name="item">明细信息</param>
        /// <param name="usableQty">可用调整</param>
        /// <param name="orderQty">实际挂单量</param>
        /// <param name="qtyType">买入调整类型</param>
        private void GetOrderQty(BatchOrderTemplateItem item, out long usableQty, out long orderQty, QtyType qtyType = QtyType.Floor)
        {
            // Defaults are 0 usable and the entered quantity unchanged, which is what sell rows
            // outside the adjusted case get back.
            usableQty = 0;
            orderQty = item.OrderQty;
            #region 获取可用
            // Usable quantity is read only for stock or credit accounts whose Position has the
            // matching type and holds a record for the symbol's code and exchange; otherwise it
            // stays 0.
            if (item.AccountInfo != null)
            {
                if (item.AccountInfo.AcctAttribute == NorraBex.Account.StockAcctAttribute)
                {
                    if (item.AccountInfo.Position is SAcctPosition)
                    {
                        SAcctPosition acctPosition = item.AccountInfo.Position as SAcctPosition;
                        if (acctPosition != null)
                        {
                            SPositionRecord record = acctPosition.GetRecord(item.Symbol.Code, item.Symbol.ExchID, null);
                            if (record != null)
                            {
                                usableQty = record.UsableQty;
                            }
                        }
                    }
                }
                else if (item.AccountInfo.AcctAttribute == NorraBex.Account.CreditAcctAttribute)
                {
                    if (item.AccountInfo.Position is CAcctPosition)
                    {
                        CAcctPosition acctPosition = item.AccountInfo.Position as CAcctPosition;
                        if (acctPosition != null)
                        {
                            // The credit lookup passes the buy code as its direction, whatever the
                            // row's own direction is.
                            CPositionRecord record = acctPosition.GetRecord(item.Symbol.Code, item.Symbol.ExchID, null, NorraBex.Trade.BuyBSType);
                            if (record != null)
                            {
                                usableQty = record.UsableQty;
                            }
                        }
                    }
                }
            }
            #endregion

            // Buy rows are always rounded with qtyType, which is Floor unless a caller passes
            // another value; usable quantity plays no part for buys.
            if (item.BSType == NorraBex.Trade.BuyBSType)
            {
                //买入数量
                // 处理买入精度单位和下限
                orderQty = OrderQtyHelper.RoundBuyQty(item.OrderQty, item.Symbol, qtyType);
            }
            else
            {
                //卖出数量
                if (item.Symbol.SymbolType == SymbolType.Stock && item.Symbol.TradeType == "A0")
                {
                    // Only stock rows with TradeType "A0" are adjusted against usable quantity and
                    // LowBuyQtyLimit. When OrderTypeDetailFlag is "12" and OrderTypeFlag is "1"
                    // together, the entered quantity is kept.
                    if (!(item.OrderTypeDetailFlag == "12" && item.OrderTypeFlag == "1"))
                    {
                        //小额指定卖出,现卖时，必须发出的卖出数量大于券商的最低买入数量，否则将委托数量调整为可用数量
                        orderQty = OrderQtyHelper.AdjustSellOrderQty(item.OrderQty, usableQty, item.Symbol.LowBuyQtyLimit);
                    }
                }
            }
        }
    }
}
