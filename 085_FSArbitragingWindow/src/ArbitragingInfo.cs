/*
 * Computes and publishes live figures for one stock-basket versus futures arbitrage pair, and
 * counts the matching arbitrage records. The constructor subscribes to quote events of the future,
 * the basket and its target index, and each knock-price change reruns the calculations in a fixed
 * order. CalculateAnnualIncomeRate reads values set by CalculateComOpenYield, so that order
 * matters. The records list is shared with the OrderManager instance, and its changes drive the
 * counters. A reminder flag is compared against thresholds from global arbitrage settings and may
 * play a configured sound.
 */
using Cubic.CombinQuotationWindow.Models;
using System;
using System.Linq;
using Cubic.Quotation;
using System.ComponentModel;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using System.Collections.ObjectModel;

namespace FSArbitragingWindow
{
    /// <summary>
    /// 股指套利计算基础类
    /// </summary>
    public class ArbitragingInfo : NotifyObjectBase
    {
        //组合symbol
        private Combo comboSymbol;
        //期货symbol
        private SymbolBase futureSymbol;
        //组合开仓收益
        private double comOpenYield;
        //差价
        private double spread;
        //年化收益率
        private double yearRate;
        //成交数量
        private int openArbitragingCount;
        /// <summary>
        /// The four counters are written only by CalculateArbitragingCount, and each assignment
        /// raises PropertyChanged.
        /// </summary>
        private int openUnCompleteCount;
        private int closeArbitragingCount;
        private int closeUnCompleteCount;
        /// <summary>
        /// The expected amounts below are recalculated from quotes on every knock-price update.
        /// Between updates they keep their last values.
        /// </summary>
        private double expectedCost;
        private double expectedTotalFee;
        private double expectedIncome;
        private double expectedAnnualIncomeRate;
        private double expectedOpenAmt;//期货预期开仓所需保证金
        private double expectedBuyAmt;//股票所需开仓金额
        private double expectedReplaceCash;
        private double expectedStkBuyFee;
        private double expectedFutureOpenFee;
        /// <summary>
        /// Refers to the same collection instance held by the OrderManager instance, so it is
        /// shared rather than owned.
        /// </summary>
        private ObservableCollection<FSArbitraging> arbitragingList;
        /// <summary>
        /// Holds '\0' when no threshold is crossed, otherwise 'U' or 'D' as set by UpdateFlag.
        /// </summary>
        private char remindFlag;
        private bool arbitragingFlag;

        /// <summary>
        /// Either argument may be null, and the related subscriptions and calculations are then
        /// skipped. ComboSymbol is not null-checked for its Symbol and TargetIndexSymbol here,
        /// although Dispose checks them.
        /// </summary>
        public ArbitragingInfo(Combo cb, SymbolBase symbol)
        {
            this.FutureSymbol = symbol;
            this.ComboSymbol = cb;
            if (this.FutureSymbol != null)
            {
                // Quotes are requested before handlers are attached. Values that are already
                // present are picked up by the direct calculation calls below.
                this.FutureSymbol.GetQuotation();
                this.FutureSymbol.Init += new EventHandler<UpdateEventArgs>(symbol_Update);
                this.FutureSymbol.Update += new EventHandler<UpdateEventArgs>(symbol_Update);
            }
            if (this.ComboSymbol != null)
            {
                this.ComboSymbol.Symbol.GetQuotation();
                this.ComboSymbol.Symbol.Init += new EventHandler<UpdateEventArgs>(symbol_Update);
                this.ComboSymbol.Symbol.Update += new EventHandler<UpdateEventArgs>(symbol_Update);

                this.ComboSymbol.TargetIndexSymbol.GetQuotation();
                this.ComboSymbol.TargetIndexSymbol.Init += new EventHandler<UpdateEventArgs>(symbol_Update);
                this.ComboSymbol.TargetIndexSymbol.Update += new EventHandler<UpdateEventArgs>(symbol_Update);
            }
            //开仓年化收益率
            this.CalculateComOpenYield   ();
            this.CalculateSpread         ();
            this.CalculateAnnualIncomeRate();
            this.CalculateBuyAmt         ();
            this.CalculateReplaceCash    ();

            // Passing null to GetInstance presumes an instance already exists or can be created
            // without arguments.
            OrderManager TradeManagerInstance    = OrderManager.GetInstance(null);

            // When the manager has no records, both it and this object are pointed at
            // DataManager.ArbitragingList, so the two share one collection.
            if (TradeManagerInstance.ArbitragingList == null || TradeManagerInstance.ArbitragingList.Count == 0)
            {
                this.ArbitragingList = TradeManagerInstance.ArbitragingList = DataManager.ArbitragingList;
            }
            else
            {
                this.ArbitragingList = TradeManagerInstance.ArbitragingList;
            }
            if (this.ArbitragingList != null)
            {
                // A handler is attached to each existing record so that a status change recounts.
                // Records added later are hooked in ArbitragingList_CollectionChanged.
                foreach (var item in this.ArbitragingList)
                {
                    item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
                }

                this.ArbitragingList.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ArbitragingList_CollectionChanged);
                          
            }
            // Counts are computed once here and afterwards only on record or collection events.
            this.CalculateArbitragingCount();

