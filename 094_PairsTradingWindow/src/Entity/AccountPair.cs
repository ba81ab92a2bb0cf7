/*
 * Keeps a process-wide list of account pairs, each joining a credit account and a stock account
 * under a server-assigned number, a name and a sort number. The static constructor fills the list
 * once from a trade-service query, the first time the type is used. Changes go through
 * AccountPairEditor: its Commit calls AddOrUpdate, which sends a set request and, only after the
 * server reports success, either adds a new pair or copies the editor's values onto the existing
 * one. Remove sends a delete request and drops the pair on success. Successful adds, updates and
 * removes raise AccountPairChanged with 'A', 'U' or 'D', and readers get a snapshot ordered by
 * SequenceNo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ClientPlatformInterfaceBase;
using Cubic.Account;
using Cubic.Connection;
using static NorraBex.Service;
using PairsMessages;
using PairsTradingWindow.Core;
using Protocol;

namespace PairsTradingWindow.Entity
{
    /// <summary>
    /// 表示一个交易帐户对。
    /// </summary>
    public class AccountPair : NotifyObject
    {
        /// <summary>
        /// 交易帐户对集合。
        /// </summary>
        private static readonly List<AccountPair> MyAccountPairs = new List<AccountPair>();

        /// <summary>
        /// AccountPairs发生改变的事件。
        /// </summary>
        private static EventHandler<AccountPairChangedEventArgs> MyAccountPairChanged;

        /// <summary>
        /// 交易帐户对中的普通帐户。
        /// </summary>
        private SAccountInfo sAccount;

        /// <summary>
        /// 交易帐户对中的信用帐户。
        /// </summary>
        private CAccountInfo cAccount;

        /// <summary>
        /// 交易帐户对名称。
        /// </summary>
        private string name;

        /// <summary>
        /// 交易帐户对序号。
        /// </summary>
        private int sequenceNo;

        /// <summary>
        /// 交易帐户对的号码。
        /// </summary>
        internal readonly int PairNo;

        /// <summary>
        /// 当前实例构造的时候执行的静态构造函数。
        /// </summary>
        static AccountPair()
        {
            // The query blocks for at most the short timeout. If it fails, or returns anything
            // other than the expected answer code, the list stays empty and nothing is logged or
            // thrown.
            ResponseItem resp = PairManagementCore.PlatformProxy.Request(
                ConstService.Trade,
                new QRYPairsAccountGroupREQ(),
                Cubic.Connection.Timeout.Short);
            if (resp != null && resp.IsSuccess
                && resp.Package != null
                && resp.Package.MsgCode == QRYPairsAccountGroupANS.MSGCODE)
            {
                QRYPairsAccountGroupANS ans = resp.Package.Message as QRYPairsAccountGroupANS;
                if (ans != null
                    && ans.PairsAccountGroupsGroup != null)
                {
                    // Each returned group becomes one pair, numbered with the server's GroupNo.
                    // Both accounts are looked up through the platform proxy by their internal
                    // account ids.
                    foreach (QRYPairsAccountGroupANS.PairsAccountGroups.PairsAccountGroupsItem item
                        in ans.PairsAccountGroupsGroup)
                    {
                        var group = new AccountPair(item.GroupNo);
                        group.CAccount = PairManagementCore.PlatformProxy.GetAccount<CAccountInfo>(item.CreditInternalAcctId);
                        group.SAccount = PairManagementCore.PlatformProxy.GetAccount<SAccountInfo>(item.StockInternalAcctId);
                        group.Name = item.GroupName;
                        group.SequenceNo = item.sortSerial;
                        // Pairs loaded here raise no AccountPairChanged event; only AddOrUpdate
                        // and Remove raise it.
                        MyAccountPairs.Add(group);
                    }
                }
            }
        }

        /// <summary>
        /// 获取交易帐户对。
        /// </summary>
        public static ReadOnlyCollection<AccountPair> AccountPairs
        {
            get
            {
                // Each read builds a new ordered copy, so a collection a caller already holds does
                // not show later adds or removes. OrderBy is stable, so pairs with equal
                // SequenceNo keep the order in which they were added.
                lock ((MyAccountPairs as ICollection).SyncRoot)
                {
                    return MyAccountPairs.OrderBy(x => x.SequenceNo).ToList().AsReadOnly();
                }
            }
        }

        /// <summary>
        /// 修改或增加交易帐户对。
        /// </summary>
        /// <param name="pair">交易帐户对修改器。</param>
        /// <returns>成功返回true，默认null，失败返回false和消息。</returns>
        internal static Tuple<bool, AccountPair, string> AddOrUpdate(AccountPairEditor pair)
        {
            // A null editor fails at once with a message, and no request is sent.
            string outputMessage = null;
            if (pair == null)
            {
                outputMessage = "修改的对象为空。";
                return Tuple.Create(false, null as AccountPair, outputMessage);
            }
            QRYSetPairsAccountGroupREQ req = new QRYSetPairsAccountGroupREQ();
            // An editor that wraps an existing pair sends that pair's number with flag '2', the
            // flag used for updates. A new pair sends flag '0' and no GroupNo; the server's answer
            // supplies the number.
            if (pair.Parent != null)
            {
                req.GroupNo = pair.Parent.PairNo;
                req.UpdateFlag = '2';
            }
            else
            {
                req.UpdateFlag = '0';
            }
            // A null account leaves its id field at the request's default value instead of
            // clearing it explicitly.
            if (pair.CAccount != null)
            {
                req.CreditInternalAcctId = pair.CAccount.InternalAcctId;
            }
            if (pair.SAccount != null)
            {
                req.StockInternalAcctId = pair.SAccount.InternalAcctId;
            }
            req.GroupName = pair.Name;
            req.sortSerial = pair.SequenceNo;

            ResponseItem resp = PairManagementCore.PlatformProxy.Request(
                ConstService.Trade,
                req,
                Cubic.Connection.Timeout.Short);
            if (resp != null && resp.IsSuccess
                && resp.Package != null
                && resp.Package.MsgCode == QRYSetPairsAccountGroupANS.MSGCODE)
            {
                QRYSetPairsAccountGroupANS ans = resp.Package.Message as QRYSetPairsAccountGroupANS;
                if (ans != null)
                {
                    // Success means either no error block or the SUCCESS code. Any other code
                    // skips this branch and is reported through ErrMsg further down.
                    if (ans.ErrorMessage == null
                        || ans.ErrorMessage.ErrCode == ErrorMessages.SUCCESS)
                    {
                        AccountPair p = null;
                        if (pair.Parent == null)
                        {
                            // A new pair takes its permanent number from the answer's GroupNo. The
                            // pair is created only after the server accepts it, so a rejected add
                            // leaves the list untouched.
                            p = new AccountPair(ans.GroupNo);
                            p.CAccount = pair.CAccount;
                            p.SAccount = pair.SAccount;
                            p.Name = pair.Name;
                            p.SequenceNo = pair.SequenceNo;

                            // The pair joins the list before the event fires, so handlers that
                            // read AccountPairs already see it.
                            MyAccountPairs.Add(p);
                            OnAccountPairChanged(p, 'A');
                            outputMessage = "添加成功！";
                        }
                        else
                        {
                            // The existing instance is changed in place, so anything holding or
                            // bound to it picks up the new values through PropertyChanged. No new
                            // object is created.
                            p = pair.Parent;
                            p.CAccount = pair.CAccount;
                            p.SAccount = pair.SAccount;
                            p.Name = pair.Name;
                            p.SequenceNo = pair.SequenceNo;

                            OnAccountPairChanged(p, 'U');
                            outputMessage = "修改成功！";
                        }

                        return Tuple.Create(true, p, outputMessage);
                    }
                }
                // This point is reached when the answer has the wrong type, or when it carries an
                // error code other than SUCCESS.
                if (ans == null)
                {
                    outputMessage = "收到的应答消息为空。";
                }
                else
                {
                    // ErrorMessage cannot be null here, because a null ErrorMessage counts as
                    // success and returns earlier.
                    outputMessage = ans.ErrorMessage.ErrMsg;
                }
            }
            else if (resp == null)
            {
                outputMessage = "没有收到应答消息。";
            }
            else
            {
                // The response arrived but was not successful, had no package, or carried another
                // message code; the transport's own error text is passed back.
                outputMessage = resp.ErrorMessage;
            }

            return Tuple.Create(false, null as AccountPair, outputMessage);
        }

        /// <summary>
        /// 交换两个交易帐户对。
        /// </summary>
        /// <param name="pair1">第一个交易帐户对修改器。</param>
        /// <param name="pair2">第二个交易帐户对修改器。</param>
        internal static void Swap(AccountPairEditor pair1, AccountPairEditor pair2)
        {
        }

        /// <summary>
        /// AccountPairs发生改变的事件。
        /// </summary>
        internal static event EventHandler<AccountPairChangedEventArgs> AccountPairChanged
        {
            // Subscribing needs no lock. The code combines the handler with the delegate it read,
            // and CompareExchange stores the result only if the field has not changed meanwhile;
            // otherwise it retries with the newer value. This way two threads subscribing at once
            // cannot lose one another's handler.
            add
            {
                EventHandler<AccountPairChangedEventArgs> handler = MyAccountPairChanged;
                EventHandler<AccountPairChangedEventArgs> previous;
                do
                {
                    previous = handler;
                    EventHandler<AccountPairChangedEventArgs> newHandler = (EventHandler<AccountPairChangedEventArgs>)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref MyAccountPairChanged, newHandler, previous);
                }
                while (handler != previous);
            }
            // Uses the same retry loop as add. Removing a handler that was never subscribed leaves
            // the delegate unchanged.
            remove
            {
                EventHandler<AccountPairChangedEventArgs> handler = MyAccountPairChanged;
                EventHandler<AccountPairChangedEventArgs> previous;
                do
                {
                    previous = handler;
                    EventHandler<AccountPairChangedEventArgs> newHandler = (EventHandler<AccountPairChangedEventArgs>)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref MyAccountPairChanged, newHandler, previous);
                }
                while (handler != previous);
            }
        }

        /// <summary>
        /// 触发AccountPairChanged事件。
        /// </summary>
        /// <param name="pair">AccountPairs的变化。</param>
        /// <param name="changedtype">AccountPairs修改类型。</param>
        private static void OnAccountPairChanged(AccountPair pair, char changedtype)
        {
            // Handlers are read into a local first, so an unsubscribe on another thread between
            // the null check and the call cannot cause a null reference. The sender passed to
            // handlers is the pair itself.
            var handler = MyAccountPairChanged;
            if (handler != null)
            {
                handler(pair, new AccountPairChangedEventArgs(pair, changedtype));
            }
        }

        /// <summary>
        /// 获取交易帐户对中的普通帐户。
        /// </summary>
        public SAccountInfo SAccount
        {
            get
            {
                return this.sAccount;
            }
            // The setter is private, so only this class changes a pair. Each set raises
            // PropertyChanged, even when the value is the same.
            private set
            {
                this.sAccount = value;
                this.OnPropertyChanged("SAccount");
            }
        }

        /// <summary>
        /// 获取交易帐户对中的信用帐户。
        /// </summary>
        public CAccountInfo CAccount
        {
            get
            {
                return this.cAccount;
            }
            private set
            {
                this.cAccount = value;
                this.OnPropertyChanged("CAccount");
            }
        }

        /// <summary>
        /// 获取或设置交易帐户对的名称。
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            private set
            {
                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// 获取或设置交易帐户对序号。
        /// </summary>
        public int SequenceNo
        {
            get
            {
                return this.sequenceNo;
            }
            private set
            {
                this.sequenceNo = value;
                this.OnPropertyChanged("SequenceNo");
            }
        }

        /// <summary>
        /// 构造AccountPair对象
        /// </summary>
        /// <param name="pairNo">交易帐户对的号码。</param>
        private AccountPair(int pairNo)
        {
            // PairNo never changes after construction. Because the constructor is private, pairs
            // come only from the static load and from AddOrUpdate.
            this.PairNo = pairNo;
        }

        /// <summary>
        /// 更新交易帐户对信息。
        /// </summary>
        /// <param name="ape">交易帐户对信息修改器。</param>
        private void Update(AccountPairEditor ape)
        {
            this.CAccount = ape.CAccount;
            this.SAccount = ape.SAccount;
            this.Name = ape.Name;
            this.SequenceNo = ape.SequenceNo;
        }

        /// <summary>
        /// 获取交易帐户对修改器。
        /// </summary>
        /// <returns>交易帐户对修改器。</returns>
        internal AccountPairEditor GetEditor()
        {
            // Returns a detached copy of this pair's values. The pair changes only if the editor's
            // Commit succeeds.
            return new AccountPairEditor(this);
        }

        /// <summary>
        /// 删除交易帐户对。
        /// </summary>
        /// <returns>成功返回true，否则返回false。</returns>
        internal bool Remove()
        {
            // Flag '1' with this pair's number is the delete request.
            QRYSetPairsAccountGroupREQ req = new QRYSetPairsAccountGroupREQ();
            req.UpdateFlag = '1';
            req.GroupNo = this.PairNo;

            ResponseItem resp = PairManagementCore.PlatformProxy.Request(
                ConstService.Trade,
                req,
                Cubic.Connection.Timeout.Short);
            if (resp != null && resp.IsSuccess
                && resp.Package != null
                && resp.Package.MsgCode == QRYSetPairsAccountGroupANS.MSGCODE)
            {
                QRYSetPairsAccountGroupANS ans = resp.Package.Message as QRYSetPairsAccountGroupANS;
                if (ans != null)
                {
                    if (ans.ErrorMessage == null
                        || ans.ErrorMessage.ErrCode == ErrorMessages.SUCCESS)
                    {
                        // The pair leaves the list and the 'D' event fires only after the server
                        // confirms. Any failure returns false with no message and leaves the pair
                        // in the list.
                        MyAccountPairs.Remove(this);
                        OnAccountPairChanged(this, 'D');
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 交易帐户对比较器。
        /// </summary>
        private class AccountPairComparer : IComparer<AccountPair>
        {
            /// <summary>
            /// 当前类的唯一实例。
            /// </summary>
            internal static readonly AccountPairComparer Instance = new AccountPairComparer();

            private AccountPairComparer()
            {
            }

            /// <summary>
            /// Null sorts before any pair. Otherwise pairs sort ascending by SequenceNo: with
            /// SequenceNo 3 and 5, Compare returns a negative value, so the pair with 3 comes
            /// first.
            /// </summary>
            public int Compare(AccountPair x, AccountPair y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }
                if(x == null)
                {
                    return -1;
                }
                if(y == null)
                {
                    return 1;
                }

                return x.SequenceNo.CompareTo(y.SequenceNo);
            }
        }
    }

    /// <summary>
    /// AccountPairs对象变更时触发的事件参数。
    /// </summary>
    internal class AccountPairChangedEventArgs : EventArgs
    {
        /// <summary>
        /// AccountPairs发生变化的AccountPair对象。
        /// </summary>
        internal AccountPair Pair { get; private set; }

        /// <summary>
        /// AccountPairs修改类型。
        /// </summary>
        internal char ChangedType { get; private set; }

        /// <summary>
        /// 构建AccountPairChangedEventArgs。
        /// </summary>
        /// <param name="pair">AccountPairs发生变化的AccountPair对象。</param>
        /// <param name="changedtype">AccountPairs修改类型。</param>
        internal AccountPairChangedEventArgs(AccountPair pair, char changedtype)
        {
            // Carries the changed pair and the change code that OnAccountPairChanged passes in:
            // 'A', 'U' or 'D'.
            this.Pair = pair;
            this.ChangedType = changedtype;
        }
    }
}
