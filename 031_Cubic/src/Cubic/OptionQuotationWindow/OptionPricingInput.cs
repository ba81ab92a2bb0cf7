/*
 * Holds the pricing inputs for one option and runs OptionPriceCalc.Calculate on them. It stores
 * the outcome in Result and notifies bindings that Result changed.
 */
using System;
using System.ComponentModel;
using StockCalc;

namespace Cubic.OptionQuotationWindow
{
    /// <summary>
    /// 期权定价计算窗口（OptionPricingCalculation）的输入：097 OptionPriceCalc.Calculate 所取的各项，
    /// 波动率、利率、股息率都是小数（0.25 即 25%）。
    /// </summary>
    public class OptionPricingInput : INotifyPropertyChanged
    {
        public OptionPricingInput()
        {
            // Defaults to a call that starts today and matures in 30 days. All numeric inputs
            // start at 0.
            StartDate = DateTime.Today;
            Maturity = DateTime.Today.AddDays(30);
            OptionType = OptionType.Call;
        }

        /// <summary>标的价格</summary>
        public double Underlying { get; set; }

        /// <summary>行权价</summary>
        public double Strike { get; set; }

        /// <summary>波动率</summary>
        public double Volatility { get; set; }

        /// <summary>无风险利率</summary>
        public double RiskFreeRate { get; set; }

        /// <summary>股息率</summary>
        public double DividendYield { get; set; }

        /// <summary>期权市价，用于求隐含波动率</summary>
        public double MarketPrice { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime Maturity { get; set; }

        /// <summary>
        /// Only Result raises PropertyChanged, so a view does not hear about input changes made
        /// from code.
        /// </summary>
        public OptionType OptionType { get; set; }

        private OptionPrice _result;

        /// <summary>最近一次 Calculate 的价格与希腊值</summary>
        public OptionPrice Result
        {
            get { return _result; }
            private set
            {
                _result = value;
                if (PropertyChanged != null)
                {
                    // Bindings on Result refresh after each Calculate, including when the new
                    // value equals the old one.
                    PropertyChanged(this, new PropertyChangedEventArgs("Result"));
                }
            }
        }

        public OptionPrice Calculate()
        {
            // The argument order follows OptionPriceCalc.Calculate: volatility, underlying,
            // strike, the two dates, type, rate, market price and dividend yield.
            Result = OptionPriceCalc.Calculate(Volatility, Underlying, Strike, StartDate, Maturity, OptionType, RiskFreeRate, MarketPrice, DividendYield);
            return Result;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
