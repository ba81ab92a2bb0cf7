/*
 * Keeps one account's in-memory lists of order records and of executions with no order behind
 * them, fed both by live account messages and by queries. The constructor subscribes to the
 * account's message event, and Dispose removes that subscription. Confirmations and executions are
 * merged into the lists by OrigSerialNo under sequenceNoLock, and change events are raised as
 * records are added or updated. Before each merge, the incoming sequence number is compared with
 * the highest one held. A gap starts a background range query whose items go through
 * SufficientOrderData. Subclasses build the records and supply the initial load and refresh
 * queries.
 */
namespace Cubic.Trade
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using Cubic.Account;
    using Cubic.Connection;
    using QuadeRia.Common;
    using QUABETRO;
    using static Cubic.Trade.TradeCenter;
    using QuadeRia.Common.Helpers;

    /// <summary>
    /// 账户编号之操作
    /// </summary>
    public abstract class AcctIDBase
    {
        #region 事件变量和事件串

        /// <summary>
        /// 当记录有变化时，触发此事件。
        /// </summary>
        public event EventHandler<RecordChgEventArgs> RecordChgEvent;

        /// <summary>
        /// 当记录有被清除时，触发此事件。
        /// </summary>
        public event EventHandler<RecordClearEventArgs> RecordClearEvent;

        /// <summary>
        /// 当添加了一个新的无委托成交记录时，触发此事件。
        /// </summary>
        public event EventHandler<AddUnusualKnockRecordEventArgs> AddUnusualKnockRecordEvent;

        #endregion

        #region 属性

        /// <summary>
        /// 账户信息。
        /// </summary>
        public AccountInfo Account { get; private set; }

        /// <summary>
        /// 委托流水列表。
        /// </summary>
        public ObservableCollection<OrderRecordBase> RecordList { get; private set; }

        /// <summary>
        /// 无委托成交流水列表。
        /// </summary>
        public ObservableCollection<OrderRecordBase> UnusualKnockRecordList { get; private set; } 
        #endregion

        #region 变量

        /// <summary>
        /// 最大序列号锁
        /// </summary>
        private object sequenceNoLock = new object();

        /// <summary>
        /// 最大序列号。
        /// </summary>
        public long MaxSequenceNo { get; protected set; }
        #endregion

        #region 初始化

        /// <summary>
        /// 初始化。
        /// </summary>
        /// <param name="acct">账户信息。</param>
        protected AcctIDBase(AccountInfo acct)
        {
            // The argument is checked before any state is set or any subscription is made, so a
            // null account leaves nothing registered.
            if (acct == null)
            {
                throw new ArgumentNullException("acct");
            }

            Account = acct;
            // The lookups and inserts in this class lock each list's ICollection.SyncRoot, so
            // other threads reading the lists can use the same lock.
            RecordList = new RWObservableCollection<OrderRecordBase>();
            UnusualKnockRecordList = new RWObservableCollection<OrderRecordBase>();
            // From here on, the account holds a reference to this object and delivers messages to
            // it until Dispose unsubscribes.
            Account.AccountRTSEvent += Account_AccountRTSEvent;
        }
        #endregion

        #region 账户业务消息服务事件串
        #region 靠子类覆盖的创建对象

        /// <summary>
        /// 根据通联信息建立记录。
        /// </summary>
        /// <param name="rts">通联信息。</param>
        /// <returns>建立的记录。</returns>
        protected abstract OrderRecordBase GetRecord(Protocol.TRDOrderConfirmANS rts);
        

        /// <summary>
        /// 根据成交通联信息建立记录。
        /// </summary>
        /// <param name="rts">通联信息。</param>
        /// <returns>建立的记录。</returns>
        protected abstract OrderRecordBase GetRecord(Protocol.TRDKnockExecutionANS rts);


        /// <summary>
        /// 根据委托流水信息建立记录。
        /// </summary>
        /// <param name="item">通联信息。</param>
        /// <returns>建立的记录。</returns>
        protected abstract OrderRecordBase GetRecord(Protocol.QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item);
        #endregion

        #region 抽象的网络交易账户编号方法（靠子类覆盖）

        /// <summary>
        /// 按账户请求交易基本信息。
        /// </summary>
        /// <param name="timeout">超时。</param>
        internal abstract void Request(Cubic.Connection.Timeout timeout);

        /// <summary>
        /// 刷新有委托成交记录。
        /// </summary>
        internal abstract void RefreshOrderInfo();

        /// <summary>
        /// 刷新无委托成交记录。
        /// </summary>
        internal abstract void RefreshNoOrderInfo();

        /// <summary>
        /// 序列号同步完成后需要执行的操作。
        /// </summary>
        internal abstract void ReConnectComplete();

        #endregion

        /// <summary>
        /// 注销账户业务消息事件。
        /// </summary>
        internal virtual void Dispose()
        {
            // Handlers are not removed automatically, so without this call the account keeps
            // delivering messages into these lists.
            Account.AccountRTSEvent -= Account_AccountRTSEvent;
        }

        #region 业务消息处理函数
        /// <summary>
        /// 账户业务消息处理函数。
        /// </summary>
        /// <param name="sender">事件触发者。</param>
        /// <param name="e">消息。</param>
        private void Account_AccountRTSEvent(object sender, Cubic.Account.AccountRTSEventArgs e)
        {
            // Only order confirmations and executions are handled, and any other code is ignored.
            // If the object does not match the type, the as cast yields null, and the Update
            // overloads return early on null.
            switch (e.Message.Code)
            {
                case Protocol.TRDOrderConfirmANS.MSGCODE:
                    Update(e.Message as Protocol.TRDOrderConfirmANS);
                    break;
                case Protocol.TRDKnockExecutionANS.MSGCODE:
                    Update(e.Message as Protocol.TRDKnockExecutionANS);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 处理委托确认回报。
        /// </summary>
        /// <param name="orderConfirmRTS">委托确认回报。</param>
        private void Update(Protocol.TRDOrderConfirmANS orderConfirmRTS)
        {
            // Holding this lock makes the gap check and the merge one step with respect to
            // execution handling and SufficientOrderData, which take the same lock.
            lock (sequenceNoLock)
            {
                if (orderConfirmRTS == null)
                {
                    return;
                }

                // The gap check runs before this message's record is stored, so its own sequence
                // number is excluded from any range that gets queried.
                CheckMaxSequence((int)orderConfirmRTS.SequenceNo);

                OrderRecordBase record;

                try
                {
                    // A zero OrigSerialNo cannot be matched to an order. It goes to the catch
                    // below, where it is logged, and no record is added.
                    if ((long)orderConfirmRTS.OrigSerialNo == 0)
                    {
                        throw new Exception("收到了原始委托号为0的委托确认");
                    }

                    lock (((ICollection)RecordList).SyncRoot)
                    {
                        // Records are matched on OrigSerialNo, and the first match wins.
                        record = RecordList.FirstOrDefault(x => x.OrigSerialNo == (long)orderConfirmRTS.OrigSerialNo);
                    }

                    if (record != null)
                    {
                        // The 'U' event is raised only when UpdateRecord reports that something
                        // changed.
                        if (record.UpdateRecord(orderConfirmRTS))
                        {
                            OnRecordChg('U', record);
                        }
                    }
                    else
                    {
                        // An unknown OrigSerialNo creates a new record through the subclass
                        // factory.
                        record = GetRecord(orderConfirmRTS);

                        lock (((ICollection)RecordList).SyncRoot)
                        {
                            // Inserting at index 0 keeps the newest live records at the front of
                            // the list.
                            RecordList.Insert(0, record);
                        }

                        OnRecordChg('A', record);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("处理委托确认异常 UniqueBizID {0} {1}", orderConfirmRTS.UniqueBizID, ex.ToString());
                }
            }
        }

        /// <summary>
        /// 处理成交确认回报。
        /// </summary>
        /// <param name="executionRTS">成交确认回报。</param>
        private void Update(Protocol.TRDKnockExecutionANS executionRTS)
        {
            // Unlike the confirmation handler, this one returns on null before taking the lock.
            if (executionRTS == null)
            {
                return;
            }

            lock (sequenceNoLock)
            {
                CheckMaxSequence((int)executionRTS.SequenceNo);

                OrderRecordBase record;

                try
                {
                    // An execution with OrigSerialNo 0 has no order to attach to. It is stored
                    // only in the separate unusual list and never merged.
                    if ((long)executionRTS.OrigSerialNo == 0)
                    {
                        record = GetRecord(executionRTS);

                        lock (((ICollection)UnusualKnockRecordList).SyncRoot)
                        {
                            UnusualKnockRecordList.Insert(0, record);
                        }

                        OnAddUnusualKnockRecord(record);
                    }
                    else
                    {
                        lock (((ICollection)RecordList).SyncRoot)
                        {
                            record = RecordList.FirstOrDefault(x => x.OrigSerialNo == (long)executionRTS.OrigSerialNo);
                        }

                        // An execution whose order is not in RecordList is dropped here, and no
                        // record is created for it.
                        if (record != null)
                        {
                            if (record.UpdateRecord(executionRTS))
                            {
                                OnRecordChg('U', record);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("处理成交确认异常 UniqueBizID {0} {1}", executionRTS.UniqueBizID, ex.ToString());
                }
            }
        }

        /// <summary>
        /// 检验最大流水号，决定是否需要刷新数据
        /// </summary>
        /// <param name="sequenceNo">传过来的流水号</param>
        private void CheckMaxSequence(int sequenceNo)
        {
            //不需要检验的流水号
            if (sequenceNo == 0)
            {
                // Sequence number 0 opts out of gap detection entirely.
                return;
            }

            int lastSequenceNo = 0;

            //计算本地最大流水号
            if (RecordList != null && RecordList.Count > 0)
            {
                // The highest sequence number held is taken across both lists. With no records in
                // either list it stays 0, so the first nonzero message of, say, 5 queries the
                // range 1..4.
                lastSequenceNo = RecordList.Max(x => x.SequenceNo);
            }

            if (UnusualKnockRecordList != null && UnusualKnockRecordList.Count > 0)
            {
                // Unusual executions count too, so their sequence numbers are not reported as
                // missing.
                int max = UnusualKnockRecordList.Max(x => x.SequenceNo);

                if (max > lastSequenceNo)
                {
                    lastSequenceNo = max;
                }
            }

            //回报的比内存的记录与1 + 内存的记录
            if (sequenceNo > lastSequenceNo + 1)
            {
                // For example, with a local maximum of 10, an incoming 14 queries 11..13, while an
                // incoming 11 or lower queries nothing.
                SufficientSequence(lastSequenceNo + 1, sequenceNo - 1);
            }
        }

        /// <summary>
        /// 补全缺失的序列号的数据
        /// </summary>
        /// <param name="startSequenceNo">起始序列号</param>
        /// <param name="endSequenceNo">结束序列号</param>
        private void SufficientSequence(int startSequenceNo, int endSequenceNo)
        {
            // The query runs on the thread pool, so the caller holding sequenceNoLock is not
            // blocked by network I/O. Each SufficientOrderData call takes the lock itself, so it
            // waits for the current Update to finish.
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    Protocol.QRYAcctOrderREQ qryReq = new Protocol.QRYAcctOrderREQ();
                    qryReq.InternalAcctId = this.Account.InternalAcctId;
                    qryReq.StartSeqNo = startSequenceNo;
                    qryReq.EndSeqNo = endSequenceNo;

                    // The request is sent synchronously with the short timeout. Exceptions from it
                    // end up in the catch below.
                    Protocol.QRYAcctOrderANS answer = ConnectionHelper.Request<Protocol.QRYAcctOrderANS>(ConnectionCenter.ConnCenter, TraCenter.ConnectionService, qryReq, Cubic.Connection.Timeout.Short);

                    if (answer.AcctOrderInfoGroup != null && answer.AcctOrderInfoGroup.Count() > 0)
                    {
                        foreach (Protocol.QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item in answer.AcctOrderInfoGroup)
                        {
                            SufficientOrderData(item);
                        }
                    }

                    // The retry happens if no group came back or if fewer items than the range
                    // size arrived. For 11..13, end minus start is 2, so two or fewer items
                    // trigger it.
                    if (answer.AcctOrderInfoGroup == null || ((answer.AcctOrderInfoGroup != null && answer.AcctOrderInfoGroup.Count() <= (endSequenceNo - startSequenceNo))))
                    {
                        // After a 10 second wait, the same request is sent once more. Items
                        // already merged are ignored unless their sequence number is newer.
                        Thread.Sleep(10 * 1000);
                        answer = ConnectionHelper.Request<Protocol.QRYAcctOrderANS>(ConnectionCenter.ConnCenter, TraCenter.ConnectionService, qryReq, Cubic.Connection.Timeout.Short);

                        if (answer.AcctOrderInfoGroup != null && answer.AcctOrderInfoGroup.Count() > 0)
                        {
                            foreach (Protocol.QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item in answer.AcctOrderInfoGroup)
                            {
                                SufficientOrderData(item);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures here are only logged, and no further attempt is made for this
                    // range.
                    LogHelper.LogErrMsg("补序列号失败 {0}", ex.Message.ToString());
                }
            });
        }

        /// <summary>
        /// Merges one queried order into RecordList by OrigSerialNo. This is used by the gap fill
        /// and by RefreshOrderInfo, and it is serialised with live updates through sequenceNoLock.
        /// </summary>
        protected void SufficientOrderData(Protocol.QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item)
        {
            // The lock covers the whole try block, so a lookup and the following insert or update
            // cannot interleave with live Update calls.
            lock (sequenceNoLock)
            try
            {
                OrderRecordBase record;

                lock (((ICollection)RecordList).SyncRoot)
                {
                    record = RecordList.FirstOrDefault(x => x.OrigSerialNo == (long)item.OrigSerialNo);
                }

                //如果存在该该对象
                if (record != null)
                {
                    // Only a strictly newer sequence number overwrites the record. Replaying the
                    // same query therefore changes nothing and raises no event.
                    if ((int)item.SequenceNo > record.SequenceNo)
                    {
                        record.UpdateRecord(item);

                        // The event is raised on the thread pool, outside sequenceNoLock, so
                        // handlers may run after later events and on another thread. Handler
                        // exceptions are logged there.
                        ThreadPool.QueueUserWorkItem(x =>
                        {
                            try
                            {
                                OnRecordChg('U', record);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogErrMsg("回报变化事件'U'异常 {0}", ex.ToString());
                            }
                        });
                    }
                }
                else
                {
                    // An order not yet held is built from the query item and placed at the front,
                    // like a live confirmation.
                    record = GetRecord(item);

                    lock (((ICollection)RecordList).SyncRoot)
                    {
                        RecordList.Insert(0, record);
                    }

                    ThreadPool.QueueUserWorkItem(x =>
                    {
                        try
                        {
                            OnRecordChg('A', record);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("回报变化事件'A'异常 {0}", ex.ToString());
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("刷新委托信息失败 {0}", ex.Message.ToString());
            }
        }
        #endregion

        #region 触发委托事件函数
        /// <summary>
        /// 委托记录发生变化。
        /// </summary>
        /// <param name="state">记录变化类型。</param>
        /// <param name="record">委托记录。</param>
        protected void OnRecordChg(char state, OrderRecordBase record)
        {
            // With no subscribers, nothing is raised. Handlers run synchronously on the calling
            // thread, which for live messages is inside sequenceNoLock.
            if (RecordChgEvent != null)
            {
                RecordChgEvent(this, new RecordChgEventArgs(state, record));
            }
        }

        /// <summary>
        /// 所有委托记录被清除。
        /// </summary>
        /// <param name="acctId">所影响的资金账户。</param>
        protected void OnRecordClear(string acctId)
        {
            if (RecordClearEvent != null)
            {
                // The account id is passed through unchanged so subscribers can tell which fund
                // account was cleared.
                RecordClearEvent(this, new RecordClearEventArgs(acctId));
            }
        }

        /// <summary>
        /// 添加了一个无委托成交记录。
        /// </summary>
        /// <param name="record">无委托成交记录。</param>
        protected void OnAddUnusualKnockRecord(OrderRecordBase record)
        {
            // Subscribers receive only the new record, not the list it was added to.
            if (AddUnusualKnockRecordEvent != null)
            {
                AddUnusualKnockRecordEvent(this, new AddUnusualKnockRecordEventArgs(record));
            }
        }

        #endregion
        #endregion

        #region 静态方法
        /// <summary>
        /// 创建账户编号对象。
        /// </summary>
        /// <param name="acct">账户。</param>
        /// <returns>账户编号对象。</returns>
        internal static AcctIDBase CreateAcctID(AccountInfo acct)
        {
            // Every account attribute (cash, credit, futures, options, HK-dollar) keeps its order
            // book the same way, so each gets a CNAcctID.
            AcctIDBase acctId = new CNAcctID(acct);

            return acctId;
        }
        #endregion
    }
}
