/*
 * Keeps a process-wide list of user-defined combo contracts that mirrors the trade server's basket
 * list, and offers create, modify and delete calls that send basket requests and then update that
 * list. The static constructor starts a load that queries the server and pairs each basket with a
 * combo symbol and index symbol the quotation center already knows. A failed load is retried by
 * later EnsureCombosLoaded calls. Each successful change reloads the quotation center's combo
 * symbols and raises OnComboSymbolsChanged with 'A', 'U' or 'D'. Adds, removes and clears of the
 * shared list lock its SyncRoot.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cubic;
using Cubic.GlobalInfo;
using Protocol;
using Cubic.Connection;
using QuadeRia.Common.Helpers;

namespace Cubic.Quotation
{
    public class CustomComboSymbol : INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by EnsureCombosLoaded. It stays false after a load with no reply, so the next
        /// call queries the server again.
        /// </summary>
        static bool CombosLoaded = false;

        /// <summary>
        /// Serializes loads so that callers racing on the first load send one query between them.
        /// </summary>
        static object loadCombosSyncObj = new object();
        #region 组合相关

        /// <summary>
        /// 用户服务器及本地缓存组合合约的数量
        /// </summary>
        public static int ComboCreatationLimit = 3;

        /// <summary>
        /// 从服务器查询已有的组合
        /// </summary>
        /// <returns></returns>
        static bool LoadCombos()
        {
            var req = new QRYBasketListREQ();
            req.AuthCode = Cubic.GlobalInfo.GlobalContext.UserContext.AuthCode;
            req.SumFlag = '1';
            QRYBasketListANS ans = null;

            try
            {
                // Request exceptions are logged and swallowed here. That leaves ans null, the
                // method returns false, and the load counts as not done.
                ans = ConnectionHelper.Request<QRYBasketListANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, req, Timeout.Short);
            }
            catch (System.Exception err)
            {
                LogHelper.LogDebugMsg("查询组合信息失败：{0}", err.Message);
            }

            if (ans != null)
            {
                // The server's limit replaces the default of 3 before the list is rebuilt.
                ComboCreatationLimit = ans.ComboCreatationLimit;
                lock (((ICollection)MyCustomComboSymbols).SyncRoot)
                {
                    // The list is cleared only after a reply has arrived, so a failed query leaves
                    // its previous contents in place.
                    MyCustomComboSymbols.Clear();
                }

                //处理返回结果
                if (ans.BasketInfoGroup != null)
                {
                    foreach (var item in ans.BasketInfoGroup)
                    {
                        // A basket is kept only if the quotation center has a combo whose
                        // ServerCode equals the BasketId and can resolve the index symbol from
                        // exchange id plus index id. Other baskets are dropped without notice.
                        var combo = QuotationCenter.QuotCenter.ComboSymbols.FirstOrDefault(x => x.ServerCode == item.BasketId);
                        var indexsymbol = QuotationCenter.QuotCenter.GetSymbol(item.IndexExchId + item.IndexID);
                        if (combo != null && indexsymbol != null)
                        {
                            var newitem = new CustomComboSymbol(item.BasketId, item.BasketCustomID, combo, indexsymbol);
                            newitem.ContractTimes = item.ContractTimes;
                            newitem.Name = item.BasketCustomName;

                            if (item.BasketList2Group != null)
                            {
                                foreach (var member in item.BasketList2Group)
                                {
                                    // Members whose symbol cannot be resolved are skipped, so a
                                    // combo can hold fewer items than the server lists.
                                    var symbol = QuotationCenter.QuotCenter.GetSymbol(member.StkExchID + member.StkID);
                                    if (symbol != null)
                                    {
                                        newitem.Items.Add(new ComboSymbolItem() { Symbol = symbol, ExecuteQty = member.ExecuteQty, Weight = member.WeightRate });
                                    }
                                }
                            }
                            lock (((ICollection)MyCustomComboSymbols).SyncRoot)
                            {
                                MyCustomComboSymbols.Add(newitem);
                            }
                        }
                    }
                }
                // Returns true even when no basket matched, so an empty reply still marks the
                // combos as loaded.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 自定义组合合约列表
        /// </summary>
        public static ReadOnlyCollection<CustomComboSymbol> CustomComboSymbols
        {
            get
            {
                
                // AsReadOnly wraps the live list rather than copying it, so the returned
                // collection shows later adds and removes.
                lock (((ICollection)MyCustomComboSymbols).SyncRoot)
                    return MyCustomComboSymbols.AsReadOnly();
            }
        }

        /// <summary>
        /// 确保组合已经加载
        /// </summary>
        /// <returns></returns>
        public static bool EnsureCombosLoaded()
        {
            // Double-checked: a fast path without the lock, then a second check inside it so only
            // one caller runs LoadCombos.
            if (CombosLoaded) return true;
            lock (loadCombosSyncObj)
            {
                if (CombosLoaded) return true;

                CombosLoaded = LoadCombos();
                return CombosLoaded;
            }
        }

        public static CustomComboSymbol AddCustomComboSymbol(string code, string name, int contracttimes, SymbolBase targetIndexSymbol, IEnumerable<ComboSymbolItem> items, out SETBasketListANS ans)
        {
            // The limit is checked against the local count before anything is sent. With a limit
            // of 3 and three combos held, a fourth attempt throws without contacting the server.
            if (MyCustomComboSymbols.Count() >= ComboCreatationLimit)
                throw new Exception(string.Format("组合数量已经达到上限({0})，不能创建组合", ComboCreatationLimit));
            
            var req = new SETBasketListREQ();
            req.BasketCustomID = code;
            req.BasketCustomName = name;
            req.ContractTimes = contracttimes;
            // With no index symbol the index fields stay unset, and the new local entry also gets
            // a null TargetIndexSymbol.
            if (targetIndexSymbol != null)
            {
                req.IndexID = targetIndexSymbol.Code;
                req.IndexExchId = targetIndexSymbol.ExchID;
            }
            // Flags as this file uses them: '0' for new baskets or entries, '1' for removals, '2'
            // for changes.
            req.UpdateFlag = '0';
            req.BasketDetailsGroup = new SETBasketListREQ.BasketDetails();
            if (items != null)
            {
                foreach (var item in items)
                {
                    // ExecuteQty is a long on the item but is sent as an int.
                    req.BasketDetailsGroup.Items.Add(
                        new SETBasketListREQ.BasketDetails.BasketDetailsItem()
                    {
                        StkExchID = item.Symbol.ExchID,
                        StkID = item.Symbol.Code,
                        ExecuteQty = (int)item.ExecuteQty,
                        UpdateFlag = '0'
                    });
                }
            }

            // Unlike LoadCombos, exceptions from this request reach the caller.
            ans = ConnectionHelper.Request<SETBasketListANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, req, Timeout.Long);

            if (ans != null && !ConnectionHelper.ResponseFailed(ans))
            {
                // The reload comes first so that GetSymbol can find the new basket id. If the id
                // still does not resolve to a ComboSymbol, the method throws even though the
                // server accepted the basket.
                QuotationCenter.QuotCenter.ReloadComboSymbols();

                var combo = QuotationCenter.QuotCenter.GetSymbol(ans.BasketId) as ComboSymbol;
                if (combo == null)
                    throw new Exception("加入组合成功，但是找不到新增的组合商品" + ans.BasketId);

                // The local entry holds the caller's ComboSymbolItem instances themselves, so
                // later changes to them show up in the combo.
                var newitem = new CustomComboSymbol(ans.BasketId, code, combo, targetIndexSymbol);
                newitem.Name = name;
                newitem.ContractTimes = contracttimes;
                if (items != null)
                {
                    foreach (var item in items)
                        newitem.Items.Add(item);
                }

                lock (((ICollection)MyCustomComboSymbols).SyncRoot)
                    MyCustomComboSymbols.Add(newitem);

                QuotationCenter.QuotCenter.OnComboSymbolsChanged('A', newitem);
                return newitem;
            }
            // A null reply or a failed reply both end up here as an exception.
            throw new Exception("加入组合没有收到合法的应答数据");
        }
        /// <summary>
        /// 修改一个自定义组合合约
        /// </summary>
        public static bool ModifyCustomComboSymbol(CustomComboSymbol olditem, string newname, int contracttimes, IEnumerable<ComboSymbolItem> items, out SETBasketListANS ans)
        {
            bool _result = false;
            ans = null;
            // Returns false without sending anything when olditem or items is null.
            if (olditem != null && items != null)
            {
                var req = new SETBasketListREQ();
                req.BasketId = olditem.ServerCode;
                req.BasketCustomID = olditem.Code;
                req.BasketCustomName = newname;
                req.ContractTimes = contracttimes;
                // The index fields are set only when olditem.TargetIndexSymbol is non-null.
                if (olditem.TargetIndexSymbol != null)
                {
                    req.IndexID = olditem.TargetIndexSymbol.Code;
                    req.IndexExchId = olditem.TargetIndexSymbol.ExchID;
                }
                // Only the differences between the old and new items go into the details. For
                // example, old {A,B} and new {B,C} send C with '0', A with '1', and B with '2'
                // only if its quantity changed.
                req.UpdateFlag = '2';
                req.BasketDetailsGroup = new SETBasketListREQ.BasketDetails();
                // Symbols are matched with ==, both here and in the removes and updates queries.
                var adds = items.Where((item) => !olditem.Items.Exists(bi => bi.Symbol == item.Symbol));
                if (adds != null)
                {
                    foreach (var item in adds)
                    {
                        req.BasketDetailsGroup.Items.Add(
                            new SETBasketListREQ.BasketDetails.BasketDetailsItem()
                            {
                                StkExchID = item.Symbol.ExchID,
                                StkID = item.Symbol.Code,
                                ExecuteQty = (int)item.ExecuteQty,
                                UpdateFlag = '0'
                            });
                    }
                }
                var removes = olditem.Items.Where((item) => !items.Any(bi => bi.Symbol == item.Symbol));
                if (removes != null)
                {
                    foreach (var item in removes)
                    {
                        req.BasketDetailsGroup.Items.Add(
                            new SETBasketListREQ.BasketDetails.BasketDetailsItem()
                            {
                                StkExchID = item.Symbol.ExchID,
                                StkID = item.Symbol.Code,
                                ExecuteQty = (int)item.ExecuteQty,
                                UpdateFlag = '1'
                            });
                    }
                }

                // Join pairs the old and new items that share a symbol. A change in Weight alone
                // is not sent, but it is still copied locally after success.
                var updates = olditem.Items.Join(items, x => x.Symbol, x => x.Symbol, (x, y) => new { OldItem = x, NewItem = y });
                if (updates != null)
                {
                    foreach (var item in updates)
                    {
                        if (item.OldItem.ExecuteQty != item.NewItem.ExecuteQty)
                        {
                            req.BasketDetailsGroup.Items.Add(
                                new SETBasketListREQ.BasketDetails.BasketDetailsItem()
                                {
                                    StkExchID = item.NewItem.Symbol.ExchID,
                                    StkID = item.NewItem.Symbol.Code,
                                    ExecuteQty = (int)item.NewItem.ExecuteQty,
                                    UpdateFlag = '2'
                                });
                        }
                    }
                }

                // adds, removes and updates are deferred queries, so they run again when
                // enumerated below. ToList takes a snapshot of each before Items is changed, which
                // avoids modifying the list while it is being enumerated.
                ans = ConnectionHelper.Request<SETBasketListANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, req, Timeout.Long);
                if (ans != null && !ConnectionHelper.ResponseFailed(ans))
                {
                    olditem.Name = newname;
                    olditem.ContractTimes = contracttimes;
                    if (removes != null)
                    {
                        // Removes go first. Removed items are absent from the new items, so the
                        // adds query gives the same result when it runs afterwards.
                        foreach (var item in removes.ToList())
                            olditem.Items.Remove(item);
                    }
                    if (adds != null)
                    {
                        foreach (var item in adds.ToList())
                            olditem.Items.Add(item);
                    }
                    if (updates != null)
                    {
                        // By now the update query also pairs each newly added item with itself, so
                        // those items just copy their own values.
                        foreach (var item in updates.ToList())
                        {
                            item.OldItem.ExecuteQty = item.NewItem.ExecuteQty;
                            item.OldItem.Weight = item.NewItem.Weight;
                        }
                    }

                    // Here the reload comes after the local update, whereas Add reloads before
                    // building its entry.
                    QuotationCenter.QuotCenter.ReloadComboSymbols();
                    QuotationCenter.QuotCenter.OnComboSymbolsChanged('U', olditem);
                    _result = true;
                }
            }
            return _result;
        }

        public static bool DeleteCustomComboSymbol(CustomComboSymbol deleteitem, out SETBasketListANS ans)
        {
            bool _result = false;
            ans = null;
            if (deleteitem != null)
            {
                var req = new SETBasketListREQ();
                req.BasketId = deleteitem.ServerCode;
                // Only ServerCode and flag '1' are sent, which targets the whole basket rather
                // than individual members.
                req.UpdateFlag = '1';
                ans = ConnectionHelper.Request<SETBasketListANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, req, Timeout.Long);
                if (ans != null && !ConnectionHelper.ResponseFailed(ans))
                {
                    QuotationCenter.QuotCenter.ReloadComboSymbols();
                    lock (((ICollection)MyCustomComboSymbols).SyncRoot)
                        MyCustomComboSymbols.Remove(deleteitem);
                    QuotationCenter.QuotCenter.OnComboSymbolsChanged('D', deleteitem);
                    _result = true;
                }
            }
            return _result;
        }
        #endregion


        /// <summary>
        /// Shared by every static method. Its initializer runs before the static constructor body,
        /// so the list exists when the constructor triggers the load.
        /// </summary>
        static List<CustomComboSymbol> MyCustomComboSymbols = new List<CustomComboSymbol>();
        string serverCode, code, name;
        ComboSymbol symbol;
        SymbolBase targetIndexSymbol;

        int contractTimes;

        /// <summary>
        /// Runs before the first use of the type, so the first access to any member blocks on a
        /// server query. If that query fails, loading is left to later EnsureCombosLoaded calls.
        /// </summary>
        static CustomComboSymbol()
        {
            EnsureCombosLoaded();
        }

        /// <summary>
        /// 任意并列组合，该类无须流水自动转换到客户端
        /// </summary>
        CustomComboSymbol(string servercode, string code, ComboSymbol combosymbol, SymbolBase targetindex)
        {
            // The constructor is private, so entries come only from LoadCombos and
            // AddCustomComboSymbol. Items starts empty and is filled by those callers.
            this.serverCode = servercode;
            this.code = code;
            this.symbol = combosymbol;
            this.targetIndexSymbol = targetindex;
            this.Items = new List<ComboSymbolItem>();
        }
        public string ServerCode
        {
            get { return serverCode; }
        }
        public string Code
        {
            get { return code; }
        }
        public string Name
        {
            get { return name; }
            private set { name = value; }
        }
        public ComboSymbol Symbol
        {
            get { return symbol; }
        }
        public SymbolBase TargetIndexSymbol
        {
            get { return targetIndexSymbol; }
        }
        public int ContractTimes
        {
            get {return contractTimes;}
            private set {contractTimes=value;}
        }

        /// <summary>
        /// Exposed as a mutable List that ModifyCustomComboSymbol edits in place after a successful
        /// reply.
        /// </summary>
        public List<ComboSymbolItem> Items { get; private set; }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds one member of a combo. Symbol and ExecuteQty are sent in basket requests, while Weight
    /// is only stored locally: LoadCombos fills it from WeightRate and ModifyCustomComboSymbol
    /// copies it.
    /// </summary>
    public class ComboSymbolItem : System.ComponentModel.INotifyPropertyChanged
    {
        SymbolBase symbol;
        long executeQty;
        double weight;

        public SymbolBase Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }
        public long ExecuteQty
        {
            get { return executeQty; }
            set { executeQty = value; }
        }
        public double Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
