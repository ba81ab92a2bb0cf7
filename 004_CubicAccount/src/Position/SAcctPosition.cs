/*
 * Tracks the stock holdings of a cash account, keyed by exchange, stock and registration ID.
 * SAcctPosition loads them once by a synchronous query: records already in the map are updated in
 * place, and new ones are added through AddPositionMap. Holding pushes then keep them current, and
 * GetRecord hands out cached empty records for stocks not yet held. SPositionRecord stores the raw
 * quantities and amounts from either source. In UpdateLocalInfo it derives real-time quantity,
 * cost price, realized income, average prices, and quote-based market value and P&L.
 */
using System;
using Cubic.Connection;
using Protocol;

namespace Cubic.Account.Position
{
    public class SPositionKey : PositionKeyBase
    {
        public char ExchID { get; private set; }
        public string StkID { get; private set; }
        public string RegID { get; private set; }

        internal SPositionKey(char exchID, string stkID, string regID)
        {
            ExchID = exchID;
            StkID = stkID;
            RegID = regID;
        }

        public override int GetHashCode()
        {
            // Hashing matches Equals because equal fields produce equal concatenated strings.
            return string.Concat(ExchID, StkID, RegID).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PositionKeyBase);
        }

        internal override bool Equals(PositionKeyBase other)
        {
            var key = other as SPositionKey;
            // Strings compare by value, and a CPositionKey is never equal to this key even when
            // its fields match.
            return key != null && key.ExchID == ExchID && key.StkID == StkID && key.RegID == RegID;
        }
    }

    /// <summary>股票持仓 (QRYStockPositionREQ 61001 on the stock trade line, then holding pushes)</summary>
    public class SAcctPosition : AcctPositionBase
    {
        internal SAcctPosition(SAccountInfo acctid)
            : base(acctid)
        {
        }

        /// <summary>
        /// One successful query marks the positions ready. Connection or request failures leave the
        /// flag false, so the next call retries.
        /// </summary>
        internal override bool Request(Timeout timeout)
        {
            if (IsPositionReady)
            {
                return true;
            }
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
            var ans = ConnectionHelper.Request<QRYStockPositionANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade_CNS,
                new QRYStockPositionREQ { InternalAcctId = AcctID.InternalAcctId }, timeout);
            if (ans.StockPositionGroupGroup == null)
            {
                return;
            }
            foreach (var item in ans.StockPositionGroupGroup.Items)
            {
                // Existing records are updated in place here, so a reload after reconnect keeps
                // their identity and subscriptions.
                var key = new SPositionKey(item.ExchID, item.StkID, item.RegID);
                var record = GetPositionRecord(key) as SPositionRecord;
                if (record == null)
                {
                    // The record is filled before it is added, so the Add event carries populated
                    // values.
                    record = new SPositionRecord(key, AcctID);
                    record.Update(item);
                    AddPositionMap(key, record);
                }
                else
                {
                    record.Update(item);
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
            var key = new SPositionKey(positionItem.ExchID, positionItem.StkID, positionItem.RegID);
            var record = GetPositionRecord(key) as SPositionRecord;
            if (record != null)
            {
                // An existing record decides whether the push is newer; a stale push returns
                // false.
                return record.Update(positionItem);
            }
            record = new SPositionRecord(key, AcctID);
            // A new record is filled from the push before it is published through AddPositionMap.
            record.Update(positionItem);
            AddPositionMap(key, record);
            return true;
        }

        /// <summary>股票持仓记录; 未持有时返回数量为0的记录(成交后即进入持仓)</summary>
        public SPositionRecord GetRecord(string stkid, char exchid, string regid = null)
        {
            // A null regid becomes the account's main registration ID for the exchange.
            var key = new SPositionKey(exchid, stkid, regid ?? AcctID.GetMainRegIDByExchID(exchid));
            var record = GetPositionRecord(key) as SPositionRecord;
            if (record != null)
            {
                return record;
            }
            // The placeholder is created under the cache lock, so concurrent callers for the same
            // unheld stock get the same object until AddPositionMap removes the entry.
            lock (CachePositionMap.SyncRoot)
            {
                PositionRecordBase cached;
                if (!CachePositionMap.TryGetValue(key, out cached))
                {
                    cached = new SPositionRecord(key, AcctID);
                    CachePositionMap.Add(key, cached);
                }
                return (SPositionRecord)cached;
            }
        }
    }

    /// <summary>股票持仓记录: quantities and amounts of one holding; cost, value and P&L from them</summary>
    public class SPositionRecord : PositionRecordBase
    {
        /// <summary>
        /// Kept so that GetKey returns the same instance the record was stored under, not a newly
        /// built key.
        /// </summary>
        private readonly SPositionKey Key;

        internal SPositionRecord(SPositionKey key, AccountInfo acctid)
            : base(key.StkID, key.ExchID, key.RegID, acctid)
        {
            Key = key;
        }

        public long PreviousQty { get; private set; }
        public double PreviousCostAmt { get; private set; }
        public long TdOpenQty { get; private set; }
        public long TdCloseFrozenQty { get; private set; }
        public long ExceptFrozenQty { get; private set; }
        public long NeedSettleQty { get; private set; }
        public long ETFKnockQty { get; private set; }
        public long TdFrozenAssureQty { get; private set; }
        public long YdFrozenAssureQty { get; private set; }
        public double TdTotalOpenAmt { get; private set; }
        public double TdTotalOpenFee { get; private set; }
        public double TdTotalCloseAmt { get; private set; }
        public double TdTotalCloseFee { get; private set; }
        public double TotalPnl { get; private set; }
        public double RealtimeCostPrice { get; private set; }
        public double OpenAvgPrice { get; private set; }
        public double CloseAvgtPrice { get; private set; }
        public double RealizedIncome { get; private set; }

        private double marketValue;
        public double MarketValue { get { return marketValue; } private set { marketValue = value; OnPropertyChanged("MarketValue"); } }
        private double floatPnl;
        public double FloatPnl { get { return floatPnl; } private set { floatPnl = value; OnPropertyChanged("FloatPnl"); } }
        private double floatPnlRate;
        public double FloatPnlRate { get { return floatPnlRate; } private set { floatPnlRate = value; OnPropertyChanged("FloatPnlRate"); } }

        public override PositionKeyBase GetKey()
        {
            return Key;
        }

        internal void Update(QRYStockPositionANS.StockPositionGroup.StockPositionGroupItem item)
        {
            LastModifyTime = item.LastModifyTime;
            StkName = item.StkName;
            PreviousQty = item.PreviousQty;
            PreviousCostAmt = item.PreviousCostAmt;
            CurrentQty = item.CurrentQty;
            UsableQty = item.UsableQty;
            TdOpenQty = item.TDOpenQty;
            TdCloseFrozenQty = item.TDCloseFrozenQty;
            ExceptFrozenQty = item.ExceptFrozenQty;
            NeedSettleQty = item.NeedSettleQty;
            ETFKnockQty = item.ETFKnockQty;
            TdFrozenAssureQty = item.TdFrozenAssureQty;
            YdFrozenAssureQty = item.YdFrozenAssureQty;
            TdTotalOpenQty = item.TDTotalOpenQty;
            TdTotalOpenAmt = item.TDTotalOpenAmt;
            TdTotalOpenFee = item.TDTotalOpenFee;
            TdTotalCloseQty = item.TDTotalCloseQty;
            TdTotalCloseAmt = item.TDTotalCloseAmt;
            TdTotalCloseFee = item.TDTotalCloseFee;
            TotalPnl = item.TotalPnL;
            UpdateLocalInfo();
            OnPositionChanged(false);
        }

        /// <summary>
        /// Pushes older than the stored LastModifyTime are dropped and return false, while equal
        /// timestamps are applied. Fields and derived values are written under syncRoot, but the
        /// change event is raised after the lock is released.
        /// </summary>
        internal override bool Update(ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem RTS)
        {
            lock (syncRoot)
            {
                if (RTS.LastModifyTime < LastModifyTime)
                {
                    return false;
                }
                LastModifyTime = RTS.LastModifyTime;
            StkName = RTS.StkName;
            PreviousQty = RTS.PreviousQty;
            PreviousCostAmt = RTS.PreviousCostAmt;
            CurrentQty = RTS.CurrentQty;
            UsableQty = RTS.UsableQty;
            TdOpenQty = RTS.TDOpenQty;
            TdCloseFrozenQty = RTS.TDCloseFrozenQty;
            ExceptFrozenQty = RTS.ExceptFrozenQty;
            NeedSettleQty = RTS.NeedSettleQty;
            ETFKnockQty = RTS.ETFKnockQty;
            TdFrozenAssureQty = RTS.TdFrozenAssureQty;
            YdFrozenAssureQty = RTS.YdFrozenAssureQty;
            TdTotalOpenQty = RTS.TDTotalOpenQty;
            TdTotalOpenAmt = RTS.TDTotalOpenAmt;
            TdTotalOpenFee = RTS.TDTotalOpenFee;
            TdTotalCloseQty = RTS.TDTotalCloseQty;
            TdTotalCloseAmt = RTS.TDTotalCloseAmt;
            TdTotalCloseFee = RTS.TDTotalCloseFee;
            TotalPnl = RTS.TotalPnL;
            UpdateLocalInfo();
            }
            OnPositionChanged(false);
            return true;
        }

        private void UpdateLocalInfo()
        {
            // Real-time quantity sums the usable, close-frozen, opened-today, exception-frozen and
            // awaiting-settlement parts. E.g. usable 300, close-frozen 100, opened today 200 and
            // the rest 0 give 600.
            RealTimePositionQty = UsableQty + TdCloseFrozenQty + TdOpenQty + ExceptFrozenQty + NeedSettleQty;
            // Yesterday's cost plus today's opening amount and fee, spread over yesterday's
            // quantity plus today's opened quantity. E.g. 1000 shares costing 10000, plus 500
            // opened for 5500 with fee 5: 15505/1500 = 10.337. With both quantities 0 the result
            // is 0.
            RealtimeCostPrice = TdTotalOpenQty + PreviousQty == 0 ? 0 : (TdTotalOpenAmt + TdTotalOpenFee + PreviousCostAmt) / (TdTotalOpenQty + PreviousQty);
            // Close proceeds less close fees, minus the closed quantity valued at the current cost
            // price.
            RealizedIncome = TdTotalCloseAmt - TdTotalCloseFee - RealtimeCostPrice * TdTotalCloseQty;
            // Runs after quantity and cost price are set, because both feed the P&L.
            SetFloatPL();
            OpenAvgPrice = TdTotalOpenQty == 0 ? 0 : TdTotalOpenAmt / TdTotalOpenQty;
            CloseAvgtPrice = TdTotalCloseQty == 0 ? 0 : TdTotalCloseAmt / TdTotalCloseQty;
        }

        protected override void SetFloatPL()
        {
            if (Symbol != null)
            {
                NewPrice = Symbol.GetLastPrice();
                // Market value adds the symbol's accrued interest to the last price before
                // multiplying by quantity.
                MarketValue = RealTimePositionQty * (NewPrice + Symbol.AccuredInterest);
                // Float P&L leaves out the quantity awaiting settlement and uses the price without
                // accrued interest. E.g. 600 held, 100 awaiting settlement, price 11, cost 10:
                // (11-10)*500 = 500.
                FloatPnl = (NewPrice - RealtimeCostPrice) * (RealTimePositionQty - NeedSettleQty);
                // The rate does include accrued interest. It is 0 when the cost price is not
                // positive or when all of the quantity is awaiting settlement.
                FloatPnlRate = RealtimeCostPrice > 0 && RealTimePositionQty - NeedSettleQty != 0
                    ? (NewPrice + Symbol.AccuredInterest - RealtimeCostPrice) / RealtimeCostPrice : 0.0;
            }
        }
    }
}
