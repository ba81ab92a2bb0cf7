/*
 * Gathers the order records of several accounts into one observable list, filtered by a
 * caller-supplied predicate, and keeps that list current. Add registers each account once and
 * subscribes to its change and clear events. It then copies the account's matching records, newest
 * first, on the dispatcher. Later change events insert, keep or remove single records, optionally
 * only for one batch number, and raise RecordChgEvent with 'A', 'U' or 'D'. Clear unsubscribes
 * every account and empties both lists, and Dispose also drops subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using QuadeRia.Common;

namespace Cubic.Trade.Tools
{
    /// <summary>
    /// 多账户委托汇总工具
    /// </summary>
    public class MultiAcctRecordTool
    {
        #region properties

        /// <summary>
        /// 批号
        /// </summary>
        public long? BatchSerialNo { get; set; }

        /// <summary>
        /// 账户id列表
        /// </summary>
        private List<AcctIDBase> AcctList;

        /// <summary>
        /// 委托记录列表
        /// </summary>
        public ObservableCollection<OrderRecordBase> RecordList { get; private set; }

        /// <summary>
        /// Decides which records belong in RecordList; it runs on the initial copy and on every
        /// change event, so a record that stops matching is removed.
        /// </summary>
        private readonly Func<OrderRecordBase, bool> QueryFunc;
        #endregion
        #region

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="func"></param>
        public MultiAcctRecordTool(Func<OrderRecordBase, bool> func)
        {
            // A null filter is rejected here because every later path calls it without a check.
            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            AcctList = new List<AcctIDBase>();
            RecordList = new RWObservableCollection<OrderRecordBase>();
            QueryFunc = func;
        }
        #endregion

        #region functions
        /// <summary>
        /// 添加账户
        /// </summary>
        /// <param name="internalacctid"></param>
        public void Add(long internalacctid)
        {
            // When GetAcctID returns null, the id is ignored without error.
            AcctIDBase AcctID = TradeCenter.TraCenter.GetAcctID(internalacctid);
            if (AcctID != null)
            {
                Add(AcctID);
            }
        }

        /// <summary>
        /// 添加账户
        /// </summary>
        /// <param name="acctIDs"></param>
        public void Add(IEnumerable<AcctIDBase> acctIDs)
        {
            // A null sequence is ignored; each item goes through Add(AcctIDBase), where repeated
            // accounts are dropped.
            if (acctIDs != null)
            {
                foreach (AcctIDBase item in acctIDs)
                {
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Backing delegate for RecordChgEvent; OnRecordChg raises it and Dispose sets it to null.
        /// </summary>
        private EventHandler<RecordChgEventArgs> _RecordChgEvent;
        public event EventHandler<RecordChgEventArgs> RecordChgEvent
        {
            add
            {
                // Combines the handler with the current delegate and publishes it with
                // CompareExchange, retrying if another thread changed the field meanwhile, so no
                // concurrent subscription is lost.
                EventHandler<RecordChgEventArgs> current = this._RecordChgEvent;
                EventHandler<RecordChgEventArgs> comparand;
                do
                {
                    comparand = current;
                    EventHandler<RecordChgEventArgs> withHandler = (EventHandler<RecordChgEventArgs>)Delegate.Combine(comparand, value);
                    current = Interlocked.CompareExchange<EventHandler<RecordChgEventArgs>>(ref this._RecordChgEvent, withHandler, comparand);
                }
                while (current != comparand);
            }
            remove
            {
                // Same retry loop as add, built on Delegate.Remove.
                EventHandler<RecordChgEventArgs> current = this._RecordChgEvent;
                EventHandler<RecordChgEventArgs> comparand;
                do
                {
                    comparand = current;
                    EventHandler<RecordChgEventArgs> withoutHandler = (EventHandler<RecordChgEventArgs>)Delegate.Remove(comparand, value);
                    current = Interlocked.CompareExchange<EventHandler<RecordChgEventArgs>>(ref this._RecordChgEvent, withoutHandler, comparand);
                }
                while (current != comparand);
            }
        }


        public void Add(AcctIDBase acctID)
        {
            if (AcctList.Contains(acctID))
            {
                //防止被多次添加，导致记录提示多次
                return;
            }

            //目的：当数据里面同个 acctID出现多次时候，只取一次
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    var List = new List<OrderRecordBase>();
                    // The subscriptions are made before the existing records are copied, so no
                    // record added in between is missed. Clear unsubscribes these same handlers.
                    acctID.RecordChgEvent += new EventHandler<RecordChgEventArgs>(acctID_RecordChgEvent);
                    acctID.RecordClearEvent += new EventHandler<RecordClearEventArgs>(acctID_RecordClearEvent);
                    // The account's list is read under its SyncRoot, so the snapshot shares a lock
                    // with other code that locks that root.
                    lock (((ICollection)acctID.RecordList).SyncRoot)
                    {
                        // Newest OrderTime first, the same order later changes keep by inserting
                        // at index 0.
                        List = acctID.RecordList.OrderByDescending(x => x.OrderTime).ToList();
                    }
                    foreach (OrderRecordBase item in List)
                    {
                        // The Contains check keeps a record that already came in through a change
                        // event from appearing twice.
                        if (QueryFunc(item) && !RecordList.Contains(item))
                        {
                            RecordList.Add(item);
                        }
                    }

                    // The account is listed only after its records are copied; Clear walks this
                    // list to unsubscribe.
                    AcctList.Add(acctID);
                }));
        }



        /// <summary>
        /// 账户委托清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void acctID_RecordClearEvent(object sender, RecordClearEventArgs e)
        {
            if (this.RecordList == null)
            {
                return;
            }

            // Matches are copied to a list first because removing from RecordList while
            // enumerating it would throw.
            var matching = RecordList.Where(x => x.AcctID == e.AcctId).ToList();
            foreach (var item in matching)
            {
                this.RecordList.Remove(item);
            }
        }


        /// <summary>
        /// 添加账号id
        /// </summary>
        /// <param name="acctIDs"></param>
        public void Add(IEnumerable<long> acctIDs)
        {
            // Each id goes through Add(long), so unknown ids are skipped and repeated accounts
            // dropped.
            if (acctIDs != null)
            {
                foreach (long item in acctIDs)
                {
                    Add(item);
                }
            }
        }

        /// <summary>
        /// 清空撤销
        /// </summary>
        public void Clear()
        {
            // Detaches the same handler methods Add attached, then empties records and accounts,
            // so Add can fill the tool again.
            foreach (AcctIDBase item in AcctList)
            {
                item.RecordChgEvent -= acctID_RecordChgEvent;
                item.RecordClearEvent -= acctID_RecordClearEvent;
            }

            RecordList.Clear();

            AcctList.Clear();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            Clear();
            // Unlike Clear, this also drops every subscriber of RecordChgEvent.
            this._RecordChgEvent = null;
        }

        #endregion

        void acctID_RecordChgEvent(object sender, RecordChgEventArgs e)
        {
            // With a batch number set, records from other batches are ignored before any
            // dispatcher work; without one, every record passes.
            if (this.BatchSerialNo != null &&
                this.BatchSerialNo.Value != e.Record.BatchSerialNo)
            {
                return;
            }

            // Stays 0 when RecordList is unchanged. It becomes 'A' when a record is added, 'U'
            // when a record is present and still matching, and 'D' when a record is removed for no
            // longer matching.
            char state = (char)0;

            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        if (QueryFunc(e.Record))
                        {
                            if (!RecordList.Contains(e.Record))
                            {
                                // New records go to the front, so the list stays newest first.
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
            if (state != (char)0)   //有时collection什么都没改变，但是外围也会收到
            {
                OnRecordChg(state, e.Record);                
            }
        }

        private void OnRecordChg(char state, OrderRecordBase record)
        {
            // The check and the invoke both read the field again, so another thread clearing it
            // between them could make Invoke run on null.
            if (_RecordChgEvent!=null)
            {
                // The argument carries the one-letter state and the record itself.
                RecordChgEventArgs e = new RecordChgEventArgs(state, record);
                this._RecordChgEvent.Invoke(this, e);
            }
        }
    }
}
