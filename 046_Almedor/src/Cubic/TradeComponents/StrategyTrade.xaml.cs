/*
 * Hosts a chart with a strategy canvas and a strategies panel, and ties its lifetime to the shared
 * strategy center. The chart's symbol ID drives the Symbol property, and each change reloads the
 * canvas's workflows. The canvas and the panel are found lazily by searching the visual tree and
 * then cached. The constructor takes a reference on StrategyTradeCenter and OnDispose returns it
 * after releasing the canvas.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.Wizard;
using StrategyTrade;
using StrategyTrade.Interfaces;
using Cubic.TradeComponents.StrategyTrades;
using Cubic.Quotation;
using Cubic.TechnicalAnalysis;

namespace Cubic.TradeComponents
{
    public partial class StrategyTrade
    {
        public Cubic.Quotation.SymbolBase Symbol
        {
            get
            {
                // Not cached: each read looks up the chart's current symbol ID in the quotation
                // center.
                return QuotationCenter.QuotCenter.GetSymbol(TechnicalAnalysic.SymbolID);
            }
        }

        public TechnicalAnalysic TechnicalAnalysic
        {
            get
            {
                return _TechnicalAnalysic;
            }
        }

        public StrategyTradeCanvas StrategyTradeCanvas
        {
            get
            {
                // The canvas lives inside the chart's visual tree, so it is found by searching the
                // chart's children and keeping the first match; a miss leaves the field null and
                // retries on the next read.
                if (_StrategyTradeCanvas == null)
                {
                    if (_TechnicalAnalysic == null)
                        return null;

                    _StrategyTradeCanvas = QuadeRia.Common.Helpers.ViewHelper.EnumWPFChildObject<StrategyTradeCanvas>(_TechnicalAnalysic, false, true).FirstOrDefault();
                }
                return _StrategyTradeCanvas;
            }
        }

        public StrategiesPanel StrategiesPanel
        {
            get
            {
                if (_StrategyPanel == null)
                {
                    // Same lazy lookup as the canvas, but searching inside StrategiesPanelGrid.
                    _StrategyPanel = QuadeRia.Common.Helpers.ViewHelper.EnumWPFChildObject<StrategiesPanel>(StrategiesPanelGrid, false, true).FirstOrDefault();
                }
                return _StrategyPanel;
            }
        }

        private StrategyTradeCanvas _StrategyTradeCanvas = null;
        private StrategiesPanel _StrategyPanel = null;

        private StrategyTradeShowMode _ShowMode;
        public StrategyTradeShowMode ShowMode
        {
            get
            {
                return _ShowMode;
            }
            set
            {
                _ShowMode = value;
                // Thumbnail hides the indicators bar, sets the chart's right blank bars to 0 and
                // collapses the panel; Trade and any other value restore all three, with the
                // maximum right margin.
                switch (_ShowMode)
                {
                    case StrategyTradeShowMode.Thumbnail:
                        TechnicalAnalysic.IsShowQuickIndicatorsBar = false;
                        TechnicalAnalysic.RightBlankBars = 0;
                        StrategiesPanelGrid.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    case StrategyTradeShowMode.Trade:
                    default:
                        TechnicalAnalysic.IsShowQuickIndicatorsBar = true;
                        TechnicalAnalysic.RightBlankBars = TechnicalAnalysic.MaxRightBlankBars;
                        StrategiesPanelGrid.Visibility = System.Windows.Visibility.Visible;
                       
                        break;
                }
                this.OnPropertyChanged("ShowMode");
            }
        }

        static StrategyTrade()
        {
            Cubic.TradeComponents.StrategyTrades.StrategyTradeCanvas.Initialize();
        }

        /// <summary>
        /// Empty, but calling it forces the static constructor to run, which initializes the canvas
        /// type.
        /// </summary>
        public static void Initialize()
        {
        }

        public StrategyTrade()
        {
            // Balanced by the Release call at the end of OnDispose.
            StrategyTradeCenter.AddRef();
            InitializeComponent();
            TechnicalAnalysic.SymbolIDChanged += new PropertyChangedHandler(TechnicalAnalysic_SymbolIDChanged);
        }

        void StrategyTradeCanvas_OnSaveAsTemplate(StrategyTradeCanvas stc)
        {
            StrategiesPanel.Refresh();
        }

        void TechnicalAnalysic_SymbolIDChanged()
        {
            this.OnPropertyChanged("Symbol");
            // The chart's unfinished strategies come back on it once its symbol is set.
            if (StrategyTradeCanvas != null)
                StrategyTradeCanvas.LoadWorkflows();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Raised after load because the canvas lookup can only succeed once the visual tree
            // exists, so bindings that read earlier may have seen null.
            this.OnPropertyChanged("TechnicalAnalysic");
            this.OnPropertyChanged("StrategyTradeCanvas");
            // Saving a canvas as a template changes what the panel lists, so the panel refreshes.
            StrategyTradeCanvas.OnSaveAsTemplate += StrategyTradeCanvas_OnSaveAsTemplate;
        }

        /// <summary>
        /// 丢弃策略画布的内容
        /// </summary>
        public void Discard()
        {
            if (StrategyTradeCanvas != null)
            {
                StrategyTradeCanvas.Discard();
            }
        }

        public override void OnDispose()
        {
            // Strategies kept on the chart (not discarded) are let go, to be put back when reopened.
            if (StrategyTradeCanvas != null)
                StrategyTradeCanvas.Release();
            base.OnDispose();
            StrategyTradeCenter.Release();
        }
    }
}
