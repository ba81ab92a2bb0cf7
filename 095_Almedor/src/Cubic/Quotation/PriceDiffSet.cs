/*
 * Holds price groups under one code, along with order price limits and a start price. The
 * observable group collection starts empty and is never replaced. Only ExchID and Version can be
 * set publicly.
 */
using System;
using System.Collections.ObjectModel;

namespace Cubic.Quotation
{

    public class PriceDiffSet
    {
        public PriceDiffSet()
		{
			PriceDiffGroup = new ObservableCollection<PriceDiff>();
		}

        public char ExchID { get; set; }
        public double MaxOrderPrice { get; internal set; }
        public double MinOrderPrice { get; internal set; }
        public string PriceDiffCode { get; internal set; }
        public double StartPrice { get; internal set; }
        public long Version { get; set; }
        public ObservableCollection<PriceDiff> PriceDiffGroup { get; private set; }
    }
}
