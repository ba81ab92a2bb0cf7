/*
 * Aggregates the per-symbol position records of a two-legged pairs order into leg totals and
 * combined totals. AddPositionRecord files each record under leg 1 or leg 2 by its PairsGroup,
 * counts it as a buy or a sell, and subscribes to its DataUpdate event. Later fills reach a record
 * through AddOrderItem, which finds it by symbol. Whenever any record changes, Summary re-sums
 * both legs under each collection's SyncRoot lock, pushes the sums through the property setters
 * (each raising PropertyChanged) and finally raises SummaryChanged. The two leg collections are
 * the shared state, and outside code sees them only as read-only wrappers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Quotation;
using Cubic.Account;
using Cubic;

namespace PairsTradingWindow.Trade
{
    public class OrderProcessPosition : NotifyObject
    {
        #region 属性

        /// <summary>
        /// The leg-1 fields below hold only the last result of Summary; their private setters mean
        /// only this class writes them.
        /// </summary>
        private double group1MarketValue;

        /// <summary>
        /// 主1市值
        /// </summary>
        public double Group1MarketValue
        {
            get { return group1MarketValue; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged, so
            // each Summary pass notifies bindings for all seven leg-1 totals.
            private set
            {
                group1MarketValue = value;
                OnPropertyChanged("Group1MarketValue");
            }
        }

        private double group1CostValue;

        /// <summary>
        /// 主1成本
        /// </summary>
        public double Group1CostValue
        {
            get { return group1CostValue; }
            private set
            {
                group1CostValue = value;

                OnPropertyChanged("Group1CostValue");
            }
        }

        private double group1FloatPnl;

        /// <summary>
        /// 主1浮动
        /// </summary>
        public double Group1FloatPnl
        {
            get { return group1FloatPnl; }
            private set
            {
                group1FloatPnl = value;

                OnPropertyChanged("Group1FloatPnl");
            }
        }

        private double group1RealTimePnl;

        /// <summary>
        /// 主1实时盈亏
        /// </summary>
        public double Group1RealTimePnl
        {
            get { return group1RealTimePnl; }
            private set
            {
                group1RealTimePnl = value;
                OnPropertyChanged("Group1RealTimePnl");
            }
        }

        private double group1RealizedIncome;

        /// <summary>
        /// 主1已实现收益
        /// </summary>
        public double Group1RealizedIncome
        {
            get { return group1RealizedIncome; }
            private set
            {
                group1RealizedIncome = value;
                OnPropertyChanged("Group1RealizedIncome");
            }
        }

        private double group1TotalOpenFee;

        /// <summary>
        /// 主1开仓费用合计
        /// </summary>
        public double Group1TotalOpenFee
        {
            get { return group1TotalOpenFee; }
            private set
            {
                group1TotalOpenFee = value;
                OnPropertyChanged("Group1TotalOpenFee");
            }
        }

        private double group1TotalCloseFee;

        /// <summary>
        /// 主1平仓费用合计
        /// </summary>
        public double Group1TotalCloseFee
        {
            get { return group1TotalCloseFee; }
            private set
            {
                group1TotalCloseFee = value;
                OnPropertyChanged("Group1TotalCloseFee");
            }
        }

        /// <summary>
        /// 主1持仓记录
        /// </summary>
        public ReadOnlyObservableCollection<OrderProcessPositionRecord> Group1Record { get; private set; }

        /// <summary>
        /// The leg-2 totals mirror leg 1 field for field; Summary fills them from group2Records,
        /// which holds each record whose PairsGroup is not 1.
        /// </summary>
        private double group2MarketValue;

        /// <summary>
        /// 主2市值
        /// </summary>
        public double Group2MarketValue
        {
            get { return group2MarketValue; }
            private set
            {
                group2MarketValue = value;
                OnPropertyChanged("Group2MarketValue");
            }
        }

        private double group2CostValue;

        /// <summary>
        /// 主2成本
        /// </summary>
        public double Group2CostValue
        {
            get { return group2CostValue; }
            private set
            {
                group2CostValue = value;

                OnPropertyChanged("Group2CostValue");
            }
        }

        private double group2FloatPnl;

        /// <summary>
        /// 主2浮动
        /// </summary>
        public double Group2FloatPnl
        {
            get { return group2FloatPnl; }
            private set
            {
                group2FloatPnl = value;

                OnPropertyChanged("Group2FloatPnl");
            }
        }

        private double group2RealTimePnl;

        /// <summary>
        /// 主2实时盈亏
        /// </summary>
        public double Group2RealTimePnl
        {
            get { return group2RealTimePnl; }
            private set
            {
                group2RealTimePnl = value;
                OnPropertyChanged("Group2RealTimePnl");
            }
        }

        private double group2RealizedIncome;

        /// <summary>
        /// 主2已实现收益
        /// </summary>
        public double Group2RealizedIncome
        {
            get { return group2RealizedIncome; }
            private set
            {
                group2RealizedIncome = value;
                OnPropertyChanged("Group2RealizedIncome");
            }
        }

        private double group2TotalOpenFee;

        /// <summary>
        /// 主2开仓费用合计
        /// </summary>
        public double Group2TotalOpenFee
        {
            get { return group2TotalOpenFee; }
            private set
            {
                group2TotalOpenFee = value;
                OnPropertyChanged("Group2TotalOpenFee");
            }
        }

        private double group2TotalCloseFee;

        /// <summary>
        /// 主2平仓费用合计
        /// </summary>
        public double Group2TotalCloseFee
        {
            get { return group2TotalCloseFee; }
            private set
            {
                group2TotalCloseFee = value;
                OnPropertyChanged("Group2TotalCloseFee");
            }
        }

        /// <summary>
        /// 主2持仓记录
        /// </summary>
        public ReadOnlyObservableCollection<OrderProcessPositionRecord> Group2Record { get; private set; }

        /// <summary>
        /// The combined figures are plain sums of the two legs' values from the same Summary pass;
        /// there is no combined market value or cost.
        /// </summary>
        private double floatPnl;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double FloatPnl { get { return floatPnl; } private set { floatPnl = value; OnPropertyChanged("FloatPnl"); } }

        private double realTimePnl;
        /// <summary>
        /// 实时盈亏
        /// </summary>
        public double RealTimePnl { get { return realTimePnl; } private set { realTimePnl = value; OnPropertyChanged("RealTimePnl"); } }

        private double realizedIncome;

        /// <summary>
        /// 已实现收益
        /// </summary>
        public double RealizedIncome
        {
            get { return realizedIncome; }
            private set
            {
                realizedIncome = value;
                OnPropertyChanged("RealizedIncome");
            }
        }

        /// <summary>
        /// BuyQty and SellQty count records added, not shares. Each AddPositionRecord call raises
        /// exactly one of them by one, so a 'B' record in leg 1 and an 'S' record in leg 2 give
        /// BuyQty 1 and SellQty 1.
        /// </summary>
        private int buyQty;
        /// <summary>
        /// 发出买单的单数
        /// </summary>
        public int BuyQty { get { return buyQty; } private set { buyQty = value; OnPropertyChanged("BuyQty"); } }

        private int sellQty;
        /// <summary>
        /// 发出卖单的单数
        /// </summary>
        public int SellQty { get { return sellQty; } private set { sellQty = value; OnPropertyChanged("SellQty"); } }

        #endregion

        /// <summary>
        /// These are the backing lists behind Group1Record and Group2Record, and only
        /// AddPositionRecord adds to them.
        /// </summary>
        private readonly ObservableCollection<OrderProcessPositionRecord> group1Records = new ObservableCollection<OrderProcessPositionRecord>();
        private readonly ObservableCollection<OrderProcessPositionRecord> group2Records = new ObservableCollection<OrderProcessPositionRecord>();

        public OrderProcessPosition()
        {
            // The read-only wrappers are live views over the backing lists, so records added later
            // appear in them and raise their collection-change notifications.
            Group1Record = new ReadOnlyObservableCollection<OrderProcessPositionRecord>(group1Records);
            Group2Record = new ReadOnlyObservableCollection<OrderProcessPositionRecord>(group2Records);
        }

        /// <summary>
        /// Files the record under its leg, counts it, then subscribes Summary to its DataUpdate and
        /// runs Summary once. The explicit call is needed because the record ran its first Update
        /// in its constructor, before anyone was subscribed. Adding the same record twice lists it
        /// twice, counts it twice and sums it twice.
        /// </summary>
        internal void AddPositionRecord(OrderProcessPositionRecord record)
        {
            if (record == null) return;

            // Any PairsGroup other than 1, such as 0 or 3, lands in leg 2.
            if (record.PairsGroup == 1)
            {
                lock (((System.Collections.ICollection)group1Records).SyncRoot)
                {
                    group1Records.Add(record);
                }
            }
            else
            {
                lock (((System.Collections.ICollection)group2Records).SyncRoot)
                {
                    group2Records.Add(record);
                }
            }

            // Any BSType other than 'B' is counted as a sell.
            if (record.BSType == 'B')
            {
                BuyQty++;
            }
            else
            {
                SellQty++;
            }

            // Subscribing after the record is stored means the first event it raises already finds
            // it in the collection that Summary iterates.
            record.DataUpdate += record_DataUpdate;
            record_DataUpdate();
        }

        /// <summary>
        /// Routes a fill or order to the record of the same symbol in its leg; an order with no
        /// matching record is silently dropped. Like the other lookups this search takes the lock.
        /// </summary>
        internal void AddOrderItem(OrderDetailItem item)
        {
            if (item == null) return;

            // Routing uses the item's Group with the same rule as AddPositionRecord: 1 goes to leg
            // 1 and anything else goes to leg 2.
            if (item.Group == 1)
            {
                OrderProcessPositionRecord record;
                lock (((System.Collections.ICollection)group1Records).SyncRoot)
                {
                    // Matching uses SymbolBase's == operator. If a leg holds two records for one
                    // symbol, the first one wins.
                    record = group1Records.FirstOrDefault(x => x.Symbol == item.ItemInfo.Symbol);
                }
                // The record's AddOrderItem runs after the lock is released, so its Update and the
                // Summary that Update triggers do not run inside this search.
                if (record != null)
                {
                    record.AddOrderItem(item);
                }
            }
            else
            {
                OrderProcessPositionRecord record;
                lock (((System.Collections.ICollection)group2Records).SyncRoot)
                {
                    record = group2Records.FirstOrDefault(x => x.Symbol == item.ItemInfo.Symbol);
                }
                if (record != null)
                {
                    record.AddOrderItem(item);
                }
            }
        }

        /// <summary>
        /// Returns the first record in the given leg whose Symbol equals symbol, or null when none
        /// does; group follows the same rule of 1 versus anything else.
        /// </summary>
        internal OrderProcessPositionRecord GetPositionRecord(SymbolBase symbol, int group)
        {
            OrderProcessPositionRecord result = null;

            if (group == 1)
            {
                lock (((System.Collections.ICollection)group1Records).SyncRoot)
                {
                    result = group1Records.FirstOrDefault(x => x.Symbol == symbol);
                }
            }
            else
            {
                lock (((System.Collections.ICollection)group2Records).SyncRoot)
                {
                    result = group2Records.FirstOrDefault(x => x.Symbol == symbol);
                }

            }

            return result;
        }

        /// <summary>
        /// Each change in any single record causes a full re-sum of both legs rather than an
        /// incremental adjustment.
        /// </summary>
        private void record_DataUpdate()
        {
            Summary();
        }

        public event Action SummaryChanged;

        /// <summary>
        /// Rebuilds all totals from scratch. It sums seven fields per leg under that leg's lock,
        /// assigns them outside the lock, then derives the three combined figures from the leg
        /// properties just set. Example: leg-1 records with FloatPnl 120 and -20 and a leg-2 record
        /// with -50 give Group1FloatPnl 100, Group2FloatPnl -50 and FloatPnl 50. With empty legs,
        /// every total becomes 0.
        /// </summary>
        protected virtual void Summary()
        {
            double g1MarketValue = 0;
            double g1CostValue = 0;
            double g1FloatPnl = 0;
            double g1RealTimePnl = 0;
            double g1RealizedIncome = 0;
            double g1TotalOpenFee = 0;
            double g1TotalCloseFee = 0;

            lock (((System.Collections.ICollection)group1Records).SyncRoot)
            {
                foreach (OrderProcessPositionRecord item in group1Records)
                {
                    g1MarketValue += item.MarketValue;
                    g1CostValue += item.CostValue;
                    g1RealTimePnl += item.RealTimePnl;
                    g1RealizedIncome += item.RealizedIncome;
                    g1TotalOpenFee += item.TotalOpenFee;
                    g1TotalCloseFee += item.TotalCloseFee;
                    g1FloatPnl += item.FloatPnl;
                }
            }

            Group1MarketValue = g1MarketValue;
            Group1CostValue = g1CostValue;
            Group1RealTimePnl = g1RealTimePnl;
            Group1RealizedIncome = g1RealizedIncome;
            Group1TotalOpenFee = g1TotalOpenFee;
            Group1TotalCloseFee = g1TotalCloseFee;
            Group1FloatPnl = g1FloatPnl;

            double g2MarketValue = 0;
            double g2CostValue = 0;
            double g2FloatPnl = 0;
            double g2RealTimePnl = 0;
            double g2RealizedIncome = 0;
            double g2TotalOpenFee = 0;
            double g2TotalCloseFee = 0;

            lock (((System.Collections.ICollection)group2Records).SyncRoot)
            {
                foreach (OrderProcessPositionRecord item in group2Records)
                {
                    g2MarketValue += item.MarketValue;
                    g2CostValue += item.CostValue;
                    g2RealTimePnl += item.RealTimePnl;
                    g2RealizedIncome += item.RealizedIncome;
                    g2TotalOpenFee+= item.TotalOpenFee;
                    g2TotalCloseFee += item.TotalCloseFee;
                    g2FloatPnl += item.FloatPnl;
                }
            }

            Group2MarketValue = g2MarketValue;
            Group2CostValue = g2CostValue;
            Group2FloatPnl = g2FloatPnl;
            Group2RealTimePnl = g2RealTimePnl;
            Group2RealizedIncome = g2RealizedIncome;
            Group2TotalOpenFee = g2TotalOpenFee;
            Group2TotalCloseFee = g2TotalCloseFee;

            // These lines read back the leg properties assigned above, so they must stay after
            // both leg blocks.
            FloatPnl = Group1FloatPnl + Group2FloatPnl;
            RealTimePnl = Group1RealTimePnl + Group2RealTimePnl;
            RealizedIncome = Group1RealizedIncome + Group2RealizedIncome;

            // SummaryChanged is raised last, after every property holds its new value, so
            // listeners see one consistent set of totals.
            OnSummaryChanged();
        }

        /// <summary>
        /// Copying the delegate to a local means a handler removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        public virtual void OnSummaryChanged()
        {
            var eh = SummaryChanged;
            if (eh != null)
            {
                eh();
            }
        }
    }
}
