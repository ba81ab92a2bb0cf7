using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Protocol;
using QuadeRia.Common;
using Cubic.Account.Position;

namespace Cubic.Account
{
    /// <summary>
    /// 股东代码(交易所注册号): one registration of an account on an exchange.
    /// </summary>
    public sealed class RegInfo
    {
        public char ExchID { get; internal set; }
        public string RegID { get; internal set; }
        public F_HedgeFlag F_hedgeFlag { get; internal set; }
        /// <summary>主股东代码</summary>
        public bool IsMainReg { get; internal set; }
        /// <summary>客户手工指定优先</summary>
        public bool ClientPrior { get; internal set; }
    }

    /// <summary>
    /// 资金账户: the figures of one trading account (QRYMultiAccountANS, then AccountRealTimeInfo
    /// pushes), its registrations and its positions; AccountCenter hands it the trade pushes.
    /// </summary>
    public abstract class AccountInfo : INotifyPropertyChanged
    {
        protected AccountInfo(char attribute, long internalAcctId)
        {
            AcctAttribute = attribute;
            InternalAcctId = internalAcctId;
            // RegList starts empty, so the reg lookups return null until UpdataInfo fills it.
            RegList = new List<RegInfo>();
        }

        public long InternalAcctId { get; private set; }
        public char AcctAttribute { get; private set; }
        public string AcctID { get; internal set; }
        public string AcctName { get; internal set; }
        public string ThirdSystemId { get; internal set; }
        public string CurrencyID { get; internal set; }
        public int SequenceNo { get; set; }
        public bool IsNeedSigned { get; internal set; }
        public string FowardUrl { get; internal set; }
        public List<RegInfo> RegList { get; private set; }
        private AcctPositionBase position;
        /// <summary>持仓; while a window holds AutoUpdatePositionLocalInfo, a position change recounts the account</summary>
        public AcctPositionBase Position
        {
            get { return position; }
            protected set
            {
                position = value;
                // The handler looks up AccountCenter.Instance when it fires, so a position change
                // recounts the account only while an AccountCenter exists and its
                // IsUpdateLocalInfo is true.
                position.PositionChanged += (s, e) =>
                {
                    if (AccountCenter.Instance != null && AccountCenter.Instance.IsUpdateLocalInfo)
                    {
                        UpdateLocalInfo(e.IsOnlyQuotation);
                    }
                };
            }
        }

        private bool isLoginCheck;
        /// <summary>账户已通过登录校验(可交易)</summary>
        public bool IsLoginCheck { get { return isLoginCheck; } protected internal set { isLoginCheck = value; OnPropertyChanged("IsLoginCheck"); } }

        private bool hasUnValid;
        /// <summary>收到账户异常推送(40007)后为true</summary>
        public bool HasUnValid { get { return hasUnValid; } set { hasUnValid = value; OnPropertyChanged("HasUnValid"); } }

        public long LastModifyTime { get; protected set; }

        private double usableAmt;
        public double UsableAmt { get { return usableAmt; } protected set { usableAmt = value; OnPropertyChanged("UsableAmt"); } }
        private double currentAmt;
        public double CurrentAmt { get { return currentAmt; } protected set { currentAmt = value; OnPropertyChanged("CurrentAmt"); } }
        private double tradeFrozenAmt;
        public double TradeFrozenAmt { get { return tradeFrozenAmt; } protected set { tradeFrozenAmt = value; OnPropertyChanged("TradeFrozenAmt"); } }
        private double floatPnl;
        public double FloatPnl { get { return floatPnl; } protected set { floatPnl = value; OnPropertyChanged("FloatPnl"); } }
        private double closePnl;
        public double ClosePnl { get { return closePnl; } protected set { closePnl = value; OnPropertyChanged("ClosePnl"); } }
        private double realizedIncome;
        public double RealizedIncome { get { return realizedIncome; } protected set { realizedIncome = value; OnPropertyChanged("RealizedIncome"); } }
        private double totalPnl;
        public double TotalPnl { get { return totalPnl; } protected set { totalPnl = value; OnPropertyChanged("TotalPnl"); } }
        private double real_risk_degree;
        public double Real_risk_degree { get { return real_risk_degree; } protected set { real_risk_degree = value; OnPropertyChanged("Real_risk_degree"); } }

        /// <summary>交易所的主股东代码; 有多个时取投机(或指定套保标志)的第一个</summary>
        public string GetMainRegIDByExchID(char exchId, F_HedgeFlag hedgeFlag = null)
        {
            var regs = RegList.Where(x => x.ExchID == exchId).ToList();
            // Example: regs for the exchange [HEDG "R1", SPEC "R2"] give "R2"; with no reg of the
            // wanted flag the first one, "R1", is used; with no reg for the exchange the result is
            // null.
            var reg = regs.FirstOrDefault(x => x.F_hedgeFlag == (hedgeFlag ?? F_HedgeFlag.SPEC)) ?? regs.FirstOrDefault();
            return reg == null ? null : reg.RegID;
        }

