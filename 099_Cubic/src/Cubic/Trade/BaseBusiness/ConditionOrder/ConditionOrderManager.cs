/*
 * Monitors condition orders by compiling each item's expression at runtime into a static method
 * and subscribing to its symbols' quotes, so that every update re-evaluates the conditions indexed
 * under that symbol. When a condition holds, the item is marked pending and may be shown to a
 * confirmation interface on the UI dispatcher. An order may then be queued on the thread pool, and
 * the item is removed or kept. ConditionItemDic holds items by code, and Symbol2Condition maps
 * each symbol to the codes watching it; AddCondition and RemoveConditionByCode keep the two in
 * step. Items with a "Time" clause are also re-evaluated by a one-second timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Reflection;
using System.Threading;
using Cubic.Quotation;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Trade.ViewInterface;
using QuadeRia.Common.Utils;

namespace Cubic.Trade.BaseBusiness.ConditionOrder
{
    public class ConditionOrderManager
    {
        /// <summary>
        /// Quote fields each subscription requests; an update delivered through SP_Update triggers
        /// re-evaluation.
        /// </summary>
        private static readonly SymbolField[] SubscribeFields = new SymbolField[]
        {
                SymbolField.SellPrice1,SymbolField.BuyPrice1,SymbolField.KnockPrice,
                SymbolField.Type,SymbolField.TradeStatus,
                SymbolField.TradingPhaseStatus,SymbolField.TradingPhaseStatus
        };

        /// <summary>
        /// Raised on a thread-pool thread after each triggered item is handled, including when the
        /// confirmation declines to send.
        /// </summary>
        public event EventHandler<ConditionOrderEventArgs> OnSentOrderEvent;


        /// <summary>
        /// Items by condition code; TryAdd keeps the first item stored for a code.
        /// </summary>
        ConcurrentDictionary<int, ConditionOrderItem> ConditionItemDic;
        /// <summary>
        /// Reverse index from symbol to codes. A code is listed under both symbols when the item
        /// has a target. The outer lock guards the dictionary, and each list's SyncRoot guards that
        /// list.
        /// </summary>
        private Dictionary<SymbolBase, List<int>> Symbol2Condition;

        /// <summary>
        /// Created by AddCondition when an item has a Time clause and no timer exists; it ticks
        /// into TimerProc every 1000 ms.
        /// </summary>
        Timer OrderTimer = null;
        /// <summary>
        /// Consulted only when IsConfirm is true. Otherwise the result stays SentAndDelete: the
        /// order is sent and the item removed.
        /// </summary>
        public IConditionOrderTradeConfirmation ITradeConfirmation = null;
        bool IsConfirm = false;


        public ConditionOrderManager()
        {
            ConditionItemDic = new ConcurrentDictionary<int, ConditionOrderItem>();
            Symbol2Condition = new Dictionary<SymbolBase, List<int>>();
        }

        /// <summary>
        /// 增加条件单
        /// </summary>
        public void AddCondition(ConditionOrderItem item)
        {
            // A null item is ignored.
            if (item == null)
                return;

            // The item is stored before compiling. If GetMethod throws, it stays registered with a
            // null Method, unindexed and unsubscribed, and Update skips it.
            ConditionItemDic.TryAdd(item.ConditionCode, item);
            // Throws with the compiler errors appended to the formula text.
            item.Method = GetMethod(item.ConditionString);
           
            lock (Symbol2Condition)
            {
            // Single-symbol items are indexed and subscribed under the source only, and dowork
            // receives null as targetSymbol.
            if (item.TargetSymbol == null)
            {
                if (Symbol2Condition.ContainsKey(item.SourceSymbol))
                {
                    lock (((ICollection)Symbol2Condition[item.SourceSymbol]).SyncRoot)
                    {
                        Symbol2Condition[item.SourceSymbol].Add(item.ConditionCode);
                    }
                }
                else
                {
                    Symbol2Condition.Add(item.SourceSymbol, new List<int>() { item.ConditionCode });
                }
                // Each item gets its own SubscribeProxy, even if another item already watches the
                // same symbol.
                item.Sp = SetProxy(new SymbolBase[] { item.SourceSymbol });
            }
            else
            {
                // With a target, the code is listed under both symbols so an update of either
                // re-evaluates it.
                if (Symbol2Condition.ContainsKey(item.SourceSymbol))
                {
                    lock (((ICollection)Symbol2Condition[item.SourceSymbol]).SyncRoot)
                    {
                        Symbol2Condition[item.SourceSymbol].Add(item.ConditionCode);
                    }
                }
                else
                {
                    Symbol2Condition.Add(item.SourceSymbol, new List<int>() { item.ConditionCode });
                }

                if (Symbol2Condition.ContainsKey(item.TargetSymbol))
                {
                    lock (((ICollection)Symbol2Condition[item.TargetSymbol]).SyncRoot)
                    {
                        Symbol2Condition[item.TargetSymbol].Add(item.ConditionCode);
                    }
                }
                else
                {
                    Symbol2Condition.Add(item.TargetSymbol, new List<int>() { item.ConditionCode });
                }
                item.Sp = SetProxy(new SymbolBase[] { item.SourceSymbol, item.TargetSymbol });
            }
            }
            // Only an item added while no timer exists starts one; later Time items share it.
            ConditionDetail _det = item.ConditionDetail.FirstOrDefault(p => p.PropertyName == "Time");
            if (_det != null && OrderTimer == null)
            {
                OrderTimer = new Timer(new TimerCallback(TimerProc));
                // First tick after 1 s, then every 1 s.
                OrderTimer.Change(1000, 1000);
            }
        }

        /// <summary>
        /// For each item with a Time clause, calls Update with byTime set, which evaluates the
        /// Time-clause codes under that item's source symbol. Exceptions are logged so the timer
        /// callback does not fail.
        /// </summary>
        void TimerProc(object state)
        {
            try
            {
                // Update also locks ConditionItemDic on this thread; Monitor is reentrant, so the
                // nested lock does not block.
                lock (ConditionItemDic)
                {
                    foreach (KeyValuePair<int, ConditionOrderItem> kvp in ConditionItemDic)
                    {
                        var item = kvp.Value;
                        ConditionDetail _det = item.ConditionDetail.FirstOrDefault(p => p.PropertyName == "Time");
                        if (_det != null)
                        {
                            Update(item.SourceSymbol, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("条件单定时器回调异常, {0}", ex.ToString());
            }
        }

        /// <summary>
        /// 批量增加条件单
        /// </summary>
        public void AddCondition(List<ConditionOrderItem> items)
        {
            // A null list is ignored; null entries are dropped by the single-item overload.
            if (items == null)
                return;
            foreach (var item in items)
            {
                AddCondition(item);
            }
        }
        /// <summary>
        /// 是否包含指定条件单
        /// </summary>
        public bool ContainsCondition(int key)
        {
            // True only for a registered item whose subscription is still live. Removal disposes
            // and clears Sp, so a removed code returns false.
            return ConditionItemDic.ContainsKey(key) && ConditionItemDic[key] != null && ConditionItemDic[key].Sp != null && !ConditionItemDic[key].Sp.IsDisposed;
        }

        /// <summary>
        /// 删除条件单
        /// </summary>
        public void RemoveCondition(int key)
        {
            RemoveConditionByCode(key);
        }

        /// <summary>
        /// 批量删除条件单
        /// </summary>
        public void RemoveCondition(IEnumerable<int> codes)
        {
            // A null sequence is ignored.
            if (codes == null)
                return;
            foreach (int code in codes)
            {
                RemoveConditionByCode(code);
            }
        }

        /// <summary>
        /// 删除条件单
        /// </summary>
        public void RemoveCondition(ConditionOrderItem item)
        {
            if (item != null)
                RemoveConditionByCode(item.ConditionCode);
        }

        /// <summary>
        /// 批量删除条件单
        /// </summary>
        public void RemoveCondition(List<ConditionOrderItem> items)
        {
            if (items == null)
                return;
            foreach (var item in items)
            {
                if (item != null)
                    RemoveConditionByCode(item.ConditionCode);
            }
        }
        /// <summary>
        /// Disposes each live subscription, then clears both maps and drops the timer reference.
        /// </summary>
        public void RemoveAllCondition()
        {
            foreach (ConditionOrderItem item in ConditionItemDic.Values)
            {
                if (item != null && item.Sp != null && !item.Sp.IsDisposed)
                {
                    item.Sp.Dispose();
                    item.Sp = null;
                }
            }
            ConditionItemDic.Clear();
            lock (Symbol2Condition)
            {
                Symbol2Condition.Clear();
            }
            if (OrderTimer != null)
                OrderTimer = null;
        }
        /// <summary>
        /// Chooses whether SentOrder asks ITradeConfirmation before acting.
        /// </summary>
        public void SetConfirm(bool isconfirm)
        {
            IsConfirm = isconfirm;
        }
        /// <summary>
        /// Same cleanup as RemoveAllCondition.
        /// </summary>
        public void Dispose()
        {
            RemoveAllCondition();
            if (OrderTimer != null)
                OrderTimer = null;
        }
        /// <summary>
        /// 根据ConditionCode删除条件单
        /// </summary>
        private void RemoveConditionByCode(int code)
        {
            // Disposes the item's subscription and removes it. Then strips the code from every
            // symbol list and drops symbols whose list becomes empty.
            if (ConditionItemDic.ContainsKey(code))
            {
                if (ConditionItemDic[code] != null && ConditionItemDic[code].Sp != null && !ConditionItemDic[code].Sp.IsDisposed)
                {
                    ConditionItemDic[code].Sp.Dispose();
                    ConditionItemDic[code].Sp = null;
                }
                ConditionOrderItem item;
                ConditionItemDic.TryRemove(code, out item);
            }

            // Empty symbols are collected first because the dictionary cannot be modified while
            // its keys are enumerated.
            List<SymbolBase> _removelist = new List<SymbolBase>();
            lock (Symbol2Condition)
            {
                foreach (SymbolBase sb in Symbol2Condition.Keys)
                {
                    lock (((ICollection)Symbol2Condition[sb]).SyncRoot)
                    {
                        Symbol2Condition[sb].Remove(code);
                        if (Symbol2Condition[sb].Count == 0)
                            _removelist.Add(sb);
                    }
                }
                foreach (SymbolBase sb in _removelist)
                {
                    Symbol2Condition.Remove(sb);
                }
            }

            // When no remaining item has a Time clause, the timer reference is dropped. The Count
            // check only short-circuits, since Any is false on an empty dictionary.
            if (ConditionItemDic.Count == 0 || !ConditionItemDic.Any(p => p.Value.ConditionDetail.FirstOrDefault(o => o.PropertyName == "Time") != null))
            {
                if (OrderTimer != null)
                    OrderTimer = null;
            }
        }

        /// <summary>
        /// Acts on a triggered item according to the confirmation result. SentAndDelete removes the
        /// item then sends, SentNotDelete sends and keeps it, NotSentAndDelete and Cancel only
        /// remove, and NotSentNotDelete does nothing. The event fires in every case.
        /// </summary>
        private void SentOrder(int code, ConditionOrderItem info)
        {
            OrderInput realinput = null;
            if (info.Input != null)
            {
                // A null Input leaves realinput null, and that null is still passed on to Order
                // and to the event.
                realinput = info.Input.ToRealOrderInput();
            }
            ConfirmResult orderresult = ConfirmResult.SentAndDelete;
            if (IsConfirm && ITradeConfirmation != null)
            {
                // Invoke blocks this thread until the confirmation returns, so orderresult is
                // settled before the branches below.
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    orderresult = this.ITradeConfirmation.TradeConfirmation(realinput, info.ConditionDetail, info);
                }));
            }
            if (orderresult != ConfirmResult.NotSentNotDelete)
            {
                if (orderresult == ConfirmResult.SentAndDelete)
                {
                    // Removal precedes queuing the order, so a later quote update cannot trigger
                    // the same item again.
                    RemoveConditionByCode(code);
                    ThreadPool.QueueUserWorkItem((x) =>
                    {
                        try
                        {
                            // Sent with the short timeout; a failure is only logged and is not
                            // reflected in the event's result.
                            TradeCenter.TraCenter.Order(realinput, Cubic.Connection.Timeout.Short);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("条件单下单异常 {0}", ex.ToString());
                        }
                    });
                }
                else if (orderresult == ConfirmResult.SentNotDelete)
                {
                    // The item stays registered. Update's finally clears IsPending, so it can fire
                    // again on the next true evaluation.
                    ThreadPool.QueueUserWorkItem((x) =>
                    {
                        try
                        {
                            TradeCenter.TraCenter.Order(realinput, Cubic.Connection.Timeout.Short);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("条件单下单异常 {0}", ex.ToString());
                        }
                    });
                }
                else if (orderresult == ConfirmResult.NotSentAndDelete || orderresult == ConfirmResult.Cancel)
                {
                    // Cancel is the answer "do not keep monitoring" (010 UCConditionOrderIF): nothing
                    // is sent and the condition is removed.
                    RemoveConditionByCode(code);
                }
            }
            //触发事件
            if (this.OnSentOrderEvent != null)
            {
                // Handlers run on a thread-pool thread, and their exceptions are logged.
                ThreadPool.QueueUserWorkItem((x) =>
                {
                    try
                    {
                        this.OnSentOrderEvent(this, new ConditionOrderEventArgs(code, realinput, orderresult));
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg("条件单下单后触发事件异常 {0}", ex.ToString());
                    }
                });
            }
        }


        /// <summary>
        /// Subscribes the given symbols to SubscribeFields with SP_Update as the callback;
        /// SubscribeAsync returns before any data is delivered.
        /// </summary>
        SubscribeProxy SetProxy(SymbolBase[] sb)
        {
            SubscribeProxy result = new SubscribeProxy(SubscribeFields);
            result.Update = SP_Update;
            result.SubscribeAsync(sb);
            return result;


        }

        /// <summary>
        /// The sender is taken as the updated symbol; a sender that is not a SymbolBase becomes
        /// null.
        /// </summary>
        private void SP_Update(object sender, UpdateEventArgs e)
        {
            Update(sender as SymbolBase, false);
        }
        /// <summary>
        /// Two phases: evaluate every code under the symbol while holding its list lock, then send
        /// the true ones outside that lock.
        /// </summary>
        private void Update(SymbolBase symbol, bool byTime)
        {
            List<int> _codelist = null;
            lock (Symbol2Condition)
            {
                // A symbol with no conditions ends the update.
                if (!Symbol2Condition.TryGetValue(symbol, out _codelist))
                {
                    return;
                }
            }

            if (_codelist == null)
                return;
            List<int> _sendlist = new List<int>();
            // Phase one only collects codes whose expression returned true; nothing is sent while
            // the list is locked.
            lock (((ICollection)_codelist).SyncRoot)
            {
                foreach (int code in _codelist)
                {
                    ConditionOrderItem info = null;
                    if (ConditionItemDic.ContainsKey(code))
                    {
                        info = ConditionItemDic[code];
                    }
                    // Skips removed items, items already being sent, items that failed to compile
                    // and codes already collected.
                    if (info != null
                        && !info.IsPending
                        && info.Method != null
                        && !_sendlist.Contains(code))
                    {
                        // Timer ticks evaluate only items with a Time clause, even if other codes
                        // share the symbol.
                        if (byTime)
                        {
                            if (!info.ConditionDetail.Any(p => p.PropertyName == "Time"))
                                continue;
                        }
                        try
                        {
                            // Calls dowork(source, target) and unboxes the result as bool. An
                            // exception from the expression is logged, and the code is treated as
                            // not met.
                            if ((bool)info.Method.Invoke(null, new object[] { info.SourceSymbol, info.TargetSymbol }))
                            {
                                _sendlist.Add(code);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("条件单条件计算异常 {0}", ex.ToString());
                        }
                    }
                }
            }
            // Phase two re-reads each item, because it may have been removed since evaluation.
            foreach (int code in _sendlist)
            {
                ConditionOrderItem _info = null;
                lock (ConditionItemDic)
                {
                    if (ConditionItemDic.ContainsKey(code))
                    {
                        _info = ConditionItemDic[code];
                    }
                }
                if (_info != null)
                {
                    // Test-and-set of IsPending under the item's lock lets only one caller, quote
                    // update or timer, send a given item at a time.
                    lock (_info)
                    {
                        if (_info.IsPending == false)
                        {
                            _info.IsPending = true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    int _chcode = code;
                    try
                    {
                        SentOrder(_chcode, _info);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg("条件下单异常 {0}", ex.Message);
                    }
                    finally
                    {
                        // Cleared only if the item is still registered. After SentAndDelete the
                        // item is gone and keeps IsPending true.
                        if (ConditionItemDic.ContainsKey(_chcode))
                        {
                            _info.IsPending = false;
                        }
                    }
                }
            }
        }

        #region func

        /// <summary>
        /// Compiles the wrapped formula into a new in-memory assembly on every call and returns its
        /// static dowork method. The assembly references System, the assembly of DependencyObject,
        /// and the trade, quotation and helper assemblies.
        /// </summary>
        MethodInfo GetMethod(string formula)
        {
            CSharpCodeProvider csCodeProvider = new CSharpCodeProvider();
            CompilerParameters cp = new CompilerParameters();

            cp.ReferencedAssemblies.Add("System.dll");
            cp.ReferencedAssemblies.Add(typeof(System.Windows.DependencyObject).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(TradeCenter).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(QuotationCenter).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(DateTimeHelper).Assembly.Location);

            cp.GenerateExecutable = false;
            cp.GenerateInMemory = true;
            CompilerResults cr = csCodeProvider.CompileAssemblyFromSource(
                cp, GenerateCodeBlocks(formula));
            // Any compiler message, warnings included, throws with the formula followed by each
            // error text.
            if (cr.Errors.Count > 0)
            {
                string info = formula + "\n";
                foreach (CompilerError err in cr.Errors)
                {
                    info += err.ErrorText + "\n";
                }
                throw new Exception(info);
            }
            // Type and method names must match those written by GenerateCodeBlocks.
            Type runType = cr.CompiledAssembly.GetType("Temp.Condition");
            MethodInfo mi = runType.GetMethod("dowork");

            return mi;
        }
        //拼接完整代码块
        private string GenerateCodeBlocks(string formula)
        {
            // Wraps the formula as the return expression of dowork(sourceSymbol, targetSymbol).
            // The formula must be one bool expression using those parameter names; a formula F
            // becomes "return F;".
            string s = "using System;"
                       + "using Cubic.Trade;"
                       + "using Cubic.Quotation;"
                       + "using QuadeRia.Common.Helpers;"
                       + "using QuadeRia.Common.Utils;"
                       + @"namespace Temp
                     {
    public static class Condition
    {
      public static bool dowork(SymbolBase sourceSymbol,SymbolBase targetSymbol=null)
                      {
                           return " + formula + ";" + @"
                      }
                 }
                     }";
            return s;

        }

        #endregion
    }
}
