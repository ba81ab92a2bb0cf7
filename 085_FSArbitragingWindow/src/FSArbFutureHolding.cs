/*
 * Keeps one futures position row as a bindable object and turns live quotes into derived values
 * for display. Setting StkId looks up the quote symbol from the exchange id and contract code,
 * copies its name and subscribes to its Init and Update events. Each bid/ask update, and each
 * change of CurrentQty, recomputes latest price, market value, margin and floating P/L in
 * SetFloatPL. ExchId must be set before StkId, because the lookup key is built from both. Dispose
 * detaches the quote handlers from the symbol currently held.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using QuadeRia.Common;
using Cubic.Quotation;

namespace FSArbitragingWindow
{
    /// <summary>
    /// Most setters raise a change notification through the base class, and most skip it when the
    /// new value equals the stored one. The quote subscription made in StkId lives until Dispose is
    /// called.
    /// </summary>
    public class FSArbFutureHolding : NotifyObjectBase, IDisposable
    {
        #region 字段与属性

        /// <summary>
        /// Unlike the other fields, No raises no change notification when set, so a bound view
        /// won't refresh when it changes.
        /// </summary>
        private string no;
        public string No
        {
            get
            {
                return no;
            }
            set
            {
                no = value;
            }
        }
        private int arbitrageNo;
        /// <summary>
        /// ArbitrageNo, FutureInternalAcctId, ExchId and Name have no equality guard and notify on
        /// every assignment, even with an unchanged value.
        /// </summary>
        public int ArbitrageNo
        {
            get
            {
                return arbitrageNo;
            }
            set
            {
                arbitrageNo = value;
                OnPropertyChanged(() => ArbitrageNo);
            }

        }

        private long futureInternalAcctId;
        /// <summary>
        /// 期货内部账户
        /// </summary>
        public long FutureInternalAcctId
        {
            get
            {
                return futureInternalAcctId;
            }
            set
            {
                futureInternalAcctId = value;
                OnPropertyChanged(() => FutureInternalAcctId);
            }
        }

        /// <summary>
        /// Has no setter of its own; it is assigned only in the StkId setter and stays null until a
        /// lookup there succeeds.
        /// </summary>
        private SymbolBase symbol;
        public SymbolBase Symbol
        {
            get
            {
                return symbol;
            }
        }

        private char exchId;
        /// <summary>
        /// 交易所编号
        /// </summary>
        public char ExchId
        {
            get
            {
                return exchId;
            }
            set
            {
                exchId = value;
                OnPropertyChanged(() => ExchId);
            }
        }

        private string stkId;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string StkId
        {
            get
            {
                return stkId;
            }
            set
            {
                stkId = value;
                // A char plus a string concatenates, so ExchId 'X' with StkId "ABC" looks up
                // "XABC". The field is overwritten even when the lookup returns null, which drops
                // the previous symbol reference.
                symbol = QuotationCenter.QuotCenter.GetSymbol(exchId + stkId);
                // When no symbol is found, Name keeps its old value, no handlers are attached, and
                // none of the derived price values are computed.
                if (symbol != null)
                {
                    Name = symbol.Name;
                    // Fills NewPrice, MarketValue, Despoit and FloatFL right away from the current
                    // quote, without waiting for the first update event.
                    SetFloatPL();

                    // Both events go to the same handler, which filters on the message content.
                    // Each successful assignment of StkId adds another subscription to the symbol
                    // found.
                    Symbol.Init += Symbol_Update;
                    Symbol.Update += Symbol_Update;
                }

                OnPropertyChanged(() => StkId);
            }
        }

        private string name;
        /// <summary>
        /// 合约名称
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged(() => Name);
            }
        }

        private char bsType;
        /// <summary>
        /// 买卖类型
        /// </summary>
        public char BSType
        {
            get
            {
                return bsType;
            }
            set
            {
                // BSType, OCFlag and the numeric fields below return early on an equal value, so
                // no notification fires for a no-op assignment.
                if (bsType == value)
                {
                    return;
                }
                bsType = value;
                OnPropertyChanged(() => BSType);
            }
        }

        private char ocFlag;
        /// <summary>
        /// 开平标识
        /// </summary>
        public char OCFlag
        {
            get
            {
                return ocFlag;
            }
            set
            {
                if (ocFlag == value)
                {
                    return;
                }
                ocFlag = value;
                OnPropertyChanged(() => OCFlag);
            }
        }

        private long currentQty;
        /// <summary>
        /// 持仓数量
        /// </summary>
        public long CurrentQty
        {
            get
            {
                return currentQty;
            }
            set
            {
                if (currentQty == value)
                {
                    return;
                }
                currentQty = value;
                // Runs before the CurrentQty notification, so the dependent values already reflect
                // the new quantity when listeners react.
                SetFloatPL();
                OnPropertyChanged(() => CurrentQty);
            }
        }

        private long openQty;
        /// <summary>
        /// 开仓数量
        /// </summary>
        public long OpenQty
        {
            get
            {
                return openQty;
            }
            set
            {
                if (openQty == value)
                {
                    return;
                }
                openQty = value;
                OnPropertyChanged(() => OpenQty);
            }
        }

        private double openAmt;
        /// <summary>
        /// 开仓金额
        /// </summary>
        public double OpenAmt
        {
            get
            {
                return openAmt;
            }
            set
            {
                if (openAmt == value)
                {
                    return;
                }
                openAmt = value;
                OnPropertyChanged(() => OpenAmt);
            }
        }

        private long closeQty;
        /// <summary>
        /// 平仓数量
        /// </summary>
        public long CloseQty
        {
            get
            {
                return closeQty;
            }
            set
            {
                if (closeQty == value)
                {
                    return;
                }
                closeQty = value;
                OnPropertyChanged(() => CloseQty);
            }
        }

        private double sellAmt;
        /// <summary>
        /// 平仓金额
        /// </summary>
        public double SellAmt
        {
            get
            {
                return sellAmt;
            }
            set
            {
                if (sellAmt == value)
                {
                    return;
                }
                sellAmt = value;
                OnPropertyChanged(() => SellAmt);
            }
        }

        private double futureCostPrice;
        /// <summary>
        /// 期货持仓均价
        /// </summary>
        public double FutureCostPrice
        {
            get
            {
                return futureCostPrice;
            }
            set
            {
                if (futureCostPrice == value)
                {
                    return;
                }
                futureCostPrice = value;
                // Recomputes only FloatFL, using the cached NewPrice rather than fetching a fresh
                // quote. MarketValue and Despoit do not depend on cost, so they are left as they
                // are.
                if (Symbol != null)
                {
                    // Same formula as in SetFloatPL; both lines must stay in step if the
                    // calculation changes.
                    FloatFL = (FutureCostPrice - this.NewPrice) * symbol.ContractTimes * CurrentQty;
                }
                OnPropertyChanged(() => FutureCostPrice);
            }
        }

        private double realizedIncome;
        /// <summary>
        /// 实现盈亏
        /// </summary>
        public double RealizedIncome
        {
            get
            {
                return realizedIncome;
            }
            set
            {
                if (realizedIncome == value)
                {
                    return;
                }
                realizedIncome = value;
                OnPropertyChanged(() => RealizedIncome);
            }
        }

        private long todayOpenQty;
        /// <summary>
        /// 日内开仓数量
        /// </summary>
        public long TodayOpenQty
        {
            get
            {
                return todayOpenQty;
            }
            set
            {
                if (todayOpenQty == value)
                {
                    return;
                }
                todayOpenQty = value;
                OnPropertyChanged(() => TodayOpenQty);
            }
        }

        private double todayOpenAmt;
        /// <summary>
        /// 日内开仓金额
        /// </summary>
        public double TodayOpenAmt
        {
            get
            {
                return todayOpenAmt;
            }
            set
            {
                if (todayOpenAmt == value)
                {
                    return;
                }
                todayOpenAmt = value;
                OnPropertyChanged(() => TodayOpenAmt);
            }
        }

        private long todayCloseQty;
        /// <summary>
        /// 日内平仓数量
        /// </summary>
        public long TodayCloseQty
        {
            get
            {
                return todayCloseQty;
            }
            set
            {
                if (todayCloseQty == value)
                {
                    return;
                }
                todayCloseQty = value;
                OnPropertyChanged(() => TodayCloseQty);
            }
        }

        private double todayCloseAmt;
        /// <summary>
        /// 日内平仓金额
        /// </summary>
        public double TodayCloseAmt
        {
            get
            {
                return todayCloseAmt;
            }
            set
            {
                if (todayCloseAmt == value)
                {
                    return;
                }
                todayCloseAmt = value;
                OnPropertyChanged(() => TodayCloseAmt);
            }
        }

        private double totalOpenFee;
        /// <summary>
        /// 全部开仓费用
        /// </summary>
        public double TotalOpenFee
        {
            get
            {
                return totalOpenFee;
            }
            set
            {
                if (totalOpenFee == value)
                {
                    return;
                }
                totalOpenFee = value;
                OnPropertyChanged(() => TotalOpenFee);
            }
        }

        private double totalCloseFee;
        /// <summary>
        /// 全部平仓费用
        /// </summary>
        public double TotalCloseFee
        {
            get
            {
                return totalCloseFee;
            }
            set
            {
                if (totalCloseFee == value)
                {
                    return;
                }
                totalCloseFee = value;
                OnPropertyChanged(() => TotalCloseFee);
            }
        }

        private long lastKnockTime;
        /// <summary>
        /// 最新的成交时间
        /// </summary>
        public long LastKnockTime
        {
            get
            {
                return lastKnockTime;
            }
            set
            {
                if (lastKnockTime == value)
                {
                    return;
                }
                lastKnockTime = value;
                OnPropertyChanged(() => LastKnockTime);
            }
        }

        private double marketValue;
        /// <summary>
        /// 持仓市值
        /// </summary>
        public double MarketValue
        {
            get
            {
                return marketValue;
            }
            set
            {
                if (marketValue == value)
                {
                    return;
                }
                marketValue = value;
                OnPropertyChanged(() => MarketValue);
            }
        }

        private double despoit;
        /// <summary>
        /// 保证金占用
        /// </summary>
        public double Despoit
        {
            get
            {
                return despoit;
            }
            set
            {
                if (despoit == value)
                {
                    return;
                }
                despoit = value;
                OnPropertyChanged(() => Despoit);
            }
        }

        private double floatFL;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double FloatFL
        {
            get
            {
                return floatFL;
            }
            set
            {
                if (floatFL == value)
                {
                    return;
                }
                floatFL = value;
                OnPropertyChanged(() => FloatFL);
            }
        }

        private double newPrice;
        /// <summary>
        /// 最新价
        /// </summary>
        public double NewPrice
        {
            get
            {
                return newPrice;
            }
            set
            {
                if (newPrice == value)
                {
                    return;
                }
                // Setting NewPrice directly does not recompute the derived values. Only SetFloatPL
                // writes it and then uses it.
                newPrice = value;
                OnPropertyChanged(() => NewPrice);
            }
        }

        private double ydOpenFee;
        /// <summary>
        /// 昨开仓手续费
        /// </summary>
        public double YDOpenFee
        {
            get
            {
                return ydOpenFee;
            }
            set
            {
                if (ydOpenFee == value)
                {
                    return;
                }
                ydOpenFee = value;
                OnPropertyChanged(() => YDOpenFee);
            }
        }

        private double ydCloseFee;
        /// <summary>
        /// 昨平仓手续费
        /// </summary>
        public double YDCloseFee
        {
            get
            {
                return ydCloseFee;
            }
            set
            {
                if (ydCloseFee == value)
                {
                    return;
                }
                ydCloseFee = value;
                OnPropertyChanged(() => YDCloseFee);
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// Serves both the Init and Update events of the symbol. It may run on whatever thread the
        /// quote source raises events on.
        /// </summary>
        void Symbol_Update(object sender, UpdateEventArgs e)
        {
            // Only messages that contain the bid/ask marker trigger a recomputation. Other update
            // kinds are ignored.
            if (e.Message.Contains(CNSymbol.Message_BidAsk))
            {
                SetFloatPL();
            }
        }

        /// <summary>
        /// Guarded on Symbol, so it does nothing until StkId has found a symbol. It is called from
        /// StkId, CurrentQty and quote updates.
        /// </summary>
        void SetFloatPL()
        {
            if (Symbol != null)
            {
                // NewPrice is assigned first because the three lines that follow read it.
                this.NewPrice = Symbol.GetLastPrice();

                // Quantity times price times contract multiplier. For example, 2 lots at 4000 with
                // multiplier 300 give 2 × 4000 × 300 = 2,400,000.
                this.MarketValue = CurrentQty * NewPrice * Symbol.ContractTimes;
                // Market value times the customer margin rate from the fee lookup, keyed by the
                // symbol's code, exchange, product, contract serial number and the fixed "SPEC"
                // argument. With the figures above and a rate of 0.12, it gives 2,400,000 × 0.12 =
                // 288,000.
                this.Despoit = CurrentQty * NewPrice * Symbol.ContractTimes * FutureTradingFee.GetCustMargin(symbol.Code, symbol.ExchID, symbol.ProductID, symbol.ContractSerialNo, "SPEC").MarginRate;
                // Cost minus latest price, scaled by multiplier and quantity. With cost 4000,
                // latest price 3990, multiplier 300 and 2 lots, it gives (4000 − 3990) × 300 × 2 =
                // 6,000. A zero quantity gives zero.
                this.FloatFL = (FutureCostPrice - this.NewPrice) * Symbol.ContractTimes * CurrentQty;
            }
        }

        /// <summary>
        /// 应有数量(每份)
        /// </summary>
        public long ShouldQty { get; set; }

        /// <summary>
        /// 已完成数量
        /// </summary>
        public long FinishedQty { get; set; }

        /// <summary>
        /// 每手数量
        /// </summary>
        public long SharesPerHand { get; set; }

        /// <summary>
        /// Unhooks from the symbol the field currently points to. Subscriptions made on a symbol
        /// that an earlier StkId assignment replaced are not reached here.
        /// </summary>
        public void Dispose()
        {
            if (Symbol != null)
            { 
                // Removing a handler that was never added is harmless for standard .NET events, so
                // calling this more than once does no damage.
                Symbol.Init -= Symbol_Update;
                Symbol.Update -= Symbol_Update;  
            }
        }
        #endregion
    }
}
