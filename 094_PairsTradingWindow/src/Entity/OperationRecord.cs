using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BLToolkit.Data.Linq;
using BLToolkit.DataAccess;
using ClientPlatformInterfaceBase;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using PairsTradingWindow.Core;

namespace PairsTradingWindow.Entity
{
    public class OperationRecord
    {
        private static readonly ObservableCollection<OperationRecord> records
            = new ObservableCollection<OperationRecord>();
        internal static readonly ReadOnlyObservableCollection<OperationRecord> Records
            = new ReadOnlyObservableCollection<OperationRecord>(records);

        /// <summary>
        /// 当前实例构造的时候执行的静态构造函数。
        /// </summary>
        static OperationRecord()
        {
            try
            {
                List<OPERATINGRECORD> _records = null;
                using (var conn = PairManagementCore.ConnectionPool.GetConnection())
                {
                    var date = DateTimeHelper.Now.Date;
                    // All rows are loaded, then filtered in memory to today's date from
                    // DateTimeHelper.Now and sorted by OccurTime. Rows from earlier days are not
                    // shown.
                    _records = ModelBase<OPERATINGRECORD>.Records.ToList().Where(x => x.OccurTime.Date == date ).OrderBy(x => x.OccurTime).ToList();
                }
                if(_records != null)
                {
                    foreach (var infoItem in _records)
                    {
                        records.Add(new OperationRecord { ArbitrageNo = infoItem.ArbitrageNo, OccurTime = infoItem.OccurTime, PairName = infoItem.PairsName, Operation = infoItem.Operation });
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed load is logged and leaves Records empty; the type still initializes.
                PairManagementCore.PlatformProxy.LogErrMsg("无法从本地数据库查询到当天操作:{0}", ex.ToString());
            }
        }

        /// <summary>
        /// 将当前系统条同步到数据库。
        /// </summary>
        internal static void Save()
        {
            try
            {
                using (var conn = PairManagementCore.ConnectionPool.GetConnection())
                {
                    // Every row in the table is deleted, then the in-memory records are written
                    // back, in one transaction. The table ends up with only today's loaded rows
                    // plus those added since, and rows from other days are gone; a failed insert
                    // leaves the table as it was.
                    conn.BeginTransaction();
                    ModelBase<OPERATINGRECORD>.Records.Delete();
                    foreach (var infoItem in records)
                    {
                        ModelBase<OPERATINGRECORD>.Records.Insert(() => new OPERATINGRECORD { OccurTime = infoItem.OccurTime, ArbitrageNo = infoItem.ArbitrageNo, PairsName = infoItem.PairName, Operation = infoItem.Operation });
                    }
                    conn.CommitTransaction();
                }
            }
            catch (Exception ex)
            {
                PairManagementCore.PlatformProxy.LogErrMsg("无法保存当天操作到数据库{0}", ex.ToString());
            }
        }

        /// <summary>
        /// 新增操作记录。
        /// </summary>
        /// <param name="occurTime">操作发生时间。</param>
        /// <param name="arbitrageNo">套利编号。</param>
        /// <param name="pairName">交易对名称。</param>
        /// <param name="operation">操作内容。</param>
        /// <returns>新增的操作记录。</returns>
        internal static OperationRecord AddRecord(DateTime occurTime, int arbitrageNo, string pairName, string operation)
        {
            var record = new OperationRecord { OccurTime = occurTime, ArbitrageNo = arbitrageNo, Operation = operation, PairName = pairName };
            // Records is a read-only view over this collection, so the new record appears there at
            // once.
            records.Add(record);
            return record;
        }

        public DateTime OccurTime { get; private set; }

        public int ArbitrageNo { get; private set; }

        public string PairName { get; private set; }

        public string Operation { get; private set; }

        private OperationRecord()
        {
        }
    }

    public class OPERATINGRECORD : ModelBase<OPERATINGRECORD>
    {
        /// <summary>
        /// OccurTime is the primary key, so each record's time is expected to be distinct. A failed
        /// insert is caught in Save, logged, and the save is rolled back.
        /// </summary>
        [PrimaryKey(0)]
        [BLToolkit.Validation.Required]
        public DateTime OccurTime { get; set; }
        
        public int ArbitrageNo { get; set; }

        public string PairsName { get; set; }

        public string Operation { get; set; }
    }
}
