/*
 * Represents one option holding, built by three factories from a futures-option query item, a
 * stock-option query item or a holding push; each factory constructs the record and then calls the
 * matching Update. Every Update funnels into Set. Set stores the raw fields, derives cost price,
 * realized income and average prices, recomputes market value and P&L from the option symbol's
 * quote, and raises the position change. The push Update ignores data older than the stored
 * LastModifyTime. GetKey picks the key type by account kind, so the same record shape serves
 * futures and stock-option accounts.
 */
using System;
using Cubic.Quotation;
using Protocol;

namespace Cubic.Account.Position
{
    /// <summary>
    /// 期权持仓记录: an option holding of a futures account (QRYFuturePositionANS, key OPositionKey)
    /// or of a stock-option account (QRYOptionStockPositionANS, key StockOptionKey by assure flag).
    /// </summary>
    public class OPositionRecord : PositionRecordBase
    {
        private OPositionRecord(string stkid, char exchid, string regid, char bsType, string hedgeFlag, short assureFlag, AccountInfo acctid)
            : base(stkid, exchid, regid, acctid)
        {
            BSType = bsType;
            // A null or empty hedge flag becomes "SPEC". The stock-option query factory always
            // passes null, so its records carry "SPEC".
            HedgeFlag = string.IsNullOrEmpty(hedgeFlag) ? "SPEC" : hedgeFlag;
            AssureFlag = assureFlag;
        }

        public char BSType { get; private set; }
        public string HedgeFlag { get; private set; }
        public short AssureFlag { get; private set; }
        public long PreviousQty { get; private set; }
        public double PreviousCostAmt { get; private set; }
        public double PostCostAmt { get; private set; }
        public long TdCloseFrozenQty { get; private set; }
        public long AssureUsedQty { get; private set; }
        public long AssureOpeningQty { get; private set; }
        public long AssureTdCloseFrozenQty { get; private set; }
        public double TDTotalOpenAmt { get; private set; }
        public double TdTotalOpenFee { get; private set; }
        public double TdTotalCloseAmt { get; private set; }
        public double TdTotalCloseFee { get; private set; }
        public double SettlementPrice { get; private set; }
        public double PrevSettlementPrice { get; private set; }
        public double MarginUsedAmt { get; private set; }
        public double TotalPnl { get; private set; }
        public double RealtimeCostPrice { get; private set; }
        public double OpenAvgPrice { get; private set; }
        public double CloseAvgtPrice { get; private set; }
        public double RealizedIncome { get; private set; }

        private double marketValue;
        /// <summary>
        /// Unlike the plain auto-properties above, these three raise property-change notifications;
        /// SetFloatPL sets them.
        /// </summary>
        public double MarketValue { get { return marketValue; } private set { marketValue = value; OnPropertyChanged("MarketValue"); } }
        private double floatPnl;
        public double FloatPnl { get { return floatPnl; } private set { floatPnl = value; OnPropertyChanged("FloatPnl"); } }
        private double exercisePnl;
        public double ExercisePnl { get { return exercisePnl; } private set { exercisePnl = value; OnPropertyChanged("ExercisePnl"); } }

        /// <summary>认购C/认沽P</summary>
        public char OptionCPFlag { get { var optionSymbol = Symbol as CNOSymbol; return optionSymbol == null ? default(char) : optionSymbol.OptionCPFlag; } }

        /// <summary>实值I/虚值O (按标的现价与行权价)</summary>
        public char OptionInOutMoneyFlag
        {
            get
            {
                var optionSymbol = Symbol as CNOSymbol;
                // With no option symbol or no underlying, the flag is the default char '\0'.
                if (optionSymbol == null || optionSymbol.BasicStk == null) return default(char);
                // A positive diff means the underlying is above the strike, and the sign is
                // flipped for puts. E.g. underlying 3.2 and strike 3.0 give diff 0.2: a call is
                // 'I' and a put is 'O'. A zero difference gives 'O' for both.
                double diff = optionSymbol.BasicStk.GetLastPrice() - optionSymbol.ExecPrice;
                return (optionSymbol.OptionCPFlag == 'P' ? -diff : diff) > 0 ? 'I' : 'O';
            }
        }

