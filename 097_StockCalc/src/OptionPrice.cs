/*
 * Holds one pricing result: the option value, an implied volatility left null when it cannot be
 * solved, and five Greeks, all set from inside this assembly.
 */
namespace StockCalc
{
    public class OptionPrice
    {
        internal OptionPrice()
        {
        }

        public double Price { get; internal set; }

        public double? ImpliedVolatility { get; internal set; }

        public double Delta { get; internal set; }

        public double Gamma { get; internal set; }

        public double Vega { get; internal set; }

        public double Theta { get; internal set; }

        public double Rho { get; internal set; }
    }
}
