/*
 * One price group, with its id, its start and end prices and the price difference unit for that
 * range.
 */
using System;

namespace Cubic.Quotation
{

    public class PriceDiff
    {
        public double GroupEndPrice { get; internal set; }
        public Int32 GroupId { get; internal set; }
        public double GroupStartPrice { get; internal set; }
        public double PriceDiffUnit { get; internal set; }
    }
}