        public override PositionKeyBase GetKey()
        {
            // Futures accounts key by the hedge flag converted to F_HedgeFlag. Other accounts use
            // StockOptionKey, which also includes the assure flag, so records that differ only in
            // assure flag stay apart.
            if (AcctID is FAccountInfo)
            {
                return new OPositionKey(ExchID, StkID, RegID, BSType, QuadeRia.Common.Core.FlagBase<string, F_HedgeFlag>.GetFlag(HedgeFlag));
            }
            return new StockOptionKey(ExchID, StkID, RegID, BSType, AssureFlag, HedgeFlag);
        }

        internal static OPositionRecord CreateOPositionRecord(QRYFuturePositionANS.OptionFutPositionGroup.OptionFutPositionGroupItem item, AccountInfo acctid)
        {
            // Futures items carry no assure flag, so 0 is passed here, and Update passes zeros for
            // the three assure quantities.
            var r = new OPositionRecord(item.StkID, item.ExchID, item.RegID, item.BSType, item.F_hedgeFlag, 0, acctid);
            r.Update(item);
            return r;
        }

        internal static OPositionRecord CreateOPositionRecord(QRYOptionStockPositionANS.OptionStockPositionGroup.OptionStockPositionGroupItem item, AccountInfo acctid)
        {
            var r = new OPositionRecord(item.StkID, item.ExchID, item.RegID, item.BSType, null, (short)item.OptionUsedAssureFlag, acctid);
            r.Update(item);
            return r;
        }

        internal static OPositionRecord CreateOPositionRecord(ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem item, AccountInfo acctid)
        {
            var r = new OPositionRecord(item.StkID, item.ExchID, item.RegID, item.BSType, item.F_hedgeFlag, (short)item.OptionUsedAssureFlag, acctid);
            r.Update(item);
            return r;
        }

        internal void Update(QRYFuturePositionANS.OptionFutPositionGroup.OptionFutPositionGroupItem item)
        {
            Set(item.LastModifyTime, item.StkName, item.PreviousQty, item.CurrentQty, item.UsableQty, item.TDCloseFrozenQty, 0, 0, 0,
                item.TDTotalOpenQty, item.TDTotalOpenAmt, item.TDTotalOpenFee, item.TDTotalCloseQty, item.TDTotalCloseAmt, item.TDTotalCloseFee,
                item.PreviousCostAmt, item.PostCostAmt, item.SettlementPrice, item.PrevSettlementPrice, item.MarginUsedAmt, item.TotalPnL);
        }

        internal void Update(QRYOptionStockPositionANS.OptionStockPositionGroup.OptionStockPositionGroupItem item)
        {
            Set(item.LastModifyTime, item.StkName, item.PreviousQty, item.CurrentQty, item.UsableQty, item.TDCloseFrozenQty, item.AssureUsedQty,
                item.AssureOpeningQty, item.AssureTdCloseFrozenQty, item.TDTotalOpenQty, item.TDTotalOpenAmt, item.TDTotalOpenFee,
                item.TDTotalCloseQty, item.TDTotalCloseAmt, item.TDTotalCloseFee, item.PreviousCostAmt, item.PostCostAmt,
                item.SettlementPrice, item.PrevSettlementPrice, item.MarginUsedAmt, item.TotalPnL);
        }

        internal override bool Update(ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem RTS)
        {
            lock (syncRoot)
            {
                // Only strictly older pushes are rejected; one with an equal timestamp is applied
                // again.
                if (RTS.LastModifyTime < LastModifyTime)
                {
                    return false;
                }
            // Set also raises the change event, so on this path subscribers run while syncRoot is
            // still held.
            Set(RTS.LastModifyTime, RTS.StkName, RTS.PreviousQty, RTS.CurrentQty, RTS.UsableQty, RTS.TDCloseFrozenQty, RTS.AssureUsedQty,
                RTS.AssureOpeningQty, RTS.AssureTdCloseFrozenQty, RTS.TDTotalOpenQty, RTS.TDTotalOpenAmt, RTS.TDTotalOpenFee,
                RTS.TDTotalCloseQty, RTS.TDTotalCloseAmt, RTS.TDTotalCloseFee, RTS.PreviousCostAmt, RTS.PostCostAmt,
                RTS.SettlementPrice, RTS.PrevSettlementPrice, RTS.MarginUsedAmt, RTS.TotalPnL);
            }
            return true;
        }

