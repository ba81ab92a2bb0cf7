using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.TechnicalAnalysis;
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
            AddHandler(StrategyBar.StrategyStateChanged, new EventHandler<StrategyEventArgs>(StrategyBar_StrategyStateChanged));
            AddHandler(StrategyBar.StrategyRefreshChanged, new EventHandler<StrategyEventArgs>(StrategyBar_StrategyRefreshChanged));
            AddHandler(FinishiedStrategyBar.StrategyClosed, new EventHandler<StrategyEventArgs>(FinishiedStrategyBar_StrategyClosed));
            AddHandler(WorkflowUI.SaveAsTemplateEvent, new WorkflowUIEventHandler(WorkflowUI_SaveAsTemplate));
        }

        /// <summary>
        /// The combinations (workflow numbers) running on the charts of this program, so a chart
        /// opened again puts back only those not running.
        /// </summary>
        private static readonly HashSet<long> HeldComboNos = new HashSet<long>();

        private bool _WorkflowsLoaded;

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

            AcctIDBase acctId = TradeCenter.TraCenter.GetAcctIDBaseByMarket(Market(symbol)).FirstOrDefault();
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
            return Show(workflow, symbol, dataContext);
        }

        private static char Market(SymbolBase symbol)
        {
            return symbol.SymbolType == Cubic.Quotation.SymbolType.Future ? 'F' : symbol.SymbolType == Cubic.Quotation.SymbolType.Option ? 'O' : 'S';
        }

        /// <summary>
        /// Puts back, once, the user's unfinished workflows on the chart's symbol (041 reopens
        /// the chart of each symbol that has them), each for the account it was placed for.
        /// </summary>
        internal void LoadWorkflows()
        {
            StrategyTrade st = ViewHelper.TryFindParentWPF<StrategyTrade>(this);
            SymbolBase symbol = st == null ? null : st.Symbol;
            if (symbol == null || _WorkflowsLoaded)
                return;
            _WorkflowsLoaded = true;

            StrategyDataContext dataContext = new StrategyDataContext();
            dataContext.SetParent(st.TechnicalAnalysic.FormulaDataContext);
            foreach (Workflow workflow in StrategyFactory.LoadWorkflows(GlobalContext.UserContext.AuthCode, symbol.ServerCode,
                id => StrategyTradeCenter.AccountFactory.AccountFromInternalId(null, id), dataContext, this, HeldComboNos))
                Show(workflow, symbol, dataContext);
        }

        private WorkflowUI Show(Workflow workflow, SymbolBase symbol, StrategyDataContext dataContext)
        {
            HeldComboNos.Add(workflow.SequenceNo);
            // Every tick of the chart reaches the workflow's strategies as the last bar. A strategy's
            // error (098 has paused it) is shown, and the chart's other workflows go on being ticked.
            dataContext.Tick += (dataSource, isShift) =>
            {
                try { workflow.SetEvent(StrategyActivity.TickEventName, dataSource.Count - 1, isShift); }
                catch (TradeStrategyException ex) { MessageBox.Show(ex.Message, "错误提示", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            };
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
            // A preset comes onto the chart paused (its trigger is still the default): the user sets
            // the trigger on its bar and starts it with the bar's 允许交易.
            strategy.AllowTrade = false;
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
            Close(ui);
        }

        /// <summary>
        /// A bar's change (its parameters dialog, allow trade, manual withdraw) is saved with the
        /// strategy and its workflow, so a chart opened again puts it back as changed.
        /// </summary>
        private void StrategyBar_StrategyRefreshChanged(object sender, StrategyEventArgs e)
        {
            StrategyBar bar = e.OriginalSource as StrategyBar;
            WorkflowUI ui = bar == null ? null : bar.WorkflowUI;
            if (ui == null)
                return;
            e.Handled = true;
            StrategyFactory.SaveDetailStrategy(e.Strategy, ui.Workflow);
        }

        /// <summary>
        /// Each workflow's 行情回测 orders are drawn over the chart's bars (redrawn with the chart).
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            StrategyTrade st = ViewHelper.TryFindParentWPF<StrategyTrade>(this);
            MainCanvas chart = st == null ? null : ViewHelper.EnumWPFChildObject<MainCanvas>(st.TechnicalAnalysic).FirstOrDefault();
            if (chart == null || chart.CanvasInfo == null)
                return;
            // The rows sit under the chart's header, those put back before the chart was drawn too.
            CanvasInfo = chart.CanvasInfo;
            for (int i = 0; i < WorkflowUIs.Count; i++)
            {
                Canvas.SetLeft(WorkflowUIs[i], CanvasInfo.XAxisInfo.Left);
                Canvas.SetTop(WorkflowUIs[i], CanvasInfo.YAxisInfo.HeaderHeight + 20 * i);
            }
            CanvasInfo info = (CanvasInfo)chart.CanvasInfo.Clone();
            info.DrawingContext = new DrawingContextProxy(dc, RenderSize);
            foreach (WorkflowUI ui in WorkflowUIs.Where(x => x.BackTestingRender != null))
                ui.BackTestingRender.Draw(info);
        }

        /// <summary>
        /// A strategy that has finished is shown by its trade (FinishiedStrategyBar) in place of
        /// its running bar. One that 098 has paused (its order canceled or failed, or its error on
        /// a tick) is saved with its workflow, so a chart opened again puts it back paused.
        /// </summary>
        private void StrategyBar_StrategyStateChanged(object sender, StrategyEventArgs e)
        {
            StrategyBar bar = e.OriginalSource as StrategyBar;
            if (bar != null && bar.WorkflowUI != null && e.Strategy != null && !e.Strategy.AllowTrade)
                StrategyFactory.SaveComboStrategy(bar.WorkflowUI.Workflow);
            Panel bars = bar == null ? null : bar.Parent as Panel;
            if (bars == null || e.Strategy == null || e.Strategy.StrategyState != StrategyState.Finished
                || e.Strategy.TradeInfo == null || string.IsNullOrEmpty(e.Strategy.TradeInfo.BSFlag))
                return;
            e.Handled = true;
            int index = bars.Children.IndexOf(bar);
            bars.Children.RemoveAt(index);
            bars.Children.Insert(index, new FinishiedStrategyBar { TradeInfo = e.Strategy.TradeInfo, Width = 20, Height = 20 });
            bar.Dispose();
        }

        /// <summary>
        /// Closing a finished bar takes it off; its workflow goes with the last bar.
        /// </summary>
        private void FinishiedStrategyBar_StrategyClosed(object sender, StrategyEventArgs e)
        {
            FinishiedStrategyBar bar = e.OriginalSource as FinishiedStrategyBar;
            WorkflowUI ui = bar == null ? null : ViewHelper.TryFindParentWPF<WorkflowUI>(bar);
            if (ui == null)
                return;
            e.Handled = true;
            Panel bars = (Panel)ui.Content;
            bars.Children.Remove(bar);
            if (bars.Children.Count == 0)
                Close(ui);
        }

        /// <summary>
        /// Saves the workflow of the bars as a template under the name the user gives; the
        /// strategies panel then lists it.
        /// </summary>
        private void WorkflowUI_SaveAsTemplate(object sender, WorkflowUIEventArgs e)
        {
            e.Handled = true;
            string name = AskTemplateName(string.Join("+", e.WorkflowUI.Workflow.Root.EnumChildActivity<StrategyActivity>().Select(x => x.Strategy.Name)));
            if (string.IsNullOrWhiteSpace(name) || StrategyFactory.SaveTemplate(e.WorkflowUI.Workflow, name) == null)
                return;
            if (OnSaveAsTemplate != null)
                OnSaveAsTemplate(this);
        }

        private string AskTemplateName(string name)
        {
            TextBox box = new TextBox { Text = name, Margin = new Thickness(8) };
            Button ok = new Button { Content = "确定", IsDefault = true, Width = 60, Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right };
            Window dialog = new Window
            {
                Title = "存为模板",
                Owner = Window.GetWindow(this),
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                SizeToContent = SizeToContent.WidthAndHeight,
                MinWidth = 240,
                Content = new StackPanel { Children = { box, ok } }
            };
            ok.Click += (s, e) => dialog.DialogResult = true;
            return dialog.ShowDialog() == true ? box.Text : null;
        }

        private void Close(WorkflowUI ui)
        {
            ui.Workflow.Abort();
            StrategyFactory.StopComboStrategy(ui.Workflow);
            foreach (StrategyBar b in ((Panel)ui.Content).Children.OfType<StrategyBar>())
                b.Dispose();
            ui.Workflow.Dispose();
            if (ui.BackTestingRender != null)
                ui.BackTestingRender.Release();
            ui.BackTestingResults.Release();
            HeldComboNos.Remove(ui.Workflow.SequenceNo);
            Children.Remove(ui);
            WorkflowUIs.Remove(ui);
        }

        /// <summary>
        /// Stops and drops every workflow deployed here, marked finished so that a chart opened
        /// again does not put it back (the user chose not to keep the strategies).
        /// </summary>
        public void Discard()
        {
            foreach (WorkflowUI ui in WorkflowUIs.ToList())
                Close(ui);
        }

        /// <summary>
        /// The chart goes with its workflows kept (unfinished in the database): they stop here and
        /// are no longer held, so a chart opened again puts them back.
        /// </summary>
        internal void Release()
        {
            foreach (WorkflowUI ui in WorkflowUIs)
            {
                ui.Workflow.Abort();
                HeldComboNos.Remove(ui.Workflow.SequenceNo);
            }
        }
    }
}
