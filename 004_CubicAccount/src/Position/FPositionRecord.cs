/*
 * Holds one futures position leg of an account, identified by contract, exchange, delivery region,
 * buy/sell side and hedge flag. It keeps the raw quantities and amounts received from the server
 * together with figures derived from them. Records come from one of two factories, one fed by a
 * query result item and one by a pushed holding detail, and later data arrives through the
 * matching Update overload. Every path that applies data copies the raw fields, then calls
 * UpdateLocalInfo, which totals the quantities and hands over to SetFloatPL for the price-based
 * figures. Property setters raise PropertyChanged, which pair records such as FBSPositionRecord
 * listen to.
 */
using System;
using QuadeRia.Common.Core;
using static Protocol.ShareHoldingDetail.GroupShareHoldingDetails;
using Cubic.GlobalInfo.EntityClass;
using static Protocol.QRYFuturePositionANS;
using Protocol;
using QUABETRO;
using Cubic.Account;

namespace Cubic.Account.Position
{
    public class FPositionRecord : PositionRecordBase
    {
        #region 变量

        /// <summary>
        /// Backing fields for the notifying properties below; in this class only those properties
        /// write them.
        /// </summary>
        private double marketValue;
        private double realTimePnl;
        private double closePnl;
        private double tdTotalOpenAmt;
        private double openAvgPrice;
        private double tdPositionCostPrice;
        private double tdTotalCloseAmt;
        private double closeAvgtPrice;
        private double tdTotalOpenFee;
        private double tdTotalCloseFee;
        private double totalPnl;

        private long previousQty;
        private long ydUsableQty;
        private long tdUsableQty;
        private long ydCloseFrozenQty;
        private long tdCloseFrozenQty;
        private long tdOpeningQty;

        private double previousCostAmt;
        private double marginUsedAmt;

        /// <summary>
        /// Refreshed from Symbol by SetFloatPL rather than from server items.
        /// </summary>
        private double preSettlementPrice;
        private double fifoCost;

        private long ydTotalQty;
        private long tdTotalQty;
        private double floatPnl;
        
        /// <summary>
        /// Built once in the constructor from the record's identity and returned by GetKey, so the
        /// same instance serves for the record's whole life.
        /// </summary>
        private readonly FPositionKey Key;
        #endregion

        #region 初始化

