/*
 * Keeps the process-wide set of fund accounts and the credit-stock list behind the static
 * Instance. Initialize rebuilds that instance only after Uninitialize has unsubscribed and
 * disposed every old account. Building runs from the logon account list to one multi-account
 * figures request, then to a typed AccountInfo per item swapped in by InternalAcctId, then to a
 * trade-line subscription and an AccountStatusChangedEvent per account. A push comes back through
 * OnRTSBroadcast, which parses the topic into an id; OnRTSMessage hands it to that account, and
 * the account's own event is re-raised as AccountRTSEvent. Within this class, accountInfos and
 * CreditSymbols are read and written only under a lock on the list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Helpers;
using Protocol;
using QUABETRO;
using Cubic.Connection;
using static NorraBex.Service;
using Cubic.GlobalInfo;
using static Cubic.GlobalInfo.RequestCenter;

namespace Cubic.Account
{
    /// <summary>
    /// Wraps a raw business message received for an account.
    /// </summary>
    /// <summary>
    /// 资金账户中心: builds one AccountInfo per account of the logon's account list
    /// (QRYLoginInfoANS.LoginMultiAccountGroup) with its figures from QRYMultiAccountREQ 31005, and
    /// subscribes each account's trade pushes (topic InternalAcctId, type "RTS" on the trade line),
    /// which it hands to that account and then to AccountRTSEvent.
    /// </summary>
    public sealed class AccountCenter
    {
        /// <summary>
        /// The subscribe in AddAccounts and the cancel in Unsubscribe must pass this same type
        /// together with the same topic and handler, or the cancel would not match the
        /// subscription.
        /// </summary>
        internal const string RTSType = "RTS";

        /// <summary>
        /// Set by Initialize and set back to null by Uninitialize, so callers must expect null
        /// between the two.
        /// </summary>
        public static AccountCenter Instance { get; private set; }

        /// <summary>个股期权账户资产的查询间隔(秒)</summary>
        public static int OptionAccountQueryInterval { get; set; }

        /// <summary>需检查结算单的(交易日, 资金账户)</summary>
        public static readonly List<Tuple<int, long>> checkSettleInfos = new List<Tuple<int, long>>();

        /// <summary>信用账户的担保、融资、融券标的</summary>
        public readonly List<CreditStock> CreditSymbols = new List<CreditStock>();

        /// <summary>国债期货可交割券代码</summary>
        public readonly List<string> TreasurySymbols = new List<string>();

        /// <summary>
        /// Raised once for every non-null answer passed to UpdateCreditStock, even when that answer
        /// carried no items, in which case the list is empty and all three flags are false.
        /// </summary>
        public event EventHandler<CreditStockChangedEventArgs> CreditStockChanged;

        public event EventHandler<TreasuryStockAddArgs> TreasuryStockAddEvent;

        /// <summary>
        /// Uninitialize runs first so the old accounts lose their subscriptions and are disposed
        /// before anything new is built. Instance is assigned before any request, so it is already
        /// non-null while the accounts are being added. A logon answer without an account group
        /// still leaves a new, empty center, and the groups are still loaded and announced.
        /// </summary>
        public static void Initialize()
        {
            Uninitialize();
            Instance = new AccountCenter();
            var login = ConnectionHelper.Request<QRYLoginInfoANS>(ConnectionCenter.ConnCenter, ConstService.Login, new QRYLoginInfoREQ(), Timeout.Short);
            if (login.LoginMultiAccountGroup != null)
            {
                Instance.AddAccounts(login.LoginMultiAccountGroup.Items);
            }
            // Groups are replaced only after the accounts exist, and AccountGroupChanged follows
            // that replacement.
            Instance.AccountGroups = Cubic.GlobalInfo.AccountGroup.GetAccountGroups();
            Instance.AccountGroupChanged?.Invoke();
        }

        /// <summary>
        /// Walks the copy returned by AccountInfos, so disposing accounts never changes the list
        /// being enumerated. Each account's handler and trade subscription are removed before it is
        /// disposed. When Instance is already null, the method does nothing.
        /// </summary>
        public static void Uninitialize()
        {
            if (Instance != null)
            {
                foreach (var acct in Instance.AccountInfos)
                {
                    Instance.Unsubscribe(acct);
                    acct.Dispose();
                }
                Instance = null;
            }
        }

        /// <summary>按资金账户查询信用标的的变化(35005 -> 35006)</summary>
        public void RefreshCreditStockAsync(long internalAcctId)
        {
            // Runs without blocking the caller, and the callback is the only path to
            // UpdateCreditStock here. An answer that comes back null leaves CreditSymbols
            // unchanged.
            ConnectionCenter.ConnCenter.RequestAsync<QryCreditStksDiffANS>(ConstService.Trade_CNS,
                new QryCreditStksDiffREQ { InternalAcctId = internalAcctId }, (ans, err) =>
                {
                    if (ans != null)
                    {
                        UpdateCreditStock(ans);
                    }
                }, Timeout.Long);
        }

        /// <summary>
        /// Matches on all four keys, so the same stock held under two accounts or two third-system
        /// ids gives separate entries. Returns null when no entry matches.
        /// </summary>
        public CreditStock GetCreditStock(char exchId, string stkId, long internalAcctId, string thirdSystemId)
        {
            lock (CreditSymbols)
            {
                return CreditSymbols.FirstOrDefault(x => x.ExchID == exchId && x.StkID == stkId && x.InternalAcctId == internalAcctId && x.ThirdSystemId == thirdSystemId);
            }
        }

        /// <summary>
        /// Order matters: a replaced account keeps the index of the one it replaces, and a new
        /// account is appended at the end.
        /// </summary>
        private readonly List<AccountInfo> accountInfos = new List<AccountInfo>();

        internal AccountCenter()
        {
        }

        /// <summary>
        /// Hands out a copy made under the lock, so callers can iterate it without holding the
        /// lock; changes to that copy do not reach the center.
        /// </summary>
        public List<AccountInfo> AccountInfos
        {
            get { lock (accountInfos) { return accountInfos.ToList(); } }
        }

        /// <summary>资金账户组(QRYAccountGroupREQ)</summary>
        public List<Cubic.GlobalInfo.AccountGroup> AccountGroups { get; private set; }

        public bool IsUpdateLocalInfo { get; set; }

        public event Action AccountGroupChanged;

        /// <summary>账户加入或重新载入</summary>
        public event EventHandler<AccountStatusChangedArgs> AccountStatusChangedEvent;

        /// <summary>任一账户的交易推送</summary>
        public event EventHandler<AccountRTSEventArgs> AccountRTSEvent;

        /// <summary>
        /// Returns null for an id that is not loaded, for example a push that arrives for an
        /// account no longer listed.
        /// </summary>
        public AccountInfo GetAccount(long internalAcctId)
        {
            lock (accountInfos)
            {
                return accountInfos.FirstOrDefault(x => x.InternalAcctId == internalAcctId);
            }
        }

        public T GetAccount<T>(long internalAcctId) where T : AccountInfo
        {
            // Gives null both when the id is unknown and when the account is of another type.
            return GetAccount(internalAcctId) as T;
        }

        /// <summary>加入(登录后新增的)资金账户</summary>
        public void AddMultiAccount(long internalAcctId)
        {
            // Adding goes through the reload path, so adding an id that is already loaded replaces
            // that account instead of duplicating it.
            ReloadMultiAccount(internalAcctId);
        }

        /// <summary>重新载入一个资金账户</summary>
        public void ReloadMultiAccount(long internalAcctId)
        {
            // The whole logon list is fetched again and then filtered to this one id. If the id is
            // missing from that list, AddAccounts gets an empty list and the loaded account is
            // left as it was.
            var login = ConnectionHelper.Request<QRYLoginInfoANS>(ConnectionCenter.ConnCenter, ConstService.Login, new QRYLoginInfoREQ(), Timeout.Short);
            if (login.LoginMultiAccountGroup != null)
            {
                AddAccounts(login.LoginMultiAccountGroup.Items.Where(x => x.InternalAcctId == internalAcctId).ToList());
            }
        }

        /// <summary>重新统计各账户持仓的本地资产(汇率变化后)</summary>
        public void RefreshPositionExchRate()
        {
            // Iterates a snapshot. UpdateLocalInfo(true) is called on every account, whatever its
            // type.
            foreach (var acct in AccountInfos)
            {
                acct.UpdateLocalInfo(true);
            }
        }

        /// <summary>
        /// Builds (or rebuilds) the accounts of the given logon items: their figures and
        /// registrations come from one QRYMultiAccountREQ.
        /// </summary>
        internal void AddAccounts(IList<QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem> items)
        {
            // Returning early keeps an empty figures request from being sent.
            if (items.Count == 0)
            {
                return;
            }
            // All ids go into one request, so one answer gives the figures for every item in the
            // batch.
            var req = new QRYMultiAccountREQ { AccountInfoGroupGroup = new QRYMultiAccountREQ.AccountInfoGroup() };
            foreach (var item in items)
            {
                req.AccountInfoGroupGroup.Items.Add(new QRYMultiAccountREQ.AccountInfoGroup.AccountInfoGroupItem { InternalAcctId = item.InternalAcctId });
            }
            var ans = ConnectionHelper.Request<QRYMultiAccountANS>(ConnectionCenter.ConnCenter, ConstService.Trade_CNS, req, Timeout.Long);
            // Only accounts with a known attribute come back from the inner AddAccounts. Any
            // account they replace has already been unsubscribed there, so this new subscription
            // cannot be cancelled by that replacement.
            foreach (var acct in AddAccounts(items, ans))
            {
                // The topic is the id written as a decimal string, and OnRTSBroadcast parses the
                // same string back into the id.
                ConnectionCenter.ConnCenter.SubscribeAsync(ConstService.Trade, acct.InternalAcctId.ToString(), RTSType, OnRTSBroadcast, null);
                // Initialize runs only for accounts whose logon item had LastLoginValidFlag 'Y'.
                // The others are subscribed and announced without it.
                if (acct.IsLoginCheck)
                {
                    acct.Initialize();
                }
                // Reading the event into a local before the null check keeps a handler removed on
                // another thread from causing a null call.
                var handler = AccountStatusChangedEvent;
                if (handler != null)
                {
                    handler(this, new AccountStatusChangedArgs(acct));
                }
            }
        }

        /// <summary>Builds the accounts of the logon items with their figures from the answer; returns the new ones.</summary>
        internal List<AccountInfo> AddAccounts(IList<QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem> items, QRYMultiAccountANS ans)
        {
            var added = new List<AccountInfo>();
            // The numbers count only the accounts built in this call, and a skipped item takes no
            // number. Items S, X, C give S the number 0 and C the number 1. A single reloaded
            // account gets 0.
            int sequence = 0;
            foreach (var item in items)
            {
                var acct = CreateAccount((char)item.AcctAttribute, item.InternalAcctId);
                if (acct == null)
                {
                    LogHelper.LogWarnMsg("未知的资金账户属性{0}, 账户{1}", (char)item.AcctAttribute, (string)item.AcctID);
                    continue;
                }
                acct.AcctID = item.AcctID;
                acct.AcctName = item.AcctName;
                acct.ThirdSystemId = item.ThirdSystemId;
                acct.CurrencyID = item.CurrencyID;
                acct.SequenceNo = sequence++;
                acct.IsLoginCheck = (char)item.LastLoginValidFlag == 'Y';
                // When the answer has no group, or has no entry for this id, the account keeps its
                // default figures.
                var info = ans.MultiAccountGroup == null ? null : ans.MultiAccountGroup.Items.FirstOrDefault(x => x.InternalAcctId == item.InternalAcctId);
                if (info != null)
                {
                    acct.UpdataInfo(info);
                }

                AccountInfo old;
                // The lookup and the swap happen under one lock, so two builds of the same id
                // cannot both append it.
                lock (accountInfos)
                {
                    old = accountInfos.FirstOrDefault(x => x.InternalAcctId == acct.InternalAcctId);
                    if (old != null)
                    {
                        accountInfos[accountInfos.IndexOf(old)] = acct;
                    }
                    else
                    {
                        accountInfos.Add(acct);
                    }
                }
                // The old account is cleaned up outside the lock, and before the outer AddAccounts
                // subscribes the new one. This matters because the cancel uses the same topic and
                // handler as the new subscription would.
                if (old != null)
                {
                    Unsubscribe(old);
                    old.Dispose();
                }
                // Wires the account's pushes into the center, and Unsubscribe removes this same
                // handler.
                acct.AccountRTSEvent += OnAccountRTS;
                added.Add(acct);
            }
            return added;
        }

        /// <summary>
        /// Maps the attribute letter to the account type. Any other letter gives null, so the
        /// caller logs a warning and skips the item.
        /// </summary>
        private static AccountInfo CreateAccount(char attribute, long internalAcctId)
        {
            switch (attribute)
            {
                case 'S':
                    return new SAccountInfo(attribute, internalAcctId);
                case 'C':
                    return new CAccountInfo(attribute, internalAcctId);
                case 'F':
                    return new FAccountInfo(attribute, internalAcctId);
                case 'O':
                    return new OAccountInfo(attribute, internalAcctId);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The handler is removed first, so no further pushes are relayed even if cancelling the
        /// subscription fails. A connection exception is absorbed so that disposal can go on.
        /// </summary>
        private void Unsubscribe(AccountInfo acct)
        {
            acct.AccountRTSEvent -= OnAccountRTS;
            try
            {
                ConnectionCenter.ConnCenter.Unsubscribe(ConstService.Trade, acct.InternalAcctId.ToString(), RTSType, OnRTSBroadcast);
            }
            catch (ConnectionExceptionBase)
            {
                // Without a trade line there is no subscription left to cancel.
            }
        }

        private void OnRTSBroadcast(BroadcastItem item)
        {
            long internalAcctId;
            // A broadcast without a package, or with a topic that does not parse as a number, is
            // dropped without notice.
            if (item.Package == null || !long.TryParse(item.Symbol, out internalAcctId))
            {
                return;
            }
            OnRTSMessage(internalAcctId, item.Package.Message);
        }

        /// <summary>把一条交易推送交给它的账户</summary>
        internal void OnRTSMessage(long internalAcctId, IBusinessMessage message)
        {
            // Both an unknown id and a null message are dropped, so an account only ever gets a
            // message for itself.
            var acct = GetAccount(internalAcctId);
            if (acct != null && message != null)
            {
                acct.OnRTSMessage(message);
            }
        }

        private void OnAccountRTS(object sender, AccountRTSEventArgs e)
        {
            var handler = AccountRTSEvent;
            if (handler != null)
            {
                // The sender stays the account that raised the event, so subscribers can tell
                // which account a push belongs to.
                handler(sender, e);
            }
        }

        /// <summary>信用标的变化(35006): 更新或加入标的, 再通知</summary>
        public void UpdateCreditStock(QryCreditStksDiffANS ans)
        {
            if (ans == null)
            {
                return;
            }
            var added = new List<CreditStock>();
            // Looks an entry up and creates it if it is missing, so a stock named in several
            // groups becomes one CreditStock. Only entries created by this call go into the added
            // list.
            Func<char, string, long, string, CreditStock> get = (exch, stk, acct, third) =>
            {
                var cs = GetCreditStock(exch, stk, acct, third);
                if (cs == null)
                {
                    cs = new CreditStock(exch, stk, acct, third);
                    lock (CreditSymbols)
                    {
                        CreditSymbols.Add(cs);
                    }
                    added.Add(cs);
                }
                return cs;
            };
            // A flag turns true only inside a loop, so a group that is present but empty leaves
            // its flag false. Example: two assure items and one cash item for one new stock give
            // one added entry, with assure and cash true and share false.
            bool assure = false, cash = false, share = false;
            if (ans.CreditAssureStksDiffGroupGroup != null)
            {
                foreach (var x in ans.CreditAssureStksDiffGroupGroup.Items)
                {
                    var cs = get(x.ExchID, x.StkID, x.InternalAcctId, x.ThirdSystemId);
                    cs.CreditAssureFlag = x.CreditAssureFlag;
                    cs.CreditAssureRate = x.CreditAssureRate;
                    assure = true;
                }
            }
            if (ans.CreditCashStksDiffGroupGroup != null)
            {
                foreach (var x in ans.CreditCashStksDiffGroupGroup.Items)
                {
                    var cs = get(x.ExchID, x.StkID, x.InternalAcctId, x.ThirdSystemId);
                    cs.CreditCashFlag = x.CreditCashFlag;
                    cs.CreditCashMarginRate = x.CreditCashMarginRate;
                    cash = true;
                }
            }
            if (ans.CreditShareStksDiffGroupGroup != null)
            {
                foreach (var x in ans.CreditShareStksDiffGroupGroup.Items)
                {
                    var cs = get(x.ExchID, x.StkID, x.InternalAcctId, x.ThirdSystemId);
                    cs.CreditShareFlag = x.CreditShareFlag;
                    cs.CreditShareMarginRate = x.CreditShareMarginRate;
                    share = true;
                }
            }
            var handler = CreditStockChanged;
            if (handler != null)
            {
                handler(this, new CreditStockChangedEventArgs(added, assure, cash, share));
            }
        }
    }

    /// <summary>
    /// Holds the very list built in UpdateCreditStock, not a copy of it.
    /// </summary>
    public class CreditStockChangedEventArgs : EventArgs
    {
        public List<CreditStock> NewCreditSymbols { get; private set; }
        public bool IsAssureStksChanged { get; private set; }
        public bool IsCashStksChanged { get; private set; }
        public bool IsShareStksChanged { get; private set; }

        internal CreditStockChangedEventArgs(List<CreditStock> newCreditSymbols, bool isAssure, bool isCash, bool isShare)
        {
            NewCreditSymbols = newCreditSymbols;
            IsAssureStksChanged = isAssure;
            IsCashStksChanged = isCash;
            IsShareStksChanged = isShare;
        }
    }

    public class AccountRTSEventArgs : EventArgs
    {
        public IBusinessMessage Message { get; private set; }

        internal AccountRTSEventArgs(IBusinessMessage message)
        {
            this.Message = message;
        }
    }

    /// <summary>
    /// Raised both for an account added for the first time and for one rebuilt by a reload.
    /// </summary>
    public class AccountStatusChangedArgs : EventArgs
    {
        /// <summary>
        /// 新的账户
        /// </summary>
        public AccountInfo NewAccount { get; private set; }

        internal AccountStatusChangedArgs(AccountInfo acct)
        {
            this.NewAccount = acct;
        }
    }
}
