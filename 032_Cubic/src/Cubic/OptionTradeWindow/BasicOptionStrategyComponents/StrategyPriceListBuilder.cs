/*
 * Keeps a sorted, deduplicated price ladder in a linked list and extends it one price at a time at
 * either end. The step repeats the gap between the two end prices, or uses a rounded tenth of the
 * price when only one price exists. The min and max bounds stop further growth once an end has
 * passed them. ToList copies out the current ladder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    class StrategyPriceListBuilder
    {
        private readonly ExDouble MaxValue;

        private readonly ExDouble MinValue;

        private readonly LinkedList<ExDouble> PriceList = new LinkedList<ExDouble>();

        internal StrategyPriceListBuilder(List<double> pricelist, double maxvalue, double minvalue)
        {
            if (pricelist == null)
            {
                throw new ArgumentNullException("pricelist");
            }
            // Zero bounds are accepted and min may equal max; only negative bounds or a max below
            // the min throw.
            if (maxvalue < 0)
            {
                throw new ArgumentException("maxvalue必须大于0！");
            }
            if (minvalue < 0)
            {
                throw new ArgumentException("minvalue必须大于0！");
            }
            if (maxvalue < minvalue)
            {
                throw new ArgumentException("maxvalue必须大于minvalue！");
            }

            MaxValue = maxvalue;
            MinValue = minvalue;

            foreach (var o in pricelist.Distinct().OrderBy(x => x).ToList())
            {
                var thepriceTemp = o;
                PriceList.AddLast(thepriceTemp);
            }
        }

        internal double? MoveBeforeOneCount()
        {
            if (PriceList.Count == 0)
            {
                return null;
            }
            ExDouble thecount = 0;
            ExDouble thediffer = 0;
            if (PriceList.Count == 1)
            {
                // A lone price steps by a rounded tenth of itself, so 25 gives a step of 2.5 and a
                // new first price of 22.5.
                thediffer = Round(PriceList.First.Value / 10.0);
            }
            else
            {
                thediffer = PriceList.First.Next.Value - PriceList.First.Value;
            }
            // The new price never drops below 0.01. A ladder of 10, 11, 12 gives 9, while a first
            // price of 0.01 gives 0.01 again, which the strict check below rejects.
            thecount = Math.Max(0.01, PriceList.First.Value - thediffer);
            // The bound is tested on the current first price, so one price below MinValue can
            // still be added before growth stops.
            if (thecount < PriceList.First.Value && PriceList.First.Value >= MinValue)
            {
                PriceList.AddFirst(thecount);
                return thecount;
            }
            return null;
        }

        internal double? MoveNextOneCount()
        {
            if (PriceList.Count == 0)
            {
                return null;
            }
            ExDouble thecount = 0;
            ExDouble thediffer = 0;
            if (PriceList.Count == 1)
            {
                thediffer = Round(PriceList.Last.Value / 10.0);
            }
            else
            {
                thediffer = PriceList.Last.Value - PriceList.Last.Previous.Value;
            }
            // A ladder of 10, 11, 12 gives 13. A lone price of 0 gives a step of 0, and null is
            // returned.
            thecount = PriceList.Last.Value + thediffer;
            // The test uses the current last price, so the ladder can end one step beyond
            // MaxValue.
            if (thecount > PriceList.Last.Value && PriceList.Last.Value <= MaxValue)
            {
                PriceList.AddLast(thecount);
                return thecount;
            }
            return null;
        }

        internal List<double> ToList()
        {
            var oresult = new List<double>();
            foreach (var o in this.PriceList)
            {
                oresult.Add(o);
            }
            return oresult;
        }

        private ExDouble Round(ExDouble value)
        {
            ExDouble result = 0;
            // Precision drops as the value grows: 10 and above rounds to whole numbers, 1 up to 10
            // to one decimal, and below 1 to two decimals. Math.Round uses banker's rounding by
            // default, so 12.5 becomes 12. A negative value matches no branch and yields 0.
            if (value >= 10d)
            {
                result = Math.Round(value, 0);
            }
            else if (value >= 1d)
            {
                result = Math.Round(value, 1);
            }
            else if (value >= 0d)
            {
                result = Math.Round(value, 2);
            }
            return result;
        }
    }
}
