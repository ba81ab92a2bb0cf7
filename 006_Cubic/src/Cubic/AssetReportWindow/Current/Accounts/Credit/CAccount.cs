/*
 * Live asset view for a credit account. All of the account's positions go into a single CPosition,
 * which is placed in Positions when the first record arrives. Refresh first refreshes each
 * position, then copies the account's totals into notifying properties, derives the capital ratio
 * and raises AssetUpdate. UpdateRecord keeps the position lines in step with live quantities.
 * GetExportData turns the current figures into a formatted header plus the one position table.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.AssetReportWindow.Current.Position;

namespace Cubic.AssetReportWindow.Current.Accounts.Credit
{
    class CAccount : AccountBase<CAccountInfo>
    {
        #region 属性
        private double stkValue;
        public double StkValue
        {
            get { return stkValue; }
            private set
            {
                if (stkValue == value) return;
                stkValue = value;
                OnPropertyChanged(() => StkValue);
            }
        }
        private double creditAssureRateStkValue;

        public double CreditAssureRateStkValue
        {
            get { return creditAssureRateStkValue; }
            private set
            {
                if (creditAssureRateStkValue == value) return;
                creditAssureRateStkValue = value;
                OnPropertyChanged("CreditAssureRateStkValue");
            }
        }
        // 融资金额
        private double tdCreditCashAmt;
        public double TdCreditCashAmt
        {
            get { return tdCreditCashAmt; }
            private set
            {
                if (tdCreditCashAmt == value) return;
                tdCreditCashAmt = value;
                OnPropertyChanged("TdCreditCashAmt");
            }
        }
        private double needSettleAmt;

        public double NeedSettleAmt
        {
            get { return needSettleAmt; }
            private set
            {
                if (needSettleAmt == value) return;
                needSettleAmt = value;
                OnPropertyChanged("NeedSettleAmt");
            }
        }
        private double floatPnl;
        public double FloatPnl
        {
            get { return floatPnl; }
            private set
            {
                if (floatPnl == value) return;
                floatPnl = value;
                OnPropertyChanged(() => FloatPnl);
            }
        }
        private double realizedIncome;
        public double RealizedIncome
        {
            get { return realizedIncome; }
            private set
            {
                if (realizedIncome == value) return;
                realizedIncome = value;
                OnPropertyChanged(() => RealizedIncome);
            }
        }
        /// <summary>
        /// 融资冻结
        /// </summary>
        private double currentCreditFrozenAmt;

        public double CurrentCreditFrozenAmt
        {
            get { return currentCreditFrozenAmt; }
            private set
            {

                // Unlike most setters here, this one raises PropertyChanged on every assignment,
                // even when the value is unchanged; CurrentCreditCashAmt does the same.
                currentCreditFrozenAmt = value;
                OnPropertyChanged(() => this.CurrentCreditFrozenAmt);
            }
        }

        // 总盈亏
        private double totalPnl;

        public double TotalPnl
        {
            get { return totalPnl; }
            internal set
            {
                if (totalPnl != value)
                {
                    totalPnl = value;
                    OnPropertyChanged("TotalPnl");
                }
            }
        }

        // 融券卖出金额

        private double creditShareAmt;

        public double CreditShareAmt
        {
            get { return creditShareAmt; }
            internal set
            {
                if (creditShareAmt != value)
                {
                    creditShareAmt = value;
                    OnPropertyChanged("CreditShareAmt");
                }
            }
        }
        // 单日可用现金

        private double currentCreditCashAmt;

        public double CurrentCreditCashAmt
        {
            get { return currentCreditCashAmt; }
            private set
            {
                currentCreditCashAmt = value;
                OnPropertyChanged("CurrentCreditCashAmt");
            }
        }
        #endregion

        /// <summary>
        /// The one position group for this account. A derived field initialiser runs before the
        /// base constructor, so it exists by the time change events can arrive.
        /// </summary>
        private CPosition Position = new CPosition();

        internal CAccount(CAccountInfo acct)
            : base(acct, AccountTypeInfo.CAccount)
        {
            // The base constructor has already subscribed to changes, so a record may also arrive
            // through an Add event. CPosition.AddRecord skips records it already holds.
            foreach (var record in this.Account.Position.Positions)
                this.AddRecord(record);
        }



        protected override void AddRecord(PositionRecordBase record)
        {
            var r = record as CPositionRecord;
            // Double-checked under a lock on the group so that the shared CPosition is put into
            // Positions once, before its first record is added. A record that is not a
            // CPositionRecord becomes null and is ignored by CPosition.AddRecord.
            if (this.Positions.Count == 0)
                lock (this.Position)
                    if (this.Positions.Count == 0)
                        this.AddPosition(this.Position);
            this.Position.AddRecord(r);
        }

        public override void Refresh()
        {
            // Positions are refreshed before the account totals are copied, so the position
            // figures are current when OnAssetUpdate runs at the end.
            foreach (var position in this.Positions)
                position.Refresh();

            this.TotalAsset = this.account.TotalAssets;
            this.UsableAmt = this.account.UsableAmt;
            this.TradeFrozenAmt = this.account.TradeFrozenAmt;
            this.StkValue = this.account.StkValue;
            this.CreditAssureRateStkValue = this.account.CreditAssureRateStkValue;
            this.TdCreditCashAmt = this.account.TdCreditCashAmt;
            this.NeedSettleAmt = this.account.NeedSettleAmt;
            this.FloatPnl = this.account.FloatPnl;
            this.RealizedIncome = this.account.RealizedIncome;
            this.HasUnValid = account.HasUnValid;
            this.TotalPnl = this.account.TotalPnl;
            this.CreditShareAmt = this.account.CreditShareAmt;
            // Uses the TotalAsset and StkValue just assigned above, so this line must stay after
            // them. For example, a market value of 300 on total assets of 1,200 gives 0.25, and
            // total assets of zero or below give 0 instead of dividing.
            this.CapitalRatio = TotalAsset > 0 ? (StkValue / TotalAsset) : 0;
            this.CurrentCreditFrozenAmt = this.account.CurrentCreditFrozenAmt;
            this.CurrentCreditCashAmt = this.account.CurrentCreditCashAmt;
            this.OnAssetUpdate();
        }

        public override PositionExportData GetExportData()
        {
            // Header values are formatted with n2, so 1234567.891 becomes 1,234,567.89 under a
            // culture that groups with commas. The first item is the account ID as it stands.
            var header = new PositionHeader();
            header.AddItem("信用ID", this.Account.AcctID);
            header.AddItem("总资产", string.Format("{0:n2}", this.TotalAsset));
            header.AddItem("可用资金", string.Format("{0:n2}", this.UsableAmt));
            header.AddItem("冻结资金", string.Format("{0:n2}", this.TradeFrozenAmt));
            header.AddItem("市值", string.Format("{0:n2}", this.StkValue));
            header.AddItem("折扣后市值", string.Format("{0:n2}", this.CreditAssureRateStkValue));
            header.AddItem("融资金额", string.Format("{0:n2}", this.TdCreditCashAmt));
            header.AddItem("融资在途", string.Format("{0:n2}", this.CurrentCreditFrozenAmt));
            header.AddItem("浮动盈亏", string.Format("{0:n2}", this.FloatPnl));
            header.AddItem("总盈亏", string.Format("{0:n2}", this.TotalPnl));
            header.AddItem("融券卖出金额", string.Format("{0:n2}", this.CreditShareAmt));
            var positions = new List<Table>
                    {
                        this.Position.GetExportTable()
                    };
            return new PositionExportData(header, positions);
        }

        protected override void UpdateRecord(PositionRecordBase record)
        {
            var r = record as CPositionRecord;
            if (r == null) return;
            // A record with a live quantity above zero is added, which is a no-op if it is already
            // held. One with zero quantity and no opening or closing today is removed. A record
            // that is flat now but traded today stays in the list.
            if (r.RealTimePositionQty > 0)
                this.Position.AddRecord(r);
            else if (r.RealTimePositionQty == 0 && r.TdTotalOpenQty == 0 && r.TdTotalCloseQty == 0)
                this.Position.RemoveRecord(r);
        }
    }
}