        /// <summary>
        /// BSType and F_hedgeFlag must be assigned before Key is built, because the key copies
        /// them; the other three values come from the base constructor. A blank stkID makes
        /// FPositionKey throw.
        /// </summary>
        private FPositionRecord(string stkID, char exchID, string regID, char bstype, F_HedgeFlag f_hf, AccountInfo acctid)
            : base(stkID, exchID, regID, acctid)
        {
            BSType = bstype;
            F_hedgeFlag = f_hf;
            Key = new FPositionKey(ExchID, StkID, RegID, BSType, F_hedgeFlag);
        }
        /// <summary>
        /// Rebuilds a record from an existing key, giving it an equal but separate key instance.
        /// </summary>
        internal FPositionRecord(FPositionKey key, AccountInfo acctid)
            : this(key.StkID, key.ExchID, key.RegID, key.BSType, key.F_hedgeFlag,acctid)
        {

        }
        /// <summary>
        /// Returns null when the contract or region is blank or the exchange or side is the zero
        /// char. It also returns null when anything inside the try throws, so callers see null for
        /// both invalid and failing input.
        /// </summary>
        internal static FPositionRecord CreateFPositionRecord(FuturePositionGroup.FuturePositionGroupItem item, AccountInfo acctid)
        {
            // These casts run before the try, so a failing conversion here propagates to the
            // caller instead of producing null.
            string strkID = (string)item.StkID;
            char cexchID = (char)item.ExchID;
            string sregID = (string)item.RegID;
            char cbstype = (char)item.BSType;

            if (!string.IsNullOrWhiteSpace(strkID) && cexchID != '\0' && !string.IsNullOrWhiteSpace(sregID) && cbstype != '\0')
            {
                try
                {
                    // An unrecognized hedge flag string falls back to SPEC. The initializer runs
                    // each property setter after the constructor, so each field raises
                    // PropertyChanged as it is set.
                    FPositionRecord newrecord = new FPositionRecord(strkID, cexchID, sregID, cbstype, 
                        FlagBase<string, F_HedgeFlag>.GetFlag(item.F_hedgeFlag) ?? F_HedgeFlag.SPEC,acctid)
                    {
                        LastModifyTime = (long)item.LastModifyTime,
                        StkName = (string)item.StkName,

                        PreviousCostAmt = (double)item.PreviousCostAmt,
                        PreviousQty = (long)item.PreviousQty,
                        YdCloseFrozenQty = (long)item.YDCloseFrozenQty,
                        MarginUsedAmt = (double)item.MarginUsedAmt,
                        CurrentQty = (long)item.CurrentQty,

                        YdUsableQty = (long)item.YDUsableQty,
                        TdCloseFrozenQty = (long)item.TDCloseFrozenQty,
                        TdTotalCloseAmt = (double)item.TDTotalCloseAmt,
                        TdTotalCloseFee = (double)item.TDTotalCloseFee,
                        TdTotalCloseQty = (long)item.TDTotalCloseQty,
                        TdTotalOpenAmt = (double)item.TDTotalOpenAmt,
                        TdTotalOpenFee = (double)item.TDTotalOpenFee,
                        TdTotalOpenQty = (long)item.TDTotalOpenQty,
                        TotalPnl = (double)item.TotalPnL,
                        TdUsableQty = (long)item.TDUsableQty,
                        TdOpeningQty = (long)item.TdOpeningQty,
                        OpenAvgPrice = (double)item.TDOpenAvgPrice,
                        CloseAvgtPrice = (double)item.TDCloseAvgPrice,

                        FIFOCost = (double)item.FIFOCost
                    };

                    // Derived totals and prices are filled only after every raw field above has
                    // been set, since they read several of them together.
                    newrecord.UpdateLocalInfo();
                    return newrecord;
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the record the same way as the query-based factory, but the null test on rts is
        /// part of the condition and every cast runs inside the try, so any failure yields null.
        /// The hedge flag must be non-blank here, though an unknown value still becomes SPEC.
        /// </summary>
        internal static FPositionRecord CreateFPositionRecord(GroupShareHoldingDetailsItem rts, AccountInfo acctid)
        {
            if (rts != null
                && !string.IsNullOrWhiteSpace(rts.StkID)
                && rts.ExchID != null
                && !string.IsNullOrWhiteSpace(rts.RegID)
                && rts.BSType != null
                && !string.IsNullOrWhiteSpace(rts.F_hedgeFlag))
            {
                try
                {
                    FPositionRecord newrecord = new FPositionRecord(rts.StkID, rts.ExchID, rts.RegID, rts.BSType,
                        FlagBase<string, F_HedgeFlag>.GetFlag(rts.F_hedgeFlag) ?? F_HedgeFlag.SPEC,acctid)
                    {
                        LastModifyTime = (long)rts.LastModifyTime,
                        StkName = (string)rts.StkName,

                        PreviousCostAmt = (double)rts.PreviousCostAmt,
                        PreviousQty = (long)rts.PreviousQty,
                        CurrentQty = (long)rts.CurrentQty,
                        YdUsableQty = (long)rts.YDUsableQty,
                        YdCloseFrozenQty = (long)rts.YDCloseFrozenQty,
                        MarginUsedAmt = (double)rts.MarginUsedAmt,
                        TdCloseFrozenQty = (long)rts.TDCloseFrozenQty,
                        TdTotalCloseAmt = (double)rts.TDTotalCloseAmt,
                        TdTotalCloseFee = (double)rts.TDTotalCloseFee,
                        TdTotalCloseQty = (long)rts.TDTotalCloseQty,
                        TdTotalOpenAmt = (double)rts.TDTotalOpenAmt,
                        TdTotalOpenFee = (double)rts.TDTotalOpenFee,
                        TdTotalOpenQty = (long)rts.TDTotalOpenQty,
                        TotalPnl = (double)rts.TotalPnL,
                        TdUsableQty = (long)rts.TDUsableQty,
                        TdOpeningQty = (long)rts.TdOpeningQty,
                        OpenAvgPrice = (double)rts.TDOpenAvgPrice,
                        CloseAvgtPrice = (double)rts.TDCloseAvgPrice,
                        FIFOCost = (double)rts.FIFOCost

                    };

                    newrecord.UpdateLocalInfo();
                    return newrecord;
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char BSType { get; private set; }
        /// <summary>
        /// 投机套保标识
        /// </summary>
        public F_HedgeFlag F_hedgeFlag { get; private set; }

        /// <summary>
        /// 实时市值
        /// </summary>
        public double MarketValue
        {
            get { return marketValue; }
            private set
            {
                marketValue = value;
                OnPropertyChanged("MarketValue");
            }
        }
        /// <summary>
        /// 实时盈亏 由计算模块负责计算
        /// </summary>
        public double RealTimePnl
        {
            get { return realTimePnl; }
            // Raises PropertyChanged on every write, even if unchanged. FBSPositionRecord
            // recomputes its FloatPL on each such event, so every SetFloatPL pass triggers that
            // recompute.
            private set
            {
                realTimePnl = value;
                OnPropertyChanged("RealTimePnl");
            }
        }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double ClosePnl
        {
            get { return closePnl; }
            private set
            {
                closePnl = value;
                OnPropertyChanged("ClosePnl");
            }
        }

        /// <summary>
        /// 当日开仓总金额
        /// </summary>
        public double TdTotalOpenAmt
        {
            get { return tdTotalOpenAmt; }
            private set
            {
                tdTotalOpenAmt = value;
                OnPropertyChanged("TdTotalOpenAmt");
            }
        }
        /// <summary>
        /// 当日开仓均价
        /// </summary>
        public double OpenAvgPrice
        {
            get { return openAvgPrice; }
            private set
            {
                openAvgPrice = value;
                OnPropertyChanged("OpenAvgPrice");
            }
        }
        /// <summary>
        /// 当前持仓成本
        /// </summary>
        public double TdPositionCostPrice
        {
            get { return tdPositionCostPrice; }
            private set
            {
                tdPositionCostPrice = value;
                OnPropertyChanged("TdPositionCostPrice");
            }
        }
        /// <summary>
        /// 当日平仓总金额
        /// </summary>
        public double TdTotalCloseAmt
        {
            get { return tdTotalCloseAmt; }
            private set
            {
                tdTotalCloseAmt = value;
                OnPropertyChanged("TdTotalCloseAmt");
            }
        }
        /// <summary>
        /// 当日平仓均价
        /// </summary>
        public double CloseAvgtPrice
        {
            get { return closeAvgtPrice; }
            private set
            {
                closeAvgtPrice = value;
                OnPropertyChanged("CloseAvgtPrice");
            }
        }
        /// <summary>
        /// 当日开仓费用
        /// </summary>
        public double TdTotalOpenFee
        {
            get { return tdTotalOpenFee; }
            private set
            {
                tdTotalOpenFee = value;
                OnPropertyChanged("TdTotalOpenFee");
            }
        }
        /// <summary>
        /// 当日平仓费用
        /// </summary>
        public double TdTotalCloseFee
        {
            get { return tdTotalCloseFee; }
            private set
            {
                tdTotalCloseFee = value;
                OnPropertyChanged("TdTotalCloseFee");
            }
        }
        /// <summary>
        /// 平仓后合计盈亏
        /// </summary>
        public double TotalPnl
        {
            get { return totalPnl; }
            private set
            {
                totalPnl = value;
                OnPropertyChanged("TotalPnl");
            }
        }

        /// <summary>
        /// 昨仓数量
        /// </summary>
        public long PreviousQty
        {
            get { return previousQty; }
            private set
            {
                previousQty = value;
                OnPropertyChanged("PreviousQty");
            }
        }
        /// <summary>
        /// 昨持仓
        /// </summary>
        public long YdUsableQty
        {
            get { return ydUsableQty; }
            private set
            {
                ydUsableQty = value;
                OnPropertyChanged("YdUsableQty");
            }
        }
        /// <summary>
        /// 今持仓
        /// </summary>
        public long TdUsableQty
        {
            get { return tdUsableQty; }
            private set
            {
                tdUsableQty = value;
                OnPropertyChanged("TdUsableQty");
            }
        }

        /// <summary>
        /// 昨日平仓冻结
        /// </summary>
        public long YdCloseFrozenQty
        {
            get { return ydCloseFrozenQty; }
            private set
            {
                ydCloseFrozenQty = value;
                OnPropertyChanged("YdCloseFrozenQty");
            }
        }
        /// <summary>
        /// 今日平仓冻结
        /// </summary>
        public long TdCloseFrozenQty
        {
            get { return tdCloseFrozenQty; }
            private set
            {
                tdCloseFrozenQty = value;
                OnPropertyChanged("TdCloseFrozenQty");
            }
        }

        /// <summary>
        /// 在途开仓
        /// </summary>
        public long TdOpeningQty
        {
            get { return tdOpeningQty; }
            private set
            {
                tdOpeningQty = value;
                OnPropertyChanged("TdOpeningQty");
            }
        }

        /// <summary>
        /// 昨仓成本
        /// </summary>
        public double PreviousCostAmt
        {
            get { return previousCostAmt; }
            private set
            {
                previousCostAmt = value;
                OnPropertyChanged("PreviousCostAmt");
            }
        }
        /// <summary>
        /// 占用保证金
        /// </summary>
        public double MarginUsedAmt
        {
            get { return marginUsedAmt; }
            private set
            {
                marginUsedAmt = value;
                OnPropertyChanged("MarginUsedAmt");
            }
        }



        /// <summary>
        /// 昨结算价格
        /// </summary>
        public double PreSettlementPrice
        {
            get { return preSettlementPrice; }
            private set
            {
                // Unlike most setters in this record, this one and those of FIFOCost, YDTotalQty,
                // TDTotalQty and FloatPnl raise PropertyChanged only when the value actually
                // changes.
                if (preSettlementPrice == value)
                    return;
                preSettlementPrice = value;
                OnPropertyChanged("PreSettlementPrice");
            }
        }
        /// <summary>
        /// 平均成本
        /// </summary>
        public double FIFOCost
        {
            get { return fifoCost; }
            // Protected, so derived types may set it too; SetFloatPL measures the last price
            // against this cost.
            protected set
            {
                if (fifoCost != value)
                {
                    fifoCost = value;
                    OnPropertyChanged("FIFOCost");
                }
            }
        }

        /// <summary>
        /// 昨仓总数量
        /// </summary>
        public long YDTotalQty
        {
            get { return ydTotalQty; }
            // Written by UpdateLocalInfo as YdUsableQty plus YdCloseFrozenQty.
            internal set
            {
                if (ydTotalQty != value)
                {
                    ydTotalQty = value;
                    OnPropertyChanged("YDTotalQty");
                }
            }
        }

        /// <summary>
        /// 今仓总数量
        /// </summary>
        public long TDTotalQty
        {
            get { return tdTotalQty; }
            // Written by UpdateLocalInfo as TdUsableQty plus TdCloseFrozenQty.
            internal set
            {
                if (tdTotalQty != value)
                {
                    tdTotalQty = value;
                    OnPropertyChanged("TDTotalQty");
                }
            }
        }

        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double FloatPnl
        {
            get { return floatPnl; }
            // Written by SetFloatPL from the last price and FIFOCost, and negated for sell
            // positions.
            internal set
            {
                if (floatPnl != value)
                {
                    floatPnl = value;
                    OnPropertyChanged("FloatPnl");
                }
            }
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 根据RTS返回处理
        /// </summary>
        /// <returns>true代表有变化</returns>
        internal override bool Update(GroupShareHoldingDetailsItem RTS)
        {
            // A null item returns false without touching the record or raising any event.
            if (RTS != null)
            {
                bool needprocess = false;
                // The check, the write of LastModifyTime, the field assignments and the recompute
                // all run under syncRoot, so concurrent updates cannot interleave them.
                lock (syncRoot)
                {
                    // Equal timestamps are accepted, so a repeated push is applied again. With
                    // LastModifyTime 100, an item stamped 100 or 101 is processed, and one stamped
                    // 99 returns false with no event.
                    if ((long)RTS.LastModifyTime >= LastModifyTime)
                    {
                        LastModifyTime = (long)RTS.LastModifyTime;
                        needprocess = true;
                    }

                if (!needprocess)
                {
                    return false;
                }

                PreviousCostAmt = (double)RTS.PreviousCostAmt;
                PreviousQty = (long)RTS.PreviousQty;
                CurrentQty = (long)RTS.CurrentQty;
                YdCloseFrozenQty = (long)RTS.YDCloseFrozenQty;
                YdUsableQty = (long)RTS.YDUsableQty;
                MarginUsedAmt = (double)RTS.MarginUsedAmt;
                OpenAvgPrice = (double)RTS.TDOpenAvgPrice;
                CloseAvgtPrice = (double)RTS.TDCloseAvgPrice;
                TdCloseFrozenQty = (long)RTS.TDCloseFrozenQty;
                TdTotalCloseAmt = (double)RTS.TDTotalCloseAmt;
                TdTotalCloseFee = (double)RTS.TDTotalCloseFee;
                TdTotalCloseQty = (long)RTS.TDTotalCloseQty;
                TdTotalOpenAmt = (double)RTS.TDTotalOpenAmt;
                TdTotalOpenFee = (double)RTS.TDTotalOpenFee;
                TdTotalOpenQty = (long)RTS.TDTotalOpenQty;
                TdUsableQty = (long)RTS.TDUsableQty;
                TdOpeningQty = (long)RTS.TdOpeningQty;
                TotalPnl = (double)RTS.TotalPnL;
                FIFOCost = (double)RTS.FIFOCost;

                UpdateLocalInfo();
                }
                // Raised after the lock is released, so subscribers such as the pair records run
                // without syncRoot held.
                OnPositionChanged(false);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 根据查询结果处理
        /// </summary>
        internal void Update(FuturePositionGroup.FuturePositionGroupItem item)
        {
            // Unlike the push path, a null query item throws rather than returning false.
            if (item == null)
                throw new Exception("持仓信息为空");
            
            lock (syncRoot)
            {
                // LastModifyTime only moves forward here. The fields below are overwritten
                // whatever the item's timestamp, and outside the lock.
                if ((long)item.LastModifyTime > LastModifyTime)
                {
                    LastModifyTime = (long)item.LastModifyTime;
                }
            }

            PreviousCostAmt = (double)item.PreviousCostAmt;
            PreviousQty = (long)item.PreviousQty;
            CurrentQty = (long)item.CurrentQty;
            YdCloseFrozenQty = (long)item.YDCloseFrozenQty;
            YdUsableQty = (long)item.YDUsableQty;
            MarginUsedAmt = (double)item.MarginUsedAmt;
            OpenAvgPrice = (double)item.TDOpenAvgPrice;
            CloseAvgtPrice = (double)item.TDCloseAvgPrice;
            TdCloseFrozenQty = (long)item.TDCloseFrozenQty;
            TdTotalCloseAmt = (double)item.TDTotalCloseAmt;
            TdTotalCloseFee = (double)item.TDTotalCloseFee;
            TdTotalCloseQty = (long)item.TDTotalCloseQty;
            TdTotalOpenAmt = (double)item.TDTotalOpenAmt;
            TdTotalOpenFee = (double)item.TDTotalOpenFee;
            TdTotalOpenQty = (long)item.TDTotalOpenQty;
            TdUsableQty = (long)item.TDUsableQty;
            TdOpeningQty = (long)item.TdOpeningQty;
            TotalPnl = (double)item.TotalPnL;
            FIFOCost = (double)item.FIFOCost;

            UpdateLocalInfo();
            // Raised on every call, with no check for whether anything changed.
            OnPositionChanged(false);
        }
        /// <summary>
        /// 获取仓位主键
        /// </summary>
        public override PositionKeyBase GetKey()
        {
            return Key;
        }
        /// <summary>
        /// Must run after the raw quantities are set, because SetFloatPL reads the totals written
        /// here. With yesterday usable 3 and frozen 1, and today usable 5 and frozen 2, this gives
        /// RealTimePositionQty 11, UsableQty 8, YDTotalQty 4 and TDTotalQty 7.
        /// </summary>
        private void UpdateLocalInfo()
        {
            RealTimePositionQty = YdUsableQty + YdCloseFrozenQty + TdUsableQty + TdCloseFrozenQty;
            UsableQty = YdUsableQty + TdUsableQty;
            YDTotalQty = YdUsableQty + YdCloseFrozenQty;
            TDTotalQty = TdUsableQty + TdCloseFrozenQty;
            SetFloatPL();
        }

        protected override void SetFloatPL()
        {
            // Without a Symbol nothing is recomputed, and the price-based values keep what they
            // held before, zero on a new record.
            if (Symbol!=null)
            {
                PreSettlementPrice = Symbol.PreSettlementPrice;
                NewPrice = (double)Symbol.GetLastPrice();
                // With 11 lots, last price 3500 and ContractTimes 10, the market value is 11 ×
                // 3500 × 10 = 385000.
                MarketValue = RealTimePositionQty * NewPrice * Symbol.ContractTimes;

                // Measured against FIFOCost: last price 3500, cost 3480, 11 lots and ContractTimes
                // 10 give 2200, and the sign flips to -2200 when BSType is 'S'.
                double floatpl = (NewPrice - FIFOCost) * RealTimePositionQty * Symbol.ContractTimes;
                if (BSType == 'S')
                {
                    floatpl = -1 * floatpl;
                }
                FloatPnl = floatpl;
                // The zero-quantity case is handled apart, so the average below is never taken
                // over zero lots.
                if (RealTimePositionQty == 0)
                {
                    TdPositionCostPrice = 0;
                }
                else
                {
                    // Yesterday's lots are valued at the previous settlement price and today's at
                    // the opening average. For example, 4 lots at 3450 and 7 at 3490 give (13800 +
                    // 24430) / 11 ≈ 3475.45.
                    TdPositionCostPrice = ((YdUsableQty + YdCloseFrozenQty) * Symbol.PreSettlementPrice + (TdUsableQty + TdCloseFrozenQty) * OpenAvgPrice) / RealTimePositionQty;
                }
                
                // Before the open and after the close, real-time profit uses the symbol's
                // settlement price instead of the last price.
                string status = SystemMarketStatusInfo.GetMarketStatus('F', AcctID.ThirdSystemId);
                if (status == "PREOPEN" || status == "CLOSE")
                {
                    RealTimePnl = GeneralArithmetic.GeneralArithmetic.GetRealTimePnl(Symbol.SettlementPrice, BSType, PreSettlementPrice, Symbol.ContractTimes, YdUsableQty, YdCloseFrozenQty, TdTotalOpenAmt, TdTotalOpenQty, TdUsableQty, TdCloseFrozenQty);
                }
                else
                {
                    RealTimePnl = GeneralArithmetic.GeneralArithmetic.GetRealTimePnl(NewPrice, BSType, PreSettlementPrice, Symbol.ContractTimes, YdUsableQty, YdCloseFrozenQty, TdTotalOpenAmt, TdTotalOpenQty, TdUsableQty, TdCloseFrozenQty);
                }
                // Close profit is computed the same way in every market status, using the previous
                // settlement price.
                ClosePnl = GeneralArithmetic.GeneralArithmetic.GetClosePnl(BSType, Symbol.ContractTimes, TdTotalCloseAmt, Symbol.PreSettlementPrice, PreviousQty, YdUsableQty, YdCloseFrozenQty, TdTotalOpenAmt, TdTotalCloseQty, TdTotalOpenQty);
            }
        }
        #endregion
    }
}
