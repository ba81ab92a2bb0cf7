/*
 * Builds a package of long put candidates from the loaded option symbols, keeping each put ('P')
 * that IsAnyProfit accepts at the target level held in Falling. SetInfo fills AllPrice with the
 * distinct strikes in ascending order and seeds Falling with the strike nearest the underlying's
 * close price. GetStrategyPackage and RefreshStrategyMonitorText then run the same filter: the
 * first returns the kept puts with a price list, and the second only shows their count.
 */
using System.Collections.Generic;
using Cubic.Quotation;
using System.Linq;
namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{

    public class LongPutStrategyMaker : StrategyMakerBase
    {
        #region Properties

        /// <summary>
        ///     期望下跌点位
        /// </summary>
        private double? falling;

        public double? Falling
        {
            get { return falling; }
            set
            {
                // Nullable comparison, so null to null or a repeated value returns without raising
                // any notification.
                if (falling == value)
                    return;
                falling = value;
                OnPropertyChanged("Falling");
                // Only a positive target raises OnStrategyTypeChanged; null, zero or negative
                // values only notify the bound property.
                if (falling.HasValue && falling.Value > 0)
                {
                    OnStrategyTypeChanged();
                }
            }
        }

        #endregion

        /// <summary>
        ///     构造函数
        /// </summary>
        public LongPutStrategyMaker()
        {
            SelectedStrategyType = BasicStrategyType.LongPut;
        }

        internal override StrategyPackage GetStrategyPackage()
        {
            if (Symbols == null)
                return null;
            RefreshSymbolNewPrice();
            var data = new List<BasicStrategyBase>();
            foreach (var cnoSymbol in Symbols.Where(x => x.OptionCPFlag == 'P'))
            {
                var longput = new LongPut(cnoSymbol);
                if (IsAnyProfit(longput))
                    data.Add(longput);
            }

            // With no target the list is every strike, but IsAnyProfit then rejects every put, so
            // data is empty in that case.
            var priceList = (Falling != null && Falling != 0 ? LongPut.GetPriceList(data, AllPrice.ToList(), Falling.Value, Falling.Value) : AllPrice.ToList());
            return new StrategyPackage(data, priceList, LongPut.Image, LongPut.StrategyTypeName, LongPut.OperateName);
        }

        protected override bool IsAnyProfit(BasicStrategyBase strategybase)
        {
            if (strategybase == null)
                return false;
            // A missing or zero target rejects every candidate, so nothing is offered until a
            // level is chosen.
            if (Falling == null || Falling == 0)
                return false;
            return strategybase.IsAnyProfit(Falling.Value);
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
            
                if (AllPrice.Count > 0 && symbol!= null && symbol.BasicStk != null)
                {
                    // Strikes {2.5, 2.6, 2.7} with close 2.63 give distances 0.13, 0.03 and 0.07,
                    // so Falling becomes 2.6; on a tie the lower strike wins because the sort is
                    // stable over an ascending list.
                    Falling = AllPrice.OrderBy(x => System.Math.Abs(x - symbol.BasicStk.ClosePrice)).FirstOrDefault();
                
                }
            
            // Raised even when the setter saw no change, so the view refreshes after every
            // SetInfo.
            OnPropertyChanged("Falling");
        }
        internal override void RefreshStrategyMonitorText()
        {
            int count = 0;
            if (Symbols != null)
            {
                foreach (var cnoSymbol in Symbols.Where(x => x.OptionCPFlag == 'P'))
                {
                    var longput = new LongPut(cnoSymbol);
                    if (IsAnyProfit(longput))
                        count++;
                }
            }
            // An empty string, not "0", when no put qualifies.
            StrategyMonitorText = count > 0 ? count.ToString() : string.Empty;
        }
    }

}
