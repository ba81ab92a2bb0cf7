/*
 * Base for the live asset view of one account. It keeps change-notifying copies of the account's
 * totals and a sorted collection of position groups. The constructor subscribes to the account's
 * position changes and forwards added positions and non-quotation updates, through
 * CommonDispatcher.Dispatcher, to the derived AddRecord and UpdateRecord; Dispose removes that
 * subscription. Derived classes copy values in Refresh, then call OnAssetUpdate to announce the
 * new figures. They also supply the header and tables for export in GetExportData.
 */
using System;
using System.Linq.Expressions;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Asset;
using QuadeRia.Common;
using QuadeRia.Common.Collections.ObjectModel;

namespace Cubic.AssetReportWindow.Current.Accounts
{
    public abstract class AccountBase<TAccount> : NotifyObject, IAsset
        where TAccount : AccountInfo
    {
        #region 属性

        private double totalAsset;
        public double TotalAsset
        {
            get{return totalAsset;}
            protected set
            {
                // Each setter raises PropertyChanged only when the value actually changes, so
                // refreshing with identical figures causes no notifications.
                if (totalAsset == value) return;
                totalAsset = value;
                OnPropertyChanged(() => TotalAsset);
            }
        }
        private double capitalRatio;
        public double CapitalRatio
        {
            get{return capitalRatio; }
            protected set
            {
                if (capitalRatio == value) return;
                capitalRatio = value;
                OnPropertyChanged(() => CapitalRatio);
            }
        }
        private double usableAmt;
        public double UsableAmt
        {
            get{return usableAmt;}
            protected set
            {
                if (usableAmt == value) return;
                usableAmt = value;
                OnPropertyChanged(() => UsableAmt);
            }
        }
        private double tradeFrozenAmt;
        public double TradeFrozenAmt
        {
            get{return tradeFrozenAmt;}
            protected set
            {
                if (tradeFrozenAmt == value) return;
                tradeFrozenAmt = value;
                OnPropertyChanged(() => TradeFrozenAmt);
            }
        }
        private bool hasUnValid;

        public bool HasUnValid
        {
            get{return hasUnValid;}
            protected set
            {
                if (hasUnValid == value) return;
                hasUnValid = value;
                OnPropertyChanged(() => HasUnValid);
            }
        }
        #endregion

        #region 构造

        public AccountTypeInfo TypeInfo { get; private set; }
        public AutoSortedObservableCollection<IPosition> Positions { get; private set; }
        protected readonly TAccount account;
        public TAccount Account { get { return this.account; } }

        protected AccountBase(TAccount acct, AccountTypeInfo typeInfo)
        {
            if (acct == null)
                throw new ArgumentNullException("acct");
            if (typeInfo == null)
                throw new ArgumentNullException("typeInfo");

            this.account = acct;
            this.TypeInfo = typeInfo;
            this.Positions = new AutoSortedObservableCollection<IPosition>(System.ComponentModel.ListSortDirection.Ascending, null);

            // From here on the account's position source holds this object through the handler
            // until Dispose detaches it.
            this.account.Position.PositionChanged += Position_PositionChanged;
        }

        protected void AddPosition(IPosition position)
        {
            if (position == null) return;

            // Adding is locked on the collection and guarded by Contains, so one position object
            // appears in Positions at most once.
            lock (this.Positions)
            {
                if (!this.Positions.Contains(position))
                    this.Positions.Add(position);
            }
        }

        private void Position_PositionChanged(object sender, PositionChangeArgs e)
        {
            // Only Add and Update changes are handled. Updates flagged as quotation-only are
            // ignored, and any other change type does nothing.
            if (e.ChangeType == PositionChangeType.Add)
                CommonDispatcher.Dispatcher.Invoke(new Action(() => this.AddRecord(e.Position)));
            if (e.ChangeType == PositionChangeType.Update && !e.IsOnlyQuotation)
                CommonDispatcher.Dispatcher.Invoke(new Action(() => this.UpdateRecord(e.Position)));
        }
        #endregion

        AccountInfo IAsset.Account
        {
            get { return account; }
        }

        public virtual void Dispose()
        {
            this.account.Position.PositionChanged -= this.Position_PositionChanged;
        }
        public abstract void Refresh();

        #region 持仓

        protected abstract void AddRecord(PositionRecordBase record);
        protected abstract void UpdateRecord(PositionRecordBase record);

        #endregion

        #region 事件

        public event EventHandler<AssetUpdateArgs> AssetUpdate;
        protected void OnAssetUpdate()
        {
            // Copying the delegate first means a handler removed after the null check cannot make
            // the call fail.
            var ev = this.AssetUpdate;
            if (ev != null)
                ev(this, new AssetUpdateArgs(this));
        }
        #endregion

        /// <summary>
        /// Returns the header fields and position tables written when the report is exported.
        /// </summary>
        public abstract PositionExportData GetExportData();
    }
}
