/*
 * Shows a finished strategy trade as a circular marker. Setting TradeInfo decides whether the
 * open/close flag is visible and notifies bindings. OnRender draws a ring and the buy/sell flag
 * text centred in the control, using a brush taken from resources. A right click opens the
 * "RightMouseButtonMenu" context menu, whose close command raises the bubbling StrategyClosed
 * event.
 */
#region

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using StrategyTrade;
using QuadeRia.Common.Commands;

#endregion

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// FinishiedStrategyBar.xaml 的交互逻辑
    /// </summary>
    public partial class FinishiedStrategyBar : Canvas, INotifyPropertyChanged
    {
        #region DependencyProperty

        /// <summary>
        /// Defaults to red and binds two-way by default; OnRender later points it at a resource
        /// brush.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(Brush), typeof(FinishiedStrategyBar),
                                        new FrameworkPropertyMetadata(Brushes.Red,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal, null, null));

        #endregion

        #region Event

        /// <summary>
        /// Bubbles so an ancestor can handle the closing; the StrategyEventArgs it carries has null
        /// for its first two arguments.
        /// </summary>
        public static readonly RoutedEvent StrategyClosed = EventManager.RegisterRoutedEvent(
            "StrategyClosed", RoutingStrategy.Bubble, typeof(EventHandler<StrategyEventArgs>), typeof(FinishiedStrategyBar));

        #endregion

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public FinishiedStrategyBar()
        {
            this.InitializeComponent();

            // The tooltip binds to this control, so its bindings read TradeInfo and
            // OCFlagVisibility and refresh through PropertyChanged.
            ToolTips.DataContext = this;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Starts collapsed; only OnTradeInfoChanged can make it Visible.
        /// </summary>
        private Visibility _OCFlagVisibility = Visibility.Collapsed;

        /// <summary>
        /// 显示Open/Close 标志
        /// </summary>
        public Visibility OCFlagVisibility
        {
            get { return _OCFlagVisibility; }
            set
            {
                _OCFlagVisibility = value;
                OnPropertyChanged("OCFlagVisibility");
            }
        }

        private TradeInfo _TradeInfo;

        public TradeInfo TradeInfo
        {
            get { return _TradeInfo; }
            set
            {
                _TradeInfo = value;

                // Visibility is recomputed first, so its own change notification is raised before
                // the one for TradeInfo.
                OnTradeInfoChanged();

                OnPropertyChanged("TradeInfo");

            }
        }

        #endregion

        #region PropertyChanged

        protected void OnTradeInfoChanged()
        {

            if (TradeInfo != null)
            {

                // A null TradeInfo, an unknown stock id or a non-option symbol all leave the flag
                // collapsed.
                SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(TradeInfo.StkId);

                if (symbol != null && (symbol.SymbolType == Cubic.Quotation.SymbolType.Option ||
                    symbol.SymbolType == Cubic.Quotation.SymbolType.Option))
                {
                    OCFlagVisibility = Visibility.Visible;
                }
                else
                {
                    OCFlagVisibility = Visibility.Collapsed;
                }
            }
            else
            {
                OCFlagVisibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Commands

        public ICommand CloseCommand
        {
            get
            {
                // Each read of the property builds a new command, and the MenuItem parameter is
                // ignored.
                return new DelegateCommand<MenuItem>(x =>
                {
                    this.RaiseEvent(new StrategyEventArgs(null, null, StrategyClosed, this));
                });
            }
        }

        #endregion


        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (TradeInfo == null)
                return;

            // BSFlag "B" selects BuyBrush and any other value, "S" included, selects SellBrush.
            // The resource reference keeps Foreground following that resource if it is replaced.
            this.SetResourceReference(ForegroundProperty, TradeInfo.BSFlag == "B" ? "BuyBrush" : "SellBrush");

            // The radii are inset by 2 for the 2-wide pen. For example, a 20x20 control gets
            // centre (10,10) and radius 8.
            dc.DrawEllipse(Brushes.Transparent, new Pen(Foreground, 2), new Point(this.RenderSize.Width / 2, this.RenderSize.Height / 2),
                           this.RenderSize.Width / 2 - 2, this.RenderSize.Height / 2 - 2);

            FormattedText formattedText = new FormattedText(TradeInfo.BSFlag,
                                                            System.Globalization.CultureInfo.CurrentUICulture,
                                                            FlowDirection.LeftToRight,
                                                            new Typeface(new FontFamily(), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal),
                                                            12, Foreground);

            // The text is centred on both axes. For example, a width of 20 and a text width of 8
            // put x at 6.
            dc.DrawText(formattedText, new Point((this.RenderSize.Width - formattedText.WidthIncludingTrailingWhitespace) / 2,
                                                 (this.RenderSize.Height - formattedText.Height) / 2));
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);

            // FindResource throws when the key is not found, so the null check only handles a
            // resource that is not a ContextMenu.
            ContextMenu contextMenu = FindResource("RightMouseButtonMenu") as ContextMenu;

            if (contextMenu != null)
            {
                // PlacementTarget makes the menu open relative to this bar rather than the mouse's
                // default target.
                contextMenu.PlacementTarget = this;
                contextMenu.IsOpen = true;
            }
        }
    }
}
