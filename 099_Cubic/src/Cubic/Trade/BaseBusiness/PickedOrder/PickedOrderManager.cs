/*
 * Watches the last traded price of symbols and, when a price crosses a group's upper or lower
 * bound, places that group's order and drops the group. AddOrderGroup stores each group by code in
 * OrderGroupDic, lists the code under its symbol in Symbol2Condition, and opens a subscription
 * whose callbacks reach Update. Update copies the codes for the updated symbol, picks the groups
 * whose bound was crossed, marks each one pending under a lock on the group, and queues SentOrder
 * on the dispatcher. SentOrder may ask ITradeConfirmation first (after SetConfirm(true)), places
 * the order, removes the group and raises OnSentOrderEvent. The two dictionaries are locked
 * separately and also serve as their own lock objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cubic.GlobalInfo;
using QuadeRia.Common;
using Cubic.Quotation;
using Cubic.Connection;
using Cubic.Trade.ViewInterface;

namespace Cubic.Trade.BaseBusiness.PickedOrder
{
    /// <summary>
    /// 比较pickedprice的委托价格来决定是否发单 并将发单信息向外通知
    /// </summary>
    public class PickedOrderManager
    {
        /// <summary>
        /// 提示确认窗口提供者
        /// 对于比对价发单，只需发单前去到界面层提示用户确认发单，数据的逻辑处理还是按原来的来执行
        /// </summary>
        public IPickedOrderTradeConfirmation ITradeConfirmation;

        /// <summary>
        /// 比对条件 用来保存所有的比对信息用的
        /// </summary>
        private Dictionary<int, PickedOrderGroup> OrderGroupDic;

        /// <summary>
        /// 品种订阅的比价条件
        /// </summary>
        private Dictionary<SymbolBase, List<int>> Symbol2Condition;

        /// <summary>
        /// 与平台一致，用于判断是否符合最大下单量或单手下单量限制
        /// </summary>
        private bool IsConfirm = false;

        /// <summary>
        /// 用来刷新界面调用的事件
        /// </summary>
        public event EventHandler<PickedOrderEventArgs> OnSentOrderEvent;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PickedOrderManager()
        {
            // OrderGroupDic maps a group code to its group, and Symbol2Condition maps a symbol to
            // the codes watching it; removal must keep both in step.
            this.OrderGroupDic = new Dictionary<int, PickedOrderGroup>();
            this.Symbol2Condition = new Dictionary<SymbolBase, List<int>>();
        }

        /// <summary>
        /// 增加比较价格信息集合 一次可增加多个
        /// </summary>
        /// <param name="groups">要增加的价格集合</param>
        public void AddOrderGroup(IEnumerable<PickedOrderGroup> groups)
        {
            if (groups == null)
            {
                return;
            }

            foreach (var group in groups)
            {
                this.AddOrderGroup(group);
            }
        }

        /// <summary>
        /// 增加单个比较的价格信息 设置退订
        /// </summary>
        /// <param name="group">增加的价格信息</param>
        public void AddOrderGroup(PickedOrderGroup group)
        {
            if (group != null)
            {
                lock (this.OrderGroupDic)
                {
                    // Dictionary.Add throws if the code is already stored, so adding an existing
                    // code fails before the symbol map or a subscription is touched.
                    this.OrderGroupDic.Add(group.Code, group);
                }
                lock (this.Symbol2Condition)
                {
                    if (Symbol2Condition.ContainsKey(group.Symbol))
                    {
                        // Removing before adding keeps each code at most once in a symbol's list.
                        Symbol2Condition[group.Symbol].Remove(group.Code);
                        Symbol2Condition[group.Symbol].Add(group.Code);
                    }
                    else
                    {
                        Symbol2Condition.Add(group.Symbol, new List<int> { group.Code });
                    }
                }
                // Each group opens its own subscription, even when another group already watches
                // the same symbol, so one symbol can feed Update through several proxies.
                group.Sp = this.SetProxy(group.Symbol);
            }
        }

        /// <summary>
        /// 判断是否存在指定的code的比较价格
        /// </summary>
        /// <param name="key">指定的code</param>
        /// <returns>是否存在</returns>
        public bool ContainsGroup(int key)
        {
            // This is false for an unknown code and for a group whose proxy is null or disposed;
            // the dictionary is read here without taking its lock.
            return this.OrderGroupDic.ContainsKey(key) && this.OrderGroupDic[key] != null && this.OrderGroupDic[key].Sp != null && !this.OrderGroupDic[key].Sp.IsDisposed;
        }

        /// <summary>
        /// 删除比较价格信息
        /// </summary>
        /// <param name="key">要删除的比较价格信息的code</param>
        public void RemoveGroupByCode(int key)
        {
            this.RemoveOrderGroupByCode(key);
        }

        /// <summary>
        /// 删除比较价格信息
        /// </summary>
        /// <param name="codes">要删除的比较价格信息的code集合</param>
        public void RemoveGroupByCode(IEnumerable<int> codes)
        {
            if (codes == null)
            {
                return;
            }

            foreach (var code in codes)
            {
                this.RemoveOrderGroupByCode(code);
            }
        }

        /// <summary>
        /// 删除比较价格信息
        /// </summary>
        /// <param name="group">要删除的比较价格信息</param>
        public void RemoveGroupByOrderGroup(PickedOrderGroup group)
        {
            this.RemoveOrderGroupByCode(group.Code);
        }

        /// <summary>
        /// 删除比较价格信息
        /// </summary>
        /// <param name="groups">要删除的比较价格信息</param>
        public void RemoveGroupByOrderGroup(IEnumerable<PickedOrderGroup> groups)
        {
            if (groups == null)
            {
                return;
            }

            foreach (var @group in groups)
            {
                if (@group != null)
                {
                    this.RemoveOrderGroupByCode(@group.Code);
                }
            }
        }

        /// <summary>
        /// 删除所有比较价格信息
        /// </summary>
        public void RemoveAllGroup()
        {
            // Subscriptions are disposed first while the groups are still reachable; then the
            // symbol map and the group map are cleared, each under its own lock.
            lock (this.OrderGroupDic)
            {
                foreach (var @group in this.OrderGroupDic.Values)
                {
                    if (@group != null && @group.Sp != null && !@group.Sp.IsDisposed)
                    {
                        @group.Sp.Dispose();
                        @group.Sp = null;
                    }
                }
            }

            lock (this.Symbol2Condition)
            {
                this.Symbol2Condition.Clear();
            }
            lock (this.OrderGroupDic)
            {
                this.OrderGroupDic.Clear();
            }
        }

        /// <summary>
        /// 关闭此类产生的所有链接
        /// </summary>
        public void Dispose()
        {
            this.RemoveAllGroup();
        }

        /// <summary>
        /// 设置是否进行单手最大下单量判断
        /// </summary>
        /// <param name="isconfirm">是否进行判断</param>
        public void SetConfirm(bool isconfirm)
        {
            this.IsConfirm = isconfirm;
        }

        /// <summary>
        /// 根据比价单code 移除行情退订并移除比价价格信息
        /// </summary>
        /// <param name="code">比价单code</param>
        private void RemoveOrderGroupByCode(int code)
        {
            // The group lock is released before the symbol lock is taken, so this method never
            // holds both at once.
            lock (this.OrderGroupDic)
            {
                if (this.OrderGroupDic.ContainsKey(code))
                {
                    if (OrderGroupDic[code] != null
                            && OrderGroupDic[code].Sp != null && !OrderGroupDic[code].Sp.IsDisposed)
                    {
                        OrderGroupDic[code].Sp.Dispose();
                        OrderGroupDic[code].Sp = null;
                    }
                    this.OrderGroupDic.Remove(code);
                }
            }
            lock (this.Symbol2Condition)
            {
                List<SymbolBase> removesymbols = new List<SymbolBase>();
                // Every symbol's list is scanned for the code. Symbols left with no codes are
                // collected and removed after the loop, because removing keys from a Dictionary
                // while enumerating it throws InvalidOperationException.
                foreach (SymbolBase s in this.Symbol2Condition.Keys)
                {
                    this.Symbol2Condition[s].Remove(code);
                    if (this.Symbol2Condition[s].Count == 0)
                    {
                        removesymbols.Add(s);
                    }
                }
                foreach (SymbolBase item in removesymbols)
                {
                    this.Symbol2Condition.Remove(item);
                }
            }
        }

        /// <summary>
        /// 发送订单
        /// </summary>
        /// <param name="code">比较价格信息的code</param>
        /// <param name="input">订单买卖信息</param>
        /// <param name="info">关于Symbol触发条件的详细</param>
        private void SentOrder(int code, OrderInput input, Tuple<SymbolBase, string, double> info)
        {
            // With a null input no order is placed, but the group is still removed and the event
            // still raised further down.
            OrderInput realinput = null;
            if (input != null)
            {
                realinput = input.ToRealOrderInput();
            }

            //对于比对价发单，只需发单前去到界面层提示用户确认发单，数据的逻辑处理还是按原来的来执行
            if (IsConfirm && ITradeConfirmation != null && realinput != null)
            {
                // Dispatcher.Invoke runs the prompt synchronously, so confirmResult holds the
                // user's choice by the time it is tested below.
                ConfirmResult confirmResult = ConfirmResult.NotSentNotDelete;

                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    confirmResult = ITradeConfirmation.TradeConfirmation(realinput, info.Item1, info.Item2, info.Item3);
                }));

                // Returning here skips the removal, so the group stays registered; the finally
                // block in Update then clears IsPending, and a later price update can trigger it
                // again.
                if(confirmResult == ConfirmResult.NotSentNotDelete)
                {
                    return;
                }
                else if (confirmResult == ConfirmResult.SentAndDelete)
                {
                    TradeCenter.TraCenter.Order(realinput, Timeout.Short);
                }
                else if (confirmResult == ConfirmResult.NotSentAndDelete || confirmResult == ConfirmResult.Cancel)
                {
                    // Neither of these results sends the order. The group is removed and the event
                    // is raised below.
                }
            }
            else if (realinput != null)
            {
                TradeCenter.TraCenter.Order(realinput, Timeout.Short);
            }

            // Removal disposes the group's subscription, so it receives no further updates.
            this.RemoveOrderGroupByCode(code);

            if (this.OnSentOrderEvent != null)
            {
                // The event carries the input as stored in the group rather than the converted
                // realinput, together with the bound that was crossed.
                this.OnSentOrderEvent(this, new PickedOrderEventArgs(code, info.Item3, input));
            }
        }

        /// <summary>
        /// 开启行情订阅
        /// </summary>
        /// <param name="sb">需要订阅行情的品种</param>
        /// <returns>行情订阅代理</returns>
        private SubscribeProxy SetProxy(SymbolBase sb)
        {
            // Only the KnockPrice field is requested, and every update is routed through SP_Update
            // into Update.
            SubscribeProxy proxy = new SubscribeProxy(SubscribeFields);
            proxy.Update = SP_Update;
            proxy.SubscribeAsync(sb, null, 0);
            return proxy;
        }

        /// <summary>
        /// 行情Update方法
        /// </summary>
        /// <param name="sender">品种</param>
        /// <param name="e">行情更新参数</param>
        private void SP_Update(object sender, UpdateEventArgs e)
        {
            this.Update(sender as SymbolBase);
        }

        /// <summary>
        /// 行情更新判断是否符合发单条件方法
        /// </summary>
        /// <param name="symbol">行情更新品种</param>
        private void Update(SymbolBase symbol)
        {
            // Updates are ignored while the last price or the total traded quantity is zero.
            if (symbol == null || symbol.KnockPrice.Equals(0) || symbol.TotalKnockQty.Equals(0))
            {
                return;
            }

            List<int> list = null;
            // The list is copied under the lock, so removals on the UI thread cannot change it
            // while it is read afterwards.
            lock (this.Symbol2Condition)
            {
                if (!this.Symbol2Condition.TryGetValue(symbol, out list))
                {
                    return;
                }
                if (list != null)
                {
                    list = new List<int>(list);
                }
            }

            if (list == null)
            {
                return;
            }
            // Maps each triggered code to the symbol, the comparison text and the crossed bound;
            // SentOrder passes these on to the confirmation prompt.
            Dictionary<int, Tuple<SymbolBase, string, double>> OrderList = new Dictionary<int, Tuple<SymbolBase, string, double>>();
            foreach (var id in list)
            {
                PickedOrderGroup @group = null;
                lock (this.OrderGroupDic)
                {
                    if (!this.OrderGroupDic.TryGetValue(id, out group))
                    {
                        continue;
                    }
                }

                // This unlocked IsPending read only filters early; the decisive check is made
                // again under the group lock below.
                if (group != null && !group.IsPending)
                {
                    // Example: with Price1 = 105 and Price2 = 95, a last price of 106 records ">="
                    // with 105, 94 records "<=" with 95, and 100 records nothing. The upper bound
                    // is tested first, so it wins whenever both conditions hold.
                    if (symbol.KnockPrice >= group.Price1)
                    {
                        OrderList.Add(id, new Tuple<SymbolBase, string, double>(symbol, ">=", group.Price1));
                    }
                    else if (symbol.KnockPrice <= group.Price2)
                    {
                        OrderList.Add(id, new Tuple<SymbolBase, string, double>(symbol, "<=", group.Price2));
                    }
                }
            }

            foreach (var id in OrderList.Keys)
            {
                PickedOrderGroup orderGroup = null;
                lock (this.OrderGroupDic)
                {
                    if (!this.OrderGroupDic.TryGetValue(id, out orderGroup))
                    {
                        continue;
                    }
                }

                if (orderGroup != null)
                {
                    OrderInput inputcode = null;

                    // Locking the group makes the check and the setting of IsPending one step, so
                    // two updates racing from different proxies cannot both take the same group.
                    lock (orderGroup)
                    {
                        if (!orderGroup.IsPending)
                        {
                            orderGroup.IsPending = true;
                            // The stored bound in the tuple tells which side was crossed: matching
                            // Price1 selects Input1, any other value selects Input2.
                            if (orderGroup.Price1 == OrderList[id].Item3)
                            {
                                inputcode = orderGroup.Input1;
                            }
                            else
                            {
                                inputcode = orderGroup.Input2;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // The loop variable is copied into a local that the queued delegate captures.
                    var tmpid = id;

                    // BeginInvoke queues the work and returns at once, so Update does not wait;
                    // the order and the IsPending reset run later on the dispatcher thread.
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            this.SentOrder(tmpid, inputcode, OrderList[tmpid]);
                        }
                        finally
                        {
                            // After a normal send the group has already been removed, so this
                            // reset only reaches groups that SentOrder kept; the map is read here
                            // without its lock.
                            if (this.OrderGroupDic.ContainsKey(tmpid))
                            {
                                this.OrderGroupDic[tmpid].IsPending = false;
                            }
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// 行情订阅的字段
        /// </summary>
        private static SymbolField[] SubscribeFields = 
        {
            SymbolField.KnockPrice    //成价
        };
    }
}
