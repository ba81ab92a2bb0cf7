/*
 * Keeps a named group of symbols and mirrors every change to its list into a static map shared by
 * all groups, which records the groups that contain each symbol. When SymbolList raises
 * CollectionChanged, the handler updates that map and two flags on each affected symbol.
 * IsSelfStockFlag is set on add and cleared once the symbol belongs to no group. IsInAllGroupFlag
 * is true when the symbol's group count equals QuotationCenter.QuotCenter.SelfStock.Count. A Reset
 * event carries no old items, so each other event first copies the list into oldlist, and a later
 * Reset detaches the symbols in that copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Cubic.Quotation
{
    public class SelfStockGroup : System.ComponentModel.INotifyPropertyChanged
    {
        private string groupName;
        /// <summary>
        /// 自选股分组名
        /// </summary>
        public string GroupName
        {
            get { return groupName; }
            // The setter raises PropertyChanged on every assignment, even when the new name equals
            // the old one.
            set 
            {
                groupName = value ;
                NotifyPropertyChanged("GroupName");
            }
        }

        /// <summary>
        /// 自选股分组列表
        /// </summary>
        public ObservableCollection<SymbolBase> SymbolList
        {
            get {
                return symbolList;
            }
        }
        ObservableCollection<SymbolBase> symbolList = new ObservableCollection<SymbolBase>();

        //临时保存自选股code列表
        ObservableCollection<SymbolBase> oldlist = new ObservableCollection<SymbolBase>();

        /// <summary>
        /// Subscribing here, before any symbol is added, ensures every later change to SymbolList
        /// reaches the map and the flags.
        /// </summary>
        internal SelfStockGroup()
        {
            //初始化时进行订阅
            SymbolList.CollectionChanged += new NotifyCollectionChangedEventHandler(SymbolList_CollectionChanged);
        }

        //当分组内的股票列表发生变化时，维护其它参数
        void SymbolList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The collection already holds its new contents when the event fires, so oldlist holds
            // the state after the latest change. A Reset empties the list before raising the
            // event, so this copy is the only record of what it held.
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                //先保存旧列表
                oldlist.Clear();
                foreach (SymbolBase symbol in SymbolList)
                {
                    oldlist.Add(symbol);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                //增加
                if (e.NewItems == null)
                {
                    return;
                }

                foreach (Object newitem in e.NewItems)
                {
                    SymbolBase symbol = newitem as SymbolBase;
                    if (symbol != null)
                    {
                        symbol.IsSelfStockFlag = true;
                        ObservableCollection<SelfStockGroup> slist = GetSelfGroupList(symbol);
                        // Adding the same symbol to this group twice puts this group into the
                        // symbol's list twice, so the count tracks additions rather than distinct
                        // groups.
                        slist.Add(this);
                        SetIsInAllGroupFlag(symbol);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                //删除
                if (e.OldItems == null)
                {
                    return;
                }

                foreach (Object olditem in e.OldItems)
                {
                    SymbolBase symbol = olditem as SymbolBase;
                    if (symbol != null)
                    {
                        // An exception is logged and the loop goes on with the next removed item.
                        try
                        {
                            ObservableCollection<SelfStockGroup> slist = GetSelfGroupList(symbol);
                            slist.Remove(this);
                            // For example, a symbol in groups A and B keeps the flag after leaving
                            // A (count 1) and loses it after leaving B (count 0).
                            if (slist.Count == 0)
                            {
                                symbol.IsSelfStockFlag = false;
                            }
                            SetIsInAllGroupFlag(symbol);
                        }
                        catch (Exception er)
                        {
                            QuadeRia.Common.Helpers.LogHelper.LogErrMsg(er, "删除自选股Group失败，"); 
                        }
                      
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                //替换
                if ((e.OldItems == null) || (e.NewItems == null))
                {
                    return;
                }

                // Old items are detached before new ones are attached, so replacing a symbol with
                // itself leaves it in the group with the flag set.
                foreach (Object olditem in e.OldItems)
                {
                    SymbolBase symbol = olditem as SymbolBase;
                    if (symbol != null)
                    {
                        ObservableCollection<SelfStockGroup> slist = GetSelfGroupList(symbol);
                        slist.Remove(this);
                        if (slist.Count == 0)
                        {
                            symbol.IsSelfStockFlag = false;
                        }
                        SetIsInAllGroupFlag(symbol);
                    }
                }

                foreach (Object newitem in e.NewItems)
                {
                    SymbolBase symbol = newitem as SymbolBase;
                    if (symbol != null)
                    {
                        symbol.IsSelfStockFlag = true;
                        ObservableCollection<SelfStockGroup> slist = GetSelfGroupList(symbol);
                        slist.Add(this);
                        SetIsInAllGroupFlag(symbol);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // The loop uses the snapshot because the list is already empty and the event names
                // no old items.
                foreach (SymbolBase old in oldlist)
                {
                    ObservableCollection<SelfStockGroup> slist = GetSelfGroupList(old);
                    slist.Remove(this);
                    if (slist.Count == 0)
                    {
                        old.IsSelfStockFlag = false;
                    }
                    SetIsInAllGroupFlag(old);
                }
                // Clearing the snapshot means a second Reset in a row changes nothing.
                oldlist.Clear();

            }
            else if (e.Action == NotifyCollectionChangedAction.Move)
            {
                //移动（移动自选股内的证券）
                oldlist.Clear();
                try
                {
                    foreach (SymbolBase newsymbol in SymbolList)
                    {
                        oldlist.Add(newsymbol);
                    }
                    // The new order is passed on under the group's name; a failure here is logged
                    // and not rethrown.
                    SelfStockGroupHelper.MoveSelfStock(SymbolList, GroupName);
                }
                catch (Exception er)
                {
                    QuadeRia.Common.Helpers.LogHelper.LogErrMsg(er, "更新自选股Group内的证券代码顺序失败，");
                }
            }
        }

        #region PropertyNotifiedChanged --------------

        /// <summary>
        /// 当属性改变时，发生该事件
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// 通知属性改变
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(String info)
        {
            // Without a subscriber the event is null, and calling it would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        #endregion

        //改变证券的IsInAllGroupFlag标志
        internal static void SetIsInAllGroupFlag(SymbolBase symbol)
        {
            if (symbol == null)
            {
                return;
            }
            // For example, with 3 groups in SelfStock, a symbol found in all 3 gets true; a symbol
            // in 2 gets false.
            symbol.IsInAllGroupFlag = (QuotationCenter.QuotCenter.SelfStock.Count == GetSelfGroupList(symbol).Count);
        }

        //保存某个SymbolBase被哪个自选股分组包含
        static Dictionary<SymbolBase, ObservableCollection<SelfStockGroup>> SelfGroupList 
            = new Dictionary<SymbolBase,ObservableCollection<SelfStockGroup>>();

        /// <summary>
        /// A null symbol returns null. Any other symbol gets its existing list, or a new empty list
        /// that is stored first, so the same list object is returned on every later call.
        /// </summary>
        public static ObservableCollection<SelfStockGroup> GetSelfGroupList(SymbolBase symbol)
        {
            if (symbol == null)
            {
                return null;
            }
            ObservableCollection<SelfStockGroup> rt;
            if (!SelfGroupList.TryGetValue(symbol, out rt))
            {
                rt = new ObservableCollection<SelfStockGroup>();
                SelfGroupList[symbol] = rt;
            }
            return rt;

        }

    }

}