        private void Set(long lastModifyTime, string stkName, long previousQty, long currentQty, long usableQty, long tdCloseFrozenQty,
            long assureUsedQty, long assureOpeningQty, long assureTdCloseFrozenQty, long tdTotalOpenQty, double tdTotalOpenAmt,
            double tdTotalOpenFee, long tdTotalCloseQty, double tdTotalCloseAmt, double tdTotalCloseFee, double previousCostAmt,
            double postCostAmt, double settlementPrice, double prevSettlementPrice, double marginUsedAmt, double totalPnl)
        {
            LastModifyTime = lastModifyTime;
            StkName = stkName;
            PreviousQty = previousQty;
            CurrentQty = currentQty;
            UsableQty = usableQty;
            TdCloseFrozenQty = tdCloseFrozenQty;
            AssureUsedQty = assureUsedQty;
            AssureOpeningQty = assureOpeningQty;
            AssureTdCloseFrozenQty = assureTdCloseFrozenQty;
            TdTotalOpenQty = tdTotalOpenQty;
            TDTotalOpenAmt = tdTotalOpenAmt;
            TdTotalOpenFee = tdTotalOpenFee;
            TdTotalCloseQty = tdTotalCloseQty;
            TdTotalCloseAmt = tdTotalCloseAmt;
            TdTotalCloseFee = tdTotalCloseFee;
            PreviousCostAmt = previousCostAmt;
            PostCostAmt = postCostAmt;
            SettlementPrice = settlementPrice;
            PrevSettlementPrice = prevSettlementPrice;
            MarginUsedAmt = marginUsedAmt;
            TotalPnl = totalPnl;

            // For options, the real-time quantity is just the current quantity.
            RealTimePositionQty = CurrentQty;
            // Cost price spreads yesterday's cost plus today's opening amount and fee over
            // yesterday's quantity plus today's opened quantity. E.g. 10 held at cost 1000, plus 5
            // opened for 600 with fee 10: (600+10+1000)/15 = 107.33. With nothing held or opened
            // the result is 0, which avoids dividing by zero.
            RealtimeCostPrice = TdTotalOpenQty + PreviousQty == 0 ? 0 : (TDTotalOpenAmt + TdTotalOpenFee + PreviousCostAmt) / (TdTotalOpenQty + PreviousQty);
            // For a long, income is close amount less close fee less the cost of the closed
            // quantity. A short negates the amount plus fee less cost, so fees reduce income on
            // both sides. E.g. a short closing 2 for 200 with fee 4 at cost price 120:
            // -(200+4-240) = 36.
            RealizedIncome = BSType == 'B'
                ? TdTotalCloseAmt - TdTotalCloseFee - RealtimeCostPrice * TdTotalCloseQty
                : -(TdTotalCloseAmt + TdTotalCloseFee - RealtimeCostPrice * TdTotalCloseQty);
            OpenAvgPrice = TdTotalOpenQty == 0 ? 0 : TDTotalOpenAmt / TdTotalOpenQty;
            CloseAvgtPrice = TdTotalCloseQty == 0 ? 0 : TdTotalCloseAmt / TdTotalCloseQty;
            // SetFloatPL reads RealTimePositionQty and RealtimeCostPrice, so it has to run after
            // both are set.
            SetFloatPL();
            OnPositionChanged(false);
        }

        protected override void SetFloatPL()
        {
            var optionSymbol = Symbol as CNOSymbol;
            // Without an option symbol, the quote-based values keep their previous values.
            if (optionSymbol == null)
            {
                return;
            }
            NewPrice = optionSymbol.GetLastPrice();
            // Quantities count contracts, so values are scaled by the contract multiplier.
            MarketValue = RealTimePositionQty * NewPrice * optionSymbol.ContractTimes;
            // Shorts gain when the price falls. E.g. short 3 contracts, multiplier 10000, cost
            // 0.05, price 0.04: -1*(-0.01)*3*10000 = 300.
            FloatPnl = (BSType == 'B' ? 1 : -1) * (NewPrice - RealtimeCostPrice) * RealTimePositionQty * optionSymbol.ContractTimes;
            // Exercise P&L keeps its previous value when the underlying symbol is not available.
            if (optionSymbol.BasicStk != null)
            {
                ExercisePnl = StockCalc.OptionPriceCalc.GetExercisePnl(optionSymbol.BasicStk.GetLastPrice(), optionSymbol.ExecPrice, NewPrice,
                    BSType == 'B' ? StockCalc.BSType.Buy : StockCalc.BSType.Sell,
                    optionSymbol.OptionCPFlag == 'P' ? StockCalc.OptionType.Put : StockCalc.OptionType.Call, RealTimePositionQty, optionSymbol.ContractTimes);
            }
        }
    }
}
