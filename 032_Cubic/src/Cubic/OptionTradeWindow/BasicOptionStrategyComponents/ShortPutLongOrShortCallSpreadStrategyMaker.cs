/*
 * Builds the candidate trades for two option strategies, a short put and a vertical spread, from
 * the symbols handed to SetInfo, and counts them for the selector button. SetInfo fills AllPrice
 * with the sorted distinct strikes and seeds Support with the strike nearest the underlying close
 * price. A candidate is kept only if its IsAnyProfit holds at Support, so with Support null or
 * zero no candidate passes. GetStrategyPackage packs the kept items with a price list for the
 * selected strategy, while RefreshStrategyMonitorText counts both strategies whatever is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    public class ShortPutLongOrShortCallSpreadStrategyMaker : StrategyMakerBase
    {
        /// <summary>
        /// Backing field. SetInfo writes it directly, so seeding it there does not trigger the
        /// rebuild that the setter causes.
        /// </summary>
        private double? support;

        public double? Support
        {
            get { return support; }
            set
            {
                // Equal values return early, so no event fires.
                if (support == value)
                {
                    return;
                }
                support = value;
                OnPropertyChanged("Support");
                // Only a positive value triggers OnStrategyTypeChanged, so clearing Support to
                // null or zero updates bindings but starts no rebuild.
                if (support.HasValue && support.Value > 0)
                {
                    OnStrategyTypeChanged();
                }
            }
        }

        public ShortPutLongOrShortCallSpreadStrategyMaker()
            : base()
        {
            // New instances start on the short put branch of GetStrategyPackage.
            SelectedStrategyType = BasicStrategyType.ShortPut;
        }

        internal override StrategyPackage GetStrategyPackage()
        {
            if (this.Symbols == null)
            {
                return null;
            }

            // Called before any candidate is built, so whatever it updates on the symbols is in
            // place for IsAnyProfit.
            RefreshSymbolNewPrice();

            // Stays null for any strategy type other than the two handled below.
            StrategyPackage resulttemp = null;

            if (SelectedStrategyType == BasicStrategyType.ShortPut)
            {
                var basicstrategy = new List<BasicStrategyBase>();

                // One short put candidate per put symbol (flag 'P'); call symbols play no part in
                // this branch.
                foreach (var o in this.Symbols.Where(x => x.OptionCPFlag == 'P'))
                {
                    var optionoperate = new ShortPut(o);
                    if (IsAnyProfit(optionoperate))
                    {
                        basicstrategy.Add(optionoperate);
                    }
                }

                // Without a support level the full strike ladder is used; otherwise
                // ShortPut.GetPriceList receives the support as both of its bounds.
                var theprices = Support == null || Support == 0
                                    ? this.AllPrice.ToList()
                                    : ShortPut.GetPriceList(basicstrategy, this.AllPrice.ToList(), Support.Value,
                                                            Support.Value);
                resulttemp = new StrategyPackage(basicstrategy, theprices, ShortPut.Image,
                                                 ShortPut.StrategyTypeName, ShortPut.OperateName);
            }
            else if (SelectedStrategyType == BasicStrategyType.LongOrShortCallSpread)
            {
                var basicstrategy = new List<BasicStrategyBase>();

                var callsymbols = this.Symbols.Where(x => x.OptionCPFlag == 'C');
                var putsymbols = this.Symbols.Where(x => x.OptionCPFlag == 'P');

                // Each strike is paired with every strictly higher strike, so each pair of
                // distinct strikes is built once and equal strikes are skipped. For example, call
                // strikes 10, 11 and 12 give (10,11), (10,12) and (11,12). The Where queries are
                // re-run on every pass of these loops.
                foreach (var o in callsymbols)
                {
                    foreach (var p in callsymbols)
                    {
                        if (p.ExecPrice > o.ExecPrice)
                        {
                            var optionoperate = new LongOrShortCallSpread(o, p);
                            if (IsAnyProfit(optionoperate))
                            {
                                basicstrategy.Add(optionoperate);
                            }
                        }
                    }
                }
                // The same pairing runs over the put symbols, and those pairs go into the same
                // spread list.
                foreach (var o in putsymbols)
                {
                    foreach (var p in putsymbols)
                    {
                        if (p.ExecPrice > o.ExecPrice)
                        {
                            var optionoperate = new LongOrShortCallSpread(o, p);
                            if (IsAnyProfit(optionoperate))
                            {
                                basicstrategy.Add(optionoperate);
                            }
                        }
                    }
                }
                var theprices = Support == null || Support == 0
                                    ? this.AllPrice.ToList()
                                    : LongOrShortCallSpread.GetPriceList(basicstrategy, this.AllPrice.ToList(), Support.Value,
                                                                         Support.Value);
                resulttemp = new StrategyPackage(basicstrategy, theprices, LongOrShortCallSpread.Image,
                                                 LongOrShortCallSpread.StrategyTypeName, LongOrShortCallSpread.OperateName);
            }

            return resulttemp;
        }

        internal override void RefreshStrategyMonitorText()
        {
            // count2 counts short put candidates and count4 counts spread candidates, built
            // exactly as in GetStrategyPackage.
            int count2 = 0;
            int count4 = 0;

            if (null != this.Symbols)
            {
                foreach (var o in this.Symbols.Where(x => x.OptionCPFlag == 'P'))
                {
                    var o2 = new ShortPut(o);
                    if (IsAnyProfit(o2))
                    {
                        count2++;
                    }
                }
                var callsymbols = this.Symbols.Where(x => x.OptionCPFlag == 'C');
                var putsymbols = this.Symbols.Where(x => x.OptionCPFlag == 'P');
                foreach (var o in callsymbols )
                {
                    foreach (var p in callsymbols )
                    {
                        if (p.ExecPrice > o.ExecPrice)
                        {
                            var o2 = new LongOrShortCallSpread(o,p);
                            if (IsAnyProfit(o2))
                            {
                                count4++;
                            }
                        }
                    }
                }
                foreach (var o in putsymbols)
                {
                    foreach (var p in putsymbols)
                    {
                        if (p.ExecPrice > o.ExecPrice)
                        {
                            var o2 = new LongOrShortCallSpread(o, p);
                            if (IsAnyProfit(o2))
                            {
                                count4++;
                            }
                        }
                    }
                }
            }

            // The text joins the two counts with a slash, so 3 puts and 5 spreads give "3/5". When
            // both counts are zero the text is empty.
            StrategyMonitorText = (count2 > 0 || count4 > 0) ? (count2 + "/" + count4) : string.Empty;
        }

        protected override bool IsAnyProfit(BasicStrategyBase strategybase)
        {
            if (strategybase == null)
            {
                return false;
            }
            // With no support level nothing counts as profitable, which also empties the package
            // lists and the monitor counts.
            if (Support == null || Support == 0)
            {
                return false;
            }
            return strategybase.IsAnyProfit(Support.Value );
        }

        internal override void SetInfo(List<CNOSymbol> symbols)
        {
            base.SetInfo(symbols);

            this.AllPrice.Clear();

            CNOSymbol firstsymbol = null;
            if (this.Symbols != null)
            {
                // Strikes are deduplicated and sorted ascending, so 11, 9, 10, 10 become 9, 10,
                // 11.
                this.AllPrice.AddRange(
                    this.Symbols.Select(x => x.ExecPrice).Distinct().Select(x => x).OrderBy(x => x).ToList());
                firstsymbol = this.Symbols.FirstOrDefault();
            }
            if (AllPrice.Count > 0 && firstsymbol != null && firstsymbol.BasicStk != null)
            {
                // Picks the strike closest to the first symbol's underlying close, so strikes 9,
                // 10, 11 with a close of 10.3 give 10. OrderBy is stable and AllPrice is
                // ascending, so on a tie (close 10.5) the lower strike 10 wins. If this block is
                // skipped, Support keeps its earlier value.
                this.support = this.AllPrice.OrderBy(x => Math.Abs(x - firstsymbol.BasicStk.ClosePrice)).FirstOrDefault();
            }

            // Raised unconditionally because the field was set without going through the setter.
            OnPropertyChanged("Support");
        }
    }
}
