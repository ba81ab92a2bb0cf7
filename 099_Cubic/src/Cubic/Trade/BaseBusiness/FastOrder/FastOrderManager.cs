/*
 * Handles fast order entry for one instrument. General orders can be widened into a ladder of
 * limit prices and split into smaller child orders before they go to TradeCenter. Price-triggered
 * orders wait in two dictionaries, one per side, keyed by trigger price. SetSymbol clears the old
 * triggers, stores the instrument and subscribes to its KnockPrice through SubscribeProxy, whose
 * callbacks feed every quote into IsTouchedPrice. A trigger that is crossed is marked pending and
 * rebuilt as a fresh order, then queued on the common dispatcher; the confirmation result decides
 * whether the trigger is removed and the delete event raised. Settings can be written from outside
 * but are read only here, at send time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;
using QuadeRia.Common;
using Cubic.Account;
using Cubic.GlobalInfo;
using QuadeRia.Common.Utils;
using Cubic.Account.Position;
using Cubic.Connection;
using Cubic.Trade.ViewInterface;

namespace Cubic.Trade.BaseBusiness.FastOrder
{
    #region 触发价格类
    /// <summary>
    /// 触发价格类
    /// </summary>
    public class FastOrderManager
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FastOrderManager()
        {
            // The proxy is created once and reused for every symbol; SetProxy and
            // DeleteTouchedPriceOrder only change its subscription and callbacks, and Dispose is
            // the one place that releases it.
            Proxy = new SubscribeProxy(new SymbolField[] { SymbolField.KnockPrice });
        }
        #endregion

        #region 属性
        #region 二次确认接口
        /// <summary>
        /// 二次确认接口
        /// </summary>
        public IFastOrderTradeConfirmation ITradeConfirmation;
        #endregion

        #region 是否自动拆单
        /// <summary>
        /// 是否自动拆单
        /// </summary>
        public bool IsAutoSplit
        {
            // Read by SentOrder; when true, every order goes through OrderSplit before it reaches
            // TradeCenter, whether it comes from SentGeneralOrder or from a fired trigger.
            private get;
            set;
        }
        #endregion

        #region 拆单策略
        /// <summary>
        /// 拆单策略
        /// </summary>
        public int SplitStrategy
        {
            // OrderSplit uses 0 for fixed-size chunks taken from AutoSplitQty and 1 for random
            // chunk sizes between a minimum and a maximum.
            private get;
            set;
        }
        #endregion

        #region 是否开启二次确认框
        /// <summary>
        /// 是否开启二次确认框
        /// </summary>
        public bool IsConfirm
        {
            // Confirmation runs only when this is true and ITradeConfirmation is set; otherwise
            // SentOrder sends at once and reports SentAndDelete.
            private get;
            set;
        }
        #endregion

        #region 自动拆分数量
        /// <summary>
        /// 自动拆分数量
        /// </summary>
        public int AutoSplitQty
        {
            // Requested chunk size for strategy 0; GetAutoSplitQty rounds it to a multiple of the
            // symbol's minimum lot, and 0 turns splitting off for that item.
            private get;
            set;
        }
        #endregion

        #region 随机数最小数量
        /// <summary>
        /// 随机数最小数量
        /// </summary>
        public int RandomSplitMinQty
        {
            // Lower bound for random chunks; it is raised to one lot if smaller and otherwise
            // rounded down to a lot multiple, for example 250 with a lot of 100 becomes 200.
            private get;
            set;
        }
        #endregion

        #region 随机数最大数量
        /// <summary>
        /// 随机数最大数量
        /// </summary>
        public int RandomSplitMaxQty
        {
            // Read according to RandomSplitType: an absolute quantity for type 0, a percentage of
            // the item's quantity for type 1; in both cases it is capped at the item's quantity.
            private get;
            set;
        }
        #endregion

        #region 随机数最大数量类型
        /// <summary>
        /// 随机数最大数量类型
        /// </summary>
        public int RandomSplitType
        {
            // Any value other than 0 or 1 leaves the maximum at 0, and GetRandomSplitQty treats a
            // maximum not above the minimum as fixed chunks of the minimum size.
            private get;
            set;
        }
        #endregion

        #region 是否按分档价程下单
        /// <summary>
        /// 是否按分档价程下单
        /// </summary>
        public bool IsTilePriceOrder
        {
            // Checked only by SentGeneralOrder, so triggered orders are never laddered.
            private get;
            set;
        }
        #endregion

        #region 间隔数量
        /// <summary>
        /// 间隔数量
        /// </summary>
        public int TileInterval
        {
            // Total number of price levels per limit item, counting the original; 1 or less adds
            // no extra levels.
            private get;
            set;
        }
        #endregion

        #region 间隔价格
        /// <summary>
        /// 间隔价格
        /// </summary>
        public int TileTicks
        {
            // Step between ladder levels, in units of the symbol's OrderPriceUnit; buys step
            // downward and sells step upward.
            private get;
            set;
        }
        #endregion

        #region 核按钮下单模式
        /// <summary>
        ///  核按钮下单模式
        /// </summary>
        public TouchedPriceOrderMode TouchedPriceMode
        {
            // Read by GetTouchedPriceOrder when a trigger fires, not when it is stored, so a
            // change also applies to triggers that are already waiting.
            private get;
            set;
        }
        #endregion

        #region 核按钮委托请求返回的事件
        /// <summary>
        /// 核按钮委托请求返回的事件
        /// </summary>
        public event EventHandler<OnTouchedOrderDeleteEventArgs> OnTouchedOrderDeleteEvent;
        #endregion

        #region 核按钮价格偏移量
        /// <summary>
        /// 核按钮价格偏移量
        /// </summary>
        public int TouchedOrderTicks
        {
            // Tick offset for limit-mode triggered orders: a buy is priced this many
            // OrderPriceUnit steps below its stored price and a sell the same number above; the
            // value is also copied onto the trigger for the confirmation.
            private get;
            set;
        }
        #endregion
        #endregion

        #region 价格变化委托处理函数
        /// <summary>
        /// 设置代理
        /// </summary>
        private void SetProxy()
        {
            // Drops any earlier subscription first, so quotes from a previous instrument cannot
            // reach IsTouchedPrice.
            Proxy.UnSubscribeAll();

            if (Symbol != null)
            {
                // Init and Update share one handler, so the first snapshot is checked against the
                // triggers just like later ticks.
                Proxy.Init = SP_Update;
                Proxy.Update = SP_Update;
                // The subscription is asynchronous, so the first price check can arrive after
                // SetSymbol has returned.
                Proxy.SubscribeAsync(Symbol);
            }
        }

        /// <summary>
        /// 更新现价
        /// </summary>
        /// <param name="sender">SubscribeProxy实例</param>
        /// <param name="e">参数</param>
        void SP_Update(object sender, UpdateEventArgs e)
        {
            // The proxy passes the updated symbol as sender; only its KnockPrice is used.
            Update(sender as SymbolBase);
        }

        /// <summary>
        /// 更新方法
        /// </summary>
        /// <param name="symbol"></param>
        void Update(SymbolBase symbol)
        {
            // The boolean returned by IsTouchedPrice is discarded; triggers fire through the
            // method's side effects.
            IsTouchedPrice((ExDouble)symbol.KnockPrice);
        }
        #endregion

        #region 成员
        /// <summary>
        /// 买触发价格字典
        /// </summary>
        readonly Dictionary<ExDouble, TouchedPriceInfo> BuyPriceInfoDic = new Dictionary<ExDouble, TouchedPriceInfo>();

        /// <summary>
        /// 卖触发价格字典
        /// </summary>
        readonly Dictionary<ExDouble, TouchedPriceInfo> SellPriceInfoDic = new Dictionary<ExDouble, TouchedPriceInfo>();

        /// <summary>
        /// symbol
        /// </summary>
        private SymbolBase Symbol;

        /// <summary>
        /// 代理
        /// </summary>
        SubscribeProxy Proxy;
        #endregion

        #region 公共方法

        #region 设置symbol
        /// <summary>
        /// 设置symbol
        /// </summary>
        /// <param name="symbol"></param>
        public void SetSymbol(SymbolBase symbol)
        {
            // Null is rejected here; Reset is the way to clear the symbol.
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            // Clears the previous instrument's triggers and subscription before switching, so a
            // stored trigger price is never compared with another instrument's quotes.
            DeleteTouchedPriceOrder();

            // This assignment must come after DeleteTouchedPriceOrder, because that call also sets
            // Symbol to null.
            Symbol = symbol;

            // Subscribes to the new symbol's price updates.
            SetProxy();
        }
        #endregion

        #region 删除全部计划单
        /// <summary>
        /// 删除全部计划单
        /// </summary>
        public void Reset()
        {
            // Unsubscribes and empties both trigger dictionaries; no delete event is raised for
            // the triggers cleared this way.
            DeleteTouchedPriceOrder();

            Symbol = null;
        }
        #endregion

        #region 是否有核按钮
        /// <summary>
        /// 是否有核按钮
        /// </summary>
        /// <returns></returns>
        public bool ContainsTouchedPriceOrder()
        {
            // True while any trigger waits on either side, including one whose dispatch is still
            // pending.
            return BuyPriceInfoDic.Any() || SellPriceInfoDic.Any();
        }
        #endregion

        #region 委托下单

        #region 一般委托
        /// <summary>
        /// 委托下单
        /// </summary>
        /// <param name="input">OrderInput</param>
        public void SentGeneralOrder(OrderInput input)
        {
            // Laddering runs before SentOrder, so when auto-split is also on, each ladder level is
            // split separately. It reads the current Symbol's tick, so SetSymbol must have run
            // first.
            if (IsTilePriceOrder)
            {
                input.OrderList = OrderTilePrice(input.OrderList, Symbol.OrderPriceUnit);
            }
            // Uses SentOrder's defaults, which means the standard confirmation when it is enabled;
            // the result is ignored here.
            SentOrder(input);
        }
        #endregion

        #region 核按钮委托

        #region 设置核按钮委托触发
        /// <summary>
        /// 设置核按钮委托触发
        /// </summary>
        /// <param name="price">价格</param>
        /// <param name="input">OrderInput</param>
        /// <param name="bs">BuySell类型</param>
        public void SetTouchedPriceOrder(ExDouble price, OrderInput input, NorraBex.BuySell bs)
        {
            // Keeps one trigger per side and price: a new price stores the given input, and a
            // repeated price merges by quantity instead of adding a second entry.
            if (bs == NorraBex.BuySell.Buy)
            {
                if (!BuyPriceInfoDic.ContainsKey(price))
                {
                    // For a new price, TouchedPriceInfo wraps the price together with the input.
                    TouchedPriceInfo info = new TouchedPriceInfo(price, input);
                    BuyPriceInfoDic.Add(price, info);
                }
                else
                {
                    // For an existing price, each incoming item's quantity is added to every
                    // stored item. For example, stored items of 10 and 20 with incoming items of 5
                    // and 3 become 18 and 28. No other field of the new input is kept.
                    if (input != null && input.OrderList != null)
                    {
                        foreach (OrderItem item in input.OrderList)
                        {
                            if (item != null)
                            {
                                AddTouchedPriceOrderQty(price, item.OrderQty, bs);
                            }
                        }
                    }
                }
            }
            else
            {
                if (!SellPriceInfoDic.ContainsKey(price))
                {
                    TouchedPriceInfo info = new TouchedPriceInfo(price, input);
                    SellPriceInfoDic.Add(price, info);
                }
                else
                {
                    if (input != null && input.OrderList != null)
                    {
                        foreach (OrderItem item in input.OrderList)
                        {
                            if (item != null)
                            {
                                AddTouchedPriceOrderQty(price, item.OrderQty, bs);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 增加核按钮委托数量
        /// <summary>
        /// 增加核按钮委托数量
        /// </summary>
        /// <param name="price"></param>
        /// <param name="orderqty"></param>
        /// <param name="bs"></param>
        public void AddTouchedPriceOrderQty(ExDouble price, long orderqty, NorraBex.BuySell bs)
        {
            if (bs == NorraBex.BuySell.Buy)
            {
                // An unknown price, or a missing input or order list, is ignored silently.
                // Otherwise the same quantity is added to every stored item at that price.
                if (BuyPriceInfoDic.ContainsKey(price) && BuyPriceInfoDic[price] != null && BuyPriceInfoDic[price].Input != null && BuyPriceInfoDic[price].Input.OrderList != null)
                {
                    foreach (OrderItem item in BuyPriceInfoDic[price].Input.OrderList)
                    {
                        item.OrderQty += orderqty;
                    }
                }
            }
            else
            {
                if (SellPriceInfoDic.ContainsKey(price) && SellPriceInfoDic[price] != null && SellPriceInfoDic[price].Input != null && SellPriceInfoDic[price].Input.OrderList != null)
                {
                    foreach (OrderItem item in SellPriceInfoDic[price].Input.OrderList)
                    {
                        item.OrderQty += orderqty;
                    }
                }
            }
        }
        #endregion

        #region 删除指定核按钮委托下单
        /// <summary>
        /// 删除指定核按钮委托下单
        /// </summary>
        /// <param name="price"></param>
        /// <param name="bs"></param>
        public void RemoveTouchedPriceOrderByPrice(ExDouble price, NorraBex.BuySell bs)
        {
            if (bs == NorraBex.BuySell.Buy)
            {
                // The delete event fires only when a trigger was actually removed, so listeners
                // never get deletes for prices that were not stored.
                if (BuyPriceInfoDic.ContainsKey(price))
                {
                    BuyPriceInfoDic.Remove(price);
                    OnTouchedOrderDelete(bs, price);
                }
            }
            else
            {
                if (SellPriceInfoDic.ContainsKey(price))
                {
                    SellPriceInfoDic.Remove(price);
                    OnTouchedOrderDelete(bs, price);
                }
            }
        }
        #endregion

        #region 删除全部核按钮买委托下单
        /// <summary>
        /// 删除全部核按钮买委托下单
        /// </summary>
        public void RemoveAllBuyTouchedPrice()
        {
            // The keys are copied before Clear so each event can name a removed price; the events
            // fire after the dictionary is already empty.
            List<ExDouble> klist = BuyPriceInfoDic.Keys.ToList();
            BuyPriceInfoDic.Clear();
            foreach (ExDouble key in klist)
            {
                OnTouchedOrderDelete(NorraBex.BuySell.Buy, key);
            }
        }
        #endregion

        #region 删除全部核按钮卖委托下单
        /// <summary>
        /// 删除全部核按钮卖委托下单
        /// </summary>
        public void RemoveAllSellTouchedPrice()
        {
            // Sell-side counterpart of RemoveAllBuyTouchedPrice, in the same copy, clear, then
            // notify order.
            List<ExDouble> klist = SellPriceInfoDic.Keys.ToList();
            SellPriceInfoDic.Clear();
            foreach (ExDouble key in klist)
            {
                OnTouchedOrderDelete(NorraBex.BuySell.Sell, key);
            }
        }
        #endregion
        #endregion

        #region 按价撤单
        /// <summary>
        /// 按价撤单
        /// </summary>
        /// <param name="price"></param>
        /// <param name="bs"></param>
        /// <param name="orderlist"></param>
        public void RevocationOrderByPrice(ExDouble price, NorraBex.BuySell bs, List<OrderRecordBase> orderlist)
        {
            // A null list does nothing. Otherwise the matching records are collected and the list,
            // which may be empty, is passed to WithdrawOrder in one call.
            if (orderlist != null)
            {
                List<OrderRecordBase> item = new List<OrderRecordBase>();
                char orderbstype;
                // Order records mark their side with the characters 'B' and 'S', so the enum side
                // is mapped to those characters first.
                if (bs == NorraBex.BuySell.Buy)
                {
                    orderbstype = 'B';
                }
                else
                {
                    orderbstype = 'S';
                }
                foreach (OrderRecordBase order in orderlist)
                {
                    // A record matches only if its price equals the given ExDouble exactly, its
                    // side matches, and IsCanWithdraw accepts it.
                    if (order.IsCanWithdraw(true) && order.OrderPrice == price && order.BSType == orderbstype)
                    {
                        item.Add(order);
                    }
                }
                // All four withdraw helpers pass Timeout.Short and true to WithdrawOrder.
                TradeCenter.TraCenter.WithdrawOrder(item, Timeout.Short, true);
            }
        }
        #endregion

        #region 撤销全部买委托
        /// <summary>
        /// 撤销全部买委托
        /// </summary>
        /// <param name="orderlist"></param>
        public void RevocationBuyOrders(List<OrderRecordBase> orderlist)
        {
            if (orderlist != null)
            {
                List<OrderRecordBase> item = new List<OrderRecordBase>();
                foreach (OrderRecordBase order in orderlist)
                {
                    // Collects only buy-side records that IsCanWithdraw accepts.
                    if (order.IsCanWithdraw(true) && order.BSType == 'B')
                    {
                        item.Add(order);
                    }
                }
                TradeCenter.TraCenter.WithdrawOrder(item, Timeout.Short, true);
            }
        }
        #endregion

        #region 撤销全部卖委托
        /// <summary>
        /// 撤销全部卖委托
        /// </summary>
        /// <param name="orderlist"></param>
        public void RevocationSellOrders(List<OrderRecordBase> orderlist)
        {
            if (orderlist != null)
            {
                List<OrderRecordBase> item = new List<OrderRecordBase>();
                foreach (OrderRecordBase order in orderlist)
                {
                    if (order.IsCanWithdraw(false) && order.BSType == 'S')
                    {
                        item.Add(order);
                    }
                }
                TradeCenter.TraCenter.WithdrawOrder(item, Timeout.Short, true);
            }
        }
        #endregion

        #region 撤销全部买卖委托
        /// <summary>
        /// 撤销全部买卖委托
        /// </summary>
        /// <param name="orderlist"></param>
        public void RevocationAllOrders(List<OrderRecordBase> orderlist)
        {
            if (orderlist != null)
            {
                List<OrderRecordBase> item = new List<OrderRecordBase>();
                foreach (OrderRecordBase order in orderlist)
                {
                    // No side is checked here, so every record that IsCanWithdraw accepts is
                    // withdrawn.
                    if (order.IsCanWithdraw(true))
                    {
                        item.Add(order);
                    }
                }
                TradeCenter.TraCenter.WithdrawOrder(item, Timeout.Short, true);
            }
        }
        #endregion
        #endregion

        #region 删除全部跟踪价格信息
        /// <summary>
        /// 删除全部跟踪价格信息
        /// </summary>
        public void DeleteTouchedPriceOrder()
        {
            // Unsubscribes before clearing, so no quote update runs against the emptied state.
            // Symbol becomes null, so SetSymbol is needed again before triggers or general orders
            // work, and no delete events are raised.
            Proxy.UnSubscribeAll();
            Symbol = null;
            BuyPriceInfoDic.Clear();
            SellPriceInfoDic.Clear();
        }
        #endregion

        #region 资源回收
        /// <summary>
        /// 资源回收
        /// </summary>
        public void Dispose()
        {
            // The null check makes a second call to Dispose do nothing.
            if (Proxy != null)
            {
                Proxy.Dispose();
                Proxy = null;
            }
        }
        #endregion
        #endregion

        #region 私有方法

        #region 自动拆分

        #region 委托拆分
        /// <summary>
        /// 委托拆分
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private List<OrderItem> OrderSplit(List<OrderItem> input)
        {
            // Returns a new list; an item that is null, or whose symbol QuotationCenter does not
            // return, is dropped instead of passed through.
            List<OrderItem> newinput = new List<OrderItem>();

            if (input != null && input.Count > 0)
            {
                foreach (OrderItem item in input)
                {
                    if (item != null)
                    {
                        // Symbols are looked up by the exchange id joined directly to the stock
                        // id.
                        SymbolBase temsymbol = QuotationCenter.QuotCenter.GetSymbol(item.ExchID + item.StkID);
                        if (temsymbol != null)
                        {
                            AccountInfo acct = AccountCenter.Instance.GetAccount(item.InternalAcctId);
                            // The usable position limits how much a sell can be split into;
                            // GetUsableQty returns 0 when no matching position is found.
                            long usableqty = GetUsableQty(item, temsymbol, acct);
                            if (SplitStrategy == 0)
                            {
                                int tempqty = GetAutoSplitQty(item.BSType, item.MktOrderFlag != ' ');
                                // A chunk size of zero means no positive lot is known or
                                // AutoSplitQty is 0, so the original item passes through
                                // unchanged.
                                if (tempqty <= 0)
                                {
                                    newinput.Add(item);
                                }
                                else
                                {
                                    // Buys, and sells whose quantity is below the usable position,
                                    // are split without capping; every other item goes to the
                                    // capped branch below.
                                    if (item.BSType == 'B' || item.OrderQty < usableqty)
                                    {
                                        if (item.OrderQty > tempqty)
                                        {
                                            // Fixed chunks: OrderQty 2500 with a chunk of 1000
                                            // gives i = 0, 1000 and 2000, and child quantities
                                            // 1000, 1000 and 500.
                                            for (int i = 0; i < item.OrderQty; i += tempqty)
                                            {
                                                OrderItem newitem = CopyItem(item);
                                                newitem.OrderQty = item.OrderQty - i > tempqty ? tempqty : item.OrderQty - i;
                                                if (newitem.OrderQty > 0)
                                                {
                                                    newinput.Add(newitem);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // When the quantity is not above one chunk, the
                                            // original item is kept as it is; an item with a
                                            // quantity of zero or less is dropped.
                                            if (item.OrderQty > 0)
                                            {
                                                newinput.Add(item);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (item.OrderQty > tempqty)
                                        {
                                            for (int i = 0; i < item.OrderQty; i += tempqty)
                                            {
                                                // lastqty sums everything already in newinput, which
                                                // includes chunks added for earlier items of the
                                                // same input.
                                                long lastqty = newinput.Any() ? newinput.Sum(x => x.OrderQty) : 0;
                                                OrderItem newitem = CopyItem(item);
                                                newitem.OrderQty = item.OrderQty - i > tempqty ? tempqty : item.OrderQty - i;
                                                // For stocks, each chunk is trimmed so the running
                                                // total stays within usableqty. Example: usable
                                                // 1500, 2500 split into chunks of 1000 gives 1000,
                                                // then 500, and the third chunk is trimmed to 0 and
                                                // skipped. Other symbol types are not trimmed.
                                                if (temsymbol.SymbolType == SymbolType.Stock)
                                                {
                                                    if (lastqty + newitem.OrderQty > usableqty)
                                                    {
                                                        newitem.OrderQty = usableqty - lastqty;
                                                    }
                                                }
                                                if (newitem.OrderQty > 0)
                                                {
                                                    newinput.Add(newitem);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            OrderItem newitem = CopyItem(item);
                                            // A single stock sell is capped at the usable
                                            // quantity; for stock symbols whose TradeType is "A0",
                                            // it is then passed to
                                            // OrderQtyHelper.AdjustSellOrderQty with the current
                                            // Symbol's lot.
                                            if (temsymbol.SymbolType == SymbolType.Stock)
                                            {
                                                if (newitem.OrderQty > usableqty)
                                                {
                                                    newitem.OrderQty = usableqty;
                                                }
                                            }
                                            if (temsymbol.SymbolType == SymbolType.Stock && temsymbol.TradeType == "A0")
                                            {
                                                newitem.OrderQty = OrderQtyHelper.AdjustSellOrderQty(newitem.OrderQty, usableqty, Symbol.LowBuyQtyLimit);
                                            }
                                            newinput.Add(newitem);
                                        }
                                    }
                                }
                            }
                            else if (SplitStrategy == 1)
                            {
                                // Strategy 1 takes both the minimum chunk and the lot for the
                                // current Symbol; a minimum of 0, meaning no positive lot is
                                // known, passes the item through unchanged.
                                Tuple<int, int> minqtyandlowqty = GetRandomSplitMinQtyAndLowQty(item.BSType, item.MktOrderFlag != ' ');
                                int minqty = minqtyandlowqty.Item1;
                                int lowqty = minqtyandlowqty.Item2;
                                if (minqty <= 0)
                                {
                                    newinput.Add(item);
                                }
                                else
                                {
                                    long maxqty = 0;
                                    // Type 0 uses RandomSplitMaxQty as an absolute quantity; type
                                    // 1 reads it as a percentage, for example 30 with OrderQty
                                    // 1000 gives 300. Either result is capped at OrderQty.
                                    if (RandomSplitType == 0)
                                    {
                                        maxqty = RandomSplitMaxQty;
                                    }
                                    else
                                        if (RandomSplitType == 1)
                                        {
                                            maxqty = (long)((double)item.OrderQty * RandomSplitMaxQty / 100);
                                        }
                                    if (maxqty > item.OrderQty)
                                    {
                                        maxqty = item.OrderQty;
                                    }

                                    // The total is first rounded to a lot multiple by GetQty, for
                                    // example 1050 with a lot of 100 becomes 1000 and 1060 becomes
                                    // 1100. The chunks then add up to this rounded total, which
                                    // can be above or below OrderQty.
                                    List<long> tempqtylist = GetRandomSplitQty(GetQty(item.OrderQty, lowqty), minqty, maxqty, lowqty);
                                    // Buy chunks are taken as drawn, with no position cap.
                                    if (item.BSType == 'B')
                                    {
                                        if (tempqtylist.Count > 0)
                                        {
                                            foreach (long tempqty in tempqtylist)
                                            {
                                                OrderItem newitem = CopyItem(item);
                                                newitem.OrderQty = tempqty;
                                                if (newitem.OrderQty > 0)
                                                {
                                                    newinput.Add(newitem);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (item.OrderQty > 0)
                                            {
                                                newinput.Add(item);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (tempqtylist.Count > 0)
                                        {
                                            foreach (long tempqty in tempqtylist)
                                            {
                                                // Sell chunks use the same running-total cap against
                                                // usableqty as the fixed-size branch, and it applies
                                                // to stocks only.
                                                long lastqty = newinput.Any() ? newinput.Sum(x => x.OrderQty) : 0;
                                                OrderItem newitem = CopyItem(item);
                                                newitem.OrderQty = tempqty;
                                                if (temsymbol.SymbolType == SymbolType.Stock)
                                                {
                                                    if (lastqty + newitem.OrderQty > usableqty)
                                                    {
                                                        newitem.OrderQty = usableqty - lastqty;
                                                    }
                                                }
                                                if (newitem.OrderQty > 0)
                                                {
                                                    newinput.Add(newitem);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            OrderItem newitem = CopyItem(item);
                                            if (temsymbol.SymbolType == SymbolType.Stock && temsymbol.TradeType == "A0")
                                            {
                                                newitem.OrderQty = OrderQtyHelper.AdjustSellOrderQty(newitem.OrderQty, usableqty, Symbol.LowBuyQtyLimit);
                                            }
                                            newinput.Add(newitem);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return newinput;
        }
        #endregion

        #region 获取数量
        /// <summary>
        /// 获取数量
        /// </summary>
        /// <param name="item"></param>
        /// <param name="symbol"></param>
        /// <param name="acct"></param>
        /// <returns></returns>
        private long GetUsableQty(OrderItem item, SymbolBase symbol, AccountInfo acct)
        {
            // Returns the position quantity that a closing order may use, chosen by symbol type;
            // an unlisted type or a missing position record gives 0.
            long usablequty = 0;
            if (symbol.SymbolType == SymbolType.Future)
            {
                // A missing hedge flag defaults to SPEC, both for finding the main registration id
                // and for finding the position.
                F_HedgeFlag hedgeFlag = item.HedgeFlag == null ? F_HedgeFlag.SPEC : item.HedgeFlag;
                string regId = acct.GetMainRegIDByExchID(item.ExchID, hedgeFlag);
                // The account position is read as FAcctPosition to look up the buy/sell record by
                // code, exchange, registration id and hedge flag.
                FBSPositionRecord futurerecord = (acct.Position as FAcctPosition).GetFutureBSRecord(symbol.Code, symbol.ExchID, regId, hedgeFlag);
                if (futurerecord != null)
                {
                    usablequty = GetFutureUsableQtyByOCFlag(item, futurerecord);
                }
            }
            else if (symbol.SymbolType == SymbolType.Stock)
            {
                // The stock position is matched on exchange id joined to stock id; the first match
                // is used.
                var record = acct.Position.Positions.FirstOrDefault(x => x.ExchID + x.StkID == item.ExchID + item.StkID) as SPositionRecord;
                if (record != null)
                {
                    usablequty = record.UsableQty;
                }
            }
            else if (symbol.SymbolType == SymbolType.IGroup)
            {
                F_HedgeFlag tempHedgeFlag = item.HedgeFlag == null ? F_HedgeFlag.SPEC : item.HedgeFlag;
                OBSPositionRecord optionRecord = null;
                // For options, the lookup depends on whether the account holds option-style or
                // futures-style positions. Both lookups take code and exchange from the manager's
                // Symbol field, not from the symbol argument.
                if (acct.Position is OAcctPosition)
                {
                    var mainRegIdArrary = acct.GetMainRegIDByExchID(item.ExchID, null);
                    // The option-style lookup passes a null hedge flag when getting registration
                    // ids and the literal "SPEC" when getting the record.
                    optionRecord = (acct.Position as OAcctPosition).GetOptionBSRecord(Symbol.ExchID, Symbol.Code, mainRegIdArrary, item.OptionUsedAssureFlag, "SPEC");
                }
                else if (acct.Position is FAcctPosition)
                {
                    var regId = acct.GetMainRegIDByExchID(item.ExchID, tempHedgeFlag);
                    optionRecord = (acct.Position as FAcctPosition).GetOptionBSRecord(Symbol.Code, Symbol.ExchID, regId, tempHedgeFlag);
                }
                if (optionRecord != null)
                {
                    usablequty = GetOptionUsableQtyByOCFlag(item, optionRecord);
                }
            }
            return usablequty;
        }
        #endregion

        #region 根据期货OCFlag取可用数量
        /// <summary>
        /// 根据期货OCFlag取可用数量
        /// </summary>
        /// <param name="item"></param>
        /// <param name="bsPosition"></param>
        /// <returns></returns>
        private long GetFutureUsableQtyByOCFlag(OrderItem item, FBSPositionRecord bsPosition)
        {
            // Only closing orders ('C') get a usable quantity: a closing buy draws on the sell
            // position and a closing sell on the buy position, while opening orders get 0.
            long qty = 0;
            if (item.BSType == 'B' && item.OCFlag == 'C')
            {
                qty = bsPosition.FSPositionRecord.UsableQty;
            }
            if (item.BSType == 'S' && item.OCFlag == 'C')
            {
                qty = bsPosition.FBPositionRecord.UsableQty;
            }
            return qty;
        }
        #endregion

        #region 根据期权OCFlag取可用数量
        /// <summary>
        /// 根据期权OCFlag取可用数量
        /// </summary>
        /// <param name="item"></param>
        /// <param name="bsPosition"></param>
        /// <returns></returns>
        private long GetOptionUsableQtyByOCFlag(OrderItem item, OBSPositionRecord bsPosition)
        {
            long qty = 0;
            if (item.BSType == 'B' && item.OCFlag == 'C')
            {
                // Same rule as for futures; a missing side record counts as 0 instead of being
                // dereferenced.
                qty = bsPosition.OSPositionRecord == null ? 0 : bsPosition.OSPositionRecord.UsableQty;
            }
            if (item.BSType == 'S' && item.OCFlag == 'C')
            {
                qty = bsPosition.OBPositionRecord == null ? 0 : bsPosition.OBPositionRecord.UsableQty;
            }
            return qty;
        }
        #endregion

        #region 获取自动拆分数量
        /// <summary>
        /// 获取自动拆分数量
        /// </summary>
        /// <returns></returns>
        private int GetAutoSplitQty(char bstype, bool ismktorder)
        {
            // Rounds AutoSplitQty down to a lot multiple, where stocks use LowBuyQtyLimit and
            // futures or options use the minimum market or limit order quantity. With a lot of
            // 100: 250 gives 200, 50 gives 100, 300 stays 300 and 0 stays 0. A lot of 0, or any
            // other symbol type, gives 0.
            long qty = 0;
            if (Symbol.SymbolType == SymbolType.Stock)
            {
                long lowqty = Symbol.LowBuyQtyLimit;
                if (lowqty > 0)
                {
                    if (AutoSplitQty == 0)
                    {
                        qty = 0;
                    }
                    else if (AutoSplitQty < lowqty)
                    {
                        qty = lowqty;
                    }
                    else if (AutoSplitQty % lowqty != 0)
                    {
                        qty = AutoSplitQty - AutoSplitQty % lowqty;
                    }
                    else
                    {
                        qty = AutoSplitQty;
                    }
                }
            }
            else if (Symbol.SymbolType == SymbolType.Future)
            {
                // The caller counts an item as a market order when its MktOrderFlag is not a
                // space, and that flag picks which minimum applies.
                int lowqty = ismktorder ? Symbol.MinMarketOrderQty : Symbol.MinLimitOrderQty;
                if (lowqty > 0)
                {
                    if (AutoSplitQty == 0)
                    {
                        qty = 0;
                    }
                    else if (AutoSplitQty < lowqty)
                    {
                        qty = lowqty;
                    }
                    else if (AutoSplitQty % lowqty != 0)
                    {
                        qty = AutoSplitQty - AutoSplitQty % lowqty;
                    }
                    else
                    {
                        qty = AutoSplitQty;
                    }
                }
            }
            else if (Symbol.SymbolType == SymbolType.IGroup)
            {
                int lowqty = ismktorder ? Symbol.MinMarketOrderQty : Symbol.MinLimitOrderQty;
                if (lowqty > 0)
                {
                    if (AutoSplitQty == 0)
                    {
                        qty = 0;
                    }
                    else if (AutoSplitQty < lowqty)
                    {
                        qty = lowqty;
                    }
                    else if (AutoSplitQty % lowqty != 0)
                    {
                        qty = AutoSplitQty - AutoSplitQty % lowqty;
                    }
                    else
                    {
                        qty = AutoSplitQty;
                    }
                }
            }
            return (int)qty;
        }
        #endregion

        #region 获取随机拆单最小数量
        /// <summary>
        /// 获取随机拆单最小数量
        /// </summary>
        /// <param name="bstype"></param>
        /// <param name="ismktorder"></param>
        /// <returns></returns>
        private Tuple<int, int> GetRandomSplitMinQtyAndLowQty(char bstype, bool ismktorder)
        {
            // Applies the same lot rounding to RandomSplitMinQty and also returns the lot. Unlike
            // auto split, a setting of 0 is raised to one lot, so 0 with a lot of 100 gives 100.
            long minqty = 0;
            long lowqty = 0;
            if (Symbol.SymbolType == SymbolType.Stock)
            {
                lowqty = Symbol.LowBuyQtyLimit;
                if (lowqty > 0)
                {
                    if (RandomSplitMinQty < lowqty)
                    {
                        minqty = lowqty;
                    }
                    else if (RandomSplitMinQty % lowqty != 0)
                    {
                        minqty = RandomSplitMinQty - RandomSplitMinQty % lowqty;
                    }
                    else
                    {
                        minqty = RandomSplitMinQty;
                    }
                }
            }
            else if (Symbol.SymbolType == SymbolType.Future)
            {
                lowqty = ismktorder ? Symbol.MinMarketOrderQty : Symbol.MinLimitOrderQty;
                if (lowqty > 0)
                {
                    if (RandomSplitMinQty < lowqty)
                    {
                        minqty = lowqty;
                    }
                    else if (RandomSplitMinQty % lowqty != 0)
                    {
                        minqty = RandomSplitMinQty - RandomSplitMinQty % lowqty;
                    }
                    else
                    {
                        minqty = RandomSplitMinQty;
                    }
                }
            }
            else if (Symbol.SymbolType == SymbolType.IGroup)
            {
                lowqty = ismktorder ? Symbol.MinMarketOrderQty : Symbol.MinLimitOrderQty;
                if (lowqty > 0)
                {
                    if (RandomSplitMinQty < lowqty)
                    {
                        minqty = lowqty;
                    }
                    else if (RandomSplitMinQty % lowqty != 0)
                    {
                        minqty = RandomSplitMinQty - RandomSplitMinQty % lowqty;
                    }
                    else
                    {
                        minqty = RandomSplitMinQty;
                    }
                }
            }
            // Item1 is the minimum chunk and Item2 the lot; both are 0 when no positive lot is
            // known.
            return new Tuple<int, int>((int)minqty, (int)lowqty);
        }
        #endregion

        #region 获取随机拆单数量
        /// <summary>
        /// 获取随机拆单数量
        /// </summary>
        /// <param name="origqty">总量</param>
        /// <param name="minqty">最小拆单数量，相当于底值</param>
        /// <param name="maxqty">最大拆单数量，相当于底值最大值</param>
        /// <param name="lowqty">低值</param>
        /// <returns></returns>
        private List<long> GetRandomSplitQty(long origqty, int minqty, long maxqty, int lowqty)
        {
            List<long> randomqty = new List<long>();
            // Without a positive minimum and a positive lot, the whole quantity becomes a single
            // chunk.
            if (minqty > 0 && lowqty > 0)
            {
                if (maxqty <= minqty)
                {
                    // When the maximum is not above the minimum, the chunks are fixed at minqty
                    // with a smaller remainder last, for example 1000 with a minimum of 300 gives
                    // 300, 300, 300 and 100.
                    if (origqty >= minqty)
                    {
                        while (origqty > 0)
                        {
                            long tempqty = 0;
                            if (origqty >= minqty)
                            {
                                tempqty = minqty;
                            }
                            else
                            {
                                tempqty = origqty;
                            }
                            randomqty.Add(tempqty);
                            origqty -= tempqty;
                        }
                    }
                    else
                    {
                        // A total below the minimum stays as a single chunk.
                        randomqty.Add(origqty);
                    }
                }
                else
                {
                    // A total below the maximum is not split.
                    if (origqty < maxqty)
                    {
                        randomqty.Add(origqty);
                    }
                    else
                    {
                        // The generator is seeded from the hash code of a newly created object.
                        Int64Random random = new Int64Random(new object().GetHashCode());
                        while (origqty > 0)
                        {
                            long temqty = 0;
                            // Each chunk is drawn between minqty and the smaller of maxqty and the
                            // remainder, then rounded by GetQty; once the remainder is at most
                            // minqty it is taken whole. Example: total 1000, min 200, max 500, lot
                            // 100; a draw of 347 gives 300, then 461 gives 500, then the remaining
                            // 200 is taken whole.
                            if (origqty <= minqty)
                            {
                                temqty = origqty;
                            }
                            else if (origqty < maxqty)
                            {
                                temqty = random.NextContainsMaxValue(minqty, origqty);
                                temqty = GetQty(temqty, lowqty);
                            }
                            else
                            {
                                temqty = random.NextContainsMaxValue(minqty, maxqty);
                                temqty = GetQty(temqty, lowqty);
                            }
                            randomqty.Add(temqty);
                            // The total, minqty and every rounded draw are lot multiples, so the
                            // remainder stays a lot multiple and never drops below zero.
                            origqty -= temqty;
                        }
                    }
                }
            }
            else
            {
                randomqty.Add(origqty);
            }
            return randomqty;
        }
        #endregion

        #region 根据最小拆单数量和低值计算拆单数量
        /// <summary>
        /// 根据最小拆单数量和低值计算拆单数量
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="lowqty"></param>
        /// <returns></returns>
        private long GetQty(long qty, int lowqty)
        {
            // Rounds to the nearest lot multiple, and an exact half rounds down: with a lot of
            // 100, 1050 gives 1000 and 1060 gives 1100. Zero or negative input gives one lot.
            // lowqty must be non-zero because of the modulo.
            long temqty = 0;
            if (qty > 0)
            {
                long remainder = qty % lowqty;
                if (remainder > 0)
                {
                    if (remainder * 2 > lowqty)
                    {
                        temqty = qty - remainder + lowqty;
                    }
                    else
                    {
                        temqty = qty - remainder;
                    }
                }
                else
                {
                    temqty = qty;
                }
            }
            else
            {
                temqty = lowqty;
            }
            return temqty;
        }
        #endregion

        #endregion

        #region 委托按分档价程下单
        /// <summary>
        /// 委托按分档价程下单
        /// </summary>
        /// <param name="inputItem"></param>
        /// <param name="tick"></param>
        /// <returns></returns>
        private List<OrderItem> OrderTilePrice(List<OrderItem> inputItem, double tick)
        {
            // Every original item is kept first; limit items then get up to TileInterval minus 1
            // extra copies at stepped prices, while market items get none.
            List<OrderItem> newinput = new List<OrderItem>();
            if (inputItem != null && inputItem.Count > 0)
            {
                foreach (OrderItem item in inputItem)
                {
                    if (item != null)
                    {
                        newinput.Add(item);
                        if (item.MktOrderFlag == ' ')
                        {
                            // The step is negative for buys and positive for sells. Example: a buy
                            // at 10.00, tick 0.01, TileTicks 2 and TileInterval 3 adds levels at
                            // 9.98 and 9.96.
                            ExDouble sigleTick = (ExDouble)(item.BSType == 'B' ? -tick : tick);
                            for (int i = 0; i < TileInterval - 1; i++)
                            {
                                ExDouble price = item.OrderPrice + (ExDouble)((i + 1) * TileTicks) * sigleTick;
                                // A level outside the symbol's MinOrderPrice to MaxOrderPrice
                                // range is skipped, so fewer copies than requested may be added.
                                if (price >= Symbol.MinOrderPrice && price <= Symbol.MaxOrderPrice)
                                {
                                    OrderItem newitem = CopyItem(item);
                                    newitem.OrderPrice = price;
                                    newinput.Add(newitem);
                                }
                            }
                        }
                    }
                }
            }
            return newinput;
        }
        #endregion

        #region 判断触发价格是否满足
        /// <summary>
        /// 判断触发价格是否满足
        /// </summary>
        /// <param name="nowprice"></param>
        /// <returns></returns>
        private bool IsTouchedPrice(ExDouble nowprice)
        {
            bool check = false;
            List<ExDouble> temkey1 = new List<ExDouble>();
            List<ExDouble> temkey2 = new List<ExDouble>();
            List<ExDouble> temkeys1 = null;
            List<ExDouble> temkeys2 = null;
            // The keys are copied under the dictionary's SyncRoot, so the loops below walk a
            // snapshot instead of the live collection.
            lock (((System.Collections.ICollection)BuyPriceInfoDic).SyncRoot)
            {
                temkeys1 = BuyPriceInfoDic.Keys.ToList();
            }
            lock (((System.Collections.ICollection)SellPriceInfoDic).SyncRoot)
            {
                temkeys2 = SellPriceInfoDic.Keys.ToList();
            }
            if (temkeys1 != null)
            {
                foreach (ExDouble key in temkeys1)
                {
                    // A buy trigger fires once the price has fallen to it or below: a trigger at
                    // 100 fires at 100 or 99.5 but not at 100.5.
                    if (nowprice <= key)
                    {
                        temkey1.Add(key);
                    }
                }
            }
            if (temkeys2 != null)
            {
                foreach (ExDouble key in temkeys2)
                {
                    // A sell trigger fires once the price has risen to it or above.
                    if (nowprice >= key)
                    {
                        temkey2.Add(key);
                    }
                }
            }

            foreach (ExDouble key in temkey1)
            {
                TouchedPriceInfo info = null;
                lock (((System.Collections.ICollection)BuyPriceInfoDic).SyncRoot)
                {
                    info = BuyPriceInfoDic[key];
                }
                if (info != null)
                {
                    // Checking and setting IsPending under a lock on the info stops later ticks
                    // from dispatching the same trigger again while its earlier dispatch,
                    // including any confirmation, is still running.
                    lock (info)
                    {
                        if (!info.IsPending)
                        {
                            info.IsPending = true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // The order is built now, from this tick's price and the current settings, not
                    // when the dispatcher later runs the send.
                    OrderInput input = GetTouchedPriceOrder(info, nowprice);
                    // The key is copied into a local so the closure keeps this iteration's key.
                    ExDouble tempkey = key;
                    // Confirmation context: the symbol, the comparison text, the trigger price,
                    // and the mode and tick offset that GetTouchedPriceOrder has just written onto
                    // the info.
                    Tuple<SymbolBase, string, double, TouchedPriceOrderMode, int> tupleinfo = new Tuple<SymbolBase, string, double, TouchedPriceOrderMode, int>(Symbol, "<=", (double)info.price, info.Mode,info.TouchedOrderTicks);
                    // The send is queued with BeginInvoke, so this method returns without waiting
                    // for the send or the confirmation.
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            var result = SentOrder(input, false, false, true, tupleinfo);
                            // The trigger is removed when the confirmation result asks for deletion
                            // or the user declines to keep monitoring (Cancel). Otherwise it stays
                            // armed and is released in finally.
                            if (result == ConfirmResult.SentAndDelete || result == ConfirmResult.NotSentAndDelete || result == ConfirmResult.Cancel)
                            {
                                BuyPriceInfoDic.Remove(tempkey);
                                OnTouchedOrderDelete(NorraBex.BuySell.Buy, tempkey);
                            }
                        }
                        finally
                        {
                            // Pending is cleared only if the trigger still exists, so a kept
                            // trigger can fire again on a later tick.
                            if (BuyPriceInfoDic.ContainsKey(tempkey))
                            {
                                BuyPriceInfoDic[tempkey].IsPending = false;
                            }
                        }
                    }));
                }
            }

            // Sell-side counterpart of the buy loop, passing ">=" as the comparison text in the
            // confirmation context.
            foreach (ExDouble key in temkey2)
            {
                TouchedPriceInfo info = null;
                lock (((System.Collections.ICollection)SellPriceInfoDic).SyncRoot)
                {
                    info = SellPriceInfoDic[key];
                }
                if (info != null)
                {
                    lock (info)
                    {
                        if (!info.IsPending)
                        {
                            info.IsPending = true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    OrderInput input = GetTouchedPriceOrder(info, nowprice);
                    ExDouble tempkey = key;
                    Tuple<SymbolBase, string, double, TouchedPriceOrderMode, int> tupleinfo = new Tuple<SymbolBase, string, double, TouchedPriceOrderMode, int>(Symbol, ">=", (double)info.price, info.Mode, info.TouchedOrderTicks);
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                       {
                           try
                           {
                               var result = SentOrder(input, false, false, true, tupleinfo);
                               // Uses the same removal rule as the buy side, and the delete event
                               // follows the removal.
                               if (result == ConfirmResult.SentAndDelete || result == ConfirmResult.NotSentAndDelete || result == ConfirmResult.Cancel)
                               {
                                   SellPriceInfoDic.Remove(tempkey);
                                   OnTouchedOrderDelete(NorraBex.BuySell.Sell, tempkey);
                               }
                           }
                           finally
                           {
                               if (SellPriceInfoDic.ContainsKey(tempkey))
                               {
                                   SellPriceInfoDic[tempkey].IsPending = false;
                               }
                           }
                       }));
                }
            }

            return check;
        }
        #endregion

        #region 获取某个触价对象的委托
        /// <summary>
        /// 获取某个触价对象的委托
        /// </summary>
        /// <param name="info"></param>
        /// <param name="nowprice"></param>
        /// <returns></returns>
        private OrderInput GetTouchedPriceOrder(TouchedPriceInfo info, ExDouble nowprice)
        {
            // Builds a fresh OrderInput, so the stored trigger input is never sent itself. Market
            // mode prices every item at the current price; limit mode offsets each item's stored
            // price by TouchedOrderTicks.
            OrderInput input = new OrderInput() { OrderMode = info.Input.OrderMode };
            if (TouchedPriceMode == TouchedPriceOrderMode.MarketPriceOrder)//核按钮
            {
                // The mode is written onto the trigger so the confirmation context built
                // afterwards shows it.
                info.Mode = TouchedPriceOrderMode.MarketPriceOrder;
                foreach (OrderItem item in info.Input.OrderList)
                {
                    input.OrderList.Add(new OrderItem()
                    {
                        BSType = item.BSType,
                        ByPatchSerialNo = item.ByPatchSerialNo,
                        ExchID = item.ExchID,
                        HedgeFlag = item.HedgeFlag,
                        InternalAcctId = item.InternalAcctId,
                        MktOrderFlag = item.MktOrderFlag,
                        OCFlag = item.OCFlag,
                        OrderPrice = nowprice,
                        OrderQty = item.OrderQty,
                        OrderTypeFlag = item.OrderTypeFlag,
                        OrderTypeDetailFlag = item.OrderTypeDetailFlag,
                        RegID = item.RegID,
                        StkID = item.StkID
                    });
                }
            }
            else//限价
            {
                info.Mode = TouchedPriceOrderMode.LimitPriceOrder;
                // Example: a buy stored at 10.00 with OrderPriceUnit 0.01 and TouchedOrderTicks 3
                // is sent at 9.97, and a sell at 10.03.
                info.TouchedOrderTicks = TouchedOrderTicks;
                foreach (OrderItem item in info.Input.OrderList)
                {
                    input.OrderList.Add(new OrderItem()
                    {
                        BSType = item.BSType,
                        ByPatchSerialNo = item.ByPatchSerialNo,
                        ExchID = item.ExchID,
                        HedgeFlag = item.HedgeFlag,
                        InternalAcctId = item.InternalAcctId,
                        MktOrderFlag = item.MktOrderFlag,
                        OCFlag = item.OCFlag,
                        OrderPrice = item.BSType == 'B' ? item.OrderPrice - (ExDouble)(TouchedOrderTicks * Symbol.OrderPriceUnit) : item.OrderPrice + (ExDouble)(TouchedOrderTicks * Symbol.OrderPriceUnit),
                        OrderQty = item.OrderQty,
                        OrderTypeFlag = item.OrderTypeFlag,
                        OrderTypeDetailFlag = item.OrderTypeDetailFlag,
                        RegID = item.RegID,
                        StkID = item.StkID
                    });
                }
            }
            return input;
        }
        #endregion

        #region 委托
        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="input"></param>
        /// <param name="iswinshow"></param>
        /// <param name="iserrorshow"></param>
        /// <param name="istouch"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        private ConfirmResult SentOrder(OrderInput input, bool iswinshow = true, bool iserrorshow = true, bool istouch = false, Tuple<SymbolBase, string, double, TouchedPriceOrderMode, int> info = null)
        {
            // Splitting runs on the list before TrySplitOrder and before the confirmation, so the
            // confirmation receives the already split items.
            if (IsAutoSplit)
            {
                input.OrderList = OrderSplit(input.OrderList);
            }
            input.TrySplitOrder();
            // Without a confirmation interface, or with IsConfirm off, the order is sent at once
            // and SentAndDelete is returned, which makes a fired trigger be removed.
            if (ITradeConfirmation != null && IsConfirm)//判断是否需要二次确认
            {
                ConfirmResult result = ConfirmResult.NotSentNotDelete;
                // The confirmation is obtained synchronously through Dispatcher.Invoke. Triggered
                // orders use the touch variant with the context tuple, so info must not be null
                // when istouch is true.
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        result = istouch ? ITradeConfirmation.TouchOrderTradeConfirmation(input, info.Item1, info.Item2, info.Item3, info.Item4, info.Item5) : ITradeConfirmation.TradeConfirmation(input);
                    }));
                // NotSentNotDelete sends nothing; SentAndDelete and SentNotDelete both send, and
                // differ only in what the trigger caller does next. Any other result, such as
                // NotSentAndDelete or Cancel, sends nothing and is returned as it is.
                if (result == ConfirmResult.NotSentNotDelete)
                {
                    return result;
                }
                else if (result == ConfirmResult.SentAndDelete)
                {
                    TradeCenter.TraCenter.Order(input, Timeout.Short);
                    return result;
                }
                else if (result == ConfirmResult.SentNotDelete)
                {
                    TradeCenter.TraCenter.Order(input, Timeout.Short);
                    return result;
                }
                return result;
            }
            else//无需二次确认
            {
                TradeCenter.TraCenter.Order(input, Timeout.Short);
                return ConfirmResult.SentAndDelete;
            }
        }
        #endregion

        #region 拆分订单
        /// <summary>
        /// 拆分订单
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private OrderItem CopyItem(OrderItem item)
        {
            // Builds the copy used for split chunks and ladder levels; callers then overwrite its
            // OrderQty or OrderPrice.
            return new OrderItem()
            {
                InternalAcctId = item.InternalAcctId,
                BSType = item.BSType,
                ExchID = item.ExchID,
                MktOrderFlag = item.MktOrderFlag,
                OCFlag = item.OCFlag,
                OrderPrice = item.OrderPrice,
                OrderQty = item.OrderQty,
                RegID = item.RegID,
                StkID = item.StkID,
                OrderTypeFlag = item.OrderTypeFlag,
                F_MatchCondition = item.F_MatchCondition,
                OrderTypeDetailFlag = item.OrderTypeDetailFlag
            };
        }
        #endregion

        #region 核按钮委托删除时触发的事件
        /// <summary>
        /// 核按钮委托删除时触发的事件
        /// </summary>
        /// <param name="bs"></param>
        /// <param name="price"></param>
        void OnTouchedOrderDelete(NorraBex.BuySell bs, ExDouble price)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave it null.
            EventHandler<OnTouchedOrderDeleteEventArgs> handler = OnTouchedOrderDeleteEvent;
            if (handler != null)
            {
                handler(this, new OnTouchedOrderDeleteEventArgs(bs, price));
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
