/*
 * Models one stock position inside an arbitrage unit as a change-notifying object, and keeps its
 * derived fields in step with their inputs. Setting StkId looks up a quote symbol from exchId
 * followed by stkId, copies its name, and subscribes to its Init and Update events, so bid/ask
 * messages refresh NewPrice, MarketValue and FloatFL. Setting CurrentQty, CostPrice, ShouldQty or
 * TodayBuyQty flows into DiffQty, PositionAmt and SellQty, and the Update*Info methods push
 * batches of trade figures through those same setters. ExchId must be set before StkId, because
 * the lookup key is built in the StkId setter. Dispose detaches the quote handlers. A nested
 * comparer family sorts holdings and treats the row whose No is "合计" specially.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using QuadeRia.Common;
using Cubic.Quotation;

namespace FSArbitragingWindow
{
    /// <summary>
    /// 证券持仓信息类，需要注意的是这里的某些属性一定是大于等于0的，也就是说不能问成空头股票，
    /// 开空头股票需要冻结闲余股票资金以弥补买入时的资金欠缺。
    /// </summary>
    public class FSArbStockHolding : NotifyObjectBase, IDisposable
    {
        #region Private Member

        private string no;
        private int arbitrageNo;
        private long stockInternalAcctId;
        private char exchId;
        private string stkId;
        private string name;
        private long shouldQty;
        /// <summary>
        /// Quote symbol resolved in the StkId setter. While it is null, NewPrice, MarketValue and
        /// FloatFL are never recomputed, and SetUsableQty treats the whole position as sellable.
        /// </summary>
        private SymbolBase symbol;
        private long currentQty;
        /// <summary>
        /// Kept equal to currentQty - shouldQty by the CurrentQty and ShouldQty setters, so a
        /// negative value means less is held than planned.
        /// </summary>
        private long diffQty;
        /// <summary>
        /// SellQty has a second writer: SetUsableQty overwrites it with the quantity sellable
        /// today.
        /// </summary>
        private long buyQty;
        private double buyAmt;
        private long sellQty;
        private double sellAmt;
        private double costPrice;
        private double realizedIncome;

        private long todayBuyQty;
        private double todayBuyAmt;
        private long todaySellQty;
        private double todaySellAmt;
        private double replaceCash;
        private double totalBuyFee;
        private double totalSellFee;

        private long lastKnockTime;

        /// <summary>
        /// Fields from here to floatFL are derived and are written by SetFloatPL or by the
        /// CurrentQty and CostPrice setters, not from trade data.
        /// </summary>
        private double marketValue;
        private double positionAmt;
        private double newPrice;
        private double floatFL;

        private char bsType; //BUY, SELL
        private double ydBuyFee;
        private double ydSellFee;

        #endregion

        #region Public Member

        /// <summary>
        /// 序号
        /// </summary>
        public string No
        {
            get { return no; }
            // This setter and the other identity setters up to Name have no equality guard, so
            // they raise a change notification even when the value is unchanged.
            set
            {
                no = value;
                OnPropertyChanged<string>(() => No);
            }
        }

        /// <summary>
        /// 套利单元序号
        /// </summary>
        public int ArbitrageNo
        {
            get { return arbitrageNo; }
            set
            {
                arbitrageNo = value;
                OnPropertyChanged<int>(() => ArbitrageNo);
            }
        }

        /// <summary>
        /// 证券账户内部编码
        /// </summary>
        public long StockInternalAcctId
        {
            get { return stockInternalAcctId; }
            set
            {
                stockInternalAcctId = value;
                OnPropertyChanged<long>(() => StockInternalAcctId);
            }
        }

        /// <summary>
        /// 交易所代码(1->上海， 2->深圳)
        /// </summary>
        public char ExchId
        {
            get { return exchId; }
            // Changing ExchId after StkId does not re-resolve the symbol, because the lookup
            // happens only in the StkId setter.
            set
            {
                exchId = value;
                OnPropertyChanged<char>(() => ExchId);
            }
        }

        /// <summary>
        /// 股票代码
        /// </summary>
        public string StkId
        {
            get { return stkId; }
            set
            {
                stkId = value;
                // The key is the exchange char followed by the code, for example '1' and "600000"
                // give "1600000"; exchId must already hold the right exchange.
                symbol = QuotationCenter.QuotCenter.GetSymbol(exchId + stkId); //设置此证券代码对应的报价合约
                // When no symbol is found, Name keeps its old value and no quote handlers are
                // attached.
                if (symbol != null)
                {
                    Name = symbol.Name;
                    // Computes the price-derived fields at once, so they are filled before the
                    // first quote event arrives.
                    SetFloatPL();

                    // Both events go to the same handler, which reacts only to bid/ask messages.
                    Symbol.Init += Symbol_Update;
                    Symbol.Update += Symbol_Update;
                }

                OnPropertyChanged<string>(() => StkId);
            }
        }

        /// <summary>
        /// 股票名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged<string>(() => Name);
            }
        }

        /// <summary>
        /// 系统计划持仓量
        /// </summary>
        public long ShouldQty
        {
            get { return shouldQty; }
            set
            {
                // The guard stops redundant notifications and a needless DiffQty recomputation
                // when the same plan is set again.
                if (shouldQty == value)
                    return;

                shouldQty = value;
                // For example, 1000 held against a plan of 1500 gives DiffQty -500.
                DiffQty = CurrentQty - ShouldQty;

                OnPropertyChanged<long>(() => ShouldQty);
            }
        }

        public SymbolBase Symbol
        {
            get { return symbol; }
        }

        /// <summary>
        /// 当前持仓量
        /// </summary>
        public long CurrentQty
        {
            get { return currentQty; }
            set
            {
                // The guard matters here because each change runs the price, sellable-quantity and
                // cost recalculations below.
                if (currentQty == value)
                    return;

                currentQty = value;
                // Runs after the field is stored, so MarketValue and FloatFL use the new quantity.
                SetFloatPL();
                // Overwrites SellQty with the quantity sellable today, which replaces any value
                // set through UpdateSellInfo.
                SetUsableQty();
                DiffQty = CurrentQty - ShouldQty;
                // Position cost is quantity times cost price, for example 1000 × 10.5 = 10500.
                PositionAmt = CurrentQty * CostPrice;
                OnPropertyChanged<long>(() => CurrentQty);
            }
        }

        /// <summary>
        /// 持仓差额
        /// </summary>
        public long DiffQty
        {
            get { return diffQty; }
            set
            {
                if (diffQty == value)
                    return;

                diffQty = value;
                // Uses the string form of OnPropertyChanged, while the other setters pass a
                // lambda.
                OnPropertyChanged("DiffQty");
            }
        }

        /// <summary>
        /// 协议交易买入成交量
        /// </summary>
        public long BuyQty
        {
            get { return buyQty; }
            set
            {
                if (buyQty == value)
                    return;

                buyQty = value;
                OnPropertyChanged<long>(() => BuyQty);
            }
        }

        /// <summary>
        /// 协议交易买入成交金额
        /// </summary>
        public double BuyAmt
        {
            get { return buyAmt; }
            set
            {
                if (buyAmt == value)
                    return;

                buyAmt = value;
                OnPropertyChanged<double>(() => BuyAmt);
            }
        }

        /// <summary>
        /// 协议交易卖出成交量
        /// </summary>
        public long SellQty
        {
            get { return sellQty; }
            set
            {
                if (sellQty == value)
                    return;

                sellQty = value;
                OnPropertyChanged<long>(() => SellQty);
            }
        }

        /// <summary>
        /// 协议交易卖出成交金额
        /// </summary>
        public double SellAmt
        {
            get { return sellAmt; }
            set
            {
                if (sellAmt == value)
                    return;

                sellAmt = value;
                OnPropertyChanged<double>(() => SellAmt);
            }
        }

        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice
        {
            get { return costPrice; }
            set
            {
                if (costPrice == value)
                    return;

                costPrice = value;

                // Uses the same formulas as the CurrentQty setter, so a new cost price refreshes
                // FloatFL and PositionAmt at the current quantity.
                SetFloatPL();
                PositionAmt = costPrice * CurrentQty;
                OnPropertyChanged<double>(() => CostPrice);
            }
        }

        /// <summary>
        /// 套利盈亏
        /// </summary>
        public double RealizedIncome
        {
            get { return realizedIncome; }
            set
            {
                if (realizedIncome == value)
                    return;

                realizedIncome = value;
                OnPropertyChanged<double>(() => RealizedIncome);
            }
        }

        /// <summary>
        /// T+1股票日买量
        /// </summary>
        public long TodayBuyQty
        {
            get { return todayBuyQty; }
            set
            {
                if (todayBuyQty == value)
                    return;

                todayBuyQty = value;
                // Under T+1 settlement, shares bought today cannot be sold today, so a change here
                // changes the sellable quantity in SellQty.
                SetUsableQty();
                OnPropertyChanged<long>(() => TodayBuyQty);
            }
        }

        /// <summary>
        /// T+1股票日买额
        /// </summary>
        public double TodayBuyAmt
        {
            get { return todayBuyAmt; }
            set
            {
                if (todayBuyAmt == value)
                    return;

                todayBuyAmt = value;
                OnPropertyChanged<double>(() => TodayBuyAmt);
            }
        }

        /// <summary>
        /// T+1股票日卖量
        /// </summary>
        public long TodaySellQty
        {
            get { return todaySellQty; }
            set
            {
                if (todaySellQty == value)
                    return;

                todaySellQty = value;
                OnPropertyChanged<long>(() => TodaySellQty);
            }
        }

        /// <summary>
        /// T+1股票日卖额
        /// </summary>
        public double TodaySellAmt
        {
            get { return todaySellAmt; }
            set
            {
                if (todaySellAmt == value)
                    return;

                todaySellAmt = value;
                OnPropertyChanged<double>(() => TodaySellAmt);
            }
        }

        /// <summary>
        /// 用于期货保证金替代T-1清算的冻结金额
        /// </summary>
        public double ReplaceCash
        {
            get { return replaceCash; }
            set
            {
                if (replaceCash == value)
                    return;

                replaceCash = value;
                OnPropertyChanged<double>(() => ReplaceCash);
            }
        }

        /// <summary>
        /// 总买手续费
        /// </summary>
        public double TotalBuyFee
        {
            get { return totalBuyFee; }
            set
            {
                if (totalBuyFee == value)
                    return;

                totalBuyFee = value;
                OnPropertyChanged<double>(() => TotalBuyFee);
            }
        }

        /// <summary>
        /// 总卖手续费
        /// </summary>
        public double TotalSellFee
        {
            get { return totalSellFee; }
            set
            {
                if (totalSellFee == value)
                    return;

                totalSellFee = value;
                OnPropertyChanged<double>(() => TotalSellFee);
            }
        }

        /// <summary>
        /// 最近成交时间
        /// </summary>
        public long LastKnockTime
        {
            get { return lastKnockTime; }
            set
            {
                if (lastKnockTime == value)
                    return;

                lastKnockTime = value;
                OnPropertyChanged<long>(() => LastKnockTime);
            }
        }

        /// <summary>
        /// 当前市值
        /// </summary>
        public double MarketValue
        {
            get { return marketValue; }
            set
            {
                if (marketValue == value)
                    return;

                marketValue = value;
                OnPropertyChanged<double>(() => MarketValue);
            }
        }

        /// <summary>
        /// 持仓成本
        /// </summary>
        public double PositionAmt
        {
            get { return positionAmt; }
            set
            {
                if (positionAmt == value)
                    return;

                positionAmt = value;
                OnPropertyChanged<double>(() => PositionAmt);
            }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        public double NewPrice
        {
            get { return newPrice; }
            set
            {
                if (newPrice == value)
                    return;

                newPrice = value;
                OnPropertyChanged<double>(() => NewPrice);
            }
        }

        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double FloatFL
        {
            get { return floatFL; }
            set
            {
                if (floatFL == value)
                    return;

                floatFL = value;
                OnPropertyChanged<double>(() => FloatFL);
            }
        }

        //买卖方向
        public char BSType
        {
            get { return bsType; }
            set
            {
                if (bsType == value)
                    return;

                bsType = value;
                OnPropertyChanged<char>(() => BSType);
            }
        }

        /// <summary>
        /// 昨日至今买入费用(开盘时指昨日买入费用)
        /// </summary>
        public double YDBuyFee
        {
            get { return ydBuyFee; }
            set
            {
                if (ydBuyFee == value)
                    return;

                ydBuyFee = value;
                OnPropertyChanged<double>(() => YDBuyFee);
            }
        }

        /// <summary>
        /// 昨日至今卖出费用(开盘时指昨日卖出费用)
        /// </summary>
        public double YDSellFee
        {
            get { return ydSellFee; }
            set
            {
                if (ydSellFee == value)
                    return;

                ydSellFee = value;
                OnPropertyChanged<double>(() => YDSellFee);
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Ignores every update whose message does not contain the bid/ask marker.
        /// </summary>
        private void Symbol_Update(object sender, UpdateEventArgs e)
        {
            if (e.Message.Contains(CNSymbol.Message_BidAsk))
            {
                SetFloatPL();
            }
        }

        /// <summary>
        /// Recomputes the price-derived fields from the symbol's last price, and leaves them
        /// unchanged while Symbol is null.
        /// </summary>
        private void SetFloatPL()
        {
            if (Symbol != null)
            {
                NewPrice = Symbol.GetLastPrice();
                // Accrued interest is added per unit, for example 100 × (101.2 + 0.8) = 10200.
                MarketValue = CurrentQty * (NewPrice + Symbol.AccuredInterest);

                // Floating profit leaves out accrued interest, for example (12.0 - 10.5) × 1000 =
                // 1500.
                FloatFL = (NewPrice - CostPrice) * CurrentQty;
            }
        }

        /// <summary>
        /// Computes the quantity that can be sold today from the symbol's settlement days and
        /// stores it in SellQty.
        /// </summary>
        private void SetUsableQty()
        {
            long TodayUsableQty = 0;

            if (Symbol != null)
            {
                // Settlement delay, for example T+1: today's buys are locked, so 1000 held with
                // 300 bought today leaves 700.
                if (Symbol.StkDeliveryDays > 0)
                {
                    TodayUsableQty = CurrentQty - TodayBuyQty;
                }
                else if (Symbol.StkDeliveryDays == 0)
                {
                    // With same-day settlement the whole holding is usable. A negative
                    // StkDeliveryDays matches neither branch and leaves 0.
                    TodayUsableQty = CurrentQty;
                }
            }
            else
            {
                TodayUsableQty = CurrentQty;
            }

            // Clamped at zero, so 200 held with 300 bought today gives 0 rather than -100.
            SellQty = Math.Max(0, TodayUsableQty);
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Applies buy-side totals. CostPrice is set first and refreshes FloatFL and PositionAmt at
        /// the existing quantity, then TodayBuyQty recomputes SellQty. CurrentQty is not changed
        /// here.
        /// </summary>
        public void UpdateBuyInfo(double costPrice, long todayBuyQty, double todayBuyAmt, double totalBuyFee, double buyAmt, long buyQty)
        {
            CostPrice = costPrice;
            TodayBuyQty = todayBuyQty;
            TodayBuyAmt = todayBuyAmt;
            TotalBuyFee = totalBuyFee;
            BuyAmt = buyAmt;
            BuyQty = buyQty;
        }

        /// <summary>
        /// Applies sell-side totals. SellQty is written straight from the argument, so it holds
        /// that value until the next change to CurrentQty or TodayBuyQty recomputes it.
        /// </summary>
        public void UpdateSellInfo(double realizedIncome, long todaySellQty, double todaySellAmt, double totalSellFee, double sellAmt, long sellQty)
        {
            RealizedIncome = realizedIncome;
            TodaySellQty = todaySellQty;
            TodaySellAmt = todaySellAmt;
            TotalSellFee = totalSellFee;
            SellAmt = sellAmt;
            SellQty = sellQty;
        }

        /// <summary>
        /// Replaces the position snapshot. TodayBuyQty goes before CurrentQty, so the SellQty
        /// computed in the CurrentQty setter uses both new values. CostPrice goes after it, so
        /// PositionAmt and FloatFL end up using the new quantity and the new cost.
        /// </summary>
        public void UpdateStockInfo(long todayBuyQty, long todaySellQty, long currentQty, double totalBuyFee, double totalSellFee, double costPrice, double? realizedIncome)
        {
            TodayBuyQty = todayBuyQty;
            TodaySellQty = todaySellQty;
            CurrentQty = currentQty;
            TotalBuyFee = totalBuyFee;
            TotalSellFee = totalSellFee;
            CostPrice = costPrice;
            // A null realizedIncome leaves the current RealizedIncome unchanged.
            if (realizedIncome != null && realizedIncome.HasValue)
            {
                RealizedIncome = realizedIncome.Value;
            }
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// Shallow copy that shares the same Symbol reference. The copy's own Symbol_Update was
        /// never subscribed, so quote events do not refresh its price fields.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Removes the handlers attached in the StkId setter, so the symbol stops driving this
        /// holding's price fields.
        /// </summary>
        public void Dispose()
        {
            if (symbol != null)
            {
                symbol.Init -= Symbol_Update;
                symbol.Update -= Symbol_Update;
            }
        }

        #endregion
    }

    /// <summary>
    /// Base for holding comparers. The private constructor means only the nested classes can derive
    /// from it.
    /// </summary>
    internal abstract class FSArbStockHoldingComparer : IComparer<FSArbStockHolding>
    {
        private FSArbStockHoldingComparer()
        { }

        public abstract int Compare(FSArbStockHolding x, FSArbStockHolding y);

        /// <summary>
        /// Compares holdings by a key picked by GetValue, using Comparer, with "合计" rows handled
        /// before the key is consulted.
        /// </summary>
        public class StockHoldingComparer<T> : FSArbStockHoldingComparer
        {
            private readonly Func<FSArbStockHolding, T> GetValue;
            private readonly IComparer<T> Comparer;
            private readonly System.ComponentModel.ListSortDirection SortDirection;

            internal StockHoldingComparer(Func<FSArbStockHolding, T> getValue, IComparer<T> comparer, System.ComponentModel.ListSortDirection sortDirection)
            {
                GetValue = getValue;
                Comparer = comparer;
                SortDirection = sortDirection;
            }

            public override int Compare(FSArbStockHolding x, FSArbStockHolding y)
            {
                // Null entries sort before non-null ones, and two nulls are equal.
                if (x == null && y == null) return 0;
                if (x == null) return -1;
                if (y == null) return 1;

                // The "合计" total row returns minus the direction sign; the collection reverses a
                // descending sort, so the total comes first either way.
                int i = SortDirection == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1;
                if (x.No == "合计" && y.No != "合计")
                    return -1 * i;
                if (y.No == "合计" && x.No != "合计")
                    return 1 * i;
                // Two "合计" rows are equal whatever the direction.
                if (y.No == "合计" && x.No == "合计")
                    return 0;
                // Ordinary rows compare ascending; the collection applies the direction.
                return Comparer.Compare(GetValue(x), GetValue(y));
            }
        }

        /// <summary>
        /// Orders holdings by their No string with the default string comparer, so "10" sorts
        /// before "9".
        /// </summary>
        private class FSArbStockHoldingCodeComparer : FSArbStockHoldingComparer
        {
            internal FSArbStockHoldingCodeComparer()
            { }

            public override int Compare(FSArbStockHolding x, FSArbStockHolding y)
            {
                // Identical arguments, including two nulls, compare equal.
                if (x == y) return 0;
                if (x == null) return -1;
                if (y == null) return 1;

                return Comparer<string>.Default.Compare(x.No, y.No);
            }
        }

        /// <summary>
        /// A single shared instance, since the comparer holds no state.
        /// </summary>
        internal static FSArbStockHoldingComparer AssetItemsCode { get { return assetItemsCode; } }
        private static readonly FSArbStockHoldingComparer assetItemsCode = new FSArbStockHoldingCodeComparer();

        /// <summary>
        /// Maps a RankType column to a comparer that reads that property. Any RankType not listed
        /// in the switch returns null, so callers must handle a null comparer.
        /// </summary>
        public static FSArbStockHoldingComparer Create(RankType ranktype, System.ComponentModel.ListSortDirection sortDirection)
        {
            FSArbStockHoldingComparer comparer = null;

            switch (ranktype)
            {
                case RankType.StkId: { comparer = new StockHoldingComparer<string>(x => x.StkId, Comparer<string>.Default, sortDirection); break; }
                case RankType.Name: { comparer = new StockHoldingComparer<string>(x => x.Name, Comparer<string>.Default, sortDirection); break; }
                case RankType.ShouldQty: { comparer = new StockHoldingComparer<long>(x => x.ShouldQty, Comparer<long>.Default, sortDirection); break; }
                case RankType.CurrentQty: { comparer = new StockHoldingComparer<long>(x => x.CurrentQty, Comparer<long>.Default, sortDirection); break; }
                case RankType.MarketValue: { comparer = new StockHoldingComparer<double>(x => x.MarketValue, Comparer<double>.Default, sortDirection); break; }
                case RankType.SellQty: { comparer = new StockHoldingComparer<long>(x => x.SellQty, Comparer<long>.Default, sortDirection); break; }
                case RankType.DiffQty: { comparer = new StockHoldingComparer<long>(x => x.DiffQty, Comparer<long>.Default, sortDirection); break; }
                case RankType.RealizedIncome: { comparer = new StockHoldingComparer<double>(x => x.RealizedIncome, Comparer<double>.Default, sortDirection); break; }
                case RankType.PositionAmt: { comparer = new StockHoldingComparer<double>(x => x.PositionAmt, Comparer<double>.Default, sortDirection); break; }
                case RankType.TotalSellFee: { comparer = new StockHoldingComparer<double>(x => x.TotalSellFee, Comparer<double>.Default, sortDirection); break; }
                case RankType.TotalBuyFee: { comparer = new StockHoldingComparer<double>(x => x.TotalBuyFee, Comparer<double>.Default, sortDirection); break; }
                case RankType.NewPrice: { comparer = new StockHoldingComparer<double>(x => x.NewPrice, Comparer<double>.Default, sortDirection); break; }
                case RankType.CostPrice: { comparer = new StockHoldingComparer<double>(x => x.CostPrice, Comparer<double>.Default, sortDirection); break; }
                case RankType.FloatFL: { comparer = new StockHoldingComparer<double>(x => x.FloatFL, Comparer<double>.Default, sortDirection); break; }
            }

            return comparer;
        }
    }
}
