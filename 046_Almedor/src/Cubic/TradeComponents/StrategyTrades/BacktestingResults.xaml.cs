/*
 * Displays summary figures for a strategy backtest: buy and sell counts, buy and sell amounts, and
 * a breakeven value. All figures are computed from the order list of the assigned WorkflowUI.
 * Assigning WorkflowUI raises change notifications for every derived figure, and the control makes
 * itself its own DataContext so its XAML bindings read these properties. Each figure is 0 until a
 * WorkflowUI is set, and the amounts and breakeven value also need a Symbol and a LastQuotation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.TradeComponents.StrategyTrades;
using System.ComponentModel;
using Cubic.Quotation;
using Formula.Functions;
using Formula;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// BacktestingResults.xaml 的交互逻辑
    /// </summary>
    public partial class BacktestingResults : Canvas,INotifyPropertyChanged
    {
        #region
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is subscribed.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region 成员变量
        private WorkflowUI _WorkflowUI;

        public WorkflowUI WorkflowUI
        {
            get { return _WorkflowUI; }
            // None of the figures is stored, so this setter is what prompts bindings to read them
            // again.
            set
            {
                _WorkflowUI = value;
                this.OnPropertyChanged("BuyCount");
                this.OnPropertyChanged("SellCount");
                this.OnPropertyChanged("BuyAmt");
                this.OnPropertyChanged("SellAmt");
                this.OnPropertyChanged("BreakevenAnalysis");
            }
        }
        public int BuyCount
        {
            // Orders whose Type is 1 are left out of both counts and both amounts. Each order
            // counts once, whatever its quantity.
            get { return this.WorkflowUI == null ? 0 : this.WorkflowUI.BackTestingResults.OrderInfos.Count(x => x.BSFlag == 'B' && x.Type != 1); }
        }
        public int SellCount
        {
            get { return this.WorkflowUI == null ? 0 : this.WorkflowUI.BackTestingResults.OrderInfos.Count(x => x.BSFlag == 'S' && x.Type != 1); }
        }
        public double BuyAmt
        {
            // Adds KnockPrice × multiplier × ContractTimes for each counted buy order, with a
            // multiplier of 1 for futures and options and 100 otherwise. For example, two stock
            // buys at 10 with ContractTimes 1 give 2 × 10 × 100 × 1 = 2000. The sum does not read
            // LastQuotation, yet a null LastQuotation still gives 0.
            get { return (this.WorkflowUI == null || this.WorkflowUI.Symbol == null || LastQuotation == null) ? 0 : Math.Round(this.WorkflowUI.BackTestingResults.OrderInfos.Where(x => x.BSFlag == 'B' && x.Type != 1).Sum(x => x.KnockPrice * (this.WorkflowUI.Symbol.SymbolType == SymbolType.Future || this.WorkflowUI.Symbol.SymbolType == SymbolType.Option ? 1 : 100) * this.WorkflowUI.Symbol.ContractTimes), 3); }
        }
        public double SellAmt
        {
            get { return (this.WorkflowUI == null || this.WorkflowUI.Symbol == null || LastQuotation == null) ? 0 : Math.Round(this.WorkflowUI.BackTestingResults.OrderInfos.Where(x => x.BSFlag == 'S' && x.Type != 1).Sum(x => x.KnockPrice * (this.WorkflowUI.Symbol.SymbolType == SymbolType.Future || this.WorkflowUI.Symbol.SymbolType == SymbolType.Option ? 1 : 100) * this.WorkflowUI.Symbol.ContractTimes), 3); }
        }
        public double BreakevenAnalysis
        {
            // Realised sell minus buy amounts, plus the net open count valued at the latest close.
            // For example, 3 buys and 1 sell of a future with ContractTimes 10 and Close 5 add 2 ×
            // 1 × 5 × 10 = 100. The multiplier here is 1 for futures and options.
            get { return (this.WorkflowUI == null || this.WorkflowUI.Symbol == null || LastQuotation == null) ? 0 : Math.Round(SellAmt - BuyAmt + (BuyCount - SellCount) * (this.WorkflowUI.Symbol.SymbolType == SymbolType.Future || this.WorkflowUI.Symbol.SymbolType == SymbolType.Option ? 1 : 100) * LastQuotation.Close * this.WorkflowUI.Symbol.ContractTimes, 3); }
        }
        
        /// <summary>
        /// Setting LastQuotation raises no notification, so bound figures refresh only when
        /// WorkflowUI is assigned again.
        /// </summary>
        public LineData LastQuotation { get; set; }

        #endregion
        #region 成员函数

        public BacktestingResults()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;
        }

        #endregion
    }
}
