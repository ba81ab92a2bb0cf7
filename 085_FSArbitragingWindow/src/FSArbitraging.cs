/*
 * Holds one futures-stock arbitrage record as a bindable object: scalar account, amount, fee and
 * status fields, plus two observable collections of stock and futures holdings whose per-item
 * gains, realized income and quantities are summed into aggregate figures. Collection-change
 * handlers and the two collection setters keep a SubscribeProxy's market-data subscriptions in
 * step with the holdings, hook each item's PropertyChanged so item updates trigger recalculation,
 * and dispose removed items. sOldlist and fOldList snapshot the collections after each change so
 * that a Reset can still find the cleared items. IsPause drops all subscriptions and later
 * resubscribes the current symbols, and while it is set the add/remove subscription calls are
 * skipped. Dispose releases the proxy and every holding item.
 */
using QuadeRia.Common;
using Cubic.Quotation;
using Cubic.Business;
using Cubic.QuotationComponents;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace FSArbitragingWindow
{
    /// <summary>
    /// Most setters raise OnPropertyChanged even when the value is unchanged; only StockHolding,
    /// FutureHolding and IsPause return early on an equal value.
    /// </summary>
    public class FSArbitraging : NotifyObjectBase, IDisposable
    {
        #region 构造
        public FSArbitraging()
        {
            sLi = new List<SymbolBase>();
            fLi = new List<SymbolBase>();

            // The field initializers have already created both collections, so the handlers are
            // attached directly instead of through the setters; the collections are empty, so
            // there is nothing to subscribe yet.
            this.StockHolding.CollectionChanged += StockHolding_CollectionChanged;
            this.FutureHolding.CollectionChanged += FutureHolding_CollectionChanged;
        }

        /// <summary>
        /// Keeps subscriptions and item handlers in step with FutureHolding. Added items get the
        /// per-item handler and their symbols are subscribed. Removed items are disposed and their
        /// symbols unsubscribed. Replace does both, removal first. Reset relies on fOldList,
        /// because a cleared collection reports no OldItems. A Move falls through to the snapshot
        /// and statistics refresh only.
        /// </summary>
        private void FutureHolding_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // Returning here also skips the snapshot refresh and statistics recalculation at
                // the end of the method.
                if (e.NewItems == null)
                    return;
                List<SymbolBase> newSymbols = new List<SymbolBase>();
                foreach (var item in e.NewItems)
                {
                    // The type test also rejects null, so only FSArbFutureHolding entries
                    // contribute a symbol and get the handler.
                    if (item != null && item is FSArbFutureHolding)
                    {
                        newSymbols.Add((item as FSArbFutureHolding).Symbol);
                        (item as FSArbFutureHolding).PropertyChanged += FSArbFutureHolding_PropertyChanged;
                    }
                }
                // Collecting the symbols first means the proxy gets one subscribe call per event,
                // or none while IsPause is set.
                AddSubscribe(newSymbols);
            }
            else if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems == null)
                    return;
                List<SymbolBase> oldSymbols = new List<SymbolBase>();
                foreach (var item in e.OldItems)
                {
                    if (item != null && item is FSArbFutureHolding)
                    {
                        // Removed holdings are disposed here, unlike a whole-collection swap
                        // through the FutureHolding setter, which only detaches and unsubscribes.
                        oldSymbols.Add((item as FSArbFutureHolding).Symbol);
                        (item as FSArbFutureHolding).Dispose();
                    }
                }
                RemoveSubscribe(oldSymbols);
            }
            else if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                // Both lists are required; a Replace missing either side returns without touching
                // subscriptions or the snapshot.
                if (e.OldItems == null || e.NewItems == null)
                    return;
                List<SymbolBase> oldSymbols = new List<SymbolBase>();
                foreach (var item in e.OldItems)
                {
                    if (item != null && item is FSArbFutureHolding)
                    {
                        oldSymbols.Add((item as FSArbFutureHolding).Symbol);
                        (item as FSArbFutureHolding).Dispose();
                    }
                }
                // Unsubscribing before subscribing means a symbol shared by the old and new item
                // ends up subscribed rather than dropped.
                RemoveSubscribe(oldSymbols);
                List<SymbolBase> newSymbols = new List<SymbolBase>();
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is FSArbFutureHolding)
                    {
                        newSymbols.Add((item as FSArbFutureHolding).Symbol);
                        (item as FSArbFutureHolding).PropertyChanged += FSArbFutureHolding_PropertyChanged;
                    }
                }
                AddSubscribe(newSymbols);
            }
            else if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                // ObservableCollection.Clear raises Reset with no OldItems, so the last snapshot
                // is the only record of what was removed. For example, if A and B were present
                // before Clear, fOldList still holds both, so both are disposed and their symbols
                // unsubscribed.
                List<SymbolBase> symbols = new List<SymbolBase>();
                foreach (var item in fOldList)
                {
                    if (item != null)
                    {
                        symbols.Add(item.Symbol);
                        item.Dispose();
                    }
                }
                RemoveSubscribe(symbols);
            }
            // The snapshot has to be refreshed after every handled change; otherwise a later Reset
            // would dispose stale items or miss new ones.
            fOldList = FutureHolding.ToList();
            // FutureQty and the fill counts are not recomputed here; they change only on an item's
            // CurrentQty change or through the FutureHolding setter.
            this.UpdateFutureStatistics();
        }

        /// <summary>
        /// Mirrors the futures handler for FSArbStockHolding items, using sOldlist for Reset and
        /// UpdateStockStatistics afterwards. Fill counts and DiffQty are not refreshed by
        /// collection changes.
        /// </summary>
        private void StockHolding_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems == null)
                    return;
                List<SymbolBase> newSymbols = new List<SymbolBase>();
                foreach (var item in e.NewItems)
                {
                    // Non-stock and null entries are ignored, so they add no symbol and get no
                    // handler.
                    if (item != null && item is FSArbStockHolding)
                    {
                        newSymbols.Add((item as FSArbStockHolding).Symbol);
                        (item as FSArbStockHolding).PropertyChanged += FSArbStockHolding_PropertyChanged;
                    }
                }
                AddSubscribe(newSymbols);
            }
            else if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems == null)
                    return;
                List<SymbolBase> oldSymbols = new List<SymbolBase>();
                foreach (var item in e.OldItems)
                {
                    if (item != null && item is FSArbStockHolding)
                    {
                        // Removed stock holdings are disposed as well as unsubscribed.
                        oldSymbols.Add((item as FSArbStockHolding).Symbol);
                        (item as FSArbStockHolding).Dispose();
                    }
                }
                RemoveSubscribe(oldSymbols);
            }
            else if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                // A Replace lacking either item list returns early and leaves sOldlist as it was.
                if (e.OldItems == null || e.NewItems == null)
                    return;
                List<SymbolBase> oldSymbols = new List<SymbolBase>();
                foreach (var item in e.OldItems)
                {
                    if (item != null && item is FSArbStockHolding)
                    {
                        oldSymbols.Add((item as FSArbStockHolding).Symbol);
                        (item as FSArbStockHolding).Dispose();
                    }
                }
                // Old symbols are removed before new ones are added, so a symbol present on both
                // sides stays subscribed.
                RemoveSubscribe(oldSymbols);
                List<SymbolBase> newSymbols = new List<SymbolBase>();
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is FSArbStockHolding)
                    {
                        newSymbols.Add((item as FSArbStockHolding).Symbol);
                        (item as FSArbStockHolding).PropertyChanged += FSArbStockHolding_PropertyChanged;
                    }
                }
                AddSubscribe(newSymbols);
            }
            else if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                // sOldlist is the only record of items removed by Clear, because Reset carries no
                // OldItems.
                List<SymbolBase> symbols = new List<SymbolBase>();
                foreach (var item in sOldlist)
                {
                    if (item != null)
                    {
                        symbols.Add(item.Symbol);
                        item.Dispose();
                    }
                }
                RemoveSubscribe(symbols);
            }
            // This must run after each change so that the next Reset sees the current contents.
            sOldlist = StockHolding.ToList();
            this.UpdateStockStatistics();
        }

        /// <summary>
        /// Every property change on a stock holding refreshes the stock aggregates. CurrentQty
        /// changes also recount the fill and zero figures, and CurrentQty or ArbitragingStatus
        /// changes rerun SetDiffQty. The property names are compared as strings, so they must match
        /// exactly the names the item raises.
        /// </summary>
        private void FSArbStockHolding_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "CurrentQty")
            {
                this.SetStockFillCount();
            }
            if (e.PropertyName == "CurrentQty" || e.PropertyName == "ArbitragingStatus")
            {
                this.SetDiffQty();
            }
           
            // This runs for any property name, including ones that do not affect the sums, such as
            // DiffQty.
            this.UpdateStockStatistics();
        }


        /// <summary>
        /// The order matters: RealTimePL adds StockGains and StockRealGains, so those are summed
        /// first, and SetIncomeRate divides RealTimePL, so it comes last.
        /// </summary>
        private void UpdateStockStatistics()
        {
            this.SetStockFloatFl();
            this.SetStockRealizeIncome();
            this.SetRealFloatFl();
            this.SetIncomeRate();
        }
        /// <summary>
        /// A CurrentQty change on a futures holding updates FutureQty and also the stock fill and
        /// zero counts; every change refreshes the futures aggregates.
        /// </summary>
        private void FSArbFutureHolding_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentQty")
            {
                this.SetFutureQty();
                this.SetStockFillCount();
            }
            this.UpdateFutureStatistics();
        }
        /// <summary>
        /// Same ordering rule as the stock side: sums, then RealTimePL, then the rate that divides
        /// it.
        /// </summary>
        private void UpdateFutureStatistics()
        {
            this.SetFutureFloatFl();
            this.SetFutureRealizeIncome();
            this.SetRealFloatFl();
            this.SetIncomeRate();
        }
        #endregion
        private List<SymbolBase> sLi;
        private List<SymbolBase> fLi;

        private bool isChecked = false;
        public bool IsChecked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; this.OnPropertyChanged(() => IsChecked); }
        }

        private long futureInternalAcctId;
        public long FutureInternalAcctId
        {
            get { return this.futureInternalAcctId; }
            set { this.futureInternalAcctId = value; this.OnPropertyChanged(() => FutureInternalAcctId); }
        }

        private string futureAcctId;
        public string FutureAcctId
        {
            get { return this.futureAcctId; }
            set { this.futureAcctId = value; this.OnPropertyChanged(() => FutureAcctId); }
        }

        private long stockInternalAcctId;
        public long StockInternalAcctId
        {
            get { return this.stockInternalAcctId; }
            set { this.stockInternalAcctId = value; this.OnPropertyChanged(() => StockInternalAcctId); }
        }

        private string stockAcctId;
        public string StockAcctId
        {
            get { return this.stockAcctId; }
            set { this.stockAcctId = value; this.OnPropertyChanged(() => StockAcctId); }
        }

        private int arbitrageNo;
        public int ArbitrageNo
        {
            get { return this.arbitrageNo; }
            set { this.arbitrageNo = value; this.OnPropertyChanged(() => ArbitrageNo); }
        }

        /// <summary>
        /// SetStockFillCount and SetDiffQty read this value: at 4 and above the counts show a dash
        /// and every stock DiffQty is zeroed. Setting it does not rerun either method by itself.
        /// </summary>
        private int arbitrageStatus;
        public int ArbitrageStatus
        {
            get { return this.arbitrageStatus; }
            set { this.arbitrageStatus = value; this.OnPropertyChanged(() => ArbitrageStatus); }
        }

        private string basketId;
        public string BasketId
        {
            get { return this.basketId; }
            set { this.basketId = value; this.OnPropertyChanged(() => BasketId); }
        }

        public string basketName;
        public string BasketName
        {
            get { return this.basketName; }
            set { this.basketName = value; this.OnPropertyChanged(() => BasketName); }
        }

        private DateTime? createTime;
        public DateTime? CreateTime
        {
            get { return this.createTime; }
            set { this.createTime = value; this.OnPropertyChanged(() => CreateTime); }
        }

        private DateTime? openFinishedTime;
        public DateTime? OpenFinishedTime
        {
            get { return this.openFinishedTime; }
            set { this.openFinishedTime = value; this.OnPropertyChanged(() => OpenFinishedTime); }
        }

        private DateTime? closeBeginTime;
        public DateTime? CloseBeginTime
        {
            get { return this.closeBeginTime; }
            set { this.closeBeginTime = value; this.OnPropertyChanged(() => CloseBeginTime); }
        }

        private DateTime? closeEndTime;
        public DateTime? CloseEndTime
        {
            get { return this.closeEndTime; }
            set { this.closeEndTime = value; this.OnPropertyChanged(() => CloseEndTime); }
        }

        private int arbitrageType;
        public int ArbitrageType
        {
            get { return this.arbitrageType; }
            set { this.arbitrageType = value; this.OnPropertyChanged(() => ArbitrageType); }
        }

        private long orderQty;
        public long OrderQty
        {
            get { return this.orderQty; }
            set { this.orderQty = value; this.OnPropertyChanged(() => OrderQty); }
        }

        private int convertQty;
        public int ConvertQty
        {
            get { return this.convertQty; }
            set { this.convertQty = value; this.OnPropertyChanged(() => ConvertQty); }
        }

        private char futureExchId;
        public char FutureExchId
        {
            get { return this.futureExchId; }
            set { this.futureExchId = value; this.OnPropertyChanged(() => FutureExchId); }
        }

        private string futureStkId;
        public string FutureStkId
        {
            get { return this.futureStkId; }
            set { this.futureStkId = value; this.OnPropertyChanged(() => FutureStkId); }
        }

        private char exchId;
        public char ExchId
        {
            get { return this.exchId; }
            set { this.exchId = value; this.OnPropertyChanged(() => ExchId); }
        }

        /// <summary>
        /// Divisor of FactAnnualIncomeRate in SetIncomeRate; changing it does not recompute that
        /// rate.
        /// </summary>
        private double factCost;
        public double FactCost
        {
            get { return this.factCost; }
            set { this.factCost = value; this.OnPropertyChanged(() => FactCost); }
        }

        private double expectedTotalFee;
        public double ExpectedTotalFee
        {
            get { return this.expectedTotalFee; }
            set { this.expectedTotalFee = value; this.OnPropertyChanged(() => ExpectedTotalFee); }
        }

        /// <summary>
        /// Subtracted in SetRealFloatFl; the setter does not trigger that recalculation.
        /// </summary>
        private double factTotalFee;
        public double FactTotalFee
        {
            get { return this.factTotalFee; }
            set { this.factTotalFee = value; this.OnPropertyChanged(() => FactTotalFee); }
        }

        private double expectedIncome;
        public double ExpectedIncome
        {
            get { return this.expectedIncome; }
            set { this.expectedIncome = value; this.OnPropertyChanged(() => ExpectedIncome); }
        }

        private double expectedAnnualIncomeRate;
        public double ExpectedAnnualIncomeRate
        {
            get { return this.expectedAnnualIncomeRate; }
            set { this.expectedAnnualIncomeRate = value; this.OnPropertyChanged(() => ExpectedAnnualIncomeRate); }
        }

        private double factIncome;
        public double FactIncome
        {
            get { return this.factIncome; }
            set { this.factIncome = value; this.OnPropertyChanged(() => FactIncome); }
        }

        private double factAnnualIncomeRate;
        public double FactAnnualIncomeRate
        {
            get { return this.factAnnualIncomeRate; }
            set { this.factAnnualIncomeRate = value; this.OnPropertyChanged(() => FactAnnualIncomeRate); }
        }

        private double expectedBuyAmt;
        public double ExpectedBuyAmt
        {
            get { return this.expectedBuyAmt; }
            set { this.expectedBuyAmt = value; this.OnPropertyChanged(() => ExpectedBuyAmt); }
        }

        private double expectedSellAmt;
        public double ExpectedSellAmt
        {
            get { return this.expectedSellAmt; }
            set { this.expectedSellAmt = value; this.OnPropertyChanged(() => ExpectedSellAmt); }
        }

        private double factBuyAmt;
        public double FactBuyAmt
        {
            get { return this.factBuyAmt; }
            set { this.factBuyAmt = value; this.OnPropertyChanged(() => FactBuyAmt); }
        }

        private double factSellAmt;
        public double FactSellAmt
        {
            get { return this.factSellAmt; }
            set { this.factSellAmt = value; this.OnPropertyChanged(() => FactSellAmt); }
        }

        // 对应的期现总开仓成本（支付开仓價差）
        private double expectedOpenAmt;
        public double ExpectedOpenAmt
        {
            get { return this.expectedOpenAmt; }
            set { this.expectedOpenAmt = value; this.OnPropertyChanged(() => ExpectedOpenAmt); }
        }

        // 对应的期现总平仓金额（收入平仓價差）
        private double expectedCloseAmt;
        public double ExpectedCloseAmt
        {
            get { return this.expectedCloseAmt; }
            set { this.expectedCloseAmt = value; this.OnPropertyChanged(() => ExpectedCloseAmt); }
        }

        private double factOpenAmt;
        public double FactOpenAmt
        {
            get { return this.factOpenAmt; }
            set { this.factOpenAmt = value; this.OnPropertyChanged(() => FactOpenAmt); }
        }

        private double factCloseAmt;
        public double FactCloseAmt
        {
            get { return this.factCloseAmt; }
            set { this.factCloseAmt = value; this.OnPropertyChanged(() => FactCloseAmt); }
        }

        private double expectedReplaceCash;
        public double ExpectedReplaceCash
        {
            get { return this.expectedReplaceCash; }
            set { this.expectedReplaceCash = value; this.OnPropertyChanged(() => ExpectedReplaceCash); }
        }
        private double factReplaceCash;
        public double FactReplaceCash
        {
            get { return this.factReplaceCash; }
            set { this.factReplaceCash = value; this.OnPropertyChanged(() => FactReplaceCash); }
        }
        private double expectedStkBuyFee;
        public double ExpectedStkBuyFee
        {
            get { return this.expectedStkBuyFee; }
            set { this.expectedStkBuyFee = value; this.OnPropertyChanged(() => ExpectedStkBuyFee); }
        }
        private double expectedStkSellFee;
        public double ExpectedStkSellFee
        {
            get { return this.expectedStkSellFee; }
            set { this.expectedStkSellFee = value; this.OnPropertyChanged(() => ExpectedStkSellFee); }
        }
        private double expectedFutureOpenFee;
        public double ExpectedFutureOpenFee
        {
            get { return this.expectedFutureOpenFee; }
            set { this.expectedFutureOpenFee = value; this.OnPropertyChanged(() => ExpectedFutureOpenFee); }
        }
        private double expectedFutureCloseFee;
        public double ExpectedFutureCloseFee
        {
            get { return this.expectedFutureCloseFee; }
            set { this.expectedFutureCloseFee = value; this.OnPropertyChanged(() => ExpectedFutureCloseFee); }
        }
        private double factStkBuyFee;
        public double FactStkBuyFee
        {
            get { return this.factStkBuyFee; }
            set { this.factStkBuyFee = value; this.OnPropertyChanged(() => FactStkBuyFee); }
        }
        private double factStkSellFee;
        public double FactStkSellFee
        {
            get { return this.factStkSellFee; }
            set { this.factStkSellFee = value; this.OnPropertyChanged(() => FactStkSellFee); }
        }
        private double factFutureOpenFee;
        public double FactFutureOpenFee
        {
            get { return this.factFutureOpenFee; }
            set { this.factFutureOpenFee = value; this.OnPropertyChanged(() => FactFutureOpenFee); }
        }
        private double factFutureCloseFee;
        public double FactFutureCloseFee
        {
            get { return this.factFutureCloseFee; }
            set { this.factFutureCloseFee = value; this.OnPropertyChanged(() => FactFutureCloseFee); }
        }

        /// <summary>
        /// Sum of CurrentQty over FutureHolding, written by SetFutureQty.
        /// </summary>
        private long futureQty;
        public long FutureQty
        {
            get { return this.futureQty; }
            set { this.futureQty = value; this.OnPropertyChanged(() => FutureQty); }
        }

        private int stkBuyStatus;
        public int StkBuyStatus
        {
            get { return this.stkBuyStatus; }
            set { this.stkBuyStatus = value; this.OnPropertyChanged(() => StkBuyStatus); }
        }


        private int futOpenStatus;
        public int FutOpenStatus
        {
            get { return this.futOpenStatus; }
            set { this.futOpenStatus = value; this.OnPropertyChanged(() => FutOpenStatus); }
        }

        private int stkSellStatus;
        public int StkSellStatus
        {
            get { return this.stkSellStatus; }
            set { this.stkSellStatus = value; this.OnPropertyChanged(() => StkSellStatus); }
        }

        private int futCloseStatus;
        public int FutCloseStatus
        {
            get { return this.futCloseStatus; }
            set { this.futCloseStatus = value; this.OnPropertyChanged(() => FutCloseStatus); }
        }

        /// <summary>
        /// Text of the form "zero/total", or a dash when ArbitrageStatus is 4 or more; see
        /// SetStockFillCount.
        /// </summary>
        private string stockZeroCount;
        public string StockZeroCount
        {
            get { return this.stockZeroCount; }
            set { this.stockZeroCount = value; this.OnPropertyChanged(() => StockZeroCount); }
        }

        /// <summary>
        /// Text of the form "fill/total", or a dash when ArbitrageStatus is 4 or more; see
        /// SetStockFillCount.
        /// </summary>
        private string stockFillCount;
        public string StockFillCount
        {
            get { return this.stockFillCount; }
            set { this.stockFillCount = value; this.OnPropertyChanged(() => StockFillCount); }
        }

        private double realTimePL;
        public double RealTimePL
        {
            get { return this.realTimePL; }
            set { this.realTimePL = value; this.OnPropertyChanged(() => RealTimePL); }
        }
        /// <summary>
        /// Sum of the stock items' FloatFL, written by SetStockFloatFl.
        /// </summary>
        private double stockGains;
        public double StockGains
        {
            get { return this.stockGains; }
            set { this.stockGains = value; this.OnPropertyChanged(() => StockGains); }
        }
        /// <summary>
        /// Sum of the futures items' FloatFL, written by SetFutureFloatFl.
        /// </summary>
        private double futureGains;
        public double FutureGains
        {
            get { return this.futureGains; }
            set { this.futureGains = value; this.OnPropertyChanged(() => FutureGains); }
        }
        /// <summary>
        /// Sum of the stock items' RealizedIncome, written by SetStockRealizeIncome.
        /// </summary>
        private double stockRealGains;
        public double StockRealGains
        {
            get { return this.stockRealGains; ; }
            set { this.stockRealGains = value; this.OnPropertyChanged(() => StockRealGains); }
        }
        /// <summary>
        /// Sum of the futures items' RealizedIncome, written by SetFutureRealizeIncome.
        /// </summary>
        private double futureRealGains;
        public double FutureRealGains
        {
            get { return this.futureRealGains; }
            set { this.futureRealGains = value; this.OnPropertyChanged(() => FutureRealGains); }
        }
        private ObservableCollection<FSArbStockHolding> stockHolding = new ObservableCollection<FSArbStockHolding>(); // 现货持仓
        /// <summary>
        /// Swaps the whole collection: it detaches the handlers from the old collection and its
        /// items and unsubscribes their symbols without disposing the items, then attaches to the
        /// new one, subscribes its symbols and recomputes every stock-side figure. null is
        /// accepted; in that case the sum methods skip, and StockGains and StockRealGains keep
        /// their previous values.
        /// </summary>
        public ObservableCollection<FSArbStockHolding> StockHolding
        {
            get { return this.stockHolding; }
            set
            {
                // The reference check prevents a redundant unsubscribe and resubscribe of the same
                // collection.
                if (this.stockHolding == value)
                    return;

                if (this.stockHolding != null)
                {
                    var symbols = new List<SymbolBase>();
                    this.stockHolding.CollectionChanged -= StockHolding_CollectionChanged;
                    foreach (var item in this.stockHolding)
                    {
                        item.PropertyChanged -= FSArbStockHolding_PropertyChanged;
                        symbols.Add(item.Symbol);
                    }
                    this.RemoveSubscribe(symbols);
                }

                this.stockHolding = value;
                // The snapshot must match the new collection so that a later Reset on it disposes
                // and unsubscribes the right items.
                this.sOldlist = this.stockHolding == null ? new List<FSArbStockHolding>() : this.stockHolding.ToList();

                if (this.stockHolding != null)
                {
                    var symbols = new List<SymbolBase>();
                    // Since removing an absent handler does nothing, the -= before += ensures the
                    // handler is attached only once.
                    this.stockHolding.CollectionChanged -= StockHolding_CollectionChanged;
                    this.stockHolding.CollectionChanged += StockHolding_CollectionChanged;
                    foreach (var item in this.stockHolding)
                    {
                        item.PropertyChanged += FSArbStockHolding_PropertyChanged;
                        symbols.Add(item.Symbol);
                    }
                    this.AddSubscribe(symbols);
                }
                // The sums come before SetRealFloatFl and SetIncomeRate because those read them;
                // SetStockFillCount and SetDiffQty then work on the new items.
                this.SetStockFloatFl();
                this.SetStockRealizeIncome();
                this.SetRealFloatFl();
                this.SetStockFillCount();
                this.SetIncomeRate();
                this.SetDiffQty();
                this.OnPropertyChanged(() => StockHolding);
            }
        }

        private ObservableCollection<FSArbFutureHolding> futureHolding = new ObservableCollection<FSArbFutureHolding>(); // 期货持仓
        /// <summary>
        /// Same swap procedure as StockHolding for the futures side. It also recomputes FutureQty
        /// and the stock fill and zero counts, because those depend on the new futures items'
        /// quantities.
        /// </summary>
        public ObservableCollection<FSArbFutureHolding> FutureHolding
        {
            get { return this.futureHolding; }
            set
            {
                if (this.futureHolding == value)
                    return;

                if (this.futureHolding != null)
                {
                    var symbols = new List<SymbolBase>();
                    this.futureHolding.CollectionChanged -= FutureHolding_CollectionChanged;
                    foreach (var item in this.futureHolding)
                    {
                        item.PropertyChanged -= FSArbFutureHolding_PropertyChanged;
                        symbols.Add(item.Symbol);
                    }
                    this.RemoveSubscribe(symbols);
                }

                this.futureHolding = value;
                this.fOldList = this.futureHolding == null ? new List<FSArbFutureHolding>() : this.futureHolding.ToList();

                if (this.futureHolding != null)
                {
                    var symbols = new List<SymbolBase>();
                    this.futureHolding.CollectionChanged -= FutureHolding_CollectionChanged;
                    this.futureHolding.CollectionChanged += FutureHolding_CollectionChanged;
                    foreach (var item in this.futureHolding)
                    {
                        item.PropertyChanged += FSArbFutureHolding_PropertyChanged;
                        symbols.Add(item.Symbol);
                    }
                    this.AddSubscribe(symbols);
                }
                // SetFutureQty runs before the other calls so that FutureQty is current when the
                // remaining figures are recomputed.
                this.SetFutureQty();
                this.SetStockFillCount();
                this.SetFutureFloatFl();
                this.SetFutureRealizeIncome();
                this.SetRealFloatFl();
                this.SetIncomeRate();
                this.OnPropertyChanged(() => FutureHolding);
            }
        }
        /// <summary>
        /// Adds up CurrentQty over all futures holdings, for example 3 + 2 = 5. A null collection
        /// leaves FutureQty unchanged.
        /// </summary>
        private void SetFutureQty()
        {
            if (this.FutureHolding != null)
            {
                long value = 0;
                foreach (var item in this.FutureHolding)
                {
                    value = value + item.CurrentQty;
                }
                this.FutureQty = value;
            }
        }
        // 实时浮动盈亏 （留利）=股票浮盈 + 股票已实现盈亏 + 期货浮盈 + 期货已实现盈亏 - 收取总费用
        private void SetRealFloatFl()
        {
            // Example: 1200 + 300 + (-800) + 100 - 50 gives RealTimePL = 750. The inputs are
            // whatever the last Set* calls stored; FactTotalFee is read as currently set.
            this.RealTimePL = this.StockGains + this.StockRealGains + this.FutureGains + this.FutureRealGains - this.FactTotalFee;
        }
        /// <summary>
        /// Only zeroes DiffQty, and only when ArbitrageStatus is 4 or more; below that, item
        /// DiffQty values are left untouched.
        /// </summary>
        private void SetDiffQty()
        {
            if (this.StockHolding != null && this.ArbitrageStatus >= 4)
            {
                foreach (var item in this.StockHolding)
                {
                    item.DiffQty = 0;
                }
            }
        }
        private void SetIncomeRate()
        {
            // A zero FactCost yields 0 instead of an infinite or NaN double. Example: 750 / 150000
            // = 0.005. The ratio has no time scaling applied here.
            this.FactAnnualIncomeRate = this.FactCost == 0 ? 0 : (this.RealTimePL / this.FactCost);
        }
        /// <summary>
        /// Below status 4, counts stock holdings still short of ShouldQty (fill) and holdings above
        /// it (zero), allowing for pending order quantities, and writes "x/y" where y is every such
        /// holding and x excludes suspended or symbol-less ones. At 4 or more, both texts become a
        /// dash. An empty or null StockHolding returns early and leaves the previous texts in
        /// place.
        /// </summary>
        private void SetStockFillCount()
        {
            if (this.ArbitrageStatus < 4)
            {
                if (this.stockHolding == null || this.stockHolding.Count == 0)
                    return;
                int count = 0;
                int totalCount = 0;
                int zeroCount = 0;
                int totalZeroCount = 0;
                // 获得所有存放在TT中的订单列表
                var solutions = OrderManager.GetInstance().ProxyInfoItems;
                // 获得Workstation发出的订单列表
                var batchSerialNo = DataManager.BatchSerialNo.Where(p => p.ArbitragingNo == this.StockHolding[0].ArbitrageNo).Select(p => p.BatchSerialNo).ToList();
                // The first stock holding's ArbitrageNo selects the order-proxy entry and batch
                // serial numbers, so all holdings are assumed to belong to one arbitrage.
                var solution = solutions.FirstOrDefault(p => p.ArbitragingNo == this.StockHolding[0].ArbitrageNo);
                // The item list stays null when no proxy entry matches; it is only read inside the
                // solution != null branch.
                var _solutionItems = solution == null ? default(List<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>) : solution.AllOrderProxyItems.OfType<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>().ToList();
                for (int i = 0; i < this.StockHolding.Count; i++)
                {
                    var stockHoldingItem = StockHolding[i];
                    //正常差额差数=需持有正股-正常持有数-TT正常买待成交
                    long fillWaitCompleted = 0;
                    // Both pending quantities stay 0 when there are no proxy entries at all, so
                    // the counts then use CurrentQty alone.
                    long zeroWaitCompleted = 0;
                    if (solutions.Count > 0)
                    {
                        if (solution != null)
                        {
                            // The buy-side item is tried first; a sell-side pending quantity is
                            // used only when no buy item exists for that stock, so at most one of
                            // the two is non-zero on this path.
                            var solutionItem = _solutionItems.Find(p => p.Item.StkId == stockHoldingItem.StkId && p.Item.BSType == 'B');
                            if (solutionItem != null)
                                fillWaitCompleted = solutionItem.Item.DiffQty;
                            else
                            {
                                solutionItem = _solutionItems.Find(p => p.Item.StkId == stockHoldingItem.StkId && p.Item.BSType == 'S');
                                if (solutionItem != null)
                                    zeroWaitCompleted = solutionItem.Item.DiffQty;
                            }
                        }
                        else
                        {
                            // 计算正常差额对数时，需加上TT中未成交的订单，否则有延时问题
                            fillWaitCompleted = DataService.GetNeedQty(batchSerialNo, stockHoldingItem.StkId, 'B', ' ');
                            // This fallback runs only when proxy entries exist but none matches
                            // this arbitrage, and asks for the pending buy and sell quantities
                            // over the matching batch serial numbers.
                            zeroWaitCompleted = DataService.GetNeedQty(batchSerialNo, stockHoldingItem.StkId, 'S', ' ');
                        }
                    }

                    // 1.差额数量=应持有的正股数量-现持有的正股数量；
                    //   差额对数 = 差额数量不为0的对数；
                    //   前端显示：x/x：分子是差额差数的对子数，分母是总对子数。
                    if (stockHoldingItem.ShouldQty - (stockHoldingItem.CurrentQty + fillWaitCompleted) > 0)
                    {
                        // Example: ShouldQty 1000, CurrentQty 600 and 300 pending buys give 100 >
                        // 0, so the stock counts as short; with 400 pending the result is 0 and it
                        // does not count.
                        totalCount = totalCount + 1;
                        // Suspended or symbol-less stocks still raise the denominator but not the
                        // numerator; three short stocks with one suspended show "2/3".
                        if (stockHoldingItem.Symbol != null && stockHoldingItem.Symbol.Status != SymbolStatus.Suspension)
                        {
                            count = count + 1;
                        }
                    }
                    if ((stockHoldingItem.CurrentQty - zeroWaitCompleted - stockHoldingItem.ShouldQty) > 0)
                    {
                        // Example: CurrentQty 1200, 100 pending sells and ShouldQty 1000 give 100
                        // > 0, so the stock counts as over-held.
                        totalZeroCount = totalZeroCount + 1;
                        if (stockHoldingItem.Symbol != null && stockHoldingItem.Symbol.Status != SymbolStatus.Suspension)
                        {
                            zeroCount = zeroCount + 1;
                        }
                    }
                }
                // Both texts are written together, so they always describe the same pass over the
                // holdings.
                this.StockFillCount = string.Format("{0}/{1}", count, totalCount);
                this.StockZeroCount = string.Format("{0}/{1}", zeroCount, totalZeroCount);
            }
            else
            {
                this.StockFillCount = "—";
                this.StockZeroCount = "—";
            }
        }
        /// <summary>
        /// Sums FloatFL over the stock holdings; a null collection leaves StockGains unchanged.
        /// </summary>
        private void SetStockFloatFl()
        {
            if (this.StockHolding != null)
            {
                double gains = 0.0d;
                foreach (var item in this.StockHolding)
                {
                    gains = gains + item.FloatFL;
                }
                this.StockGains = gains;
            }
        }
        /// <summary>
        /// Sums FloatFL over the futures holdings; a null collection leaves FutureGains unchanged.
        /// </summary>
        private void SetFutureFloatFl()
        {
            if (this.FutureHolding != null)
            {
                double gains = 0.0d;
                foreach (var item in this.FutureHolding)
                {
                    gains = gains + item.FloatFL;
                }
                this.FutureGains = gains;
            }
        }
        /// <summary>
        /// Sums RealizedIncome over the stock holdings; a null collection leaves StockRealGains
        /// unchanged.
        /// </summary>
        private void SetStockRealizeIncome()
        {
            if (this.StockHolding != null)
            {
                double real = 0.0d;
                foreach (var item in this.StockHolding)
                {
                    real = real + item.RealizedIncome;
                }
                this.StockRealGains = real;
            }
        }
        /// <summary>
        /// Sums RealizedIncome over the futures holdings; a null collection leaves FutureRealGains
        /// unchanged.
        /// </summary>
        private void SetFutureRealizeIncome()
        {
            if (this.FutureHolding != null)
            {
                double real = 0.0d;
                foreach (var item in this.FutureHolding)
                {
                    real = real + item.RealizedIncome;
                }
                this.FutureRealGains = real;
            }
        }


        private bool isPause = false;
        /// <summary>
        /// Pausing drops all subscriptions at once. Resuming subscribes the distinct symbols
        /// currently held on both sides, which also covers holdings added while AddSubscribe and
        /// RemoveSubscribe were skipped during the pause. An unchanged value returns before any
        /// proxy call.
        /// </summary>
        public bool IsPause
        {
            get { return this.isPause; }
            set
            {
                if (this.isPause == value)
                    return;
                if (value == false)
                {
                    var symbols = new List<SymbolBase>();
                    // The holdings are copied with ToList before iterating, and duplicates are
                    // filtered with Contains using SymbolBase equality, so a symbol held on both
                    // sides is subscribed once.
                    foreach (var item in this.StockHolding.ToList())
                    {
                        if (!symbols.Contains(item.Symbol))
                        {
                            symbols.Add(item.Symbol);
                        }
                    }
                    foreach (var item in this.FutureHolding.ToList())
                    {
                        if (!symbols.Contains(item.Symbol))
                        {
                            symbols.Add(item.Symbol);
                        }
                    }
                    // No subscribe call is made when both collections are empty.
                    if (symbols.Count > 0)
                        Proxy.SubscribeAsync(symbols);
                }
                else
                    Proxy.UnSubscribeAll();
                // The flag is updated only after the proxy call, so AddSubscribe and
                // RemoveSubscribe still see the old state during that call.
                this.isPause = value;
            }
        }
        #region ==============行情==============
        /// <summary>
        /// Subscriptions request only the KnockPrice, TrendData and TotalKnockQty fields.
        /// </summary>
        private SubscribeProxy Proxy = new SubscribeProxy(new[] { SymbolField.KnockPrice, SymbolField.TrendData, SymbolField.TotalKnockQty }); // 订阅      

        /// <summary>
        /// Does nothing for a null list or while paused; in the paused case, resuming later
        /// resubscribes the full current set.
        /// </summary>
        private void AddSubscribe(ICollection<SymbolBase> symbols)
        {
            if (symbols == null)
                return;

            if (this.IsPause)
                return;

            this.Proxy.SubscribeAsync(symbols);
        }

        /// <summary>
        /// Skipped while paused, because UnSubscribeAll has already dropped every symbol.
        /// </summary>
        private void RemoveSubscribe(ICollection<SymbolBase> symbols)
        {
            if (symbols == null)
                return;

            if (this.IsPause)
                return;

            this.Proxy.UnSubscribe(symbols); // 取消订阅
        }
        #endregion

        /// <summary>
        /// The guard makes repeated calls harmless: only the first call, while the proxy is live,
        /// disposes the proxy and every holding item on both sides.
        /// </summary>
        public void Dispose()
        {
            if (this.Proxy != null && !this.Proxy.IsDisposed)
            {
                this.Proxy.Dispose();
                this.Proxy = null;

                foreach (var item in this.StockHolding)
                    item.Dispose();

                foreach (var item in this.FutureHolding)
                    item.Dispose();
            }
        }

        List<FSArbStockHolding> sOldlist = new List<FSArbStockHolding>();
        List<FSArbFutureHolding> fOldList = new List<FSArbFutureHolding>();
    }
}
