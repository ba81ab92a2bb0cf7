/*
 * Concrete account class that builds CNOrderRecord objects from each message and query type, and
 * implements loading and refreshing the two base lists. Request raises the clear event, empties
 * both lists, then reloads orders and no-order executions from two queries. Failures there are
 * logged and rethrown to the caller. RefreshOrderInfo merges through the base SufficientOrderData,
 * so only newer sequence numbers overwrite existing records. RefreshNoOrderInfo appends executions
 * whose KnockCode is not yet held. ReConnectComplete does nothing.
 */
namespace Cubic.Trade
{
    using System;
    using System.Collections;
    using System.Linq;
    using Cubic.Account;
    using Cubic.Connection;
    using QuadeRia.Common.Helpers;
    using QUABETRO;
    using Protocol;
    using static Cubic.Trade.TradeCenter;

    /// <summary>
    /// A股(上海A股指定交易/港股)账户编号。
    /// </summary>
    public class CNAcctID : AcctIDBase
    {
        #region 初始化

        /// <summary>
        /// 初始化。
        /// </summary>
        internal CNAcctID(AccountInfo acct) 
            : base(acct)
        {
        }
        #endregion

        #region 账户业务消息服务事件串
        #region 靠继承者实现的创建对象

        /// <summary>
        /// 根据通联信息和账户编号对象建立CN记录。
        /// </summary>
        /// <param name="rts">通联信息。</param>
        /// <returns>建立的CN记录。</returns>
        protected override OrderRecordBase GetRecord(TRDOrderConfirmANS rts)
        {
            // Each record is given this object along with the message it was built from.
            return new CNOrderRecord(rts, this);
        }

        /// <summary>
        /// 根据通联信息和账户编号对象建立CN记录。
        /// </summary>
        /// <param name="rts">通联信息。</param>
        /// <returns>建立的CN记录。</returns>
        protected override OrderRecordBase GetRecord(TRDKnockExecutionANS rts)
        {
            return new CNOrderRecord(rts, this);
        }

        /// <summary>
        /// 根据通联信息和账户编号对象建立CN记录。
        /// </summary>
        /// <param name="item">通联信息。</param>
        /// <returns>建立的CN记录。</returns>
        protected override OrderRecordBase GetRecord(QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item)
        {
            return new CNOrderRecord(item, this);
        }
        #endregion

        #region 网络交易账户编号方法

