/*
 * Keeps UI-facing record lists in step with trade accounts. RecordQueryTool follows one account:
 * Request drops any earlier subscription, hooks the account's record-change event and copies a
 * filtered, newest-first snapshot. After that it adds, keeps or removes each changed record
 * according to the filter and re-raises the change as 'A', 'U' or 'D'. UnusualKnockRecordTool
 * gathers records from the unusual-knock lists of many accounts, loading each account once and
 * prepending later arrivals that pass its filter. All list changes run through
 * CommonDispatcher.Dispatcher.Invoke, and snapshots are copied under the source list's SyncRoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Connection;
using NorraBex;
using QuadeRia.Common;
using QUABETRO;

namespace Cubic.Trade.Tools
{
    /// <summary>
    /// 记录查询工具
    /// 功能：查询加帐号上面的记录，并根据条件过滤，记录发生改变也会根据条件过滤，存放到RecordList中。
    /// </summary>
    public class RecordQueryTool
    {
        /// <summary>
        /// The filter decides membership in RecordList for the initial snapshot and for every later
        /// change; a null filter is rejected at once.
        /// </summary>
        public RecordQueryTool(Func<OrderRecordBase, bool> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException("func");
            }
            this.QueryFunc = func;
        }

        /// <summary>
        /// The account currently followed; it is null before the first Request and after Reset.
        /// </summary>
        AcctIDBase AcctID;

        readonly Func<OrderRecordBase, bool> QueryFunc;
        /// <summary>
        /// 资金账户上的记录
        /// </summary>
        public readonly ObservableCollection<OrderRecordBase> RecordList = new RWObservableCollection<OrderRecordBase>();
        public event EventHandler<RecordChgEventArgs> RecordChgEvent;

        /// <summary>
        /// 重置，解除订阅资金帐号的记录变更事件
        /// </summary>
        public void Reset()
        {
            if (this.AcctID != null)
            {
                this.AcctID.RecordChgEvent -= AcctID_RecordChgEvent;
            }
            this.AcctID = null;
            RecordList.Clear();
        }

        /// <summary>
        ///  查询资金帐号
        /// </summary>
        /// <param name="internalacctid"></param>
        public void Request(long internalacctid)
        {
            // The id is resolved through TradeCenter, and an unknown id makes GetAcctID throw
            // AcctIDException before any state here changes.
            this.Request(TradeCenter.TraCenter.GetAcctID(internalacctid));
        }

        /// <summary>
        /// 查询资金帐户
        /// </summary>
        /// <param name="acctid"></param>
        public void Request(AcctIDBase acctid)
        {
            // Reset runs first so the previous account's handler is removed and its records are
            // dropped before the new account is attached.
            this.Reset();
            this.AcctID = acctid;
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                List<OrderRecordBase> list;
                // The change handler is attached before the snapshot, so no record added in
                // between is missed.
                AcctID.RecordChgEvent += AcctID_RecordChgEvent;
                lock (((ICollection)AcctID.RecordList).SyncRoot)
                {
                    //根据下单时间排序，先下的在后面。
                    list = AcctID.RecordList.OrderByDescending(x => x.OrderTime).ToList();
                }
                foreach (var item in list)
                {
                    // The Contains check stops a record that the change handler already inserted
                    // from being added a second time.
                    if (QueryFunc(item) && !RecordList.Contains(item))
                    {
                        RecordList.Add(item);
                    }
                }
            }));
        }

        void AcctID_RecordChgEvent(object sender, RecordChgEventArgs e)
        {
            if (e.Record != null)
            {
                // This tool ignores pre-trade orders, so neither the list nor RecordChgEvent sees
                // them.
                if (e.Record.OrderMode == (int)OrderMode.PreTradeOrder)
                {
                    return;
                }
                // '\0' means no change. The dispatched action sets 'A' for a newly matching
                // record, 'U' for a listed record that still matches, and 'D' for a listed record
                // that no longer matches; a record that neither matches nor is listed leaves it
                // '\0'.
                char state = '\0';
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    if (QueryFunc(e.Record))
                    {
                        if (!RecordList.Contains(e.Record))
                        {
                            // Inserting at index 0 keeps the newest-first order of the snapshot.
                            RecordList.Insert(0, e.Record);
                            state = 'A';
                        }
                        else
                        {
                            state = 'U';
                        }
                    }
                    else
                    {
                        if (RecordList.Contains(e.Record))
                        {
                            RecordList.Remove(e.Record);
                            state = 'D';
                        }
                    }

                }));

                // state is read after Invoke returns, so the event is raised outside the
                // dispatched action and only for an actual change.
                if (state != '\0')
                {
                    OnRecordChg(state, e.Record);
                }
            }

        }
        /// <summary>
        /// 发生记录变更
        /// </summary>
        /// <param name="state"></param>
        /// <param name="record"></param>
        void OnRecordChg(char state, OrderRecordBase record)
        {
            if (RecordChgEvent != null)
            {
                RecordChgEvent(this, new RecordChgEventArgs(state, record));
            }
        }

        public void Dispose()
        {
            Reset();
            // All subscribers are dropped after Reset, so this tool raises no further events.
            RecordChgEvent = null;
        }

    }

    /// <summary>
    /// 查询异常成交数据的工具
    /// </summary>
    public class UnusualKnockRecordTool
    {
        readonly Func<OrderRecordBase, bool> QueryFunc;
        public List<AcctIDBase> AcctList { get; private set; }


        /// <summary>
        /// 资金账户上的记录
        /// </summary>
        public ObservableCollection<OrderRecordBase> RecordList { get; private set; }
        public event EventHandler<AddUnusualKnockRecordEventArgs> AddUnusualKnockRecordEvent;
        public UnusualKnockRecordTool(Func<OrderRecordBase, bool> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            AcctList = new List<AcctIDBase>();
            RecordList = new RWObservableCollection<OrderRecordBase>();
            this.QueryFunc = func;
        }

        public void Add(long internalacctid)
        {
            // As with RecordQueryTool, an unknown id makes GetAcctID throw AcctIDException rather
            // than return null.
            AcctIDBase a = TradeCenter.TraCenter.GetAcctID(internalacctid);
            if (a != null)
            {
                Add(a);
            }
        }

        public void Add(AcctIDBase acctID)
        {
            // An account already in AcctList is skipped, so it is not loaded or subscribed twice.
            if (AcctList.Contains(acctID))
            {
                return;
            }
            else
            {
                // The snapshot load and the subscription run together inside one dispatched
                // action; AcctList is updated only after Invoke returns.
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    FreshenData(acctID);
                    acctID.AddUnusualKnockRecordEvent += acctID_AddUnusualKnockRecordEvent;
                }));
                AcctList.Add(acctID);
            }
        }

        public void FreshenData(AcctIDBase acctId)
        {
            List<OrderRecordBase> list;
            // The list is copied and sorted by latest knock time, newest first, under the source
            // list's SyncRoot; filtering happens outside the lock.
            lock (((ICollection)acctId.UnusualKnockRecordList).SyncRoot)
            {
                //根据下单时间排序，先下的在后面。
                list = acctId.UnusualKnockRecordList.OrderByDescending(x => x.LastKnockTime).ToList();
            }
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    if (QueryFunc(item))
                    {
                        RecordList.Add(item);
                    }
                }
            }
        }

        public void Add(IEnumerable<AcctIDBase> acctIDs)
        {
            if (acctIDs != null)
            {
                foreach (var item in acctIDs)
                {
                    Add(item);
                }
            }
        }

        public void Add(IEnumerable<long> acctIDs)
        {
            if (acctIDs != null)
            {
                foreach (var item in acctIDs)
                {
                    Add(item);
                }
            }
        }

        public void Clear()
        {
            // Each account is unsubscribed before the lists are emptied, so no handler keeps
            // writing into the cleared RecordList.
            foreach (var item in AcctList)
            {
                item.AddUnusualKnockRecordEvent -= acctID_AddUnusualKnockRecordEvent;
            }
            RecordList.Clear();
            AcctList.Clear();
        }


        public void Dispose()
        {
            Clear();
            AddUnusualKnockRecordEvent = null;
        }

        void acctID_AddUnusualKnockRecordEvent(object sender, AddUnusualKnockRecordEventArgs e)
        {
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                if (QueryFunc(e.Record))
                {
                    RecordList.Insert(0, e.Record);
                }
            }));
            // The event is forwarded whether or not the record passed QueryFunc, so listeners can
            // see records that RecordList does not hold.
            if (AddUnusualKnockRecordEvent != null)
            {
                AddUnusualKnockRecordEvent(this, e);
            }
        }
    }
}
