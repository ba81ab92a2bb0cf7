/*
 * Tracks the positions of a credit account, keyed by exchange, stock, registration ID and buy/sell
 * side, so a long and a short in the same stock are separate records. Request runs a synchronous
 * query once, guarded by IsPositionReady. SyncPositionRequest turns each answer item into a record
 * through AddPositionMap. PositionUpdate applies a push to the matching record or adds a new one.
 * GetRecord falls back to a cached empty record for keys not held.
 */
using System;
using Cubic.Connection;
using Protocol;

namespace Cubic.Account.Position
{
    public class CPositionKey : PositionKeyBase
    {
        public char ExchID { get; private set; }
        public string StkID { get; private set; }
        public string RegID { get; private set; }
        public char BSType { get; private set; }

        internal CPositionKey(char exchID, string stkID, string regID, char bsType)
        {
            ExchID = exchID;
            StkID = stkID;
            RegID = regID;
            BSType = bsType;
        }

        public override int GetHashCode()
        {
            // Hashes the concatenation of the four fields, so equal keys give equal hashes.
            // Different keys can still collide, e.g. stock "AB" with reg "C" and stock "A" with
            // reg "BC" give the same string; this only costs a collision, because Equals compares
            // field by field.
            return string.Concat(ExchID, StkID, RegID, BSType).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PositionKeyBase);
        }

        internal override bool Equals(PositionKeyBase other)
        {
            var key = other as CPositionKey;
            // Strings compare by value. A key of another subclass is never equal, even when its
            // fields match.
            return key != null && key.ExchID == ExchID && key.StkID == StkID && key.RegID == RegID && key.BSType == BSType;
        }
    }

    /// <summary>信用账户持仓 (QRYCreditPositionREQ 61003): long ('B') and short ('S') records</summary>
    public class CAcctPosition : AcctPositionBase
    {
        internal CAcctPosition(CAccountInfo acctid)
            : base(acctid)
        {
        }

        internal override bool Request(Timeout timeout)
        {
            // Once ready, the query is not repeated; ReConnectComplete clears the flag to force a
            // reload.
            if (IsPositionReady)
            {
                return true;
            }
            // Only connection and request exceptions are caught; they leave the flag false, so the
            // next call retries. Any other exception propagates to the caller.
            try
            {
                SyncPositionRequest(timeout);
                IsPositionReady = true;
            }
            catch (ConnectionExceptionBase)
            {
                IsPositionReady = false;
            }
            catch (RequestException)
            {
                IsPositionReady = false;
            }
            return IsPositionReady;
        }

        public override void SyncPositionRequest(Timeout timeout)
        {
            var ans = ConnectionHelper.Request<QRYCreditPositionANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade_CNS,
                new QRYCreditPositionREQ { InternalAcctId = AcctID.InternalAcctId }, timeout);
            // A null group means the answer carries no positions, and the records already held are
            // left as they are.
            if (ans.CreditPositionGroupGroup == null)
            {
                return;
            }
            foreach (var item in ans.CreditPositionGroupGroup.Items)
            {
                var record = CPositionRecord.CreateCPositionRecord(item, AcctID);
                // Items the factory returns as null are skipped. Each accepted item goes through
                // AddPositionMap even when its key is already held, so the new record replaces the
                // stored one.
                if (record != null)
                {
                    AddPositionMap(record.GetKey(), record);
                }
            }
        }

        internal override void ReConnectComplete()
        {
            IsPositionReady = false;
            Request(Timeout.Long);
        }

        internal override bool PositionUpdate(ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem positionItem)
        {
            // A null result, meaning not held or a record of another type, falls through to
            // creating a new record.
            var record = GetPositionRecord(new CPositionKey(positionItem.ExchID, positionItem.StkID, positionItem.RegID, positionItem.BSType)) as CPositionRecord;
            if (record != null)
            {
                return record.Update(positionItem);
            }
            record = CPositionRecord.CreateCPositionRecord(positionItem, AcctID);
            if (record == null)
            {
                return false;
            }
            AddPositionMap(record.GetKey(), record);
            return true;
        }

        /// <summary>信用持仓记录; 未持有时返回数量为0的记录</summary>
        public CPositionRecord GetRecord(string stkid, char exchid, string regid, char bstype)
        {
            // A null regid becomes the account's main registration ID for the exchange, so callers
            // need not supply it.
            var key = new CPositionKey(exchid, stkid, regid ?? AcctID.GetMainRegIDByExchID(exchid), bstype);
            var record = GetPositionRecord(key) as CPositionRecord;
            if (record != null)
            {
                return record;
            }
            // The placeholder is created and stored under the cache lock, so concurrent callers
            // asking for the same unheld key get the same object. AddPositionMap later removes
            // that cache entry.
            lock (CachePositionMap.SyncRoot)
            {
                PositionRecordBase cached;
                if (!CachePositionMap.TryGetValue(key, out cached))
                {
                    cached = new CPositionRecord(key, AcctID);
                    CachePositionMap.Add(key, cached);
                }
                return (CPositionRecord)cached;
            }
        }
    }
}