        /// <summary>
        /// 刷新有委托成交记录。
        /// </summary>
        internal override void RefreshOrderInfo()
        {
            try
            {
                QRYAcctOrderREQ qryReq = new QRYAcctOrderREQ();
                qryReq.InternalAcctId = this.Account.InternalAcctId;
                // This query has no sequence range, unlike the gap fill, so it returns the
                // account's full order set.
                QRYAcctOrderANS answer = ConnectionHelper.Request<QRYAcctOrderANS>(ConnectionCenter.ConnCenter, TraCenter.ConnectionService, qryReq, Timeout.Short);

                if (answer.AcctOrderInfoGroup != null && answer.AcctOrderInfoGroup.Count() > 0)
                {
                    foreach (Protocol.QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item in answer.AcctOrderInfoGroup)
                    {
                        // Each item goes through SufficientOrderData, which adds unknown orders
                        // and updates those with a newer sequence number. Events are raised on the
                        // thread pool.
                        SufficientOrderData(item);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("刷新委托状态失败 {0}", ex.ToString());
            }
        }

        /// <summary>
        /// 按账户刷新无委托成交信息数据
        /// </summary>
        internal override void RefreshNoOrderInfo()
        {
            try
            {
                QRYNoOrderKnockExecutionREQ qryReq = new QRYNoOrderKnockExecutionREQ();
                qryReq.InternalAcctId = this.Account.InternalAcctId;
                QRYNoOrderKnockExecutionANS answer = ConnectionHelper.Request<QRYNoOrderKnockExecutionANS>(ConnectionCenter.ConnCenter, TraCenter.ConnectionService, qryReq, Timeout.Short);

                // An empty or missing group leaves the list unchanged and raises no event.
                if (answer.AcctNoOrderKnockGroupGroup != null && answer.AcctNoOrderKnockGroupGroup.Count() > 0)
                {
                    // This inner try means an exception on one item ends the loop for the
                    // remaining items. It is logged separately from a failed query.
                    try
                    {
                        foreach (QRYNoOrderKnockExecutionANS.AcctNoOrderKnockGroup.AcctNoOrderKnockGroupItem item in answer.AcctNoOrderKnockGroupGroup)
                        {
                            OrderRecordBase record;

                            lock (((ICollection)UnusualKnockRecordList).SyncRoot)
                            {
                                // No-order executions have no OrigSerialNo to match on, so
                                // duplicates are detected by KnockCode.
                                record = UnusualKnockRecordList.FirstOrDefault(x => x.KnockCode == (string)item.KnockCode);
                            }

                            if (record == null)
                            {
                                record = new CNOrderRecord(item, this);

                                lock (((ICollection)UnusualKnockRecordList).SyncRoot)
                                {
                                    // Here records are appended at the end, whereas live unusual
                                    // executions are inserted at the front.
                                    UnusualKnockRecordList.Add(record);
                                }

                                OnAddUnusualKnockRecord(record);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg("刷新单条无委托信息失败 {0}", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("刷新无委托成交信息失败 {0}", ex.Message);
            }
        }

        /// <summary>
        /// 按账户请求交易基本信息。
        /// </summary>
        /// <param name="timeout">超时。</param>
        internal override void Request(Timeout timeout)
        {
            try
            {
                //清除账户所有资金编号和委托数据
                OnRecordClear(Account.AcctID);

                // Subscribers are notified through OnRecordClear just before the lists are
                // actually emptied.
                lock (((ICollection)RecordList).SyncRoot)
                {
                    RecordList.Clear();
                }

                lock (((ICollection)UnusualKnockRecordList).SyncRoot)
                {
                    UnusualKnockRecordList.Clear();
                }

                //初始化委托数据
                RequestOrderInfo(timeout);

                //初始化无委托成交数据
                RequesNoOrderKnockExecutionInfo(timeout);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("查询初始化交易信息失败{0}", ex.Message.ToString());
                // The exception is rethrown, so the caller sees the failure. If the order query
                // fails, the no-order query is skipped and the lists stay partly filled.
                throw ex;
            }
        }

        /// <summary>
        /// 请求数据
        /// </summary>
        /// <param name="timeout">请求超时时间</param>
        private void RequestOrderInfo(Timeout timeout)
        {
            try
            {
                //委托查询
                QRYAcctOrderREQ qryReq = new QRYAcctOrderREQ();
                qryReq.InternalAcctId = this.Account.InternalAcctId;
                // The caller's timeout is used here rather than the short timeout used by
                // refreshes.
                QRYAcctOrderANS answer = ConnectionHelper.Request<QRYAcctOrderANS>(ConnectionCenter.ConnCenter, TraCenter.ConnectionService, qryReq, timeout);

                //初始化委托信息
                InitOrderInfo(answer);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("查询委托成交信息失败{0}", ex.Message.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 初始化委托信息
        /// </summary>
        /// <param name="answer">委托查询应答数据</param>
        private void InitOrderInfo(QRYAcctOrderANS answer)
        {
            try
            {
                // A null answer is turned into an exception so it is logged and rethrown like a
                // failed request.
                if (answer == null)
                {
                    throw new Exception("委托消息为空");
                }

                //填充委托数据
                if (answer.AcctOrderInfoGroup != null && answer.AcctOrderInfoGroup.Count() > 0)
                {
                    foreach (QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item in answer.AcctOrderInfoGroup)
                    {
                        // No duplicate check is done because Request has just cleared the list.
                        // Records are appended in query order.
                        CNOrderRecord record = new CNOrderRecord(item, this);

                        lock (((ICollection)RecordList).SyncRoot)
                        {
                            RecordList.Add(record);
                        }

                        // Here 'A' is raised synchronously on the calling thread, unlike in
                        // SufficientOrderData.
                        OnRecordChg('A', record);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("初始化委托信息失败{0}", ex.Message.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 请求数据
        /// </summary>
        /// <param name="timeout">请求超时时间</param>
        private void RequesNoOrderKnockExecutionInfo(Timeout timeout)
        {
            try
            {
                //无委托成交查询
                QRYNoOrderKnockExecutionREQ qryReq = new QRYNoOrderKnockExecutionREQ();
                qryReq.InternalAcctId = this.Account.InternalAcctId;
                QRYNoOrderKnockExecutionANS answer = ConnectionHelper.Request<QRYNoOrderKnockExecutionANS>(ConnectionCenter.ConnCenter, TraCenter.ConnectionService, qryReq, timeout);

                //初始化无委托成交信息
                InitNoOrderKnockExecutionInfo(answer);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("查询无委托成交信息失败{0}", ex.Message.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 初始化无委托成交信息
        /// </summary>
        /// <param name="answer">无委托成交查询应答数据</param>
        private void InitNoOrderKnockExecutionInfo(QRYNoOrderKnockExecutionANS answer)
        {
            try
            {
                if (answer == null)
                {
                    throw new Exception("无委托信息为空");
                }

                //填充无委托成交数据
                if (answer.AcctNoOrderKnockGroupGroup != null && answer.AcctNoOrderKnockGroupGroup.Count() > 0)
                {
                    foreach (QRYNoOrderKnockExecutionANS.AcctNoOrderKnockGroup.AcctNoOrderKnockGroupItem item in answer.AcctNoOrderKnockGroupGroup)
                    {
                        // As with orders, no KnockCode check is made because the list was cleared
                        // just before.
                        CNOrderRecord record = new CNOrderRecord(item, this);

                        lock (((ICollection)UnusualKnockRecordList).SyncRoot)
                        {
                            UnusualKnockRecordList.Add(record);
                        }

                        OnAddUnusualKnockRecord(record);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("初始化无委托成交信息失败{0}", ex.Message.ToString());
                // Rethrowing lets the exception reach Request, which logs it again and rethrows it
                // to its caller.
                throw ex;
            }
        }

        /// <summary>
        /// 序列号同步准备完成后要执行的操作
        /// </summary>
        internal override void ReConnectComplete()
        {

        }
        #endregion
        #endregion
    }
}
