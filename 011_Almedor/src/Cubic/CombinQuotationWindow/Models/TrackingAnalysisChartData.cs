/*
 * Holds a tracking-analysis series and computes, at construction, summary statistics comparing the
 * combo with its benchmark. The constructor projects the items into four parallel lists in item
 * order. It then asks StockCalc.SMath for the correlation and beta of combo price against index
 * price, and of combo rate against index rate. With null or empty items, the four coefficients
 * keep their default of 0.
 */
using StockCalc;
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;

namespace Cubic.CombinQuotationWindow.Models
{
    /// <summary>
    /// 跟踪分析数据
    /// </summary>
    public class TrackingAnalysisChartData
    {
        private IList<TrackingAnalysisChartItemData> _items;
        /// <summary>
        /// 跟踪分析复制数据
        /// </summary>
        public IList<TrackingAnalysisChartItemData> Items { get { return _items; } }
        private int _contractTimes;
        private int _totalQty;

        public TrackingAnalysisChartData(IList<TrackingAnalysisChartItemData> items, int contractTimes, int totalQty)
        {
            _items = items;
            _contractTimes = contractTimes;
            _totalQty = totalQty;

            // Items keeps the caller's list, but the coefficients are computed only here, so later
            // changes to that list do not update them.
            if (items != null && items.Count() > 0)
            {
                List<double> prices = items.Select(item => item.Price).ToList();
                List<double> indexPrices = items.Select(item => item.IndexPrice).ToList();
                List<double> diffrates = items.Select(item => item.DiffRate).ToList();
                List<double> indexDiffrates = items.Select(item => item.IndexDiffRate).ToList();
                // Each pair is passed as combo series first and index series second, aligned by
                // position in the item list.
                CorrelationCoefficientOfPrice = StockCalc.SMath.CorrelationCoefficient(prices, indexPrices);
                CorrelationCoefficientOfDiffRate = StockCalc.SMath.CorrelationCoefficient(diffrates, indexDiffrates);
                BetaCoefficientOfPrice = StockCalc.SMath.BetaCoefficient(prices, indexPrices);
                BetaCoefficientOfDiffRate = StockCalc.SMath.BetaCoefficient(diffrates, indexDiffrates);
            }
        }

        /// <summary>
        /// 价格关联系数(组合价格、基准价格)
        /// </summary>
        public double CorrelationCoefficientOfPrice { get; private set; }

        /// <summary>
        /// 价格贝塔系数(组合价格、基准价格)
        /// </summary>
        public double BetaCoefficientOfPrice { get; private set; }

        /// <summary>
        /// 收益率关联系数(组合收益率，基准收益率)
        /// </summary>
        public double CorrelationCoefficientOfDiffRate { get; private set; }

        /// <summary>
        /// 收益率贝塔系数(组合收益率，基准收益率)
        /// </summary>
        public double BetaCoefficientOfDiffRate { get; private set; }
    }
}
