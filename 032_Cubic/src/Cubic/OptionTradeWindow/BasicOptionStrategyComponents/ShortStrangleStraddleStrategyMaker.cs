/*
 * Builds short strangle or short straddle candidates from put/call pairs, as SelectedStrategyType
 * chooses, keeping only pairs that IsAnyProfit accepts at both the Pressure and Support levels.
 * SetInfo fills AllPrice with the distinct strikes in ascending order and places Support and
 * Pressure on the strikes either side of the one nearest the underlying's close.
 * GetStrategyPackage wraps the accepted pairs of the selected kind with AllPrice.
 * RefreshStrategyMonitorText counts both kinds regardless of the selection. Setting either level
 * to a positive value through its property raises OnStrategyTypeChanged.
 */
using System.Collections.Generic;
using Cubic.Quotation;
using System.Linq;
namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    public class ShortStrangleStraddleStrategyMaker : StrategyMakerBase
    {
        #region Properties

        /// <summary>
        ///     压力线
        /// </summary>
        private double? pressure;

        public double? Pressure
        {
            get { return pressure; }
            set
            {
                if (pressure == value)
                    return;
                pressure = value;
                OnPropertyChanged("Pressure");
                // Only a positive level raises OnStrategyTypeChanged; null, zero or negative
                // values just notify the view.
                if (pressure.HasValue && pressure.Value > 0)
                {
                    OnStrategyTypeChanged();
                }
            }
        }

        /// <summary>
        ///     支撑线
        /// </summary>
        private double? support;

        public double? Support
        {
            get { return support; }
            set
            {
                if (support == value)
                    return;
                support = value;
                OnPropertyChanged("Support");
                if (support.HasValue && support.Value > 0)
                {
                    OnStrategyTypeChanged();
                }
            }
        }

        #endregion

        public ShortStrangleStraddleStrategyMaker()
        {
            // Starts on ShortStrangle; GetStrategyPackage returns null for any type other than
            // ShortStrangle or ShortStraddle.
            SelectedStrategyType = BasicStrategyType.ShortStrangle;
        }





        /// <summary>
        ///     获取组合包
        /// </summary>
        /// <returns></returns>
        internal override StrategyPackage GetStrategyPackage()
        {
            if (Symbols == null)
                return null;
            RefreshSymbolNewPrice();
            StrategyPackage data = null;
            if (SelectedStrategyType == BasicStrategyType.ShortStrangle)
            {
                var list = new List<BasicStrategyBase>();
                // These are deferred queries, so the inner loop filters Symbols again for each
                // put.
                var calls = Symbols.Where(x => x.OptionCPFlag == 'C');
                var puts = Symbols.Where(x => x.OptionCPFlag == 'P');
                foreach (var put in puts)
                {
                    foreach (var call in calls)
                    {
                        // A strangle needs the same expiry and a put strike strictly below the
                        // call strike; equal strikes are left to the straddle branch. Puts 2.5 and
                        // 2.6 with calls 2.6 and 2.7 give the pairs (2.5, 2.6), (2.5, 2.7) and
                        // (2.6, 2.7).
                        if (put.EndDate != call.EndDate || put.ExecPrice >= call.ExecPrice) continue;
                        var strangle = new ShortStrangle(put, call);
                        if (IsAnyProfit(strangle))
                            list.Add(strangle);
                    }
                }
                // The price list is every strike, unfiltered by the two levels.
                var pweList = AllPrice.ToList();
                data = new StrategyPackage(list, pweList, ShortStrangle.Image,
                                                       ShortStrangle.StrategyTypeName, ShortStrangle.OperateName);
            }
            else if (SelectedStrategyType == BasicStrategyType.ShortStraddle)
            {
                var list = new List<BasicStrategyBase>();
                var calls = Symbols.Where(x => x.OptionCPFlag == 'C');
                var puts = Symbols.Where(x => x.OptionCPFlag == 'P');
                foreach (var put in puts)
                {
                    // Only the first call with the same expiry and strike is paired, so each put
                    // yields at most one straddle.
                    var call =
                        calls.FirstOrDefault(x => x.EndDate == put.EndDate && x.ExecPrice == put.ExecPrice
                            );
                    if (call == null)
                        continue;
                    var straddle = new ShortStraddle(put, call);
                    if (IsAnyProfit(straddle))
                        list.Add(straddle);
                }
                var pweList = AllPrice.ToList();
                data = new StrategyPackage(list, pweList, ShortStraddle.Image,
                                                       ShortStraddle.StrategyTypeName, ShortStraddle.OperateName);
            }

            return data;
        }
        internal override void RefreshStrategyMonitorText()
        {
            // Counts both kinds whatever the selected type; 3 strangles and no straddles show as
            // "3/0".
            int strangleCount = 0;
            int straddleCount = 0;
            if (Symbols != null)
            {
                var calls = Symbols.Where(x => x.OptionCPFlag == 'C');
                var puts = Symbols.Where(x => x.OptionCPFlag == 'P');
                foreach (var put in puts)
                {
                    foreach (var call in calls)
                    {
                        if (put.EndDate != call.EndDate || put.ExecPrice >= call.ExecPrice) continue;
                        var strangle = new ShortStrangle(put, call);
                        if (IsAnyProfit(strangle))
                            strangleCount++;
                    }
                }

                calls = Symbols.Where(x => x.OptionCPFlag == 'C');
                puts = Symbols.Where(x => x.OptionCPFlag == 'P');
                foreach (var put in puts)
                {
                    var call = calls.FirstOrDefault(x =>
                                                    x.EndDate == put.EndDate && x.ExecPrice == put.ExecPrice
                        );
                    if (call == null)
                        continue;
                    var straddle = new ShortStraddle(put, call);
                    if (IsAnyProfit(straddle))
                        straddleCount++;
                }
            }

            // An empty string is shown only when neither kind has a candidate.
            StrategyMonitorText = strangleCount > 0 || straddleCount > 0 ? string.Format("{0}/{1}", strangleCount, straddleCount) : string.Empty;
        }

        protected override bool IsAnyProfit(BasicStrategyBase strategybase)
        {
            if (strategybase == null)
                return false;
            // Both levels must be set and non-zero, and a candidate must profit at each of them.
            if (Pressure == null || Pressure == 0)
                return false;
            if (Support == null || Support == 0)
                return false;
            return strategybase.IsAnyProfit(Pressure.Value) && strategybase.IsAnyProfit(Support.Value);
        }
        internal override void SetInfo(List<CNOSymbol> symbols)
        {
            base.SetInfo(symbols);
            // Cleared first so that repeated SetInfo calls do not pile up strikes from earlier
            // symbol lists.
            AllPrice.Clear();
            CNOSymbol symbol = null;
            if (Symbols != null)
            {
                AllPrice.AddRange(Symbols.Select(x => x.ExecPrice).Distinct().OrderBy(x => x).ToList());
                symbol = Symbols.FirstOrDefault();
            }
            if (AllPrice.Count > 0 && symbol != null && symbol.BasicStk != null)
            {
                var temp = AllPrice.OrderBy(x => System.Math.Abs(x - symbol.BasicStk.ClosePrice)).FirstOrDefault();
                // Position of the nearest strike in the ascending list; it decides whether a
                // neighbour exists on each side.
                int size = AllPrice.IndexOf(temp);  
                // Support is the next lower strike and Pressure the next higher one, or the
                // nearest strike itself at either end. For strikes {2.5, 2.6, 2.7, 2.8}, a close
                // of 2.63 gives 2.5 and 2.7, and a close of 2.4 gives 2.5 and 2.6.
                if(size == 0)
                 { support  = temp; }
                else
                { support  = AllPrice.LastOrDefault(x => x < temp); }
                if(size == AllPrice.Count -1)
                { pressure  = temp; }
                else
                { pressure  = AllPrice.FirstOrDefault(x=>x>temp); }
                // The fields were written directly, past the setters, so the view is notified here
                // and OnStrategyTypeChanged runs at most once below.
                OnPropertyChanged("Pressure");
                OnPropertyChanged("Support");
            }
            // When no strike was found, the fields keep their earlier values, so this can still
            // fire.
            if (pressure.HasValue && pressure.Value > 0 && support.HasValue && support.Value > 0)
            {
                OnStrategyTypeChanged();
            }

        }


    }

}
