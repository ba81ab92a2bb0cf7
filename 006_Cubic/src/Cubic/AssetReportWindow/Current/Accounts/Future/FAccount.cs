/*
 * Keeps the display model of a futures account, whose position records are split between two
 * containers, FPosition and FOPosition, plus account-level figures. The constructor passes every
 * existing record to AddRecord. AddRecord routes each record by type and lists the matching
 * container in Positions the first time that type appears. UpdateRecord adds or removes records as
 * their quantities change. Refresh updates the containers and copies the account figures, and
 * GetExportData turns the same values into a header and two tables.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Asset;

namespace Cubic.AssetReportWindow.Current.Accounts.Future
{
    /// <summary>
    /// 期货账户
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202")]
    internal class FAccount : AccountBase<FAccountInfo>, IAsset
    {
        #region MarginUsedAmt

        private double marginUsedAmt;
        public double MarginUsedAmt { get { return marginUsedAmt; } private set { if (marginUsedAmt != value) { marginUsedAmt = value; OnPropertyChanged("MarginUsedAmt"); } } }

        #endregion MarginUsedAmt

        #region FloatPnl

        private double floatPnl;
        public double FloatPnl { get { return floatPnl; } private set { if (floatPnl != value) { floatPnl = value; OnPropertyChanged("FloatPnl"); } } }

        #endregion FloatPnl

        #region RealizedIncome

        private double realizedIncome;
        public double RealizedIncome { get { return realizedIncome; } private set { if (realizedIncome != value) { realizedIncome = value; OnPropertyChanged("RealizedIncome"); } } }

        #endregion RealizedIncome

        #region TdTotalFee

        private double tdTotalFee;
        public double TdTotalFee { get { return tdTotalFee; } private set { if (tdTotalFee != value) { tdTotalFee = value; OnPropertyChanged("TdTotalFee"); } } }

        #endregion TdTotalFee

        #region YdTotalAsset

        private double ydTotalAsset;
        public double YdTotalAsset { get { return ydTotalAsset; } private set { if (ydTotalAsset != value) { ydTotalAsset = value; OnPropertyChanged("YdTotalAsset"); } } }

        #endregion YdTotalAsset

        #region OptionLongMarketValue

        private double optionLongMarketValue;
        public double OptionLongMarketValue { get { return optionLongMarketValue; } private set { if (optionLongMarketValue != value) { optionLongMarketValue = value; OnPropertyChanged("OptionLongMarketValue"); } } }

        #endregion OptionLongMarketValue

        #region IsHasOptionPosition

        private bool isHasOptionPosition;
        /// <summary>
        /// Becomes true when FOPosition is first listed in Positions, and nothing in this class
        /// sets it back to false. GetExportData uses it to decide whether to write the option
        /// market value row.
        /// </summary>
        public bool IsHasOptionPosition { get { return isHasOptionPosition; } private set { if (isHasOptionPosition != value) { isHasOptionPosition = value; OnPropertyChanged("IsHasOptionPosition"); } } }

        #endregion IsHasOptionPosition

        #region TotalPnl

        private double totalPnl;
        public double TotalPnl { get { return totalPnl; } internal set { if (totalPnl != value) { totalPnl = value; OnPropertyChanged("TotalPnl"); } } }

        #endregion

        /// <summary>
        /// Both containers exist from construction onward but are listed in Positions only once a
        /// record of their kind arrives.
        /// </summary>
        private FPosition FPosition = new FPosition();
        private FOPosition FOPosition = new FOPosition();

        #region .ctor

        internal FAccount(FAccountInfo acct)
            : base(acct, AccountTypeInfo.FAccount)
        {
            foreach (var position in Account.Position.Positions)
            {
                AddRecord(position);
            }
        }

        #endregion .ctor

        #region protected methods

        protected override void AddRecord(PositionRecordBase record)
        {
            // Null records are ignored, and so is any record that is neither an OPositionRecord
            // nor an FPositionRecord.
            if (record == null)
            {
                return;
            }
            // The option test comes first, so a record that passes both type tests is filed under
            // FOPosition.
            if (record is OPositionRecord)
            {
                var newitem = record as OPositionRecord;
                // Double-checked: the unlocked Contains skips the lock once the container is
                // listed, and the second check inside the lock stops two threads that both saw it
                // missing from adding it twice.
                if (!Positions.Contains(FOPosition))
                {
                    lock (FOPosition)
                    {
                        if (!Positions.Contains(FOPosition))
                        {
                            this.AddPosition(FOPosition);
                            IsHasOptionPosition = true;
                        }
                    }
                }
                FOPosition.AddRecord(newitem);
            }
            else if (record is FPositionRecord)
            {
                var newitem = record as FPositionRecord;
                if (!Positions.Contains(FPosition))
                {
                    lock (FPosition)
                    {
                        if (!Positions.Contains(FPosition))
                        {
                            this.AddPosition(FPosition);
                        }
                    }
                }
                FPosition.AddRecord(newitem);
            }
        }

        protected override void UpdateRecord(PositionRecordBase record)
        {
            if (record == null)
            {
                return;
            }
            if (record is OPositionRecord)
            {
                var newitem = record as OPositionRecord;
                // A record not yet wrapped is added only when its real-time quantity is above
                // zero. A record already wrapped with a positive quantity matches neither branch
                // and is left for Refresh.
                if (!FOPosition.Records.Any(x => x.Record == newitem)
                    && newitem.RealTimePositionQty > 0)
                {
                    FOPosition.AddRecord(newitem);
                }
                else if (newitem.RealTimePositionQty == 0
                    && newitem.TdTotalOpenQty == 0
                    && newitem.TdTotalCloseQty == 0)
                {
                    // Removal needs the real-time quantity and both of today's open and close
                    // totals to be zero. A position opened and closed within the day, e.g. 0 held
                    // with 5 opened and 5 closed, therefore stays listed.
                    FOPosition.RemoveRecord(newitem);
                }
            }
            else if (record is FPositionRecord)
            {
                var newitem = record as FPositionRecord;
                // The futures branch follows the same rules as the option branch, and a negative
                // quantity matches neither of its conditions.
                if (!FPosition.Records.Any(x => x.Record == newitem)
                    && newitem.RealTimePositionQty > 0)
                {
                    FPosition.AddRecord(newitem);
                }
                else if (newitem.RealTimePositionQty == 0
                    && newitem.TdTotalOpenQty == 0
                    && newitem.TdTotalCloseQty == 0)
                {
                    FPosition.RemoveRecord(newitem);
                }
            }
        }

        #endregion protected methods

        #region public methods

        public override void Refresh()
        {
            // The containers are refreshed before their Summary.TdTotalFee is read below.
            foreach (var position in Positions)
            {
                position.Refresh();
            }
            this.TotalAsset = account.TotalEquity;
            this.UsableAmt = account.UsableAmt;
            this.TradeFrozenAmt = account.TradeFrozenAmt;
            this.MarginUsedAmt = account.MarginUsedAmt;
            this.FloatPnl = account.FloatPnl;
            this.RealizedIncome = account.RealizedIncome;
            this.OptionLongMarketValue = account.OptionLongMarketValue;
            // The fee total adds both summaries, e.g. 120.5 on options plus 300 on futures gives
            // 420.5.
            this.TdTotalFee = FOPosition.Summary.TdTotalFee + FPosition.Summary.TdTotalFee;
            this.HasUnValid = account.HasUnValid;
            // YdTotalAsset is derived rather than copied, e.g. CurrentAmt 1,000,000 plus
            // YDMarginUsedAmt 200,000 gives 1,200,000.
            this.YdTotalAsset = account.CurrentAmt + account.YDMarginUsedAmt;
            // This line reads MarginUsedAmt and TotalAsset as set above, so it must stay after
            // those assignments. A TotalAsset of zero or less gives 0 instead of a division; e.g.
            // 300,000 over 1,200,000 gives 0.25.
            this.CapitalRatio = TotalAsset > 0 ? MarginUsedAmt / TotalAsset : 0;
            TotalPnl = account.TotalPnl;
            // OnAssetUpdate is called last, after every figure is assigned, so whatever it
            // triggers sees the values from this Refresh.
            OnAssetUpdate();
        }

        public override PositionExportData GetExportData()
        {
            // This local named account hides the account field, which is why the ID is read
            // through this.account.
            var account = new PositionHeader();
            account.AddItem("期货ID", this.account.AcctID);
            // {0:n2} adds group separators and two decimals in the current culture, e.g.
            // 1234567.891 becomes 1,234,567.89 under en-US.
            account.AddItem("总权益", String.Format("{0:n2}", this.TotalAsset));
            account.AddItem("可用资金", String.Format("{0:n2}", this.UsableAmt));
            account.AddItem("冻结资金", String.Format("{0:n2}", this.TradeFrozenAmt));
            account.AddItem("保证金占用", String.Format("{0:n2}", this.MarginUsedAmt));
            account.AddItem("浮动盈亏", String.Format("{0:n2}", this.FloatPnl));
            account.AddItem("总盈亏", String.Format("{0:n2}", this.TotalPnl));
            account.AddItem("上日总权益", String.Format("{0:n2}", this.YdTotalAsset));
            if (IsHasOptionPosition)
            {
                account.AddItem("期权多头市值", String.Format("{0:n2}", this.OptionLongMarketValue));
            }

            // Both tables are always exported, futures first, whether or not each container is
            // listed in Positions.
            var positions = new List<Table>()
            {
                FPosition.GetExportTable(),
                FOPosition.GetExportTable(),
            };
            return new PositionExportData(account, positions);
        }

        #endregion
    }
}
