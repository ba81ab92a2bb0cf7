/*
 * Keeps the display model of an option account, with all its position records in one container,
 * Position. The constructor passes every existing record to AddRecord, which lists Position in
 * Positions on the first call and then adds the record to it. UpdateRecord adds records that gain
 * a positive real-time quantity and removes listed records whose quantities are all zero. Refresh
 * updates the container, copies the account figures, derives the margin ratio and calls
 * OnAssetUpdate. GetExportData builds a header and one table from the same values.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Asset;

namespace Cubic.AssetReportWindow.Current.Accounts.Option
{
    internal sealed class OAccount : AccountBase<OAccountInfo>, IAsset
    {
        #region MarginUsedAmt

        private double marginUsedAmt;
        public double MarginUsedAmt { get { return marginUsedAmt; } private set { if (marginUsedAmt != value) { marginUsedAmt = value; OnPropertyChanged("MarginUsedAmt"); } } }

        #endregion MarginUsedAmt

        #region PremiumAmt

        private double premiumAmt;
        public double PremiumAmt { get { return premiumAmt; } private set { if (premiumAmt != value) { premiumAmt = value; OnPropertyChanged("PremiumAmt"); } } }

        #endregion PremiumAmt

        #region FloatPnl

        private double floatPnl;
        public double FloatPnl { get { return floatPnl; } private set { if (floatPnl != value) { floatPnl = value; OnPropertyChanged("FloatPnl"); } } }

        #endregion FloatPnl

        #region ExercisePnl

        private double exercisePnl;
        public double ExercisePnl { get { return exercisePnl; } private set { if (exercisePnl != value) { exercisePnl = value; OnPropertyChanged("ExercisePnl"); } } }

        #endregion ExercisePnl

        #region RealizedIncome

        private double realizedIncome;
        public double RealizedIncome { get { return realizedIncome; } private set { if (realizedIncome != value) { realizedIncome = value; OnPropertyChanged("RealizedIncome"); } } }

        #endregion RealizedIncome

        #region TdTotalFee

        private double tdTotalFee;
        public double TdTotalFee { get { return tdTotalFee; } private set { if (tdTotalFee != value) { tdTotalFee = value; OnPropertyChanged("TdTotalFee"); } } }

        #endregion TdTotalFee

        #region OptionLongMarketValue

        private double optionLongMarketValue;
        public double OptionLongMarketValue { get { return optionLongMarketValue; } private set { if (optionLongMarketValue != value) { optionLongMarketValue = value; OnPropertyChanged("OptionLongMarketValue"); } } }

        #endregion OptionLongMarketValue

        #region Risk_degree

        private double risk_degree;
        /// <summary>
        /// This property and the next two have internal setters, so other code in the assembly can
        /// set them as well as Refresh.
        /// </summary>
        public double Risk_degree { get { return risk_degree; } internal set { if (risk_degree != value) { risk_degree = value; OnPropertyChanged("Risk_degree"); } } }

        #endregion

        #region Real_risk_degree

        private double real_risk_degree;
        public double Real_risk_degree { get { return real_risk_degree; } internal set { if (real_risk_degree != value) { real_risk_degree = value; OnPropertyChanged("Real_risk_degree"); } } }

        #endregion

        #region CurrentStkValue

        private double currentStkValue;
        public double CurrentStkValue { get { return currentStkValue; } internal set { if (currentStkValue != value) { currentStkValue = value; OnPropertyChanged("CurrentStkValue"); } } }

        #endregion

        #region TotalPnl

        private double totalPnl;
        public double TotalPnl { get { return totalPnl; } internal set { if (totalPnl != value) { totalPnl = value; OnPropertyChanged("TotalPnl"); } } }

        #endregion

        /// <summary>
        /// Position is the only container this class adds to Positions, so an empty Positions means
        /// it has not been listed yet.
        /// </summary>
        private OPosition Position = new OPosition();

        #region .ctor

        internal OAccount(OAccountInfo acct)
            : base(acct, AccountTypeInfo.OAccount)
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
            OPositionRecord newitem = record as OPositionRecord;
            // Positions.Count == 0 stands for "Position not listed yet". The check is repeated
            // inside the lock so that concurrent first calls list the container only once.
            if (Positions.Count == 0)
            {
                lock (Position)
                {
                    if (Positions.Count == 0)
                    {
                        this.AddPosition(Position);
                    }
                }
            }
            Position.AddRecord(newitem);
        }

        protected override void UpdateRecord(PositionRecordBase record)
        {
            // Null records return at once, and records that are not OPositionRecord match no
            // branch and are ignored.
            if (record == null)
            {
                return;
            }
            if (record is OPositionRecord)
            {
                var newitem = record as OPositionRecord;
                // A positive quantity adds the record only if no existing wrapper's Record is this
                // same record.
                if (newitem.RealTimePositionQty > 0)
                {
                    if (!Position.Records.Any(x => x.Record == newitem))
                    {
                        Position.AddRecord(newitem);
                    }
                }
                else if (newitem.RealTimePositionQty == 0
                    && newitem.TdTotalOpenQty == 0
                    && newitem.TdTotalCloseQty == 0)
                {
                    // Removal needs zero real-time, opened and closed quantities and happens only
                    // when the record is listed. A record with 0 held but 2 opened and 2 closed
                    // today stays.
                    if (Position.Records.Any(x => x.Record == newitem))
                    {
                        Position.RemoveRecord(newitem);
                    }
                }
            }
        }

        #endregion protected methods

        #region public methods

        public override void Refresh()
        {
            // Position is refreshed before its Summary.TdTotalFee is read below.
            foreach (var position in Positions)
            {
                position.Refresh();
            }
            this.TotalAsset = account.TotalEquity;
            this.UsableAmt = account.UsableAmt;
            this.TradeFrozenAmt = account.TradeFrozenAmt;
            this.MarginUsedAmt = account.MarginUsedAmt;
            this.PremiumAmt = account.PremiumAmt;
            this.FloatPnl = account.FloatPnl;
            this.ExercisePnl = account.ExercisePnl;
            this.RealizedIncome = account.RealizedIncome;
            this.OptionLongMarketValue = account.OptionLongMarketValue;
            // With a single container, the fee total is just that container's summary TdTotalFee.
            this.TdTotalFee = Position.Summary.TdTotalFee;
            this.HasUnValid = account.HasUnValid;
            // Risk_degree, Real_risk_degree and CurrentStkValue are copied here but are not
            // written by GetExportData.
            this.Risk_degree = account.Risk_degree;
            this.Real_risk_degree = account.Real_risk_degree;
            this.TotalPnl = account.TotalPnl;
            this.CurrentStkValue = account.CurrentStkValue;
            // This line reads MarginUsedAmt and TotalAsset as set above. A TotalAsset of zero or
            // less gives 0; e.g. 50,000 margin over 400,000 asset gives 0.125.
            CapitalRatio = TotalAsset > 0 ? MarginUsedAmt / TotalAsset : 0;
            // OnAssetUpdate is called only after all figures are assigned.
            OnAssetUpdate();
        }

        public override PositionExportData GetExportData()
        {
            // This local hides the account field, so this.account is used to reach the field for
            // the ID.
            var account = new PositionHeader();
            account.AddItem("个股期权ID", this.account.AcctID);
            // Amounts are formatted with {0:n2}: grouped, with two decimals, in the current
            // culture.
            account.AddItem("总资产", String.Format("{0:n2}", this.TotalAsset));
            account.AddItem("可用现金", String.Format("{0:n2}", this.UsableAmt));
            account.AddItem("冻结现金", String.Format("{0:n2}", this.TradeFrozenAmt));
            account.AddItem("保证金占用", String.Format("{0:n2}", this.MarginUsedAmt));
            account.AddItem("权利金净收付", String.Format("{0:n2}", this.PremiumAmt));
            account.AddItem("浮动盈亏", String.Format("{0:n2}", this.FloatPnl));
            account.AddItem("行权盈亏", String.Format("{0:n2}", this.ExercisePnl));
            account.AddItem("总盈亏", String.Format("{0:n2}", this.TotalPnl));
            // This row is written unconditionally.
            account.AddItem("期权多头市值", String.Format("{0:n2}", this.OptionLongMarketValue));

            // The export has one table, built from the single container.
            var positions = new List<Table>()
            {
                Position.GetExportTable(),
            };
            return new PositionExportData(account, positions);
        }
        #endregion
    }
}
