/*
 * Fills the catalog totals grid from the analyser's CatalogOutlineInfos on each refresh.
 */
using System.Linq;
using System.Windows.Controls;

namespace Cubic.MarketMonitorWindow
{
    /// <summary>
    /// 市场监控的类别合计表：DataAnalyser.CatalogOutlineInfos 的一行一个类别。
    /// </summary>
    public partial class MarketOutline : UserControl
    {
        public MarketOutline()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MainWindow 在每次分析之后（界面线程）调用：重新列出合计行。
        /// </summary>
        public void RefreshOutlineData()
        {
            // A new list snapshot is assigned on every call, so the grid rebinds to the current
            // values.
            OutlineGrid.ItemsSource = DataAnalyser.GetInstance().CatalogOutlineInfos.Values.ToList();
        }
    }
}
