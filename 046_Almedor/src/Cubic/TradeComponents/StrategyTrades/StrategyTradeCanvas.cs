using System;
using System.Collections.ObjectModel;
using Cubic.TradeComponents.StrategyTrades.Interfaces;
using global::StrategyTrade;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// The layer over a chart that holds the workflows deployed on it.
    /// </summary>
    public class StrategyTradeCanvas : StrategyBarsCanvas
    {
        /// <summary>
        /// Hands the strategy engine this program's quotes, orders and dispatcher.
        /// </summary>
        public static void Initialize()
        {
            StrategyTradeCenter.Quotation = new QuotationImpl();
            StrategyTradeCenter.OrderManagerFactory = new OrderManagerFactoryImpl();
            StrategyTradeCenter.Dispatcher = new DispatcherImpl(System.Windows.Threading.Dispatcher.CurrentDispatcher);
        }

        public ObservableCollection<WorkflowUI> WorkflowUIs { get; } = new ObservableCollection<WorkflowUI>();

        public bool IsEnableThumbnailImage { get; set; }

        public event Action<StrategyTradeCanvas> OnSaveAsTemplate;

        /// <summary>
        /// Stops and drops every workflow deployed here.
        /// </summary>
        public void Discard()
        {
            foreach (WorkflowUI ui in WorkflowUIs)
            {
                ui.Workflow.Abort();
                ui.Workflow.Dispose();
                ui.BackTestingResults.Release();
            }
            WorkflowUIs.Clear();
        }
    }
}
