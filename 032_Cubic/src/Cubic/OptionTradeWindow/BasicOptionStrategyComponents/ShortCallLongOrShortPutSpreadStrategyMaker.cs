/*
 * Builds short call and strike-spread candidates from the options given to SetInfo, and keeps
 * those that show a profit at the single Pressure price. SetInfo collects the distinct strikes
 * into AllPrice and sets Pressure to the strike nearest the underlying's close, going through the
 * property so its change logic runs. GetStrategyPackage builds only the kind named by
 * SelectedStrategyType and narrows the strike list around Pressure. RefreshStrategyMonitorText
 * counts both kinds for a summary text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// 卖出Call,多空Put差策略制造器
    /// </summary>
    public class ShortCallLongOrShortPutSpreadStrategyMaker : StrategyMakerBase
    {
        #region 属性

        /// <summary>
        /// 行权价线
        /// </summary>
        private double? pressure = null;
        /// <summary>
        /// 行权价线
        /// </summary>
        public double? Pressure
        {
            get
            {
                return pressure;
            }
            set
            {
                // An equal value is ignored. A null or non-positive value is stored and announced
                // but does not call OnStrategyTypeChanged.
                if (pressure == value)
                {
                    return;
                }
                pressure = value;
                OnPropertyChanged("Pressure");
                if (pressure != null && pressure.Value > 0)
                {
                    OnStrategyTypeChanged();
                }
            }
        }

        #endregion
        #region 构造函数
        public ShortCallLongOrShortPutSpreadStrategyMaker()
            : base()
        {
            //
            SelectedStrategyType = BasicStrategyType.ShortCall;
        }

        #endregion
        /// <summary>
        /// Returns null when no symbols are set, or when SelectedStrategyType is neither ShortCall
        /// nor LongOrShortPutSpread. RefreshSymbolNewPrice runs before any strategy is built.
        /// </summary>
        internal override StrategyPackage GetStrategyPackage()
        {
            if (Symbols == null)
            {
                return null;
            }
            //
            RefreshSymbolNewPrice();
            //
            StrategyPackage package = null;
            //
            if (SelectedStrategyType == BasicStrategyType.ShortCall)
            {
                //  构建策略列表
                List<BasicStrategyBase> strategylist = new List<BasicStrategyBase>();
                //
                foreach (CNOSymbol call in Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_CALL))
                {
                    // Each call on its own makes one short call candidate; puts are not used in
                    // this branch.
                    ShortCall item = new ShortCall(call);
                    if (IsAnyProfit(item))
                    {
                        strategylist.Add(item);
                    }
                }
                //  获取行权价列表
                List<double> pricelist;
                if (Pressure != null && Pressure != 0)
                {
                    // Pressure is passed as both bounds of GetPriceList because this maker has
                    // only one price line. An unset or zero Pressure falls back to every strike.
                    pricelist = ShortCall.GetPriceList(strategylist, AllPrice.ToList(), Pressure.Value, Pressure.Value);
                }
                else
                {
                    pricelist = AllPrice.ToList();
                }
                //
                package = new StrategyPackage(strategylist, pricelist, ShortCall.Image, ShortCall.StrategyTypeName, ShortCall.OperateName);
            }
            else if (SelectedStrategyType == BasicStrategyType.LongOrShortPutSpread)
            {
                //  构建策略列表
                List<BasicStrategyBase> strategylist = new List<BasicStrategyBase>();
                //  卖出看涨期权多空Call差
                IEnumerable<CNOSymbol> calls = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_CALL);
                foreach (CNOSymbol symbol1 in calls)
                {
                    foreach (CNOSymbol symbol2 in calls)
                    {
                        // Each pair is taken once, with symbol1 at the lower strike and symbol2 at
                        // the strictly higher one. For example, calls at 2.5, 2.6 and 2.7 give
                        // 2.5/2.6, 2.5/2.7 and 2.6/2.7, and equal strikes are never paired.
                        // Pairing looks at strike only, so the two legs may have different EndDate
                        // values.
                        if (symbol2.ExecPrice <= symbol1.ExecPrice)
                        {
                            continue;
                        }
                        LongOrShortPutSpread item = new LongOrShortPutSpread(symbol1, symbol2);
                        //
                        if (IsAnyProfit(item))
                        {
                            strategylist.Add(item);
                        }
                    }
                }
                //  卖出看跌期权多空Put差
                IEnumerable<CNOSymbol> puts = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_PUT);
                // Puts are paired by the same rule and added as LongOrShortPutSpread items to the
                // same list, so the package holds call pairs and put pairs together.
                foreach (CNOSymbol symbol1 in puts)
                {
                    foreach (CNOSymbol symbol2 in puts)
                    {
                        if (symbol2.ExecPrice <= symbol1.ExecPrice)
                        {
                            continue;
                        }
                        LongOrShortPutSpread item = new LongOrShortPutSpread(symbol1, symbol2);
                        //
                        if (IsAnyProfit(item))
                        {
                            strategylist.Add(item);
                        }
                    }
                }
                //  获取行权价列表
                List<double> pricelist;
                if (Pressure != null && Pressure != 0)
                {
                    pricelist = LongOrShortPutSpread.GetPriceList(strategylist, AllPrice.ToList(), Pressure.Value, Pressure.Value);
                }
                else
                {
                    pricelist = AllPrice.ToList();
                }
                //
                package = new StrategyPackage(strategylist, pricelist, LongOrShortPutSpread.Image, LongOrShortPutSpread.StrategyTypeName, LongOrShortPutSpread.OperateName);
            }
            //
            return package;
        }
        /// <summary>
        /// Counts profitable short calls and spreads whatever SelectedStrategyType is, using the
        /// same selection as GetStrategyPackage. For example, 2 short calls and 5 spreads give
        /// "2/5"; the text is empty only when both counts are zero.
        /// </summary>
        internal override void RefreshStrategyMonitorText()
        {
            int sum = 0;
            int instersum = 0;
            //
            if (Symbols != null)
            {
                //  遍历全部期权金额
                foreach (CNOSymbol symbol in Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_CALL))
                {
                    //
                    ShortCall strategybase = new ShortCall(symbol);
                    if (IsAnyProfit(strategybase))
                    {
                        sum++;
                    }
                }
                //
                IEnumerable<CNOSymbol> calls = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_CALL);
                IEnumerable<CNOSymbol> puts = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_PUT);
                //  卖出看涨期权多空Call差
                foreach (CNOSymbol symbol1 in calls)
                {
                    foreach (CNOSymbol symbol2 in calls)
                    {
                        if (symbol2.ExecPrice <= symbol1.ExecPrice)
                        {
                            continue;
                        }
                        LongOrShortPutSpread strategybase = new LongOrShortPutSpread(symbol1, symbol2);
                        if (IsAnyProfit(strategybase))
                        {
                            // Call spreads and put spreads add to one shared count, the second
                            // number in the text.
                            instersum++;
                        }
                    }
                }
                //  卖出看跌期权多空Put差
                foreach (CNOSymbol symbol1 in puts)
                {
                    foreach (CNOSymbol symbol2 in puts)
                    {
                        if (symbol2.ExecPrice <= symbol1.ExecPrice)
                        {
                            continue;
                        }
                        LongOrShortPutSpread strategybase = new LongOrShortPutSpread(symbol1, symbol2);
                        if (IsAnyProfit(strategybase))
                        {
                            instersum++;
                        }
                    }
                }
            }
            //
            StrategyMonitorText = (sum > 0 || instersum > 0) ? string.Format("{0}/{1}", sum, instersum) : string.Empty;
        }
        /// <summary>
        /// Nothing passes without a non-zero Pressure. Otherwise the strategy is asked whether it
        /// shows a profit at that one price.
        /// </summary>
        protected override bool IsAnyProfit(BasicStrategyBase strategybase)
        {
            if (strategybase == null)
            {
                return false;
            }
            if (Pressure == null || Pressure == 0)
            {
                return false;
            }
            return strategybase.IsAnyProfit(Pressure.Value);
        }
        /// <summary>
        /// Rebuilds AllPrice as the distinct strikes of every symbol, in ascending order.
        /// </summary>
        internal override void SetInfo(List<CNOSymbol> symbols)
        {
            //
            base.SetInfo(symbols);
            //
            AllPrice.Clear();
            CNOSymbol item = null;
            // When Symbols is null, AllPrice stays empty and Pressure keeps its earlier value, yet
            // the Pressure notification below is still raised.
            if (Symbols != null)
            {
                AllPrice.AddRange(Symbols.Select(x => x.ExecPrice).Distinct().OrderBy(x => x).ToList());
                item = Symbols.FirstOrDefault();
            }
            //
            if (AllPrice.Count > 0 && item != null && item.BasicStk != null)
            {
                // Going through the setter means OnStrategyTypeChanged runs only when the nearest
                // strike differs from the current Pressure and is positive. For example, strikes
                // 2.5, 2.6, 2.7 with close 2.63 give 2.6; a tie goes to the lower strike because
                // OrderBy is stable.
                Pressure = AllPrice.OrderBy(x => Math.Abs(x - item.BasicStk.ClosePrice)).FirstOrDefault();
            }
            //
            OnPropertyChanged("Pressure");
        }
    }
}
