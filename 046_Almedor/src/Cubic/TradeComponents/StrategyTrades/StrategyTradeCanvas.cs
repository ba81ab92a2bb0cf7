using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.TradeComponents.StrategyTrades.Interfaces;
using QuadeRia.Common.Helpers;
using global::StrategyTrade;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// The layer over a chart that holds the workflows deployed on it.
    /// </summary>
    public class StrategyTradeCanvas : StrategyBarsCanvas
    {
        /// <summary>
        /// The drag format of a strategy taken from the strategies panel (a StrategyTypeInfo or a
        /// STRATEGYTEMPLATE).
        /// </summary>
        internal const string StrategyFormat = "StrategyTrade.Strategy";

        /// <summary>
        /// Hands the strategy engine this program's quotes, orders, accounts, message boxes,
        /// indicators and dispatcher.
        /// </summary>
        public static void Initialize()
        {
            StrategyTradeCenter.Quotation = new QuotationImpl();
            StrategyTradeCenter.OrderManagerFactory = new OrderManagerFactoryImpl();
            StrategyTradeCenter.AccountFactory = new AccountFactoryImpl();
            StrategyTradeCenter.MessageBox = new MessageBoxImpl();
            StrategyTradeCenter.IndexManager = new IndexManagerImpl();
            StrategyTradeCenter.Dispatcher = new DispatcherImpl(System.Windows.Threading.Dispatcher.CurrentDispatcher);
        }

        public StrategyTradeCanvas()
        {
            AllowDrop = true;
            AddHandler(StrategyBar.StrategyClosed, new EventHandler<StrategyEventArgs>(StrategyBar_StrategyClosed));
        }

        public ObservableCollection<WorkflowUI> WorkflowUIs { get; } = new ObservableCollection<WorkflowUI>();

        public bool IsEnableThumbnailImage { get; set; }

        public event Action<StrategyTradeCanvas> OnSaveAsTemplate;

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            if (e.Data.GetDataPresent(StrategyFormat))
            {
                e.Handled = true;
                Place(e.Data.GetData(StrategyFormat));
            }
        }

        /// <summary>
        /// Places a strategy chosen from the strategies panel (a preset StrategyTypeInfo or a saved
        /// STRATEGYTEMPLATE) on this chart's symbol: it becomes a workflow for the first account of
        /// the symbol's market, started through the strategy engine and shown by its bars.
        /// </summary>
        public WorkflowUI Place(object item)
        {
            StrategyTrade st = ViewHelper.TryFindParentWPF<StrategyTrade>(this);
            SymbolBase symbol = st == null ? null : st.Symbol;
            string xml = TemplateXml(item);
            if (symbol == null || xml == null)
                return null;

            char market = symbol.SymbolType == Cubic.Quotation.SymbolType.Future ? 'F' : symbol.SymbolType == Cubic.Quotation.SymbolType.Option ? 'O' : 'S';
            AcctIDBase acctId = TradeCenter.TraCenter.GetAcctIDBaseByMarket(market).FirstOrDefault();
            if (acctId == null)
            {
                StrategyTradeCenter.MessageBox.ShowInformation("没有可用于该证券的交易账户", "提示信息");
                return null;
            }

            StrategyDataContext dataContext = new StrategyDataContext();
            dataContext.SetParent(st.TechnicalAnalysic.FormulaDataContext);
            Workflow workflow = StrategyFactory.PlaceWorkflow(xml, GlobalContext.UserContext.AuthCode, new AccountImpl(acctId), symbol.ServerCode, dataContext, this);
            if (workflow == null)
                return null;
            // Every tick of the chart reaches the workflow's strategies as the last bar.
            dataContext.Tick += (dataSource, isShift) => workflow.SetEvent(StrategyActivity.TickEventName, dataSource.Count - 1, isShift);
            workflow.StateChanged += (s, e) =>
            {
                if (workflow.State == WorkflowState.Completed)
                    StrategyFactory.StopComboStrategy(workflow);
            };
            return AddWorkflowUI(workflow, symbol);
        }

        /// <summary>
        /// The workflow XML of a preset strategy (one strategy in a sequence) or of a template.
        /// </summary>
        internal static string TemplateXml(object item)
        {
            STRATEGYTEMPLATE template = item as STRATEGYTEMPLATE;
            if (template != null)
                return template.Xml;
            TradeStrategy strategy = StrategyTradeCenter.StrategyFactory.CreateStrategy(item as StrategyTypeInfo);
            if (strategy == null)
                return null;
            return StrategyFactory.SerializeWorkflow(new StrategyWorkflow(new Sequence { Activities = { new StrategyActivity(strategy) } }));
        }

        /// <summary>
        /// One bar per strategy of the workflow, in a row under the chart's header; rows stack.
        /// </summary>
        private WorkflowUI AddWorkflowUI(Workflow workflow, SymbolBase symbol)
        {
            StackPanel bars = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (StrategyActivity activity in workflow.Root.EnumChildActivity<StrategyActivity>())
            {
                bars.Children.Add(new StrategyBar { Symbol = symbol, StrategyActivity = activity, Strategy = activity.Strategy });
            }
            WorkflowUI ui = new WorkflowUI(workflow, symbol) { Content = bars };
            double top = CanvasInfo == null ? 0 : CanvasInfo.YAxisInfo.HeaderHeight;
            Canvas.SetLeft(ui, CanvasInfo == null ? 0 : CanvasInfo.XAxisInfo.Left);
            Canvas.SetTop(ui, top + 20 * WorkflowUIs.Count);
            Children.Add(ui);
            WorkflowUIs.Add(ui);
            return ui;
        }

        /// <summary>
        /// Closing a bar stops its whole workflow, marks it finished in the database and takes it
        /// off the chart.
        /// </summary>
        private void StrategyBar_StrategyClosed(object sender, StrategyEventArgs e)
        {
            StrategyBar bar = e.OriginalSource as StrategyBar;
            WorkflowUI ui = bar == null ? null : bar.WorkflowUI;
            if (ui == null)
                return;
            e.Handled = true;
            ui.Workflow.Abort();
            StrategyFactory.StopComboStrategy(ui.Workflow);
            foreach (StrategyBar b in ((Panel)ui.Content).Children.OfType<StrategyBar>())
                b.Dispose();
            ui.Workflow.Dispose();
            ui.BackTestingResults.Release();
            Children.Remove(ui);
            WorkflowUIs.Remove(ui);
        }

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
