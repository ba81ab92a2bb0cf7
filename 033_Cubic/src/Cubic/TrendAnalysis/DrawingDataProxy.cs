/*
 * This class owns one primary ChartProxy for the current symbol and a dictionary of extra
 * summation proxies, each keyed by symbol and carrying its own brush. Every proxy's OnRefresh goes
 * through one handler that re-raises this class's OnRefresh. SetSymbol changes the primary symbol
 * and recomputes minutes per day and price precision. SetDays pushes a day count to every proxy
 * and raises a refresh. Dispose disposes the primary proxy and every summation proxy.
 */
namespace Cubic.TrendAnalysis
{
    using Cubic.Quotation;
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;

    public class DrawingDataProxy
    {
        /// <summary>
        /// This field holds 0 until the constructor sets Days to 1. After that the setter keeps it
        /// at 1 or more.
        /// </summary>
        private int _days;

        public event Action OnRefresh;

        public DrawingDataProxy()
        {
            this.ChartProxys = new Dictionary<SymbolBase, ChartProxy>();
            this.ChartProxy = new ChartProxy();
            // This subscription makes refreshes of the primary proxy surface as this object's
            // OnRefresh.
            this.ChartProxy.OnRefresh += new Action(this.ChartProxy_OnRefresh);
            this.Days = 1;
            this.DisplaySymbolType = SymbolType.Stock;
        }

        /// <summary>
        /// The primary proxy and every summation proxy share this handler, so a listener cannot
        /// tell which one refreshed.
        /// </summary>
        private void ChartProxy_OnRefresh()
        {
            if (this.OnRefresh != null)
            {
                this.OnRefresh();
            }
        }

        public void Dispose()
        {
            if (this.ChartProxy != null)
            {
                this.ChartProxy.Dispose();
            }
            foreach (KeyValuePair<SymbolBase, ChartProxy> pair in this.ChartProxys)
            {
                pair.Value.Dispose();
            }
        }

        public string GetFormatValue(double value)
        {
            // precision is a double, so 2.0 prints as "2" and gives the format "F2", which turns
            // 3.14159 into "3.14".
            string formatString = string.Format("F{0}", this.precision);
            return string.Format("{0:" + formatString + "}", value);
        }

        /// <summary>
        /// With no symbol this falls back to Stock, 0 minutes per day and two decimals. Otherwise
        /// it reads minutes per day from the primary proxy and derives decimals from the symbol's
        /// order price unit at its close price.
        /// </summary>
        private void InitBaseInfo()
        {
            if (this.Symbol == null)
            {
                this.DisplaySymbolType = SymbolType.Stock;
                this.DisplayMinutePerDay = 0;
                this.precision = 2.0;
            }
            else
            {
                double priceUnit = 0.0;
                if (this.Symbol != null)
                {
                    if (this.Symbol.SymbolType == SymbolType.Stock)
                    {
                        this.DisplaySymbolType = SymbolType.Stock;
                    }
                    else
                    {
                        this.DisplaySymbolType = SymbolType.Stock;
                    }
                    if (this.ChartProxy != null)
                    {
                        this.DisplayMinutePerDay = this.ChartProxy.MinutesPerDay;
                    }
                    priceUnit = this.Symbol.GetOrderPriceUnit(false, this.Symbol.ClosePrice);
                    this.precision = this.Symbol.GetRealTimeDecimal(priceUnit);
                }
            }
        }

        /// <summary>
        /// The handler is unsubscribed before disposal so the removed proxy can no longer raise
        /// OnRefresh through this object. A symbol that is not in the dictionary is ignored.
        /// </summary>
        public void RemoveSummationSymbol(SymbolBase symbol)
        {
            if (this.ChartProxys != null)
            {
                ChartProxy proxy;
                if (this.ChartProxys.TryGetValue(symbol, out proxy))
                {
                    proxy.OnRefresh -= new Action(this.ChartProxy_OnRefresh);
                    proxy.Dispose();
                    this.ChartProxys.Remove(symbol);
                }
            }
        }

        /// <summary>
        /// The Days setter clamps the value, so SetDays(0) pushes 1 to every proxy. OnRefresh fires
        /// once per call even when the value is unchanged.
        /// </summary>
        public void SetDays(int days)
        {
            this.Days = days;
            if (this.ChartProxy != null)
            {
                this.ChartProxy.SetDays(this.Days);
            }
            if ((this.ChartProxys != null) && (this.ChartProxys.Count > 0))
            {
                foreach (ChartProxy proxy in this.ChartProxys.Values)
                {
                    proxy.SetDays(this.Days);
                }
            }
            if (this.OnRefresh != null)
            {
                this.OnRefresh();
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a symbol that is already present, so remove
        /// an existing entry first. A null symbol is ignored.
        /// </summary>
        public void SetSummationSymbol(SymbolBase symbol, Brush brush)
        {
            if (symbol != null)
            {
                if (this.ChartProxys == null)
                {
                    this.ChartProxys = new Dictionary<SymbolBase, ChartProxy>();
                }
                ChartProxy proxy = new ChartProxy();
                proxy.SetSymbol(symbol);
                proxy.ColorBrush = brush;
                proxy.OnRefresh += new Action(this.ChartProxy_OnRefresh);
                this.ChartProxys.Add(symbol, proxy);
            }
        }

        /// <summary>
        /// Passing the current symbol does nothing, and the day argument is then ignored too.
        /// </summary>
        public void SetSymbol(SymbolBase symbol, int day = 1)
        {
            if (this.Symbol != symbol)
            {
                this.Symbol = symbol;
                this.Days = day;
                this.ChartProxy.SetSymbol(this.Symbol);
                // This runs after the proxy receives the new symbol because it reads the proxy's
                // MinutesPerDay.
                this.InitBaseInfo();
            }
        }

        public ChartProxy ChartProxy { get; private set; }
        public Dictionary<SymbolBase, ChartProxy> ChartProxys { get; private set; }
        public SymbolType DisplaySymbolType { get; private set; }

        public int DisplayMinutePerDay { get; private set; }

        public int Days
        {
            get
            {
                return this._days;
            }
            private set
            {
                if (this._days != value)
                {
                    // Values below 1 are stored as 1, so assigning -3 stores 1.
                    this._days = (value < 1) ? 1 : value;
                }
            }
        }

        /// <summary>
        /// This is true only when the primary proxy has a symbol and a checked data source, and
        /// both minutes per day and MinuteCount are nonzero.
        /// </summary>
        public bool IsCheckedProxy
        {
            get
            {
                if (((this.ChartProxy == null) || (this.ChartProxy.Symbol == null)) || !this.ChartProxy.IsDataSourceChecked)
                {
                    return false;
                }
                if ((this.ChartProxy.MinutesPerDay == 0) || (this.MinuteCount == 0))
                {
                    return false;
                }
                return true;
            }
        }

        public int MinuteCount
        {
            get
            {
                if (this.ChartProxys != null)
                {
                    // Days times the primary proxy's minutes per day: 3 days at 240 minutes give
                    // 720.
                    return (this.Days * this.ChartProxy.MinutesPerDay);
                }
                return 0;
            }
        }

        public Cubic.Quotation.SymbolBase Symbol { get; private set; }

        /// <summary>
        /// This is the number of decimal places, stored as a double and read by GetFormatValue.
        /// </summary>
        public double precision { get; private set; }
    }
}