        /// <summary>第一个股东代码</summary>
        public string GetDefaultRegId()
        {
            // Order is that of the last registration group loaded by UpdataInfo.
            return RegList.Count == 0 ? null : RegList[0].RegID;
        }

        /// <summary>交易推送(委托应答、确认、成交、账户异常)</summary>
        public event EventHandler<AccountRTSEventArgs> AccountRTSEvent;

        /// <summary>资金或持仓重新统计后</summary>
        public event EventHandler<AccountInfoUpdateArgs> AccountInfoUpdateEvent;

        /// <summary>查询持仓并统计本地资产</summary>
        public virtual void Initialize()
        {
            if (Position != null)
            {
                Position.Request(Cubic.Connection.Timeout.Long);
            }
            // Runs whether or not the position query succeeded, so the figures are recounted from
            // whatever is held.
            UpdateLocalInfo(false);
        }

        /// <summary>
        /// AccountCenter hands each trade push here: the account figures and the holding it carries
        /// are applied, then the account's own handling, then the push goes to AccountRTSEvent.
        /// </summary>
        internal void OnRTSMessage(IBusinessMessage message)
        {
            if (message.Code == RTSAccountExceptionInfoANS.MSGCODE)
            {
                // Set before any other handling and never cleared here.
                HasUnValid = true;
            }
            // Non-short-circuit |= means every step below runs even after an earlier one has
            // reported a change.
            bool changed = false;
            var realtimeinfo = message.GetField(AccountRealTimeInfo.TAGNUM) as AccountRealTimeInfo;
            if (realtimeinfo != null)
            {
                changed |= UpdataAccountRealTimeInfo(realtimeinfo);
            }
            var holding = message.GetField(ShareHoldingDetail.TAGNUM) as ShareHoldingDetail;
            // A holding without a detail group, or an account without a position, is skipped
            // without error.
            if (holding != null && holding.GroupShareHoldingDetailsGroup != null && Position != null)
            {
                foreach (var item in holding.GroupShareHoldingDetailsGroup.Items)
                {
                    changed |= Position.PositionUpdate(item);
                }
            }
            changed |= HandleRTSMessage(message);

            // Subscribers see the push after the figures and holdings are applied but before the
            // recount below, so AccountInfoUpdateEvent follows AccountRTSEvent.
            var handler = AccountRTSEvent;
            if (handler != null)
            {
                handler(this, new AccountRTSEventArgs(message));
            }
            // One recount per push, however many items changed.
            if (changed)
            {
                UpdateLocalInfo(false);
            }
        }

        /// <summary>重新统计本地资产并通知</summary>
        internal void UpdateLocalInfo(bool isOnlyQuotation)
        {
            // Recount before notifying so that handlers read the new totals.
            UpdateAccountLocalInfo();
            var handler = AccountInfoUpdateEvent;
            if (handler != null)
            {
                handler(this, new AccountInfoUpdateArgs(this, isOnlyQuotation));
            }
        }

        /// <summary>账户自己处理的推送; 有变化返回true</summary>
        protected virtual bool HandleRTSMessage(IBusinessMessage message)
        {
            return false;
        }

        internal abstract bool UpdataAccountRealTimeInfo(AccountRealTimeInfo realtimeinfo);

        protected abstract void UpdateAccountLocalInfo();

        /// <summary>用查询到的账户资料(QRYMultiAccountANS)更新资金和股东代码</summary>
        internal virtual void UpdataInfo(QRYMultiAccountANS.MultiAccount.MultiAccountItem item)
        {
            // FloatPnl, TotalPnl and RealizedIncome are not set from the query answer.
            LastModifyTime = item.LastModifyTime;
            CurrentAmt = item.CurrentAmt;
            UsableAmt = item.UsableAmt;
            TradeFrozenAmt = item.TradeFrozenAmt;
            ClosePnl = item.ClosePNL;
            Real_risk_degree = item.RealRiskDegree;
            // A null registration group keeps the old list; otherwise the list is rebuilt. Every
            // rebuilt reg is SPEC, with IsMainReg and ClientPrior false.
            if (item.MultiRegistrationGroup != null)
            {
                RegList.Clear();
                foreach (var reg in item.MultiRegistrationGroup.Items)
                {
                    RegList.Add(new RegInfo { ExchID = reg.ExchID, RegID = reg.RegID, F_hedgeFlag = F_HedgeFlag.SPEC });
                }
            }
        }

        internal virtual void Dispose()
        {
            // Drops every subscriber of both events; PropertyChanged subscribers stay.
            AccountRTSEvent = null;
            AccountInfoUpdateEvent = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying to a local means a subscriber leaving on another thread cannot null the
            // delegate between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
