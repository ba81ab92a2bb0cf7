/*
 * Builds and runs one basket of batch orders for a single account, covering the constituents of an
 * ETF symbol or a custom combo symbol. The static CreateBasketTab overloads cover three cases: a
 * new basket whose per-item quantities are computed by strategy, a running basket reattached to
 * its batch through the serial number, and a basket built from an explicit item list. Each of
 * these chains to the base constructor and ends in Init, which subscribes to quotes and sorts the
 * items. Order sends the checked items through a BatchOrderProxy that uses OrderImplementation as
 * its request callback, then hooks the proxy events. Those events drive RefreshInfo, which
 * recomputes amounts, item status and button states. Manual fill and withdraw share
 * canfillorderlock with a background thread that AutoFill starts and StopAutoFill ends; property
 * changes are raised on the dispatcher.
 */
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Quotation;
using Cubic.Trade.ViewInterface;
using QUABETRO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Cubic.Account;
using Cubic.Account.Position;
using PositionRecordBase = Cubic.Account.Position.PositionRecordBase;

namespace Cubic.Trade.BaseBusiness.Basket
{
    /// <summary>
    /// 篮子是一批自动化批量委托，篮子委托分成如下几大过程
    /// 1、创建
    ///     包括列表和一些参数
    /// 2、确认
    ///     将创建过程选择的参数方案确定
    /// 3、委托
    ///     系统以这批参数分批对市场发送委托，保存委托结果，并且不断检查该批委托的完成情况和成交情况
    ///     委托后便进入下面两个操作
    ///     3.1   补单
    ///         第一次委托成功后，系统将自动或者用户手动对该批委托进行补单
    ///     3.2   撤单
    ///         当委托进入补单阶段，系统将检查委托是否已成交或者已委托，如果已成交已委托将自动或者用户手动对该批委托进行撤单
    ///     补单与撤单技术上一致，阶段性自动或者手动撤掉委托并补进新委托
    /// </summary>
    public sealed class BasketTab : INotifyPropertyChanged
    {
        #region 策略和分组
        /// <summary>
        /// 获取一个描述搜索方式和方式参数的字符串
        /// </summary>
        public static string GetStrategyName(char basketstrategy, char qtystrategy)
        {
            // Only basket strategies '0' and '1' carry a quantity strategy, which is shown in
            // parentheses after the basket strategy text; every other basket strategy shows its
            // own translated text alone.
            string strategyName = null;
            if (basketstrategy == '0' || basketstrategy == '1')
            {
                strategyName = string.Format("{0}({1})", GlobalInfo.GlobalConst.TransGlobalConstById("BasketStrategy", basketstrategy.ToString()), GlobalInfo.GlobalConst.TransGlobalConstById("QtyStrategy", qtystrategy.ToString()));
            }
            else
            {
                strategyName = GlobalInfo.GlobalConst.TransGlobalConstById("BasketStrategy", basketstrategy.ToString());
            }
            return strategyName;
        }

        #endregion

