using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.Quotation;
using Cubic.TechnicalAnalysis;
using Cubic.Wizard;
using Formula;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using global::StrategyTrade;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// A workflow deployed on the chart of one symbol; its strategy bars find it as their parent,
    /// and BackTestingResults replays it over the chart's bars. Its menu saves it as a template,
    /// shows its 运行记录 (TradeLogsWindow) and runs its 行情回测 (BacktestingResults).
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
            MenuItem tradeLogs = new MenuItem { Header = "运行记录" };
            tradeLogs.Click += (s, e) => ShowTradeLogs();
            MenuItem backTesting = new MenuItem { Header = "行情回测" };
            backTesting.Click += (s, e) => BackTesting();
            this.ContextMenu = new ContextMenu { Items = { saveAsTemplate, tradeLogs, backTesting } };
        }

        public Workflow Workflow { get; private set; }

        public SymbolBase Symbol { get; private set; }

        internal StrategyIconLine BackTestingResults { get; private set; }

        /// <summary>
        /// Draws BackTestingResults' orders on the chart (the canvas's OnRender); null until 行情回测.
        /// </summary>
        internal IconLineRender BackTestingRender { get; private set; }

        /// <summary>
        /// The workflow's STRATEGYLOG rows (parameter changes ...), oldest first.
        /// </summary>
        private void ShowTradeLogs()
        {
            string authCode = Workflow.AuthCode;
            long comboNo = Workflow.SequenceNo;
            TradeLogsWindow window = new TradeLogsWindow { Caption = "运行记录" };
            using (DBConnection conn = StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                foreach (STRATEGYLOG log in STRATEGYLOG.Records.Where(x => x.AuthCode == authCode && x.ComboNo == comboNo).OrderBy(x => x.OccurTime).ToList())
                    window.TradeLogs.Add(log);
            }
            window.Show(Window.GetWindow(this));
        }

        /// <summary>
        /// Replays the workflow as it now stands over the chart's bars: its orders are drawn on the
        /// chart and BacktestingResults sums them up to the last bar.
        /// </summary>
        private void BackTesting()
        {
            StrategyTrade st = ViewHelper.TryFindParentWPF<StrategyTrade>(this);
            FormulaDataContext context = st == null ? null : st.TechnicalAnalysic.FormulaDataContext;
            if (context == null || context.DataSource == null || context.DataSource.Count == 0)
                return;
            if (BackTestingRender != null)
                BackTestingRender.Release();
            BackTestingResults.Release();
            BackTestingResults = new StrategyIconLine(Workflow) { FormulaDataContext = context };
            BackTestingRender = new IconLineRender(BackTestingResults);
            BackTestingResults.BackTesting(0, context.DataSource.Count - 1);
            ViewHelper.TryFindParentWPF<StrategyTradeCanvas>(this).InvalidateVisual();
            BacktestingResults results = new BacktestingResults { LastQuotation = context.DataSource[context.DataSource.Count - 1], WorkflowUI = this, Width = 160, Height = 90 };
            new WindowBase { Caption = "行情回测", Content = results }.Show(Window.GetWindow(this));
        }
    }
}
