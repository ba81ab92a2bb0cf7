/*
 * Keeps one process-wide list of option strategies and their batch serial numbers, loaded lazily
 * from the Trade service the first time either list or a mutator is used. Each loaded strategy
 * carries its holdings as OptionPosition records. AddOrUpdate and AddBatchSerialNo extend the
 * lists. AddOrUpdate also raises StrategyChanged with an 'A' or 'U' tag. Instances expose a few
 * notifying properties for display, and Dispose releases their position records.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Account;
using Cubic.Connection;
using QuadeRia.Common;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// One option strategy (arbitrage number) with its legs. The shared list and the batch serial
    /// numbers under each strategy are read from the Trade service (QryOptionArbitrageInfoREQ) on
    /// first use; new and updated strategies are announced through StrategyChanged.
    /// </summary>
    public class StrategyInfo : NotifyObjectBase, IDisposable
    {
        /// <summary>
        /// Both lists are null until Load and are always created together, so checking one is
        /// enough.
        /// </summary>
        private static List<StrategyInfo> strategyInfos;
        private static List<StrategyBatchSerialNo> batchSerialNos;

        public static event EventHandler<StrategyInfoChangedEventArgs> StrategyChanged;

        public static ReadOnlyCollection<StrategyInfo> StrategyInfos
        {
            get { Load(); return strategyInfos.AsReadOnly(); }
        }

        public static ReadOnlyCollection<StrategyBatchSerialNo> BatchSerialNos
        {
            get { Load(); return batchSerialNos.AsReadOnly(); }
        }

        /// <summary>
        /// The lists are assigned before the request, so after the first call Load never queries
        /// again, even when the answer was empty.
        /// </summary>
        private static void Load()
        {
            if (strategyInfos != null)
                return;
            strategyInfos = new List<StrategyInfo>();
            batchSerialNos = new List<StrategyBatchSerialNo>();
            var ans = ConnectionHelper.Request<Protocol.QryOptionArbitrageInfoANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, new Protocol.QryOptionArbitrageInfoREQ());
            // A null answer or group leaves both lists empty but loaded.
            if (ans == null || ans.OptionArbitrageInfosGroup == null)
                return;
            foreach (var item in ans.OptionArbitrageInfosGroup)
            {
                var records = new ObservableCollection<OptionPosition>();
                if (item.OptionShareHoldingsGroup != null)
                    foreach (var holding in item.OptionShareHoldingsGroup)
                        records.Add(new OptionPosition(item.InternalAcctId, holding));
                strategyInfos.Add(new StrategyInfo(item.InternalAcctId, item.ArbitrageNo, item.ArbitrageStatus, item.OrderQty, item.CreateTime, item.StrategyId, records));
                if (item.BatchSerialNoGroupGroup != null)
                    foreach (var batch in item.BatchSerialNoGroupGroup)
                        batchSerialNos.Add(new StrategyBatchSerialNo { ArbitrageNo = item.ArbitrageNo, BatchSerialNo = batch.BatchSerialNo });
            }
        }

        /// <summary>
        /// Adds ('A') or updates ('U') a strategy in the shared list and tells the listeners.
        /// </summary>
        public static void AddOrUpdate(StrategyInfo info, char changedType)
        {
            Load();
            // An info that Contains already finds is not added twice; listeners are told in both
            // cases.
            if (!strategyInfos.Contains(info))
                strategyInfos.Add(info);
            // The sender is the strategy itself, and the change tag is passed through unchecked.
            StrategyChanged?.Invoke(info, new StrategyInfoChangedEventArgs(info, changedType));
        }

        public static void AddBatchSerialNo(StrategyBatchSerialNo batch)
        {
            Load();
            // No duplicate check; the same batch can be added more than once.
            batchSerialNos.Add(batch);
        }

        public StrategyInfo(long internalAcctId, int? arbitrageNo, int? arbitrageStatus, long orderQty, long createTime, string strategyId, ObservableCollection<OptionPosition> optionRecords)
        {
            // The account is resolved once, from the internal id, when the strategy is built.
            AccountInfo = AccountCenter.Instance.GetAccount(internalAcctId);
            // A missing arbitrage number or status becomes 0.
            ArbitrageNo = arbitrageNo.GetValueOrDefault();
            this.arbitrageStatus = arbitrageStatus.GetValueOrDefault();
            OrderQty = orderQty;
            CreateTime = createTime;
            StrategyID = strategyId;
            OptionRecords = optionRecords;
        }

        public AccountInfo AccountInfo { get; private set; }
        public int ArbitrageNo { get; private set; }
        public long OrderQty { get; private set; }
        public long CreateTime { get; private set; }
        public string StrategyID { get; private set; }
        public ObservableCollection<OptionPosition> OptionRecords { get; private set; }

        private int arbitrageStatus;
        public int ArbitrageStatus
        {
            get { return arbitrageStatus; }
            set { arbitrageStatus = value; OnPropertyChanged("ArbitrageStatus"); }
        }

        private double totalFee;
        public double TotalFee
        {
            get { return totalFee; }
            set { totalFee = value; OnPropertyChanged("TotalFee"); }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        /// <summary>
        /// Disposes only the position records; the strategy stays in the shared list.
        /// </summary>
        public void Dispose()
        {
            if (OptionRecords != null)
                foreach (var record in OptionRecords)
                    record.Dispose();
        }
    }

    public class StrategyInfoChangedEventArgs : EventArgs
    {
        public StrategyInfoChangedEventArgs(StrategyInfo strategy, char changedType)
        {
            Strategy = strategy;
            ChangedType = changedType;
        }

        public StrategyInfo Strategy { get; private set; }
        /// <summary>'A' added, 'U' updated.</summary>
        public char ChangedType { get; private set; }
    }
}
