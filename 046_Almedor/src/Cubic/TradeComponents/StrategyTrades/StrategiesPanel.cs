using System.Linq;
using System.Windows.Controls;
using global::StrategyTrade;
using QuadeRia.Common.Database;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// The list of saved strategy templates beside the chart.
    /// </summary>
    public class StrategiesPanel : ListBox
    {
        public StrategiesPanel()
        {
            DisplayMemberPath = "Name";
            Loaded += (s, e) => Refresh();
        }

        /// <summary>
        /// Reads the templates again from the strategy database.
        /// </summary>
        public void Refresh()
        {
            using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                ItemsSource = STRATEGYTEMPLATE.Records.OrderBy(x => x.Name).ToList();
            }
        }
    }
}
