/*
 * Holds one account's position records in two dictionaries, each guarded by its own SyncRoot lock:
 * PositionMap for holdings the server has reported, and CachePositionMap for placeholder records
 * handed out before a holding exists. Subclasses load records by query or push and pass them to
 * AddPositionMap. That method moves a key out of the cache into the main map, subscribes to the
 * record's own change event and raises PositionChanged with Add. Later record changes are
 * forwarded through the same event, with this object as sender.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Protocol;

namespace Cubic.Account.Position
{
    /// <summary>持仓键: the equality the position map is keyed by</summary>
    public abstract class PositionKeyBase
    {
        /// <summary>
        /// Concrete keys route Equals(object) here and hash the same fields, so the dictionaries
        /// match equal keys built by separate calls.
        /// </summary>
        internal abstract bool Equals(PositionKeyBase other);
    }

    public class PositionChangeArgs : EventArgs
    {
        public PositionRecordBase Position { get; private set; }
        public PositionChangeType ChangeType { get; private set; }
        public bool IsOnlyQuotation { get; private set; }

        public PositionChangeArgs(PositionRecordBase position, PositionChangeType changeType, bool isOnlyQuotation = false)
        {
            Position = position;
            ChangeType = changeType;
            IsOnlyQuotation = isOnlyQuotation;
        }
    }

    /// <summary>
    /// 账户持仓: the account's position records by key (PositionMap), plus records handed out for
    /// keys not yet held (CachePositionMap) that move into the map when the server reports them.
    /// </summary>
    public abstract class AcctPositionBase
    {
        public sealed class PositionDictionary : Dictionary<PositionKeyBase, PositionRecordBase>
        {
            /// <summary>
            /// Exposes the dictionary's ICollection.SyncRoot, so callers can lock the same object
            /// that this class locks around reads and writes.
            /// </summary>
            public object SyncRoot { get { return ((ICollection)this).SyncRoot; } }
        }

        protected AcctPositionBase(AccountInfo acctid)
        {
            AcctID = acctid;
            PositionMap = new PositionDictionary();
            CachePositionMap = new PositionDictionary();
        }

        public AccountInfo AcctID { get; private set; }

        public PositionDictionary PositionMap { get; private set; }

        public PositionDictionary CachePositionMap { get; private set; }

        public List<PositionRecordBase> Positions
        {
            // Values are copied under the lock, so the returned list is a snapshot that callers
            // can enumerate while pushes keep changing the map.
            get { lock (PositionMap.SyncRoot) { return PositionMap.Values.ToList(); } }
        }

        public bool IsPositionReady { get; protected set; }

        public bool IsUpdateLocalInfo { get; set; }

        /// <summary>持仓变化(加入或更新)</summary>
        public event EventHandler<PositionChangeArgs> PositionChanged;

        /// <summary>查询持仓(未就绪时)</summary>
        internal abstract bool Request(Cubic.Connection.Timeout timeout);

        /// <summary>同步查询持仓并更新</summary>
        public abstract void SyncPositionRequest(Cubic.Connection.Timeout timeout);

        internal abstract void ReConnectComplete();

        /// <summary>持仓推送: 更新已有记录, 没有时新建</summary>
        internal abstract bool PositionUpdate(ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem positionItem);

        internal PositionRecordBase GetPositionRecord(PositionKeyBase key)
        {
            PositionRecordBase record;
            lock (PositionMap.SyncRoot)
            {
                PositionMap.TryGetValue(key, out record);
            }
            return record;
        }

        internal void AddPositionMap(PositionKeyBase key, PositionRecordBase record)
        {
            // The cache entry is dropped first, so a later GetRecord finds the map record instead
            // of the placeholder. The two locks are taken one after the other, never nested.
            lock (CachePositionMap.SyncRoot)
            {
                CachePositionMap.Remove(key);
            }
            lock (PositionMap.SyncRoot)
            {
                // Indexer assignment overwrites an existing entry, where Add would throw on a
                // duplicate key.
                PositionMap[key] = record;
            }
            record.PositionChanged += OnRecordChanged;
            // Copying the delegate to a local before the null check stops a concurrent unsubscribe
            // from nulling it between the check and the call.
            var handler = PositionChanged;
            if (handler != null)
            {
                handler(this, new PositionChangeArgs(record, PositionChangeType.Add));
            }
        }

        /// <summary>
        /// Re-raises a record's change with this object as sender, so account-level subscribers see
        /// changes from every record attached here.
        /// </summary>
        private void OnRecordChanged(object sender, PositionChangeArgs e)
        {
            var handler = PositionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