            if (GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade != null)
            {
                GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.PropertyChanged += new PropertyChangedEventHandler(ArbitragingTrade_PropertyChanged);
            }

            // Passing true can play a sound at construction if a threshold is already crossed.
            this.UpdateFlag(true);
        }

        /// <summary>
        /// A settings change re-evaluates the flag without sound, so editing thresholds does not
        /// trigger an alert.
        /// </summary>
        void ArbitragingTrade_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateFlag(false);
        }
        /// <summary>
        /// 更新报警标志
        /// </summary>
        private void UpdateFlag(bool isPlaySound)
        {
            this.RemindFlag = '\0';
            var trade = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade;
            if (trade != null)
            {
                // This branch compares the future's and index's knock prices directly, whereas the
                // 'S' branches use Spread, which is built from GetLastPrice.
                if (trade.OpenFlag == 'M' && this.FutureSymbol != null && this.ComboSymbol != null && this.ComboSymbol.TargetIndexSymbol != null &&
                (this.FutureSymbol.KnockPrice - this.ComboSymbol.TargetIndexSymbol.KnockPrice > trade.OpenValue))
                {
                    this.RemindFlag = 'U';
                }
                if (trade.OpenFlag == 'S' && this.Spread > trade.OpenValue)
                {
                    this.RemindFlag = 'U';
                }
                // ExpectedAnnualIncomeRate is a fraction, so it is scaled by 100 before
                // comparison. A rate of 0.0365 is compared as 3.65 against OpenValue.
                if (trade.OpenFlag == 'Y' && this.ExpectedAnnualIncomeRate * 100 > trade.OpenValue)
                {
                    this.RemindFlag = 'U';
                }
                if (trade.CloseFlag == 'M' && this.FutureSymbol != null && this.ComboSymbol != null && this.ComboSymbol.TargetIndexSymbol != null &&
                (this.FutureSymbol.KnockPrice - this.ComboSymbol.TargetIndexSymbol.KnockPrice < trade.CloseValue))
                {
                    this.RemindFlag = 'D';
                }
                if (trade.CloseFlag == 'S' && this.Spread < trade.CloseValue)
                {
                    this.RemindFlag = 'D';
                }
            }

            if (isPlaySound)
            {
                this.PlaySound();
            }
        }
        /// <summary>
        /// 播放提醒音
        /// </summary>
        private void PlaySound()
        {
            var trade = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade;
            if (trade != null)
            {
                // Any exception from building or playing the player, such as an unreadable file,
                // is logged and swallowed, so a bad audio path never interrupts the quote update
                // that triggered it.
                try
                {
                    if (this.RemindFlag == 'U' && trade.OrderAudio.OpenOrderAudio.IsEnabled && !string.IsNullOrWhiteSpace(trade.OrderAudio.OpenOrderAudio.AudioPath))
                    {
                        System.Media.SoundPlayer player = new System.Media.SoundPlayer(trade.OrderAudio.OpenOrderAudio.AudioPath);
                        player.Play();
                    }
                    else if (this.RemindFlag == 'D' && trade.OrderAudio.CloseOrderAudio.IsEnabled && !string.IsNullOrWhiteSpace(trade.OrderAudio.CloseOrderAudio.AudioPath))
                    {
                        System.Media.SoundPlayer player = new System.Media.SoundPlayer(trade.OrderAudio.CloseOrderAudio.AudioPath);
                        player.Play();
                    }

                }
                catch (Exception err)
                {
                    LogHelper.LogErrMsg("播放开平仓机会提醒音异常,{0}", err.ToString());
                }
            }
        }
        /// <summary>
        /// Only ArbitrageStatus changes recount, because the counters filter on that property.
        /// Other property changes are ignored.
        /// </summary>
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ArbitrageStatus")
            {
                this.CalculateArbitragingCount();
            }
        }
        /// <summary>
        /// Handlers are attached only for Add actions. A recount runs for every action, including
        /// remove, replace and reset.
        /// </summary>
        void ArbitragingList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems == null)
                {
                    return;
                }
                foreach (var item in e.NewItems)
                {
                    // The is-check skips non-FSArbitraging entries. The null check is redundant
                    // with it but harmless.
                    if (item != null && item is FSArbitraging)
                    {
                        (item as FSArbitraging).PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);

                    }
                }
            }
            this.CalculateArbitragingCount();

        }
        /// <summary>
        /// Shared by Init and Update of all three symbols. Updates that do not touch KnockPrice are
        /// ignored to avoid recomputing on unrelated fields.
        /// </summary>
        void symbol_Update(object sender, UpdateEventArgs e)
        {
            if (e.UpdateFields.Contains(SymbolField.KnockPrice))
            {
                // ComOpenYield must precede CalculateAnnualIncomeRate, which reads ComOpenYield
                // and ExpectedFutureOpenFee.
                this.CalculateComOpenYield();
                this.CalculateSpread();
                this.CalculateBuyAmt();
                this.CalculateAnnualIncomeRate();
                this.CalculateReplaceCash();
                this.UpdateFlag(true);
            }
        }



        /// <summary>
        /// 计算组合开仓收益
        /// </summary>
        private void CalculateComOpenYield()
        {
            if (this.ComboSymbol != null && this.FutureSymbol != null && this.ComboSymbol.Symbol != null)
            {

                // ExDouble accumulators are cast back to double when assigned to the properties
                // below.
                ExDouble stkOpenAmt = 0;
                ExDouble stkCloseAmt = 0;
                foreach (var item in this.ComboSymbol.Items)
                {
                    if (item.Symbol != null)
                    {
                        stkOpenAmt += Cubic.Trade.OrderPrice.GetStrategyPrice(item.Symbol, "AT", 'B', item.ExecuteQty, 0).Item2 * StockTradingFee.GetCustTradingFee(item.Symbol.ExchID, item.Symbol.Type, item.Symbol.TradeType, 'B').CommisionRate;
                        stkCloseAmt += Cubic.Trade.OrderPrice.GetStrategyPrice(item.Symbol, "AT", 'S', item.ExecuteQty, 0).Item2 * StockTradingFee.GetCustTradingFee(item.Symbol.ExchID, item.Symbol.Type, item.Symbol.TradeType, 'S').CommisionRate;
                    }
                }
                // The future's open leg is priced on side 'S' and its close leg on side 'B', the
                // reverse of the stock side.
                ExDouble futOpenAmt = Cubic.Trade.OrderPrice.GetStrategyPrice(this.FutureSymbol, "AT", 'S', this.FutureSymbol.ContractTimes, 0).Item1
                    * this.FutureSymbol.ContractTimes * FutureTradingFee.GetCustCommision(this.FutureSymbol.Code, this.FutureSymbol.ExchID, this.FutureSymbol.ProductID, this.FutureSymbol.ContractSerialNo, "SPEC").OpenCloseRate;
                ExDouble futCloseAmt = Cubic.Trade.OrderPrice.GetStrategyPrice(this.FutureSymbol, "AT", 'B', this.FutureSymbol.ContractTimes, 0).Item1
                    * this.FutureSymbol.ContractTimes * FutureTradingFee.GetCustCommision(this.FutureSymbol.Code, this.FutureSymbol.ExchID, this.FutureSymbol.ProductID, this.FutureSymbol.ContractSerialNo, "SPEC").OpenCloseRate;

                // Only the opening fees are kept separately, because CalculateAnnualIncomeRate
                // adds the future opening fee into ExpectedCost.
                this.ExpectedStkBuyFee = (double)stkOpenAmt;
                this.ExpectedFutureOpenFee = (double)futOpenAmt;

                this.ExpectedTotalFee = (double)(stkOpenAmt + stkCloseAmt + futOpenAmt + futCloseAmt);
                this.ComOpenYield = Math.Round((this.FutureSymbol.GetLastPrice() - this.ComboSymbol.Symbol.GetLastPrice())
                                                  * this.ComboSymbol.ContractTimes / this.FutureSymbol.ContractTimes - this.ComboSymbol.BImpact
                                                  - ExpectedTotalFee / this.ComboSymbol.ContractTimes * (ComboSymbol.Symbol.ContractTimes / (double)this.FutureSymbol.ContractTimes), 2);
            }
        }


        /// <summary>
        /// 替代现金
        /// </summary>
        private void CalculateReplaceCash()
        {
            if (this.ComboSymbol != null && this.ComboSymbol.Items.Count > 0)
            {
                double replaceCash = 0;
                foreach (var item in this.ComboSymbol.Items)
                {
                    if (item.Symbol != null && item.Symbol.Status == SymbolStatus.Suspension)
                    {
                        replaceCash += item.ExecuteQty * item.Symbol.ClosePrice;
                    }
                }
                this.ExpectedReplaceCash = replaceCash;
            }
        }
        /// <summary>
        /// 计算差价
        /// </summary>
        private void CalculateSpread()
        {
            // The spread is updated only when both last prices are positive. Otherwise the
            // previous Spread stays, which also keeps the 'S' reminder checks on the old value.
            if (this.FutureSymbol != null && this.ComboSymbol != null && this.ComboSymbol.Symbol != null
                && this.FutureSymbol.GetLastPrice() > 0 && this.ComboSymbol.Symbol.GetLastPrice() > 0)
            {
                this.Spread = this.FutureSymbol.GetLastPrice() - this.ComboSymbol.Symbol.GetLastPrice();
            }
        }
         /// <summary>
        /// 计算年化收益率
        /// </summary>
        private void CalculateAnnualIncomeRate()
        {
            if (this.ComboSymbol != null && this.FutureSymbol != null && this.ComboSymbol.Symbol != null)
            {
                ExDouble stkOpenAmt = 0;
                foreach (var item in this.ComboSymbol.Items)
                {
                    if (item.Symbol != null)
                    {
                        stkOpenAmt += Cubic.Trade.OrderPrice.GetStrategyPrice(item.Symbol, "AT", 'B', item.ExecuteQty, 0).Item2 * StockTradingFee.GetCustTradingFee(item.Symbol.ExchID, item.Symbol.Type, item.Symbol.TradeType, 'B').CommisionRate;
                    }
                }
                // Same pricing as the future open leg in CalculateComOpenYield, but multiplied by
                // the margin rate, so the result is a margin amount and is stored as
                // ExpectedOpenAmt.
                ExDouble futOpenAmt = Cubic.Trade.OrderPrice.GetStrategyPrice(this.FutureSymbol, "AT", 'S', this.FutureSymbol.ContractTimes, 0).Item1
                            * this.FutureSymbol.ContractTimes * FutureTradingFee.GetCustMargin(this.FutureSymbol.Code, this.FutureSymbol.ExchID, this.FutureSymbol.ProductID, this.FutureSymbol.ContractSerialNo,"SPEC").MarginRate;
                ExpectedOpenAmt = (double)futOpenAmt;
                // Today is taken as midnight by reparsing the short date string, so the difference
                // counts whole days to EndDate. Days truncates any time part of EndDate.
                TimeSpan dateAmount = Convert.ToDateTime(this.futureSymbol.EndDate) - DateTime.Parse(System.DateTime.Now.ToShortDateString());
                if (this.ComboSymbol.Symbol.SellAutoCostPrice > 0)
                {
                    this.ExpectedCost = this.ComboSymbol.Symbol.SellAutoCostPrice * this.ComboSymbol.ContractTimes + this.ExpectedFutureOpenFee +
                        this.ExpectedOpenAmt + stkOpenAmt;
                }
                else
                {                  
                    this.ExpectedCost = this.ComboSymbol.Symbol.GetLastPrice() * this.ComboSymbol.ContractTimes + this.ExpectedFutureOpenFee +
                        this.ExpectedOpenAmt + stkOpenAmt;
                }
                this.ExpectedIncome = this.ComOpenYield * this.FutureSymbol.ContractTimes;
                // On or after EndDate the rate is forced to 0 instead of dividing by zero or a
                // negative day count.
                if (dateAmount.Days > 0)
                {
                    this.ExpectedAnnualIncomeRate = Math.Round((double)ExpectedIncome / ExpectedCost * 365 / dateAmount.Days, 4);

                }
                else
                {
                    this.ExpectedAnnualIncomeRate = 0;
                }
            }
        }
        /// <summary>
        /// 预期股票买金额
        /// </summary>
        private void CalculateBuyAmt()
        {
            // Unlike CalculateAnnualIncomeRate, this uses SellAutoCostPrice without a fallback, so
            // a zero cost price yields 0.
            if (this.ComboSymbol != null && this.ComboSymbol.Symbol != null)
            {
                ExpectedBuyAmt = this.ComboSymbol.Symbol.SellAutoCostPrice * this.ComboSymbol.ContractTimes;
            }
        }
        /// <summary>
        /// 计算当前篮子的套利笔数等信
        /// </summary>
        private void CalculateArbitragingCount()
        {
            if (this.ComboSymbol != null && this.FutureSymbol != null && this.ComboSymbol.Symbol != null)
            {
                // An empty or null list zeroes all four counters. Missing symbols leave them
                // unchanged.
                if (this.ArbitragingList != null && this.ArbitragingList.Count > 0)
                {
                    this.OpenArbitragingCount = ArbitragingList.Count(p =>
                    {
                        return p.CreateTime.Value.ToShortDateString() == System.DateTime.Now.ToShortDateString()
                        && p.BasketId == this.ComboSymbol.Symbol.ServerCode.Substring(1) && p.FutureStkId == this.FutureSymbol.Code;
                    });
                    // Counts today's matching records whose ArbitrageStatus is not 1.
                    this.OpenUnCompleteCount = ArbitragingList.Count(p =>
                    {
                        return p.CreateTime.Value.ToShortDateString() == System.DateTime.Now.ToShortDateString()
                        && p.BasketId == this.ComboSymbol.Symbol.ServerCode.Substring(1) && p.FutureStkId == this.FutureSymbol.Code && p.ArbitrageStatus != 1;
                    });
                    // Requires ArbitrageStatus of at least 4 and at least one of the four leg
                    // statuses to be non-negative.
                    this.CloseArbitragingCount = ArbitragingList.Count(p =>
                    {
                        return p.BasketId == this.ComboSymbol.Symbol.ServerCode.Substring(1)
                        && p.FutureStkId == this.FutureSymbol.Code && p.ArbitrageStatus >= 4 && (p.StkBuyStatus >= 0 || p.FutOpenStatus >= 0 || p.StkSellStatus >= 0 || p.FutCloseStatus >= 0);
                    });
                    this.CloseUnCompleteCount = ArbitragingList.Count(p =>
                    {
                        return p.BasketId == this.ComboSymbol.Symbol.ServerCode.Substring(1)
                        && p.FutureStkId == this.FutureSymbol.Code && p.ArbitrageStatus == 4;
                    });
                }
                else
                {
                    this.OpenArbitragingCount    = 0;
                    this.OpenUnCompleteCount     = 0;
                    this.CloseArbitragingCount   = 0;
                    this.CloseUnCompleteCount    = 0;
                }

            }
        }
        
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            if (this.ArbitragingList != null)
            {
                // Every record currently in the list is detached, including records added after
                // construction, which were hooked on Add.
                foreach (var item in this.ArbitragingList)
                {
                    item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
                }

                this.ArbitragingList.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ArbitragingList_CollectionChanged);

            }
            if (GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade != null)
            {
                GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.PropertyChanged -= new PropertyChangedEventHandler(ArbitragingTrade_PropertyChanged);
            }
            if (this.FutureSymbol != null)
            {
                this.FutureSymbol.Init -= new EventHandler<Cubic.Quotation.UpdateEventArgs>(symbol_Update);
                this.FutureSymbol.Update -= new EventHandler<Cubic.Quotation.UpdateEventArgs>(symbol_Update);
            }
            if (this.ComboSymbol != null)
            {
                if (this.ComboSymbol.Symbol != null)
                {
                    this.ComboSymbol.Symbol.Init -= new EventHandler<Cubic.Quotation.UpdateEventArgs>(symbol_Update);
                    this.ComboSymbol.Symbol.Update -= new EventHandler<Cubic.Quotation.UpdateEventArgs>(symbol_Update);
                }
                if (this.ComboSymbol.TargetIndexSymbol != null)
                {
                    this.ComboSymbol.TargetIndexSymbol.Init -= new EventHandler<Cubic.Quotation.UpdateEventArgs>(symbol_Update);
                    this.ComboSymbol.TargetIndexSymbol.Update -= new EventHandler<Cubic.Quotation.UpdateEventArgs>(symbol_Update);
                }
            }
            if (this.ComboSymbol != null && this.ComboSymbol.Items != null)
            {
                // Items belong to the Combo passed to the constructor, so that Combo cannot be
                // used for further calculation after this call.
                foreach (var item in this.ComboSymbol.Items)
                {
                    item.Dispose();
                }
            }

            // Setting these raises PropertyChanged with null values for any bound view.
            this.FutureSymbol = null;
            this.ComboSymbol = null;

        }
        #region 属性
        /// <summary>
        /// 组合
        /// </summary>
        public Combo ComboSymbol
        {
            get { return comboSymbol; }
            set 
            { 
                // Every setter in this region raises PropertyChanged even when the value is
                // unchanged.
                comboSymbol = value;
                this.OnPropertyChanged(() => this.ComboSymbol);
            }
        }
        /// <summary>
        /// 期货symbol
        /// </summary>
        public SymbolBase FutureSymbol
        {
            get { return futureSymbol; }
            set 
            { 
                futureSymbol = value;
                this.OnPropertyChanged(() => this.FutureSymbol);
            }
        }
        /// <summary>
        /// 组合开仓收益亮
        /// </summary>
        public double ComOpenYield
        {
            get { return comOpenYield; }
            set 
            { 
                comOpenYield = value;
                this.OnPropertyChanged(() => this.ComOpenYield);
            }
        }
        /// <summary>
        /// 差价
        /// </summary>
        public double Spread
        {
            get { return spread; }
            set
            {
                spread = value;
                this.OnPropertyChanged(() => this.Spread);
            }
        }
        /// <summary>
        /// 年化收益率
        /// </summary>
        public double YearRate
        {
            get { return yearRate; }
            // No code in this class assigns YearRate, so it keeps its default unless set from
            // outside.
            set
            {
                yearRate = value;
                this.OnPropertyChanged(() => this.YearRate);
            }
        }
        /// <summary>
        /// 开仓套利笔数
        /// </summary>
        public int OpenArbitragingCount
        {
            get { return openArbitragingCount; }
            set
            {
                openArbitragingCount = value;
                this.OnPropertyChanged(() => this.OpenArbitragingCount);
            }
        }
        /// <summary>
        /// 开仓未完成笔数
        /// </summary>
        public int OpenUnCompleteCount
        {
            get { return openUnCompleteCount; }
            set
            {
                openUnCompleteCount = value;
                this.OnPropertyChanged(() => this.OpenUnCompleteCount);
            }
        }
        /// <summary>
        /// 平仓套利笔数
        /// </summary>
        public int CloseArbitragingCount
        {
            get { return closeArbitragingCount; }
            set
            {
                closeArbitragingCount = value;
                this.OnPropertyChanged(() => this.CloseArbitragingCount);
            }
        }
        /// <summary>
        /// 平仓未完成笔数
        /// </summary>
        public int CloseUnCompleteCount
        {
            get { return closeUnCompleteCount; }
            set
            {
                closeUnCompleteCount = value;
                this.OnPropertyChanged(() => this.CloseUnCompleteCount);
            }
        }
        /// <summary>
        /// 持仓成本
        /// </summary>
        public double ExpectedCost
        {
            get { return expectedCost; }
            set
            {
                expectedCost = value;
                this.OnPropertyChanged(() => this.ExpectedCost);
            }
        }
        /// <summary>
        /// 预期费用
        /// </summary>
        public double ExpectedTotalFee
        {
            get { return expectedTotalFee; }
            set
            {
                expectedTotalFee = value;
                this.OnPropertyChanged(() => this.ExpectedTotalFee);
            }
        }
        /// <summary>
        /// 预期收入
        /// </summary>
        public double ExpectedIncome
        {
            get { return expectedIncome; }
            set
            {
                expectedIncome = value;
                this.OnPropertyChanged(() => this.ExpectedIncome);
            }
        }
        /// <summary>
        /// 预期年化收益率
        /// </summary>
        public double ExpectedAnnualIncomeRate
        {
            get { return expectedAnnualIncomeRate; }
            set
            {
                expectedAnnualIncomeRate = value;
                this.OnPropertyChanged(() => this.ExpectedAnnualIncomeRate);
            }
        }
        /// <summary>
        /// 期货预期所需开仓保证金
        /// </summary>
        public double ExpectedOpenAmt
        {
            get { return expectedOpenAmt; }
            set
            {
                expectedOpenAmt = value;
                this.OnPropertyChanged(() => this.ExpectedOpenAmt);
            }
        }
        /// <summary>
        /// 股票预期所需开仓金额
        /// </summary>
        public double ExpectedBuyAmt
        {
            get { return expectedBuyAmt; }
            set
            {
                expectedBuyAmt = value;
                this.OnPropertyChanged(() => this.ExpectedBuyAmt);
            }
        }
        /// <summary>
        /// 替代现金
        /// </summary>
        public double ExpectedReplaceCash
        {
            get { return expectedReplaceCash; }
            set
            {
                expectedReplaceCash = value;
                this.OnPropertyChanged(() => this.ExpectedReplaceCash);
            }
        }
        /// <summary>
        /// 股票费用
        /// </summary>
        public double ExpectedStkBuyFee
        {
            get { return expectedStkBuyFee; }
            set
            {
                expectedStkBuyFee = value;
                this.OnPropertyChanged(() => this.ExpectedStkBuyFee);
            }
        }
        /// <summary>
        /// 期货开仓费用
        /// </summary>
        public double ExpectedFutureOpenFee
        {
            get { return expectedFutureOpenFee; }
            set
            {
                expectedFutureOpenFee = value;
                this.OnPropertyChanged(() => this.ExpectedFutureOpenFee);
            }
        }
        /// <summary>
        /// 套利
        /// </summary>
        public ObservableCollection<FSArbitraging> ArbitragingList
        {
            get { return arbitragingList; }
            set
            {
                // Replacing the collection here does not move the item or CollectionChanged
                // handlers to the new instance.
                arbitragingList = value;
                this.OnPropertyChanged(() => this.ArbitragingList);
            }
        }
        /// <summary>
        /// 报警标志
        /// </summary>
        public char RemindFlag
        {
            get { return remindFlag; }
            set
            {
                // Written by UpdateFlag on every evaluation, so bindings are notified even when
                // the flag stays the same.
                remindFlag = value;
                this.OnPropertyChanged(() => this.RemindFlag);
            }
        }
        /// <summary>
        /// 过滤标志
        /// </summary>
        public bool ArbitragingFlag
        {
            get { return arbitragingFlag; }
            set
            {
                arbitragingFlag = value;
                // Unlike the other setters, this raises the notification by string name, so
                // renaming the property requires changing this literal.
                this.OnPropertyChanged("ArbitragingFlag");
            }
        }
        #endregion
    }



}
