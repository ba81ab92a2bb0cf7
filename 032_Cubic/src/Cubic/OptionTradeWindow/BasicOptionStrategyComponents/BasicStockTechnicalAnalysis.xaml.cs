/*
 * Hosts a technical-analysis chart for one symbol inside a wizard window, keeps that symbol's
 * quote fields subscribed, and forwards keyboard and menu actions to the chart. The constructor
 * loads the XAML. First activation hooks the symbol-ID handler, runs it once, and then looks up
 * the chart element. Each ID change resolves the symbol and replaces the subscription on a proxy
 * that the window owns until disposal.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Commands;
using Cubic.Quotation;
using Cubic.Connection;
using Cubic.Business;
using Cubic.TechnicalAnalysis;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// BasicStockTechnicalAnalysis.xaml 的交互逻辑
    /// </summary>
    public class BasicStockTechnicalAnalysis : Cubic.Wizard.WindowBase
    {
        public BasicStockTechnicalAnalysis()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BasicOptionStrategyComponents\\BasicStockTechnicalAnalysis.xaml", UriKind.Relative));
        }
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
           
            this.SymbolIDChanged += BasicStockTechnicalAnalysis_SymbolIDChanged;
            // Called directly once so that an ID assigned before activation is also resolved and
            // subscribed.
            BasicStockTechnicalAnalysis_SymbolIDChanged();

            // The chart is looked up after the base activation; the key handler and menu command
            // rely on this field being set.
            TechnicalAnalysic = this.GetElementByName<TechnicalAnalysic>("TechnicalAnalysic");
            TechnicalAnalysic.PreviewKeyDown += TechnicalAnalysic_PreviewKeyDown;
        }

        /// <summary>
        /// Shared by all instances; these are the quote fields requested for whichever symbol is
        /// shown.
        /// </summary>
        private static readonly Cubic.Quotation.SymbolField[] SubscribeFields = new Cubic.Quotation.SymbolField[]
        {
            SymbolField.KnockPrice,
            SymbolField.SellPrice1,SymbolField.BuyPrice1,
            SymbolField.ClosePrice,SymbolField.HighPrice,SymbolField.LowPrice,
            SymbolField.OpenPrice,SymbolField.DiffRate,SymbolField.TotalKnockQty
        };

        /// <summary>
        /// One proxy per window, reused across symbol changes and released in OnDispose.
        /// </summary>
        private Cubic.Quotation.SubscribeProxy SP = new SubscribeProxy(SubscribeFields);
        void BasicStockTechnicalAnalysis_SymbolIDChanged()
        {
            // Resolves to null when the quotation center has no symbol for the ID.
            this.Symbol = QuotationCenter.QuotCenter.GetSymbol(this.SymbolID);

            // Clearing first means that switching from symbol A to B leaves only B subscribed; a
            // null symbol leaves nothing subscribed.
            SP.UnSubscribeAll();
            if (this.Symbol != null)
                SP.SubscribeAsync(this.Symbol);
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // The disposed check and the null reset stop a second OnDispose from disposing the
            // proxy again.
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }
        }

        /// <summary>
        /// Binds two-way by default and is journaled; Symbol below is registered the same way.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
         DependencyProperty.Register("SymbolID",
             typeof(string),
             typeof(BasicStockTechnicalAnalysis),
             new FrameworkPropertyMetadata(null,
                 FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                 FrameworkPropertyMetadataOptions.Journal, Cubic.Wizard.ControlBase.DefaultPropertyChangedCallback
                 ));
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { base.SetValue(SymbolIDProperty, value); }
        }

        public event Cubic.Wizard.PropertyChangedHandler SymbolIDChanged;

        public static readonly DependencyProperty SymbolProperty =
         DependencyProperty.Register("Symbol",
             typeof(SymbolBase),
             typeof(BasicStockTechnicalAnalysis),
             new FrameworkPropertyMetadata(null,
                 FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                 FrameworkPropertyMetadataOptions.Journal, Cubic.Wizard.ControlBase.DefaultPropertyChangedCallback
                 ));
        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { base.SetValue(SymbolProperty, value); }
        }

        public event Cubic.Wizard.PropertyChangedHandler SymbolChanged;
        TechnicalAnalysic TechnicalAnalysic;

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Makes the chart the element that receives focus when the window gains keyboard
            // focus.
            SetDefaultKeyboardFocusedElement(TechnicalAnalysic);
            base.OnGotKeyboardFocus(e);
        }

        void TechnicalAnalysic_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the trend window only once a symbol is resolved; otherwise the key is
            // left unhandled for the chart.
            if (e.Key == Key.Return)
            {
                if ( this.Symbol != null)
                {
                    SymbolTendencyWindow.Show(this.Symbol, this.Window);
                    e.Handled = true;
                }
            }
        }

        public ICommand MenuItemClickCommand
        {
            get
            {
                // Each read of the property builds a new command instance.
                return new DelegateCommand<object, MouseButtonEventArgs>((cc, e) =>
                {
                    // Senders that are not menu items are ignored.
                    if (cc != null && cc is MenuItem)
                    {
                        // Dispatch relies on the literal header text, so renaming a menu header in
                        // XAML changes which branch runs.
                        if ((cc as MenuItem).Header.ToString() == "画线")
                        {
                            TechnicalAnalysic.ShowGraphToolsPanel();
                        }
                        else if ((cc as MenuItem).Header.ToString() == "叠加K线")
                        {
                             TechnicalAnalysic.AttachKLine();
                        }
                        else
                        {
                            // Any other header is shown back to the user in an exclamation box.
                            MessageBox.Show((cc as MenuItem).Header + "", "提示",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                });
            }
        } 
    }
}
