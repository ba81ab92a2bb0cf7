using System;

namespace Formula
{
    /// <summary>
    /// One bar of a data source.
    /// </summary>
    public class LineData : ICloneable
    {
        public DateTime DateTime { get; set; }
        public double Open { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        public double Close { get; set; }
        public double Vol { get; set; }
        public double Amount { get; set; }
        public double OpenPosition { get; set; }
        public double SettlementPrice { get; set; }
        /// <summary>
        /// A bar copied from the previous one to fill a gap in a combined timeline.
        /// </summary>
        public bool IsSimulated { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// The window of bars a chart shows: source keys Start to End.
    /// </summary>
    public class DataViewInfo
    {
        public int Start { get; set; }
        public int End { get; set; }
    }
}

namespace Formula.Quotations
{
    /// <summary>
    /// Values of ISymbol.SymbolType.
    /// </summary>
    public static class SymbolKind
    {
        public const int Stock = 0;
        public const int Futures = 2;
    }
}
