/*
 * One time point of a tracking-analysis chart. It stores combo and index prices and rates, and
 * derives differences and difference rates from them on each read. The nested ComboItemsChartItem
 * holds per-component chart values, kept in ComboItemsChartItemDic keyed by component symbol.
 */
using Cubic.Quotation;
using System;
using System.Collections.Generic;

namespace Cubic.CombinQuotationWindow.Models
{
    /// <summary>
    /// 跟踪分析的图表数据项
    /// </summary>
    public class TrackingAnalysisChartItemData
    {
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Price
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        /// 成分指数价格
        /// </summary>
        public double IndexPrice { get; set; }

        /// <summary>
        /// 组合收益率
        /// </summary>
        public double DiffRate { get; set; }

        /// <summary>
        /// 成分指数收益率
        /// </summary>
        public double IndexDiffRate { get; set; }

        /// <summary>
        /// 收益率差值(DiffRate-IndexDiffRate)
        /// </summary>
        public double DifferenceOfDiffRate { get { return DiffRate - IndexDiffRate; } }

        /// <summary>
        /// 收益率差异率((DiffRate-IndexDiffRate)/IndexDiffRate)
        /// </summary>
        public double? DifferenceRateOfDiffRate
        {
            get
            {
                // A zero index rate gives null instead of dividing by zero. Otherwise the whole
                // ratio is made absolute: DiffRate 0.03 and IndexDiffRate 0.02 give 0.01 / 0.02 =
                // 0.5, and IndexDiffRate -0.02 with DiffRate -0.03 also gives 0.5.
                if (IndexDiffRate == 0)
                {
                    return null;
                }
                return Math.Abs(DifferenceOfDiffRate / IndexDiffRate);
            }
        }

        /// <summary>
        /// 价格差值(Price-IndexPrice)
        /// </summary>
        public double DifferenceOfPrice { get { return Price - IndexPrice; } }

        /// <summary>
        /// 价格差异率((Price-IndexPrice)/IndexPrice)
        /// </summary>
        public double? DifferenceRateOfPrice
        {
            get
            {
                // A zero index price gives null. Only the difference is made absolute here, so the
                // sign follows IndexPrice. Price 10.5 and IndexPrice 10 give 0.5 / 10 = 0.05, and
                // Price 9.5 gives the same 0.05.
                if (IndexPrice == 0)
                {
                    return null;
                }
                return Math.Abs(DifferenceOfPrice) / IndexPrice;
            }
        }

        /// <summary>
        /// 指数盈利率
        /// </summary>
        public double IndexProfitRate { get; set; }

        /// <summary>
        /// 用于绘制成分股执行金额的字典集。{成分股，图表项}
        /// </summary>
        public Dictionary<SymbolBase, ComboItemsChartItem> ComboItemsChartItemDic { get; set; }

        /// <summary>
        /// 用于绘制成分股执行金额的图表项
        /// </summary>
        public class ComboItemsChartItem
        {
            /// <summary>
            /// 成分股
            /// </summary>
            public SymbolBase Symbol { get; set; }

            /// <summary>
            /// 执行价格(开仓执行金额)
            /// </summary>
            public double OpenPrice { get; set; }

            public double ClosePrice { get; set; }

            /// <summary>
            /// 成分股盈利率
            /// </summary>
            public double ProfitRate { get; set; }
        }
    }
}
