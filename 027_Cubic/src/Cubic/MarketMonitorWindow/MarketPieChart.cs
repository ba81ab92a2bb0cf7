/*
 * Shows a single pie series built from label and amount pairs, titled with the catalog name.
 */
using System.Collections.Generic;
using System.Windows.Controls.DataVisualization.Charting;

namespace Cubic.MarketMonitorWindow
{
    /// <summary>
    /// 市场监控的饼图：MarketMonitor 交给它所选类别各板块的成交额。
    /// </summary>
    public class MarketPieChart : Chart
    {
        /// <summary>
        /// The paths name the Key and Value properties of KeyValuePair, which matches the list that
        /// ShowData gets.
        /// </summary>
        private readonly PieSeries _series = new PieSeries { IndependentValuePath = "Key", DependentValuePath = "Value" };

        public MarketPieChart()
        {
            Series.Add(_series);
        }

        public void ShowData(string title, List<KeyValuePair<string, double>> values)
        {
            _series.Title = title;
            _series.ItemsSource = values;
        }
    }
}
