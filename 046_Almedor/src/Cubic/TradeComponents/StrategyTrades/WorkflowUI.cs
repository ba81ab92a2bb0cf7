using System.Windows;
using System.Windows.Controls;
using Cubic.Quotation;
using global::StrategyTrade;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// A workflow deployed on the chart of one symbol; its strategy bars find it as their parent,
    /// and BackTestingResults replays it over the chart's bars. Its menu saves it as a template.
    /// </summary>
    public class WorkflowUI : ContentControl
    {
        /// <summary>
        /// Raised by the menu's 存为模板; the canvas saves the workflow as a template.
        /// </summary>
        internal static readonly RoutedEvent SaveAsTemplateEvent =
            EventManager.RegisterRoutedEvent("SaveAsTemplate", RoutingStrategy.Bubble, typeof(WorkflowUIEventHandler), typeof(WorkflowUI));

        public WorkflowUI(Workflow workflow, SymbolBase symbol)
        {
            this.Workflow = workflow;
            this.Symbol = symbol;
            this.BackTestingResults = new StrategyIconLine(workflow);
            MenuItem saveAsTemplate = new MenuItem { Header = "存为模板" };
            saveAsTemplate.Click += (s, e) => RaiseEvent(new WorkflowUIEventArgs(this, SaveAsTemplateEvent, this));
            this.ContextMenu = new ContextMenu { Items = { saveAsTemplate } };
        }

        public Workflow Workflow { get; private set; }

        public SymbolBase Symbol { get; private set; }

        internal StrategyIconLine BackTestingResults { get; private set; }
    }
}
