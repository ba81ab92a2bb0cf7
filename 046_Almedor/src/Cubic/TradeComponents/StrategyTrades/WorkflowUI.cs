using System.Windows.Controls;
using Cubic.Quotation;
using global::StrategyTrade;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// A workflow deployed on the chart of one symbol; its strategy bars find it as their parent,
    /// and BackTestingResults replays it over the chart's bars.
    /// </summary>
    public class WorkflowUI : ContentControl
    {
        public WorkflowUI(Workflow workflow, SymbolBase symbol)
        {
            this.Workflow = workflow;
            this.Symbol = symbol;
            this.BackTestingResults = new StrategyIconLine(workflow);
        }

        public Workflow Workflow { get; private set; }

        public SymbolBase Symbol { get; private set; }

        internal StrategyIconLine BackTestingResults { get; private set; }
    }
}