        #region 创建篮子
        /// <summary>
        /// 按篮子策略新建篮子，并计算每个条目的委托数量
        /// </summary>
        internal static BasketTab CreateBasketTab(long internalacctid, char basketStrategy, long strategyPara, SymbolBase etfsymbol, char qstry, string pricestry, char bstype, int ordermode, QtyType qtytype = QtyType.Floor)
        {
            // The etfsymbol check comes first because the chained constructor reads
            // etfsymbol.ServerCode and Name before any body runs.
            if (etfsymbol == null) throw new ArgumentNullException("etfsymbol");

            // Strategy '1' divides the constituent quantities, so its parameter is shown as a
            // fraction: strategyPara 4 gives "1/4". Every other strategy shows the plain number,
            // for example "100000".
            string strategyParaText = basketStrategy == '1' ? string.Format("1/{0}", strategyPara) : string.Format("{0}", strategyPara);
            var tab = new BasketTab(internalacctid, basketStrategy, strategyParaText, qstry, pricestry, bstype, ordermode, etfsymbol);
            // The base constructor has already thrown if the account is not a CNAcctID. Position
            // can still end up null if the cast fails, and then every record lookup below yields
            // null and holdings count as zero.
            var acct = TradeCenter.TraCenter.GetAcctID(internalacctid) as CNAcctID;
            var position = acct != null ? acct.Account.Position as SAcctPosition : null;
            SPositionRecord record = null;

            // Strategies '0' and '1' scale each constituent quantity and defer to
            // SetOrderQtyByFractionOrRate. Strategies '2', '3' and '4' turn strategyPara into an
            // amount spread over non-suspended items using live prices. Any other code leaves the
            // quantities the items were constructed with.
            switch (basketStrategy)
            {
                case '0':
                    foreach (var item in tab.AllBasketItems)
                    {
                        record = position == null ? null : position.GetRecord(item.Symbol.Code, item.Symbol.ExchID);
                        // The target is the constituent quantity times the multiplier; ExecuteQty
                        // 200 with strategyPara 3 gives a target of 600.
                        SetOrderQtyByFractionOrRate(qstry, tab.BSType, item.ExecuteQty * strategyPara, qtytype, item, record);
                    }
                    break;
                case '1':
                    foreach (var item in tab.AllBasketItems)
                    {
                        record = position == null ? null : position.GetRecord(item.Symbol.Code, item.Symbol.ExchID);
                        // Integer division truncates: ExecuteQty 500 with strategyPara 3 gives
                        // 166. A zero parameter yields target 0 instead of a divide-by-zero
                        // exception.
                        SetOrderQtyByFractionOrRate(qstry, tab.BSType, strategyPara == 0 ? 0 : item.ExecuteQty / strategyPara, qtytype, item, record);
                    }
                    break;
                case '2':
                    {
                        //按金额平均分配到每个未停牌条目
                        var items = tab.AllBasketItems.Where(x => x.Symbol.SuspendedFlag != 'T').ToList();
                        if (items.Count != 0)
                        {
                            var prices = QuotationCenter.QuotCenter.GetSymbolsNewPrice(items.Select(x => x.Symbol).ToList());
                            // Each item gets an equal share of the amount; strategyPara 100000
                            // over 4 items gives 25000 each.
                            double amtPerItem = (double)strategyPara / items.Count;
                            foreach (var item in items)
                            {
                                record = position == null ? null : position.GetRecord(item.Symbol.Code, item.Symbol.ExchID);
                                long qty = 0;
                                double price;
                                if (prices.TryGetValue(item.Symbol, out price))
                                {
                                    // With price 12.5 a share of 25000 buys 2000. A missing or
                                    // zero price leaves qty at 0, so that item's quantities are
                                    // not touched.
                                    qty = price == 0 ? 0 : (long)(amtPerItem / price);
                                }
                                if (qty > 0)
                                {
                                    // TotalExecuteQty keeps the raw target, while OrderQty gets
                                    // the value rounded for a buy or adjusted against usable
                                    // holdings for a sell.
                                    item.TotalExecuteQty = qty;
                                    if (tab.BSType == 'B')
                                    {
                                        item.OrderQty = OrderQtyHelper.RoundBuyQty(qty, item.Symbol, qtytype, null);
                                    }
                                    else
                                    {
                                        item.OrderQty = OrderQtyHelper.AdjustSellOrderQty(qty, record != null ? record.UsableQty : 0, item.Symbol.LowBuyQtyLimit);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case '3':
                    {
                        //每个未停牌条目相同数量
                        var items = tab.AllBasketItems.Where(x => x.Symbol.SuspendedFlag != 'T').ToList();
                        if (items.Count != 0)
                        {
                            var prices = QuotationCenter.QuotCenter.GetSymbolsNewPrice(items.Select(x => x.Symbol).ToList());
                            // The sum of all returned prices is the cost of one unit of every
                            // item. Prices 10, 20 and 70 sum to 100, so strategyPara 50000 gives
                            // 500 of each.
                            double totalPrice = prices.Values.Sum();
                            // The cast truncates. If the amount cannot buy one unit of every item,
                            // qty is 0 and no item changes.
                            long qty = totalPrice == 0 ? 0 : (long)(strategyPara / totalPrice);
                            if (qty > 0)
                            {
                                foreach (var item in items)
                                {
                                    record = position == null ? null : position.GetRecord(item.Symbol.Code, item.Symbol.ExchID);
                                    item.TotalExecuteQty = qty;
                                    if (tab.BSType == 'B')
                                    {
                                        item.OrderQty = OrderQtyHelper.RoundBuyQty(qty, item.Symbol, qtytype, null);
                                    }
                                    else
                                    {
                                        item.OrderQty = OrderQtyHelper.AdjustSellOrderQty(qty, record != null ? record.UsableQty : 0, item.Symbol.LowBuyQtyLimit);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case '4':
                    {
                        //按成分数量比例分配金额
                        var items = tab.AllBasketItems.Where(x => x.Symbol.SuspendedFlag != 'T').ToList();
                        if (items.Count != 0)
                        {
                            var prices = QuotationCenter.QuotCenter.GetSymbolsNewPrice(items.Select(x => x.Symbol).ToList());
                            double totalAmt = 0;
                            foreach (var item in items)
                            {
                                double price;
                                if (prices.TryGetValue(item.Symbol, out price))
                                {
                                    // totalAmt is the value of one full set of constituent
                                    // quantities at current prices; items without a price add
                                    // nothing.
                                    totalAmt += price * item.ExecuteQty;
                                }
                            }
                            // The ratio scales the whole set. Quantities 100 and 300 at prices 10
                            // and 5 make totalAmt 2500, and strategyPara 10000 gives ratio 4, so
                            // the quantities become 400 and 1200.
                            double ratio = totalAmt == 0 ? 0 : strategyPara / totalAmt;
                            foreach (var item in items)
                            {
                                long qty = (long)(item.ExecuteQty * ratio);
                                // Unlike strategies '2' and '3', TotalExecuteQty is written here
                                // even when the scaled quantity is zero; OrderQty is only set for
                                // positive values.
                                item.TotalExecuteQty = qty;
                                if (qty > 0)
                                {
                                    record = position == null ? null : position.GetRecord(item.Symbol.Code, item.Symbol.ExchID);
                                    if (tab.BSType == 'B')
                                    {
                                        item.OrderQty = OrderQtyHelper.RoundBuyQty(qty, item.Symbol, qtytype, null);
                                    }
                                    else
                                    {
                                        item.OrderQty = OrderQtyHelper.AdjustSellOrderQty(qty, record != null ? record.UsableQty : 0, item.Symbol.LowBuyQtyLimit);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            // Sell baskets get a final pass over every item, including suspended ones and those
            // the switch skipped, so each OrderQty is adjusted once more against the usable
            // position.
            if (bstype == 'S')
            {
                foreach (var item in tab.AllBasketItems)
                {
                    record = position == null ? null : position.GetRecord(item.Symbol.Code, item.Symbol.ExchID);
                    item.OrderQty = OrderQtyHelper.AdjustSellOrderQty(item.OrderQty, record != null ? record.UsableQty : 0, item.Symbol.LowBuyQtyLimit);
                }
            }
            return tab;
        }

        /// <summary>
        /// 按份数或比例计算条目的委托数量
        /// </summary>
        private static void SetOrderQtyByFractionOrRate(char strategy, char bsType, long executeQty, QtyType formatType, BasketItem item, SPositionRecord record)
        {
            // Quantity strategies work as follows. '0' takes the target as is. '1' takes the
            // shortfall against the real-time position. '2' takes all usable holdings and ignores
            // the target. '3' passes holdings minus the target through AdjustSellOrderQty. Any
            // other code leaves 0.
            long qty = 0;
            switch (strategy)
            {
                case '0':
                    qty = executeQty;
                    break;
                case '1':
                    // With a target of 1000 and a real-time position of 300 this gives 700; a
                    // position of 1200 is clamped to 0.
                    qty = Math.Max(0L, executeQty - (record != null ? record.RealTimePositionQty : 0));
                    break;
                case '2':
                    qty = record != null ? record.UsableQty : 0;
                    break;
                case '3':
                    // With a record, holdings are usable plus today's close-frozen plus today's
                    // opened quantity. Usable 800, frozen 0 and opened 200 against target 600
                    // leave 400, which is then adjusted with usable 800 and MinLimitOrderQty.
                    // Without a record the starting value is 0 minus the target.
                    qty = OrderQtyHelper.AdjustSellOrderQty((record == null ? 0 : record.UsableQty + record.TdCloseFrozenQty + record.TdOpenQty) - executeQty, record != null ? record.UsableQty : 0, item.Symbol.MinLimitOrderQty);
                    break;
            }
            // Negative results are stored as 0, so TotalExecuteQty is never negative.
            item.TotalExecuteQty = qty > 0 ? qty : 0;
            // Side-specific adjustment applies only to positive quantities. A BSType other than
            // 'B' or 'S' keeps the raw quantity.
            if (qty > 0)
            {
                if (bsType == 'S')
                {
                    qty = OrderQtyHelper.AdjustSellOrderQty(qty, record != null ? record.UsableQty : 0, item.Symbol.MinLimitOrderQty);
                }
                else if (bsType == 'B')
                {
                    qty = OrderQtyHelper.RoundBuyQty(qty, item.Symbol, formatType, null);
                }
            }
            else
            {
                qty = 0;
            }
            item.OrderQty = qty;
        }

        /// <summary>
        /// 由查询到的运行中篮子创建
        /// </summary>
        internal static BasketTab CreateBasketTab(Protocol.QRYBatchOrderANS.RunningBasketGroup.RunningBasketGroupItem item)
        {
            // A null query item returns null instead of throwing. The price strategy "AT" and
            // order mode 8 are fixed here rather than read from the record.
            if (item == null) return null;
            return new BasketTab((long)item.InternalAcctId, (char)item.BasketStrategy, (string)item.StrategyParaText, (char)item.QtyStrategy, "AT", (char)item.BSType, 8, (string)item.BasketId, (string)item.BasketName, (long)item.BatchSerialNo, (long)item.OrderTime, (double)item.TotalAmt);
        }

        /// <summary>
        /// 按指定条目清单创建
        /// </summary>
        internal static BasketTab CreateBasketTab(long internalacctid, char basketStrategy, string strategyParaText, char qstry, string pricestry, char bstype, DateTime ordertime, string basketsymbolID, string basketName, Dictionary<SymbolBase, Tuple<bool, string, long>> itemlist)
        {
            // A null item list returns null. Order mode is fixed at 8, as in the restore path.
            if (itemlist == null) return null;
            return new BasketTab(internalacctid, basketStrategy, strategyParaText, qstry, pricestry, bstype, ordertime, 8, basketsymbolID, basketName, itemlist);
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 创建基本信息
        /// </summary>
        private BasketTab(long internalacctid, char basketStrategy, string strategyParaText, string basketsymbolID, string basketName, string pricestry, char bstype, int ordermode)
        {
            // Every other constructor chains here. An account that does not resolve to a CNAcctID
            // stops construction with BasketException before any subscription is made.
            var acct = TradeCenter.TraCenter.GetAcctID(internalacctid) as CNAcctID;
            if (acct == null)
            {
                throw new BasketException("资金帐号不存在");
            }
            CNAcctID = acct;

            ETFSymbolCode = basketsymbolID;
            BasketName = basketName;
            // BasketID comes from the symbol code when the basket code resolves to a quote symbol;
            // otherwise it falls back to the basket name. Both go through
            // BasketGroup.GetTabDisplay.
            var symbol = QuotationCenter.QuotCenter.GetSymbol(ETFSymbolCode);
            if (symbol != null)
            {
                BasketID = BasketGroup.GetTabDisplay(symbol.Code);
            }
            else
            {
                BasketID = BasketGroup.GetTabDisplay(BasketName);
            }
            BasketStrategy = basketStrategy;
            StrategyParaText = strategyParaText;
            PriceStrategy = pricestry;
            BSType = bstype;
            OrderMode = ordermode;

            // Both the initial snapshot and later ticks of the constituent subscription go to
            // SP_Update. The handlers are attached here, before Init subscribes, so no early
            // callback is missed.
            SymbolSP.Init = SP_Update;
            SymbolSP.Update = SP_Update;
        }

        /// <summary>
        /// 用于新建篮子
        /// </summary>
        private BasketTab(long internalacctid, char basketStrategy, string strategyParaText, char qstry, string pricestry, char bstype, int ordermode, SymbolBase etfsymbol)
            : this(internalacctid, basketStrategy, strategyParaText, etfsymbol.ServerCode, etfsymbol.Name, pricestry, bstype, ordermode)
        {
            // An ETF basket takes the fund's target symbol as BasketSymbol and its constituents as
            // items. A combo basket uses the combo itself and its custom item list. Any other
            // symbol type throws.
            QtyStrategy = qstry;

            ETFSymbol = etfsymbol;
            OrderTime = QuadeRia.Common.Helpers.DateTimeHelper.Now;
            if (ETFSymbol is ETFSymbol)
            {
                var etf = ETFSymbol as ETFSymbol;
                BasketSymbol = QuotationCenter.QuotCenter.GetSymbol(etf.TargetCode);
                // Any symbol that cannot be resolved aborts construction with BasketException, so
                // no partly filled tab is returned.
                if (BasketSymbol == null) throw new BasketException(string.Format("找不到ETF基金商品{0}", etf.TargetCode));
                BasketName = BasketSymbol.Name;

                foreach (var item in etf.Constituents)
                {
                    var symbol = QuotationCenter.QuotCenter.GetSymbol(item.ExchID + item.StkID);
                    if (symbol == null) throw new BasketException(string.Format("无法取得商品{0}行情", item.StkID));
                    var basketItem = new BasketItem(this, symbol, item.ExecuteQty, (CNAcctID.Account.Position as SAcctPosition).GetRecord(symbol.Code, symbol.ExchID), item.ReplaceFlag) { PriceStrategy = PriceStrategy };
                    AllBasketItems.Add(basketItem);
                    // Dictionary.Add throws on a repeated key, so each symbol may appear only once
                    // in a basket.
                    BasketStockMap.Add(symbol, basketItem);
                }
            }
            else if (ETFSymbol is ComboSymbol)
            {
                BasketSymbol = ETFSymbol;
                var cbsymbol = CustomComboSymbol.CustomComboSymbols.FirstOrDefault(x => x.ServerCode == ETFSymbol.ServerCode);
                if (cbsymbol == null) throw new BasketException("无法取得自定义组合");
                if (cbsymbol.Items == null) throw new BasketException("无法取得自定义组合清单");
                var account = AccountCenter.Instance.GetAccount(internalacctid);
                foreach (var item in cbsymbol.Items)
                {
                    if (item.Symbol == null) throw new BasketException(string.Format("无法取得商品{0}行情", item));
                    // Each combo item's exchange must have a main registration ID on the account.
                    // The check only runs when AccountCenter returns the account.
                    if (account != null && string.IsNullOrWhiteSpace(account.GetMainRegIDByExchID(item.Symbol.ExchID))) throw new BasketException(string.Format("资金帐号{0}在市场{1}下面没有对应的股东账号，不能进行委托。", account.AcctID, item.Symbol.ExchID));
                    // Combo items always get replace flag '0', because the combo list carries no
                    // such flag.
                    var basketItem = new BasketItem(this, item.Symbol, item.ExecuteQty, (CNAcctID.Account.Position as SAcctPosition).GetRecord(item.Symbol.Code, item.Symbol.ExchID), '0') { PriceStrategy = PriceStrategy };
                    AllBasketItems.Add(basketItem);
                    BasketStockMap.Add(item.Symbol, basketItem);
                }
            }
            else
            {
                throw new BasketException("不支持的商品类型");
            }

            // Init runs last because it subscribes to and sorts the items collected above.
            Init();
        }

        /// <summary>
        /// 用于处理已经委托的data record
        /// </summary>
        private BasketTab(long internalacctid, char basketStrategy, string strategyParaText, char qstry, string pricestry, char bstype, int ordermode, string basketsymbolID, string basketName, long batchSerialNo, long orderTime, double totalamt)
            : this(internalacctid, basketStrategy, strategyParaText, basketsymbolID, basketName, pricestry, bstype, ordermode)
        {
            // The restore path rebuilds reference quantities from the ETF or combo definition,
            // looked up by server code, and then creates one item for each order line in the proxy
            // loaded by BatchSerialNo.
            SymbolBase etf;
            Dictionary<SymbolBase, Tuple<long, char>> origlist = new Dictionary<SymbolBase, Tuple<long, char>>();
            // The ETF list is searched before the combo list. If neither holds the code, origlist
            // stays empty, ETFSymbol and BasketSymbol stay null, and every item falls back to its
            // original order quantity.
            etf = QuotationCenter.QuotCenter.ETFSymbols.FirstOrDefault(x => x.ServerCode == ETFSymbolCode);
            if (etf == null)
            {
                etf = QuotationCenter.QuotCenter.ComboSymbols.FirstOrDefault(x => x.ServerCode == ETFSymbolCode);
            }
            if (etf != null)
            {
                if (etf is ETFSymbol)
                {
                    ETFSymbol = etf;
                    BasketSymbol = QuotationCenter.QuotCenter.GetSymbol((etf as ETFSymbol).TargetCode);

                    foreach (var item in (etf as ETFSymbol).Constituents)
                    {
                        var symbol = QuotationCenter.QuotCenter.GetSymbol(item.ExchID + item.StkID);
                        if (symbol != null)
                        {
                            // Indexer assignment lets a repeated constituent overwrite the earlier
                            // entry instead of throwing.
                            origlist[symbol] = new Tuple<long, char>(item.ExecuteQty, item.ReplaceFlag);
                        }
                    }
                }
                else if (etf is ComboSymbol)
                {
                    BasketSymbol = ETFSymbol = etf;
                    var cbsymbol = CustomComboSymbol.CustomComboSymbols.FirstOrDefault(x => x.ServerCode == ETFSymbol.ServerCode);
                    if (cbsymbol != null)
                    {
                        foreach (var item in cbsymbol.Items)
                        {
                            if (item.Symbol != null) origlist[item.Symbol] = new Tuple<long, char>(item.ExecuteQty, '0');
                        }
                    }
                }
            }

            QtyStrategy = qstry;

            BatchSerialNo = batchSerialNo;
            ExpectedAmt = totalamt;
            OrderTime = QuadeRia.Common.Helpers.DateTimeHelper.ToDateTime(orderTime);
            // BatchSerialNo was set just above, so Value is present. Passing OrderImplementation
            // means later fills of this restored batch go through the same request path as a fresh
            // order.
            Proxy = BatchOrderProxy.BatchOrderProxyCreator(BatchSerialNo.Value, OrderImplementation, FillType.Type1, null);
            foreach (var item in Proxy.OrderItemInfos)
            {
                BasketItem basketitem = null;
                Tuple<long, char> tuple;
                // Symbols found in the definition keep their reference quantity and replace flag.
                // Others use the original order quantity as reference and flag '0'. Every restored
                // item is checked, with OrderQty equal to OrigOrderQty.
                if (origlist.TryGetValue(item.Symbol, out tuple))
                {
                    basketitem = new BasketItem(this, item.Symbol, tuple.Item1, (CNAcctID.Account.Position as SAcctPosition).GetRecord(item.Symbol.Code, item.Symbol.ExchID), tuple.Item2) { OrderQty = item.OrigOrderQty, PriceStrategy = PriceStrategy, IsChecked = true };
                }
                else
                {
                    basketitem = new BasketItem(this, item.Symbol, item.OrigOrderQty, (CNAcctID.Account.Position as SAcctPosition).GetRecord(item.Symbol.Code, item.Symbol.ExchID), '0') { OrderQty = item.OrigOrderQty, PriceStrategy = PriceStrategy, IsChecked = true };
                }
                basketitem.Item = item;
                AllBasketItems.Add(basketitem);
                BasketStockMap.Add(item.Symbol, basketitem);
            }
            // Init runs before the proxy events are attached, so RunningItems exists before any
            // update can try to remove from it.
            Init();

            Proxy.StateChanged += Proxy_StateChanged;
            Proxy.OrderItemUpdate += Proxy_OrderItemUpdate;

            foreach (var item in AllBasketItems)
            {
                // Unchecked items have their checkbox frozen, so the selection cannot change once
                // the basket has been ordered.
                if (!item.IsChecked) item.IsCheckedChangeEnable = false;
            }
            IsOrder = true;

            // Items are reordered under the collection's SyncRoot. OrderByDescending on a bool
            // puts items whose checkbox can still change ahead of frozen ones, and it keeps the
            // existing order within each group.
            lock (((ICollection)AllBasketItems).SyncRoot)
            {
                var neworder = AllBasketItems.OrderByDescending(x => x.IsCheckedChangeEnable).ToList();
                AllBasketItems.Clear();
                foreach (var item in neworder)
                {
                    AllBasketItems.Add(item);
                }
            }
            // The running view is rebuilt on the UI thread and keeps only items that have an order
            // line that is not complete.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                var neworder = RunningItems.OrderByDescending(x => x.IsCheckedChangeEnable).ToList();
                RunningItems.Clear();
                foreach (var item in neworder)
                {
                    if (item.Item != null && !item.Item.IsComplete) RunningItems.Add(item);
                }
            }));

            RefreshInfo();
            // Proxy state '2' marks the whole basket complete. Otherwise the tab shows Status '1'
            // and allows automatic filling.
            if (Proxy.State == '2')
            {
                IsAllComplete = true;
            }
            else
            {
                Status = '1';
                IsAutoFillEnable = true;
            }
        }

        /// <summary>
        /// 新建按指定数量
        /// </summary>
        private BasketTab(long internalacctid, char basketStrategy, string strategyParaText, char qstry, string pricestry, char bstype, DateTime ordertime, int ordermode, string basketsymbolID, string basketName, Dictionary<SymbolBase, Tuple<bool, string, long>> itemlist)
            : this(internalacctid, basketStrategy, strategyParaText, basketsymbolID, basketName, pricestry, bstype, ordermode)
        {
            // This path builds the same reference list as the restore path. Each entry's tuple
            // supplies the item fields: Item1 is the checked state, Item2 the price strategy and
            // Item3 the quantity. No proxy is created, so the tab stays unordered.
            SymbolBase etf;
            Dictionary<SymbolBase, Tuple<long, char>> origlist = new Dictionary<SymbolBase, Tuple<long, char>>();
            etf = QuotationCenter.QuotCenter.ETFSymbols.FirstOrDefault(x => x.ServerCode == ETFSymbolCode);
            if (etf == null)
            {
                etf = QuotationCenter.QuotCenter.ComboSymbols.FirstOrDefault(x => x.ServerCode == ETFSymbolCode);
            }
            if (etf != null)
            {
                if (etf is ETFSymbol)
                {
                    ETFSymbol = etf;
                    BasketSymbol = QuotationCenter.QuotCenter.GetSymbol((etf as ETFSymbol).TargetCode);

                    foreach (var item in (etf as ETFSymbol).Constituents)
                    {
                        var symbol = QuotationCenter.QuotCenter.GetSymbol(item.ExchID + item.StkID);
                        if (symbol != null)
                        {
                            origlist[symbol] = new Tuple<long, char>(item.ExecuteQty, item.ReplaceFlag);
                        }
                    }
                }
                else if (etf is ComboSymbol)
                {
                    BasketSymbol = ETFSymbol = etf;
                    var cbsymbol = CustomComboSymbol.CustomComboSymbols.FirstOrDefault(x => x.ServerCode == ETFSymbol.ServerCode);
                    if (cbsymbol != null)
                    {
                        foreach (var item in cbsymbol.Items)
                        {
                            if (item.Symbol != null) origlist[item.Symbol] = new Tuple<long, char>(item.ExecuteQty, '0');
                        }
                    }
                }
            }

            QtyStrategy = qstry;
            OrderTime = ordertime;
            foreach (var item in itemlist)
            {
                BasketItem basketitem = null;
                Tuple<long, char> tuple;
                if (origlist.TryGetValue(item.Key, out tuple))
                {
                    basketitem = new BasketItem(this, item.Key, tuple.Item1, (CNAcctID.Account.Position as SAcctPosition).GetRecord(item.Key.Code, item.Key.ExchID), tuple.Item2) { OrderQty = item.Value.Item3, PriceStrategy = item.Value.Item2, IsChecked = item.Value.Item1 };
                }
                else
                {
                    // Symbols outside the definition use the given quantity as their reference
                    // quantity and flag '0'.
                    basketitem = new BasketItem(this, item.Key, item.Value.Item3, (CNAcctID.Account.Position as SAcctPosition).GetRecord(item.Key.Code, item.Key.ExchID), '0') { OrderQty = item.Value.Item3, PriceStrategy = item.Value.Item2, IsChecked = item.Value.Item1 };
                }
                AllBasketItems.Add(basketitem);
                BasketStockMap.Add(item.Key, basketitem);

            }
            Init();

        }

        #endregion

        #region 初始化
        /// <summary>
        /// 初始化
        /// 完成StrategyName的设置，RunningItems的初始化，订阅ETF与所有成分股行情
        /// </summary>
        private void Init()
        {
            // Init must run after AllBasketItems is filled, because both the running view and the
            // subscriptions are built from it.
            StrategyName = GetStrategyName(BasketStrategy, QtyStrategy);

            RunningItems = new RWObservableCollection<BasketItem>(AllBasketItems);

            //订阅行情
            try
            {
                // Connection failures during subscription are swallowed, so the tab is still built
                // without quotes. Any other exception disposes the basket-symbol subscription and
                // is rethrown.
                BaseketSP.SubscribeAsync(BasketSymbol);
                SymbolSP.SubscribeAsync(AllBasketItems.Select(x => x.Symbol).ToList());
            }
            catch (Connection.ConnectionExceptionBase)
            {
            }
            catch
            {
                if (!BaseketSP.IsDisposed) BaseketSP.Dispose();
                throw;
            }

            //计算

            UpdateExpectedAmt();
            //通知价格变化
            foreach (var item in AllBasketItems)
            {
                // Each item's price and state are refreshed once here, so the view does not wait
                // for the first quote tick.
                item.RefreshPrice();
                item.RefreshState();
            }
            // The sort is applied under SyncRoot. Dispatcher.Invoke then blocks until the UI
            // thread has applied the same order to RunningItems.
            lock (((ICollection)AllBasketItems).SyncRoot)
            {
                var orderdata = AllBasketItems.OrderByDescending(x => x.IsCheckedChangeEnable).ToList();
                AllBasketItems.Clear();
                foreach (var item in orderdata)
                {
                    AllBasketItems.Add(item);
                }
            }
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                var orderdata = RunningItems.OrderByDescending(x => x.IsCheckedChangeEnable).ToList();
                RunningItems.Clear();
                foreach (var item in orderdata)
                {
                    RunningItems.Add(item);
                }
            }));
        }

        /// <summary>
        /// This lock serializes a manual FillOrder with each round of automatic filling and
        /// withdrawing in TimerProc.
        /// </summary>
        private object canfillorderlock = new object();

        #endregion

        #region 委托补单交易相关

        /// <summary>
        /// 后台委托调用
        /// </summary>
        private OrderANS OrderImplementation(OrderInput input, Connection.Timeout timeout)
        {
            // BatchOrderProxy calls this for both the first order and each fill. It copies the
            // tab's basket fields and each order line into one basket request, sends it
            // synchronously, and maps the answer back into an OrderANS.
            Protocol.BasketTRDTradeOrderREQ req = new Protocol.BasketTRDTradeOrderREQ();
            req.BasketId = ETFSymbolCode;
            req.BasketName = BasketName;
            req.BasketStrategy = BasketStrategy;
            req.StrategyParaText = StrategyParaText;
            req.BSType = BSType;
            req.BatchSerialNo = input.BatchSerialNo;
            req.Channel = NorraBex.Trade.Channel;
            req.Source = NorraBex.Trade.Source;
            req.OrderMode = input.OrderMode;
            req.QtyStrategy = QtyStrategy;
            req.BasketOrderDetailsGroup = new Protocol.BasketTRDTradeOrderREQ.BasketOrderDetails();
            // itemcount counts the lines sent and is compared with SuccessCount. A null OrderList
            // sends no lines and only counts as all-success if the server reports 0.
            int itemcount = 0;
            if (input.OrderList != null)
            {
                foreach (var item in input.OrderList)
                {
                    ++itemcount;
                    Protocol.BasketTRDTradeOrderREQ.BasketOrderDetails.BasketOrderDetailsItem reqitem =
                        new Protocol.BasketTRDTradeOrderREQ.BasketOrderDetails.BasketOrderDetailsItem()
                        {
                            BSType = item.BSType,
                            ByPatchSerialNo = item.ByPatchSerialNo,
                            ExchID = item.ExchID,
                            MktOrderFlag = item.MktOrderFlag,
                            InternalAcctId = item.InternalAcctId,
                            OrderPrice = (double)item.OrderPrice,
                            OrderQty = item.OrderQty,
                            OrderTypeDetailFlag = item.OrderTypeDetailFlag,
                            OrderTypeFlag = item.OrderTypeFlag,
                            RegID = item.RegID,
                            StkID = item.StkID
                        };
                    req.BasketOrderDetailsGroup.Items.Add(reqitem);
                    // TotalAmt adds quantity times price per line; 200 at 10.5 and 100 at 8 give
                    // 2900.
                    req.TotalAmt = req.TotalAmt + item.OrderQty * item.OrderPrice;
                }
            }

            var ans = Connection.ConnectionHelper.Request<Protocol.BasketTRDTradeOrderANS>(Connection.ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, req, timeout);
            OrderANS rtn = new OrderANS();
            // A null answer returns an OrderANS with none of the fields below set.
            if (ans != null)
            {
                rtn.OrderANSMessage = ans;
                rtn.BatchSerialNo = ans.BatchSerialNo;
                rtn.FailCount = ans.FailCount;
                rtn.SuccessCount = ans.SuccessCount;
                rtn.IsOrderAllSuccess = itemcount == ans.SuccessCount;
                // An answer without an error block is treated as success.
                if (ans.ErrorMessage != null)
                {
                    rtn.ErrCode = ans.ErrorMessage.ErrCode;
                    rtn.ErrMsg = ans.ErrorMessage.ErrMsg;
                }
                else
                {
                    rtn.ErrCode = Protocol.ErrorMessages.SUCCESS;
                }

                if (ans.BasketTradeOrderDetailsGroup != null)
                {
                    foreach (var item in ans.BasketTradeOrderDetailsGroup)
                    {
                        OrderANSDetailItem rtnitem = new OrderANSDetailItem();
                        rtnitem.BSType = item.BSType;
                        rtnitem.ErrCode = item.ErrCode;
                        rtnitem.ErrMsg = item.ErrMsg;
                        rtnitem.ExchID = item.ExchID;
                        rtnitem.InternalAcctId = item.InternalAcctId;
                        rtnitem.MktOrderFlag = item.MktOrderFlag;
                        rtnitem.OrderPrice = item.OrderPrice;
                        rtnitem.OrderQty = item.OrderQty;
                        // OrderTime is only converted when the answer carries a positive value.
                        if (item.OrderTime > 0) rtnitem.OrderTime = QuadeRia.Common.Helpers.DateTimeHelper.ToDateTime(item.OrderTime);
                        rtnitem.RegID = item.RegID;
                        rtnitem.SerialNo = item.SerialNo;
                        rtnitem.StkID = item.StkID;
                        rtn.OrderANSItems.Add(rtnitem);
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// A state change recomputes the totals first. State '2' then clears the selection, freezes
        /// every checkbox and marks the basket complete, which raises BasketAllCompleteEvent.
        /// </summary>
        void Proxy_StateChanged(object arg1, StateChangedEventArgs arg2)
        {
            RefreshInfo();
            if (Proxy.State == '2')
            {
                AllSelect = false;
                foreach (var item in AllBasketItems)
                {
                    item.IsCheckedChangeEnable = false;
                }
                IsAllComplete = true;
            }
        }

        /// <summary>
        /// Totals are refreshed before the item is located by symbol. The running-view check reads
        /// the item's state before OrderInfoUpdate applies the new record, and the removal runs on
        /// the UI thread.
        /// </summary>
        void Proxy_OrderItemUpdate(object o, OrderItemUpdateEventArgs arg)
        {
            RefreshInfo();
            BasketItem basketItem = null;
            if (BasketStockMap.TryGetValue(arg.OrderItem.Symbol, out basketItem))
            {
                if ((basketItem.Item == null) || basketItem.Item.IsComplete)
                {
                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        RunningItems.Remove(basketItem);//运行中的委托不存在时，才需要移除
                    }));
                }

                basketItem.OrderInfoUpdate(arg.OrderRecord);
            }
        }

        /// <summary>
        /// 刷新交易信息
        /// </summary>
        private void RefreshInfo()
        {
            // Knocked amount is summed from each order line. Unknocked amount prices the unfilled
            // remainder of each incomplete line at the last price.
            ExDouble knockedamt = 0;
            ExDouble unknockedamt = 0;
            bool canFillOrder = false;
            bool canWithdraw = false;
            foreach (var item in AllBasketItems)
            {
                if (item.Item != null)
                {
                    knockedamt += item.Item.TotalKnockAmt;
                    // Original 1000, knocked 400 and last price 12 add 7200 to the unknocked
                    // amount.
                    unknockedamt += item.Item.IsComplete ? 0 : (item.Item.OrigOrderQty - item.Item.TotalKnockQty) * item.Symbol.GetLastPrice();

                    // Status is chosen in priority order: a failed split gives '3' and "F", a
                    // fillable line gives '5' and "F", a withdrawable line gives '4' and "W", and
                    // anything else gives '1' and "N". Completion then overrides Status with '2'
                    // but leaves ItemStatus and the flags as set.
                    if (item.Item.SplitOrderIsFaild())
                    {
                        item.Status = '3';
                        item.ItemStatus = "F";
                        canFillOrder = true;
                    }
                    else if (item.Item.CanFillOrder())
                    {
                        item.Status = '5';
                        item.ItemStatus = "F";
                        canFillOrder = true;
                    }
                    else if (item.Item.CanWithdrawOrder(true))
                    {
                        item.Status = '4';
                        item.ItemStatus = "W";
                        canWithdraw = true;
                    }
                    else
                    {
                        item.Status = '1';
                        item.ItemStatus = "N";
                    }
                    if (item.Item.IsComplete) item.Status = '2';
                }
            }
            UnKnockAmt = unknockedamt;
            KnockAmt = knockedamt;
            // Knocked 3000 and unknocked 7000 give a ratio of 0.3. A zero total gives 0 instead of
            // dividing by zero.
            KnockRatio = (UnKnockAmt + KnockAmt == 0) ? 0 : (KnockAmt / (UnKnockAmt + KnockAmt));
            // Manual buttons are only updated outside auto mode and before completion, so those
            // states keep them disabled.
            if (!IsAutoFill && !IsAllComplete)
            {
                IsFillEnable = canFillOrder;
                IsWithdrawEnable = canWithdraw;
            }
        }

        /// <summary>
        /// Ticks for symbols not yet in BasketStockMap are ignored. Each known tick refreshes that
        /// item's price and recomputes the expected amount.
        /// </summary>
        private void SP_Update(object sender, UpdateEventArgs e)
        {
            var symbol = sender as SymbolBase;
            BasketItem item = null;
            if (symbol != null && BasketStockMap.TryGetValue(symbol, out item))//如果订阅发生在组合前，则会引起此问题。
            {
                item.RefreshPrice();
                UpdateExpectedAmt();
            }
        }

        #region 期望委托金额
        /// <summary>
        /// 计算期望委托金额
        /// 期望金额的计算是取每个交易条目选择的价格策略下当前买卖盘口价格的数量与成数之乘积。
        /// </summary>
        internal void UpdateExpectedAmt()
        {
            // The amount is only recomputed before ordering. Afterwards ExpectedAmt holds the
            // amount sent, or the server total in the restore path.
            if (!IsOrder)
            {
                Double tmpamt = 0;
                lock (((ICollection)AllBasketItems).SyncRoot)
                {
                    foreach (var item in AllBasketItems)
                    {
                        if (item.IsChecked && item.OrderQty > 0)
                        {
                            // Only checked items with a positive quantity count. Item2 of the
                            // strategy price for the item's quantity is added to the total.
                            tmpamt += OrderPrice.GetStrategyPrice(item.Symbol, item.PriceStrategy, BSType, item.OrderQty).Item2;
                        }
                    }
                }
                ExpectedAmt = tmpamt;
            }
        }
        #endregion
        #region 修改数据

        /// <summary>
        /// 允许修改已经创建但是未委托的条目
        /// </summary>
        /// <param name="bstype">null表示没有修改，其它表示修改</param>
        /// <param name="pricestrategycode">null表示没有修改，其它表示修改</param>
        public void ModifyData(char? bstype = null, string pricestrategycode = null)
        {
            // BSType changes alone, while a new price strategy is pushed to every item as well.
            // The method checks no order state itself.
            if (bstype != null)
            {
                BSType = (char)bstype;
            }
            if (pricestrategycode != null)
            {
                PriceStrategy = pricestrategycode;
                foreach (var item in AllBasketItems)
                {
                    item.PriceStrategy = PriceStrategy;
                }
            }
        }

        #endregion

        #region 委托
        /// <summary>
        /// 委托
        /// </summary>
        public OrderANS Order(params object[] param)
        {
            // A basket that is already ordered returns null at once. Each checked item with a
            // non-zero quantity becomes a limit line at its own strategy price, on the main
            // registration ID for its exchange.
            if (IsOrder) return null;
            OrderANS rtn = null;
            Double expectedAmount = 0;

            //检查可委托条目
            List<OrderItem> items = new List<OrderItem>();
            foreach (var item in AllBasketItems)
            {
                if (item.IsChecked && item.OrderQty != 0)
                {
                    var newitem = new OrderItem()
                    {
                        InternalAcctId = CNAcctID.Account.InternalAcctId,
                        StkID = item.Symbol.TradeCode,
                        BSType = BSType,
                        ExchID = item.Symbol.ExchID,
                        OrderPrice = OrderPrice.GetStrategyPrice(item.Symbol, item.PriceStrategy, BSType, item.OrderQty).Item1,
                        MktOrderFlag = ' ',
                        OrderQty = item.OrderQty,
                        RegID = CNAcctID.Account.GetMainRegIDByExchID(item.Symbol.ExchID),//不动的，还是选择默认的好，较为稳定
                        OrderTypeFlag = "0",
                        OrderTypeDetailFlag = "00",
                        PriceStrategy = item.PriceStrategy
                    };
                    expectedAmount = expectedAmount + newitem.OrderQty * newitem.OrderPrice;
                    items.Add(newitem);//每次点击委托时更新委托时间
                    // Each item that is sent is stamped with the submission time.
                    item.LastFillTime = QuadeRia.Common.Helpers.DateTimeHelper.Now;
                }
            }
            // Having no qualifying item is an error, not a no-op.
            if (items.Count == 0) throw new Exception("没有可下单的条目");

            // These counts feed the confirmation dialog; 50 items with 45 selected give 5
            // unselected.
            int tqty = AllBasketItems.Count;
            int sqty = items.Count;
            int usqty = tqty - sqty;

            // TrySplitOrder may split lines in the list. splititemcount counts the distinct
            // original items that were split, and is 0 when no split happened.
            bool issplitorder = OrderInput.TrySplitOrder(items);
            if (BasketGroup.IBasketTradeConfirmation != null)
            {
                bool confirmresult = false;
                int splititemcount = issplitorder ? items.Where(x => x.OrigOrderItem != null).GroupBy(x => x.OrigOrderItem).Count() : 0;
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    // Confirmation runs on the UI thread. A false result from TradeConfirmation
                    // sets confirmresult, and Order then returns null without sending anything.
                    confirmresult = !BasketGroup.IBasketTradeConfirmation.TradeConfirmation(new BasketTradeConfirmationInfo(tqty, sqty, usqty, issplitorder, splititemcount, items), param);
                }));

                if (confirmresult) return null;
            }
            //委托
            var proxy = BatchOrderProxy.BatchOrderProxyCreator(items, OrderMode, null, Cubic.Connection.Timeout.Long, OrderImplementation, FillType.Type1);
            if (proxy != null)
            {
                rtn = proxy.FirstOrderANS;
                if (!proxy.IsErrorProxy)
                {
                    if (proxy.FirstOrderANS != null)
                    {
                        // The tab only counts as ordered when at least one line succeeded.
                        // Otherwise it stays editable, and the caller gets the first answer, or
                        // null if no proxy was created.
                        if (proxy.FirstOrderANS.SuccessCount != null && proxy.FirstOrderANS.SuccessCount > 0)
                        {
                            Proxy = proxy;
                            OnPropertyChanged("Proxy");
                            BatchSerialNo = proxy.FirstOrderANS.BatchSerialNo;
                            IsAutoFillEnable = true;
                            IsOrder = true;
                            ExpectedAmt = expectedAmount;
                            // OrderTime and Status only change when the answer message is a basket
                            // trade answer.
                            var ansdata = proxy.FirstOrderANS.OrderANSMessage as Protocol.BasketTRDTradeOrderANS;

                            if (ansdata != null)
                            {
                                OrderTime = QuadeRia.Common.Helpers.DateTimeHelper.ToDateTime(ansdata.OrderTime);
                                Status = '1';
                            }
                        }
                    }
                }
            }
            // Events are attached only after success. Each item is linked to the proxy's line for
            // its symbol, and unsent items get a null link.
            if (IsOrder)
            {
                Proxy.StateChanged += Proxy_StateChanged;
                Proxy.OrderItemUpdate += Proxy_OrderItemUpdate;

                foreach (var item in AllBasketItems)
                {
                    item.Item = Proxy.OrderItemInfos.FirstOrDefault(x => x.Symbol == item.Symbol);
                    if (!item.IsChecked)
                    {
                        item.IsCheckedChangeEnable = false;
                    }
                }
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    // Items with no order line are dropped from the running view on the UI thread.
                    var noorderitems = RunningItems.Where(x => x.Item == null).ToList();
                    if (noorderitems != null)
                    {
                        foreach (var item in noorderitems)
                        {
                            RunningItems.Remove(item);
                        }
                    }
                }));
                RefreshInfo();
                // The batch may already be complete right after sending, so the completion path is
                // checked here as well as in Proxy_StateChanged.
                if (Proxy.State == '2')
                {
                    AllSelect = false;
                    foreach (var item in AllBasketItems)
                    {
                        item.IsCheckedChangeEnable = false;
                    }
                    IsAllComplete = true;
                }
            }
            return rtn;
        }

        #endregion

        #region 撤单
        /// <summary>
        /// 撤单
        /// </summary>
        public OrderResponse WithdrawOrder(bool isManualWithdraw)
        {
            // A manual withdraw collects the order line of every checked item without testing its
            // state and passes isManualWithdraw to the proxy. With no checked items it returns
            // null.
            var items = GetWithdrawItems(false);
            if (items.Count > 0)
            {
                return Proxy.WithdrawOrder(items, isManualWithdraw);
            }
            return null;
        }

        #endregion

        #region 补单
        /// <summary>
        /// 补单
        /// </summary>
        public OrderANS FillOrder()
        {
            // IsFilling turns away a second call before it reaches the lock. Only checked items
            // whose line can be filled are appended, priced for DiffQty with the buy or sell
            // strategy from BasketGroup.AutoSet.
            if (IsFilling) return null;

            OrderANS rtn = null;

            lock (canfillorderlock)
            {
                try
                {
                    IsFilling = true;
                    Proxy.BeginFillOrder();
                    var bsitems = new List<BasketItem>();
                    foreach (var item in AllBasketItems)
                    {
                        if (item.IsChecked && item.Item != null && item.Item.CanFillOrder())
                        {
                            item.LastFillTime = QuadeRia.Common.Helpers.DateTimeHelper.Now;
                            // bsitems is kept in append order, so answer line i belongs to
                            // bsitems[i]. That mapping is only used when the two counts match.
                            bsitems.Add(item);//这两个列表的条目是一一对应的
                            Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, OrderPrice.GetStrategyPrice(item.Symbol, BSType == 'B' ? BasketGroup.AutoSet.BuypriceStrategy : BasketGroup.AutoSet.SellpriceStrategy, BSType, item.Item.DiffQty).Item1, ' ');
                        }
                    }
                    rtn = Proxy.CommitFillOrder(10000);
                    if ((rtn != null) && (!rtn.IsOrderAllSuccess) && (bsitems.Count == rtn.OrderANSItems.Count))
                    {
                        for (int i = 0; i < bsitems.Count; i++)
                        {
                            if (rtn.OrderANSItems[i].ErrCode != Protocol.ErrorMessages.SUCCESS)
                            {
                                // Each line the server rejected gets Status '3' on its item.
                                bsitems[i].Status = '3';
                            }
                        }
                    }//检查是否每条均成功
                }
                catch (Exception ex)
                {
                    // Errors are logged and the answer obtained so far, possibly null, is
                    // returned. The finally block always clears IsFilling.
                    LogHelper.LogErrMsg(string.Format("篮子补单发生错误{0}", ex));
                }
                finally
                {
                    IsFilling = false;
                }
            }
            return rtn;
        }

        #endregion

        #region 自动补单

        /// <summary>
        /// TimerProc resets this event when it starts and StopAutoFill sets it. WaitOne with a
        /// one-second timeout serves as both the pause between rounds and the stop signal.
        /// </summary>
        ManualResetEvent autoWithdrawFillLock = new ManualResetEvent(false);

        /// <summary>
        /// 自动补单
        /// </summary>
        /// <param name="timeout">超时时间（秒）</param>
        public void AutoFill(int timeout)
        {
            // Auto mode starts only when enabled. It records the start time and the timeout in
            // seconds, and setting IsAutoFill disables the manual buttons and the AutoFill guard.
            // Due lines are withdrawn at once, before the thread starts.
            if (!IsAutoFillEnable) return;
            Now = QuadeRia.Common.Helpers.DateTimeHelper.Now;
            WithdrawTimeout = timeout;
            IsAutoFill = true;
            var items = GetWithdrawItems(true);
            if (items.Count > 0)
            {
                Proxy.WithdrawOrder(items, false);
            }
            // Each call starts a new thread. Because IsAutoFill has just cleared IsAutoFillEnable,
            // a second call returns at the guard.
            thread = new Thread(TimerProc);
            thread.Start();
        }

        Thread thread = null;

        DateTime Now;
        int WithdrawTimeout;
        bool IsFilling = false;

        /// <summary>
        /// Each round holds canfillorderlock and waits up to a second for the stop signal. It ends
        /// once the elapsed time passes the timeout; with a timeout of 60, the first round more
        /// than 60000 ms after the start stops. Otherwise it fills, unless a fill is in progress,
        /// and then withdraws. Any exception stops auto mode and is logged.
        /// </summary>
        private void TimerProc(object state)
        {
            autoWithdrawFillLock.Reset();
            while (true)
            {
                lock (canfillorderlock)
                {
                    try
                    {
                        if (autoWithdrawFillLock.WaitOne(1000)) break;
                        DateTime now = QuadeRia.Common.Helpers.DateTimeHelper.Now;
                        if ((now - Now).TotalMilliseconds > WithdrawTimeout * 1000)
                        {
                            // StopAutoFill sets the event, but the loop leaves directly through
                            // break.
                            StopAutoFill();
                            break;
                        }
                        if (!IsFilling) AutoFillProcess();
                        AutoWithdrawProcess();
                    }
                    catch (Exception ex)
                    {
                        StopAutoFill();
                        LogHelper.LogErrMsg(ex);
                    }
                    finally
                    {
                        IsFilling = false;
                    }
                }
            }
        }

        /// <summary>
        /// An item is only appended when it is also due by IsNeedWithdrawAndOrder, and it is priced
        /// by the item's auto-fill price. The commit runs even when nothing was appended.
        /// </summary>
        private void AutoFillProcess()
        {
            IsFilling = true;
            Proxy.BeginFillOrder();
            foreach (var item in AllBasketItems)
            {
                if (item.IsChecked && item.Item != null && item.Item.CanFillOrder() && item.IsNeedWithdrawAndOrder())
                {
                    //补单 达到补单时间  且 (活的并且状态是成功的限价委托 或者 全部成交) 
                    Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, item.GetAutoFillPrice(), ' ');
                    item.LastFillTime = QuadeRia.Common.Helpers.DateTimeHelper.Now;
                }
            }
            Proxy.CommitFillOrder(10000);
            IsFilling = false;
        }

        private void AutoWithdrawProcess()
        {
            var items = GetWithdrawItems(true);
            if (items.Count > 0)
            {
                Proxy.WithdrawOrder(items, false);
            }
        }

        /// <summary>
        /// In auto mode an item qualifies when it is due and its line can be withdrawn. Buys at the
        /// upper limit and sells at the lower limit are skipped. In manual mode every checked
        /// item's line is taken.
        /// </summary>
        private List<BatchOrderProxyItemInfo> GetWithdrawItems(bool isAutoFill)
        {
            List<BatchOrderProxyItemInfo> items = new List<BatchOrderProxyItemInfo>();
            foreach (var item in AllBasketItems)
            {
                if (item.IsChecked)
                {
                    if (isAutoFill)
                    {

                        //撤单 达到撤单时间  且 指令是活的 且 (限价委托且未成交、涨跌停板价格触及、 非限价委托 ) 
                        if (item.IsNeedWithdrawAndOrder() &&
                            item.Item.CanWithdrawOrder(!isAutoFill) &&
                            !((item.Symbol.Status == SymbolStatus.SurgedLimit && BSType == 'B') ||
                            (item.Symbol.Status == SymbolStatus.DeclineLimit && BSType == 'S')))
                        {
                            // CanWithdrawOrder receives false here, because this branch is only
                            // reached in auto mode.
                            items.Add(item.Item);
                        }
                    }
                    else
                    {
                        items.Add(item.Item);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// This does nothing unless stopping is enabled. Clearing IsAutoFill re-enables AutoFill,
        /// ends auto mode on each item and refreshes the buttons, and then the event is set so
        /// TimerProc leaves its wait.
        /// </summary>
        public void StopAutoFill()
        {
            if (!IsStopAutoFillEnble) return;
            IsAutoFill = false;
            IsFilling = false;
            autoWithdrawFillLock.Set();
        }

        #endregion

        /// <summary>
        /// Both quote subscriptions are released if still live, and the proxy is disposed when one
        /// exists.
        /// </summary>
        public void Dispose()
        {
            if (!BaseketSP.IsDisposed) BaseketSP.Dispose();
            if (!SymbolSP.IsDisposed) SymbolSP.Dispose();
            if (Proxy != null)
            {
                Proxy.Dispose();
            }
        }

        #region 外部访问属性
        public CNAcctID CNAcctID { get; private set; }
        public string BasketID { get; private set; }//篮子所有的ID，这里使用软件名称作为篮子ID
        public string BasketName { get; private set; }

        public SymbolBase BasketSymbol { get; private set; }
        /// <summary>
        /// The view follows IsOnlyShowRunning, switching between the running subset and all items.
        /// </summary>
        public ObservableCollection<BasketItem> BasketItems
        {
            get
            {
                return IsOnlyShowRunning ? RunningItems : AllBasketItems;
            }
        }

        public BatchOrderProxy Proxy { get; private set; }
        public SymbolBase ETFSymbol { get; private set; }
        public string ETFSymbolCode { get; private set; }
        //策略
        public int OrderMode { get; private set; }//require
        public char BasketStrategy { get; private set; }//require
        public string StrategyName { get; private set; }
        public string StrategyParaText { get; private set; }//require;
        public char QtyStrategy { get; private set; }//require
        public char BSType { get; private set; }//require

        private bool showDeleteButton = true;
        public bool ShowDeleteButton
        {
            get
            {
                return showDeleteButton;
            }
            private set
            {
                showDeleteButton = value;
                OnPropertyChanged("ShowDeleteButton");
            }
        }

        private bool isOnlyShowRunning = true;
        public bool IsOnlyShowRunning
        {
            get
            {
                return isOnlyShowRunning;
            }
            set
            {
                // An unchanged value returns early. A change also raises BasketItems, because the
                // collection it returns switches.
                if (isOnlyShowRunning == value) return;
                isOnlyShowRunning = value;
                OnPropertyChanged("IsOnlyShowRunning");
                OnPropertyChanged("BasketItems");
            }
        }

        /// <summary>
        /// The default "AT" matches the price strategy the restore factory passes in.
        /// </summary>
        string priceStrategy = "AT";
        public string PriceStrategy
        {
            get
            {
                return priceStrategy;
            }
            private set
            {
                priceStrategy = value;
                OnPropertyChanged("PriceStrategy");
            }
        }
        #endregion

        #region 交易数据
        //交易
        long? batchSerialNo = null;
        public long? BatchSerialNo
        {
            get
            {
                return batchSerialNo;
            }
            private set
            {
                batchSerialNo = value;
                OnPropertyChanged("BatchSerialNo");
            }
        }

        double expectedAmt = 0;
        public double ExpectedAmt
        {
            get
            {
                return expectedAmt;
            }
            private set
            {
                expectedAmt = value;
                OnPropertyChanged("ExpectedAmt");
            }
        }

        double knockAmt = 0;
        public double KnockAmt
        {
            get
            {
                return knockAmt;
            }
            private set
            {
                knockAmt = value;
                OnPropertyChanged("KnockAmt");
            }
        }

        double unKnockAmt = 0;
        public double UnKnockAmt
        {
            get
            {
                return unKnockAmt;
            }
            private set
            {
                unKnockAmt = value;
                OnPropertyChanged("UnKnockAmt");
            }
        }

        double knockRatio = 0;
        public double KnockRatio
        {
            get
            {
                return knockRatio;
            }
            private set
            {
                knockRatio = value;
                OnPropertyChanged("KnockRatio");
            }
        }

        DateTime orderTime = DateTime.Now;
        public DateTime OrderTime
        {
            get
            {
                return orderTime;
            }
            private set
            {
                orderTime = value;
                OnPropertyChanged("OrderTime");
            }
        }

        char status = '0';
        public char Status
        {
            get
            {
                return status;
            }
            private set
            {
                status = value;
                OnPropertyChanged("Status");
            }
        }
        bool isOrder = false;
        public bool IsOrder
        {
            get
            {
                return isOrder;
            }
            private set
            {
                isOrder = value;
                // Ordering hides the delete button; only completion shows it again.
                if (value) ShowDeleteButton = false;
                OnPropertyChanged("IsOrder");
            }
        }

        bool allSelect = true;
        public bool AllSelect
        {
            get
            {
                return allSelect;
            }
            set
            {
                // The value is pushed to every item, including those with a frozen checkbox, and
                // is raised even when unchanged.
                allSelect = value;
                foreach (var item in AllBasketItems)
                {
                    item.IsChecked = AllSelect;
                }
                OnPropertyChanged("AllSelect");
            }
        }

        bool isFillEnable = false;
        public bool IsFillEnable
        {
            get
            {
                return isFillEnable;
            }
            private set
            {
                isFillEnable = value;
                OnPropertyChanged("IsFillEnable");
            }
        }

        bool isWithdrawEnable = false;
        public bool IsWithdrawEnable
        {
            get
            {
                return isWithdrawEnable;
            }
            private set
            {
                isWithdrawEnable = value;
                OnPropertyChanged("IsWithdrawEnable");
            }
        }

        bool isAutoFillEnable = false;
        public bool IsAutoFillEnable
        {
            get
            {
                return isAutoFillEnable;
            }
            private set
            {
                isAutoFillEnable = value;
                OnPropertyChanged("IsAutoFillEnable");
            }
        }

        bool isStopAutoFillEnble = false;
        public bool IsStopAutoFillEnble
        {
            get
            {
                return isStopAutoFillEnble;
            }
            private set
            {
                isStopAutoFillEnble = value;
                OnPropertyChanged("IsStopAutoFillEnble");
            }
        }

        bool isAutoFill = false;
        public bool IsAutoFill
        {
            get
            {
                return isAutoFill;
            }
            private set
            {
                isAutoFill = value;
                // Entering auto mode disables AutoFill and the manual buttons and starts auto mode
                // on each item. Leaving it re-enables AutoFill, ends auto mode on each item, and
                // recomputes the manual buttons through RefreshInfo.
                if (isAutoFill)
                {
                    IsAutoFillEnable = false;
                    IsStopAutoFillEnble = true;
                    IsFillEnable = false;
                    IsWithdrawEnable = false;
                    foreach (var item in AllBasketItems)
                    {
                        item.BeginAutoFill();
                    }
                }
                else
                {
                    IsAutoFillEnable = true;
                    IsStopAutoFillEnble = false;
                    foreach (var item in AllBasketItems)
                    {
                        item.EndAutoFill();
                    }
                    RefreshInfo();
                }
                OnPropertyChanged("IsAutoFill");
            }
        }

        bool isAllComplete = false;
        public bool IsAllComplete
        {
            get
            {
                return isAllComplete;
            }
            private set
            {
                isAllComplete = value;
                // Completion sets Status '2', shows delete, clears the selection and disables
                // every control. IsAutoFill is cleared before IsAutoFillEnable, because leaving
                // auto mode would otherwise turn AutoFill back on. The event is raised last.
                if (value)
                {
                    Status = '2';
                    ShowDeleteButton = true;
                    AllSelect = false;
                    IsFillEnable = false;
                    IsWithdrawEnable = false;
                    IsAutoFill = false;
                    IsAutoFillEnable = false;
                    IsStopAutoFillEnble = false;
                    OnBasketAllComplete();
                }
                OnPropertyChanged("IsAllComplete");
            }
        }

        #endregion

        #region 整个篮子委托完成
        public event EventHandler<BasketEventArgs> BasketAllCompleteEvent;
        /// <summary>
        /// The event is raised on the caller's thread, which is often a proxy event thread rather
        /// than the UI thread.
        /// </summary>
        private void OnBasketAllComplete()
        {
            if (BasketAllCompleteEvent != null)
            {
                BasketAllCompleteEvent(this, new BasketEventArgs(this));
            }
        }
        #endregion


        #region 数据项

        /// <summary>
        /// Maps each symbol to its one item, for routing quote ticks and order updates.
        /// </summary>
        private readonly Dictionary<SymbolBase, BasketItem> BasketStockMap = new Dictionary<SymbolBase, BasketItem>();
        /// <summary>
        /// Code that reorders or sums this collection locks its ICollection.SyncRoot.
        /// </summary>
        internal ObservableCollection<BasketItem> AllBasketItems = new RWObservableCollection<BasketItem>();
        /// <summary>
        /// RunningItems is created in Init and changed on the dispatcher thread.
        /// </summary>
        RWObservableCollection<BasketItem> RunningItems;
        /// <summary>
        /// 订阅篮子ETF代码行情 ExStatus
        /// </summary>
        private readonly SubscribeProxy BaseketSP = new SubscribeProxy(new SymbolField[] { SymbolField.TradeStatus });

        /// <summary>
        /// 订阅篮子成分股代码行情 BidPrice ExStatus Last UpDown
        /// </summary>
        private readonly SubscribeProxy SymbolSP = new SubscribeProxy(new SymbolField[] { SymbolField.BuyPrice1, SymbolField.TradeStatus, SymbolField.KnockPrice, SymbolField.Diff });
        #endregion

        #endregion
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters run on proxy, timer and caller threads, so the change is posted asynchronously
        /// to the dispatcher. The handler is checked again there in case subscribers left in the
        /// meantime, and listeners read the property's value at the time the post runs.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(name));
                    }
                }), DispatcherPriority.Normal);
            }
        }

        #endregion
    }
}
