/*
 * Keeps the set of trading accounts that belong to logged-in accounts and routes each one's
 * RecordChgEvent to an overridable handler. The constructor subscribes to AccountCenter status
 * changes, then adds every account whose IsLoginCheck is true. Later status changes add newly
 * logged-in accounts. Dispose detaches both kinds of subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using QuadeRia.Common;

namespace Cubic.Trade.BaseBusiness.BatchOrder
{
    public class TradeAccountBase : NotifyObjectBase, IDisposable
    {
        /// <summary>
        /// Being a set, it keeps each account at most once, so a handler is never attached twice.
        /// </summary>
        protected readonly HashSet<AcctIDBase> tradAccounts = new HashSet<AcctIDBase>();

        public TradeAccountBase()
        {
            LoadTradeAccount();
        }

        private void LoadTradeAccount()
        {
            AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;

            var accounts = AccountCenter.Instance.AccountInfos.Where(x => x.IsLoginCheck).ToList();
            foreach (AccountInfo account in accounts)
            {
                AddTradeAccount(account);
            }
        }

        private void UnLoadTradeAccount()
        {
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;

            foreach (var acct in tradAccounts)
            {
                acct.RecordChgEvent -= TradeAccountsRecordChgEvent;
            }
        }

        /// <summary>
        /// Only adds accounts. Nothing here removes an account after it logs out.
        /// </summary>
        void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            if (null != e.NewAccount && e.NewAccount.IsLoginCheck)
            {
                AddTradeAccount(e.NewAccount);
            }
        }

        public void AddTradeAccount(AccountInfo accountInfo)
        {
            if (null == accountInfo)
            {
                return;
            }

            // An id the trade center cannot resolve gives null and is ignored.
            AcctIDBase acct = TradeCenter.TraCenter.GetAcctID(accountInfo.InternalAcctId);

            if (null != acct)
            {
                // Add returns false for an account already present, which skips a second
                // subscription.
                if (tradAccounts.Add(acct))
                {
                    acct.RecordChgEvent += TradeAccountsRecordChgEvent;
                }
            }
        }

        /// <summary>
        /// Same as the AccountInfo overload, but it starts from a raw internal account id.
        /// </summary>
        public void AddTradeAccount(Int64 internalAcctId)
        {
            AcctIDBase acct = TradeCenter.TraCenter.GetAcctID(internalAcctId);

            if (null != acct)
            {
                if (tradAccounts.Add(acct))
                {
                    acct.RecordChgEvent += TradeAccountsRecordChgEvent;
                }
            }
        }


        /// <summary>
        /// Empty by default. Subclasses override it to react to record changes on any tracked
        /// account.
        /// </summary>
        protected virtual void TradeAccountsRecordChgEvent(object sender, RecordChgEventArgs e)
        {
        }


        /// <summary>
        /// Detaches the handlers but leaves tradAccounts filled.
        /// </summary>
        public virtual void Dispose()
        {
            UnLoadTradeAccount();
        }
    }
}
