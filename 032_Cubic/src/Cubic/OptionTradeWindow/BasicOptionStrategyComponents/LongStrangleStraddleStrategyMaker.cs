/*
 * Builds long strangle and long straddle candidates from the options given to SetInfo, and keeps
 * only those that show a profit at the Support or Pressure price. SetInfo collects the distinct
 * strikes into AllPrice and takes Support and Pressure from the strikes on either side of the
 * underlying's close, then calls OnStrategyTypeChanged. GetStrategyPackage builds only the kind
 * named by SelectedStrategyType and narrows the strike list to the two bounds when they are valid.
 * RefreshStrategyMonitorText counts both kinds at once for a summary text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    public class LongStrangleStraddleStrategyMaker : StrategyMakerBase
    {
        #region 属性

        /// <summary>
        /// 压力线 Pressure
        /// </summary>
        private double? pressure = null;
        /// <summary>
        /// 压力线
        /// </summary>
        public double? Pressure
        {
            get
            {
                return pressure;
            }
            set
            {
                // Assigning the value already held does nothing, so no change notification or
                // OnStrategyTypeChanged follows.
                if (pressure == value)
                {
                    return;
                }
                pressure = value;
                OnPropertyChanged("Pressure");
                // A null or non-positive value is still stored and announced, but it does not call
                // OnStrategyTypeChanged.
                if (pressure != null && pressure.Value > 0)
                {
                    OnStrategyTypeChanged();
                }
            }
        }
        /// <summary>
        /// 支撑线 Support
        /// </summary>
        private double? support = null;
        /// <summary>
        /// 支撑线
        /// </summary>
        public double? Support
        {
            get
            {
                return support;
            }
            set
            {
                // Same rules as Pressure: an equal value is ignored, and only a positive value
                // calls OnStrategyTypeChanged.
                if (support == value)
                {
                    return;
                }
                support = value;
                OnPropertyChanged("Support");
                if (support != null && support.Value > 0)
                {
                    OnStrategyTypeChanged();
                }
            }
        }
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public LongStrangleStraddleStrategyMaker()
            : base()
        {
            //
            SelectedStrategyType = BasicStrategyType.LongStrangle;
        }
        /// <summary>
        /// Returns null when no symbols have been set, and also when SelectedStrategyType is
        /// neither LongStrangle nor LongStraddle. RefreshSymbolNewPrice runs before any leg is
        /// read.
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
            if (SelectedStrategyType == BasicStrategyType.LongStrangle)
            {
                //  构建策略列表
                List<BasicStrategyBase> strategylist = new List<BasicStrategyBase>();
                //
                IEnumerable<CNOSymbol> calls = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_CALL);
                IEnumerable<CNOSymbol> puts = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_PUT);
                foreach (CNOSymbol put in puts)
                {
                    // Every put is paired with every call of the same expiry, so n puts and m calls
                    // cost up to n*m strategy builds.
                    foreach (CNOSymbol call in calls)
                    {
                        //
                        if (put.EndDate != call.EndDate || put.ExecPrice >= call.ExecPrice)
                        {
                            // A strangle needs a put and a call of the same expiry, with the put
                            // strike strictly below the call strike. For example, put 2.5 with
                            // call 2.7 passes, while put 2.7 with call 2.7 or 2.5 is skipped.
                            continue;
                        }
                        //
                        LongStrangle item = new LongStrangle(put, call);
                        // IsAnyProfit rejects everything while either bound is unset or zero, so
                        // in that case the list stays empty.
                        if (IsAnyProfit(item))
                        {
                            strategylist.Add(item);
                        }
                    }
                }
                //  获取行权价列表
                double? support1 = Support;
                double? resistance1 = Pressure;
                // The strike list is narrowed only when both bounds are non-null and non-zero and
                // Pressure is at least Support. For example, Support 2.5 with Pressure 2.7 goes to
                // GetPriceList, while Support 2.5 with Pressure 2.4 falls back to every strike in
                // AllPrice.
                List<double> pricelist = (Support != null && Support != 0 && resistance1 != null && resistance1 != 0 && resistance1 >= support1) ? LongStrangle.GetPriceList(
                    strategylist, AllPrice.ToList(), resistance1.Value, support1.Value) : AllPrice.ToList();
                //
                package = new StrategyPackage(strategylist, pricelist, LongStrangle.Image, LongStrangle.StrategyTypeName, LongStrangle.OperateName);
            }
            else if (SelectedStrategyType == BasicStrategyType.LongStraddle)
            {
                //  构建策略列表
                List<BasicStrategyBase> strategylist = new List<BasicStrategyBase>();
                //
                IEnumerable<CNOSymbol> calls = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_CALL);
                IEnumerable<CNOSymbol> puts = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_PUT);
                foreach (CNOSymbol put in puts)
                {
                    // A straddle pairs the put with a call of the same expiry and strike. If
                    // several calls match, only the first in Symbols order is used, and a put with
                    // no match is skipped.
                    CNOSymbol call = calls.FirstOrDefault(x => x.EndDate == put.EndDate && x.ExecPrice == put.ExecPrice);
                    if (call == null)
                    {
                        continue;
                    }
                    //
                    LongStraddle item = new LongStraddle(put, call);
                    if (IsAnyProfit(item))
                    {
                        strategylist.Add(item);
                    }
                }
                //  获取行权价列表
                double? support1 = Support;
                double? resistance1 = Pressure;
                List<double> pricelist = (Support != null && Support != 0 && resistance1 != null && resistance1 != 0 && resistance1 >= support1) ? LongStraddle.GetPriceList(
                    strategylist, AllPrice.ToList(), resistance1.Value, support1.Value) : AllPrice.ToList();
                //
                package = new StrategyPackage(strategylist, pricelist, LongStraddle.Image, LongStraddle.StrategyTypeName, LongStraddle.OperateName);
            }
            //
            return package;
        }
        /// <summary>
        /// Counts profitable strangles and straddles whatever SelectedStrategyType is, using the
        /// same pairing rules as GetStrategyPackage. For example, 3 strangles and 0 straddles give
        /// "3/0"; the text is empty only when both counts are zero.
        /// </summary>
        internal override void RefreshStrategyMonitorText()
        {
            int strangleCount = 0;
            int straddlesum = 0;
            //
            if (Symbols != null)
            {
                //  遍历全部期权金额
                IEnumerable<CNOSymbol> calls = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_CALL);
                IEnumerable<CNOSymbol> puts = Symbols.Where(x => x.OptionCPFlag == BasicConstants.OptionType_PUT);
                foreach (CNOSymbol put in puts)
                {
                    foreach (CNOSymbol call in calls)
                    {
                        //
                        if (put.EndDate != call.EndDate || put.ExecPrice >= call.ExecPrice)
                        {
                            continue;
                        }
                        //
                        LongStrangle strategybase = new LongStrangle(put, call);
                        if (IsAnyProfit(strategybase))
                        {
                            strangleCount++;
                        }
                    }
                }
                //
                foreach (CNOSymbol put in puts)
                {
                    CNOSymbol call = calls.FirstOrDefault(x => x.EndDate == put.EndDate && x.ExecPrice == put.ExecPrice);
                    if (call == null)
                    {
                        continue;
                    }
                    //
                    LongStraddle strategybase = new LongStraddle(put, call);
                    if (IsAnyProfit(strategybase))
                    {
                        straddlesum++;
                    }
                }

            }
            //
            StrategyMonitorText = (strangleCount > 0 || straddlesum > 0) ? string.Format("{0}/{1}", strangleCount, straddlesum) : string.Empty;
        }
        /// <summary>
        /// A strategy passes when it shows a profit at either bound, but only if both bounds are
        /// set and non-zero.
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
            else if (Support == null || Support == 0)
            {
                return false;
            }
            else
            {
                return strategybase.IsAnyProfit(Pressure.Value) || strategybase.IsAnyProfit(Support.Value);
            }
        }
        /// <summary>
        /// Rebuilds AllPrice as the distinct strikes of every symbol, calls and puts of all
        /// expiries together, in ascending order.
        /// </summary>
        internal override void SetInfo(List<CNOSymbol> symbols)
        {
            base.SetInfo(symbols);
            //
            AllPrice.Clear();
            CNOSymbol item = null;
            if (Symbols != null)
            {
                AllPrice.AddRange(Symbols.Select(x => x.ExecPrice).Distinct().OrderBy(x => x).ToList());
                item = Symbols.FirstOrDefault();
            }
            //
            if (AllPrice.Count > 0 && item != null && item.BasicStk != null)
            {
                // The strike nearest the first symbol's underlying close is the anchor. On a tie
                // the lower strike wins, because AllPrice is ascending and OrderBy is stable.
                double temp = AllPrice.OrderBy(x => Math.Abs(x - item.BasicStk.ClosePrice)).FirstOrDefault();
                int index = AllPrice.IndexOf(temp);
                // Support is the next strike below the anchor and Pressure the next above, each
                // falling back to the anchor at the ends of the list. For example, strikes 2.5,
                // 2.6, 2.7, 2.8 with close 2.63 give Support 2.5 and Pressure 2.7; close 2.45
                // gives Support 2.5 and Pressure 2.6.
                if (index == 0)
                {
                    // Writing the backing fields skips the setters, so OnStrategyTypeChanged is
                    // not raised once per bound. Notifications are sent by hand below, and a
                    // single call follows.
                    support = temp;
                }
                else
                {
                    support = AllPrice.LastOrDefault(x => x < temp);
                }
                //
                if (index == AllPrice.Count - 1)
                {
                    pressure = temp;
                }
                else
                {
                    pressure = AllPrice.FirstOrDefault(x => x > temp);
                }
                //
                OnPropertyChanged("Pressure");
                OnPropertyChanged("Support");
            }
            //
            if (pressure != null && pressure.Value > 0 && support != null && support.Value > 0)
            {
                // This also runs when no new bounds were computed, as long as the bounds kept from
                // before are both positive.
                OnStrategyTypeChanged();
            }
        }
    }
}
