using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using global::StrategyTrade;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// The preset strategies and the saved strategy templates beside the chart; one is placed on
    /// the chart by dragging it there or by a double click.
    /// </summary>
    public class StrategiesPanel : ListBox
    {
        public StrategiesPanel()
        {
            DisplayMemberPath = "Name";
            Loaded += (s, e) => Refresh();
        }

        /// <summary>
        /// Reads the templates again from the strategy database, after the presets.
        /// </summary>
        public void Refresh()
        {
            using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                ItemsSource = StrategyFactory.InnerStrategyNames.Select(x => (object)new StrategyTypeInfo { Name = x })
                    .Concat(STRATEGYTEMPLATE.Records.OrderBy(x => x.Name).ToList()).ToList();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.LeftButton != MouseButtonState.Pressed || SelectedItem == null)
                return;
            // While dragging, the strategy layer over the chart takes the drop (else MainCanvas
            // under it would).
            StrategyTrade st = ViewHelper.TryFindParentWPF<StrategyTrade>(this);
            StrategyTradeCanvas canvas = st == null ? null : st.StrategyTradeCanvas;
            if (canvas != null)
                canvas.Background = Brushes.Transparent;
            DragDrop.DoDragDrop(this, new DataObject(StrategyTradeCanvas.StrategyFormat, SelectedItem), DragDropEffects.Copy);
            if (canvas != null)
                canvas.Background = null;
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            StrategyTrade st = ViewHelper.TryFindParentWPF<StrategyTrade>(this);
            if (SelectedItem != null && st != null && st.StrategyTradeCanvas != null)
                st.StrategyTradeCanvas.Place(SelectedItem);
        }
    }
}
