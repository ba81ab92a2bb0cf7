/*
 * Plain data holders for the spread history chart: one item per trade day with its forward and
 * backward spread, as GetSpread builds them, and a wrapper that keeps the very list it is given.
 */
using System;
using System.Collections.Generic;

namespace PairsTradingWindow.Entity
{
    public class TrackingHistoryChartItemData
    {
        public DateTime TradeDay { get; set; }
        public double ForwardSpread { get; set; }
        public double BackwardSpread { get; set; }
    }

    /// <summary>
    /// 图表数据
    /// </summary>
    public class TrackingHistoryChartData
    {
        private IList<TrackingHistoryChartItemData> _items;
        public TrackingHistoryChartData(IList<TrackingHistoryChartItemData> items) {
            _items = items;
        }        

        public IList<TrackingHistoryChartItemData> Items {
            get {
                return _items;
            }
        }
    }
}
