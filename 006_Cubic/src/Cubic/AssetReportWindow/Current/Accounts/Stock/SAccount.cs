/*
 * Presents one stock account as an asset: it copies figures from the account info on each refresh
 * and raises change notifications, and it keeps one shared stock position holding the account's
 * position records. Records enter through the constructor and through record updates. Refresh
 * refreshes the positions before reading account totals and firing the asset update. Export pairs
 * a formatted header with the position's table.
 */
using System.Collections.Generic;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.AssetReportWindow.Core;

namespace Cubic.AssetReportWindow.Current.Accounts.Stock
{
    internal class SAccount : AccountBase<SAccountInfo>, IAsset, IRefresh
    {
        private double stkValue;
        private double floatPnl;
        private double realizedIncome;
        private double repoAmt;
        private double totalPnl;

        public double StkValue
        {
            get
            {
                return stkValue;
            }
            private set
            {
                // Assigning the same value again raises no change notification, so repeated
                // refreshes with unchanged data stay quiet.
                if (stkValue == value)
                {
                    return;
                }
                stkValue = value;
                this.OnPropertyChanged<double>(() => StkValue);
            }
        }

        public double FloatPnl
        {
            get
            {
                return floatPnl;
            }
            private set
            {
                if (floatPnl == value)
                {
                    return;
                }
                floatPnl = value;
                this.OnPropertyChanged<double>(() => FloatPnl);
            }
        }

        public double RealizedIncome
        {
            get
            {
                return realizedIncome;
            }
            private set
            {
                if (realizedIncome == value)
                {
                    return;
                }
                realizedIncome = value;
                this.OnPropertyChanged<double>(() => RealizedIncome);
            }
        }

        public double RepoAmt
        {
            get
            {
                return repoAmt;
            }
            private set
            {
                if (repoAmt == value)
                {
                    return;
                }
                repoAmt = value;
                this.OnPropertyChanged<double>(() => RepoAmt);
            }
        }

        public double TotalPnl
        {
            get
            {
                return totalPnl;
            }
            // Unlike the other figures, this setter is internal and raises its notification by
            // property name.
            internal set
            {
                if (totalPnl != value)
                {
                    totalPnl = value;
                    OnPropertyChanged("TotalPnl");
                }
            }
        }

        /// <summary>
        /// All records go into this single position; it is registered in Positions only when the
        /// first record arrives.
        /// </summary>
        private SPosition Position = new SPosition();

        internal SAccount(SAccountInfo acct) : base(acct, AccountTypeInfo.SAccount)
        {
            // Seeds the position with every record the account already holds.
            foreach (var item in Account.Position.Positions)
            {
                AddRecord(item);
            }
        }

        protected override void AddRecord(PositionRecordBase record)
        {
            SPositionRecord item = record as SPositionRecord;
            // Double-checked under a lock so that concurrent first records register the shared
            // position only once; the second check stops a thread that waited on the lock from
            // adding it again.
            if (Positions.Count == 0)
            {
                lock (Position)
                {
                    if (Positions.Count == 0)
                    {
                        AddPosition(Position);
                    }
                }
            }
            // Runs even when the cast gives null; SPosition.AddRecord then ignores it.
            Position.AddRecord(item);
        }

        public override void Refresh()
        {
            foreach (var position in Positions)
            {
                position.Refresh();
            }
            UsableAmt = account.UsableAmt;
            TradeFrozenAmt = account.TradeFrozenAmt;
            StkValue = account.StkValue;
            FloatPnl = account.FloatPnl;
            RealizedIncome = account.RealizedIncome;
            RepoAmt = account.RepoAmt;
            TotalAsset = account.TotalAssets;
            HasUnValid = account.HasUnValid;
            TotalPnl = account.TotalPnl;
            // Share of assets held in stock, e.g. StkValue 30,000 over TotalAsset 100,000 gives
            // 0.3; a zero or negative total gives 0 instead of dividing.
            CapitalRatio = TotalAsset > 0 ? StkValue / TotalAsset : 0;
            // Fires after every figure is set, so listeners see a complete snapshot.
            OnAssetUpdate();
        }

        public override PositionExportData GetExportData()
        {
            PositionHeader header = new PositionHeader();
            header.AddItem("现货ID", account.AcctID);
            // All money figures use the n2 format: two decimals with group separators.
            header.AddItem("总资产", string.Format("{0:n2}", TotalAsset));
            header.AddItem("可用资金", string.Format("{0:n2}", UsableAmt));
            header.AddItem("冻结资金", string.Format("{0:n2}", TradeFrozenAmt));
            header.AddItem("总市值", string.Format("{0:n2}", StkValue));
            header.AddItem("浮动盈亏", string.Format("{0:n2}", FloatPnl));
            header.AddItem("总盈亏", string.Format("{0:n2}", TotalPnl));
            header.AddItem("未到期回购资金", string.Format("{0:n2}", RepoAmt));

            List<Table> tables = new List<Table>() { Position.GetExportTable() };
            return new PositionExportData(header, tables);
        }

        protected override void UpdateRecord(PositionRecordBase record)
        {
            SPositionRecord item = record as SPositionRecord;
            if (item == null)
            {
                return;
            }
            // A positive quantity adds the record; SPosition skips records it already holds, so
            // repeated updates do not duplicate rows.
            if (item.RealTimePositionQty > 0)
            {
                Position.AddRecord(item);
            }
            else if (item.RealTimePositionQty == 0 && item.TdTotalOpenQty == 0 && item.TdTotalCloseQty == 0)
            {
                Position.RemoveRecord(item);
            }
        }
    }
}
