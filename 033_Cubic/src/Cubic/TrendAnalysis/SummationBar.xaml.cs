/*
 * Shows a dialog whose result is kept in IsSuccess and which closes its hosting Window when the
 * user confirms, when the user cancels, or when SymbolIDChanged is raised. SetSymbolType sets
 * three visibility properties for stock, index and future items from a symbol's type and exchange.
 * Callers set the symbol type before showing the dialog, then read IsSuccess and SymbolID once the
 * window has closed.
 */
namespace Cubic.TrendAnalysis
{
    using Cubic.Quotation;
    using Cubic.Wizard;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class SummationBar : WindowBase
    {
        /// <summary>
        /// Each visibility property starts as Visible and binds two-way by default, so bound
        /// elements stay shown until SetSymbolType changes the value.
        /// </summary>
        public static readonly DependencyProperty FutureVisiblityProperty = DependencyProperty.Register("FutureVisiblity", typeof(Visibility), typeof(SummationBar), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
        public static readonly DependencyProperty IndexVisiblityProperty = DependencyProperty.Register("IndexVisiblity", typeof(System.Windows.Visibility), typeof(SummationBar), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
        /// <summary>
        /// Starts true; the cancel button is the only place that sets it false, and the confirm
        /// button and a SymbolID change set it back to true.
        /// </summary>
        public bool IsSuccess = true;
        public static readonly DependencyProperty StockVisiblityProperty = DependencyProperty.Register("StockVisiblity", typeof(System.Windows.Visibility), typeof(SummationBar), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
        /// <summary>
        /// Defaults to null, so SymbolID reads null until a binding or caller supplies an id.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(SummationBar), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));


        public SummationBar()
        {
            this.InitializeComponent();
            // The handler is attached for the life of the control, so every later SymbolIDChanged
            // closes the window as a success.
            this.SymbolIDChanged += new PropertyChangedHandler(this.SummationBar_SymbolIDChanged);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close so that code which reacts to the window closing already sees a
            // cancelled result.
            this.IsSuccess = false;
            Window.Close();
        }

        public string SymbolID
        {
            get
            {
                return (string) base.GetValue(SymbolIDProperty);
            }
            set
            {
                base.SetValue(SymbolIDProperty, value);
            }
        }

        public System.Windows.Visibility StockVisiblity
        {
            get
            {
                return (System.Windows.Visibility)base.GetValue(StockVisiblityProperty);
            }
            set
            {
                base.SetValue(StockVisiblityProperty, value);
            }
        }
        public System.Windows.Visibility IndexVisiblity
        {
            get
            {
                return (System.Windows.Visibility)base.GetValue(IndexVisiblityProperty);
            }
            set
            {
                base.SetValue(IndexVisiblityProperty, value);
            }
        }
        public System.Windows.Visibility FutureVisiblity
        {

            get
            {
                return (System.Windows.Visibility)base.GetValue(FutureVisiblityProperty);
            }
            set
            {
                base.SetValue(FutureVisiblityProperty, value);
            }
        }



        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        public event PropertyChangedHandler FutureVisiblityChanged;

        public event PropertyChangedHandler IndexVisiblityChanged;

        public event PropertyChangedHandler StockVisiblityChanged;

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// Dereferences symbol without a check, so a null symbol throws. A Stock symbol shows stock
        /// and index and collapses future. An Index symbol always shows index and stock. A symbol
        /// of any other type leaves all three values as they were.
        /// </summary>
        public void SetSymbolType(SymbolBase symbol)
        {
            if (symbol.SymbolType == SymbolType.Stock)
            {
                this.StockVisiblity = System.Windows.Visibility.Visible;
                this.IndexVisiblity = System.Windows.Visibility.Visible;
                this.FutureVisiblity = System.Windows.Visibility.Collapsed;
            }
            else if (symbol.SymbolType == SymbolType.Stock)
            {
                this.StockVisiblity = System.Windows.Visibility.Visible;
                this.IndexVisiblity = System.Windows.Visibility.Visible;
                this.FutureVisiblity = System.Windows.Visibility.Collapsed;
            }
            else if (symbol.SymbolType == SymbolType.Stock)
            {
                this.StockVisiblity = System.Windows.Visibility.Visible;
                this.IndexVisiblity = System.Windows.Visibility.Visible;
                this.FutureVisiblity = System.Windows.Visibility.Collapsed;
            }
            else if (symbol.SymbolType == SymbolType.Index)
            {
                this.IndexVisiblity = System.Windows.Visibility.Visible;
                // An index on exchange 'X' collapses future, so the result is stock and index
                // visible with future collapsed; an index on any other exchange shows all three.
                if (symbol.ExchID == 'X')
                {
                    this.StockVisiblity = System.Windows.Visibility.Visible;
                    this.FutureVisiblity = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    this.StockVisiblity = System.Windows.Visibility.Visible;
                    this.IndexVisiblity = System.Windows.Visibility.Visible;
                    this.FutureVisiblity = System.Windows.Visibility.Visible;
                }
            }
        }

        private void SummationBar_SymbolIDChanged()
        {
            this.IsSuccess = true;
            // Close is queued on the dispatcher, so it runs after the property change that raised
            // this handler has finished rather than during it. IsSuccess is already true by then.
            base.Dispatcher.BeginInvoke(new Action(() =>
            {
                Window.Close();
            }), new object[0]);
        }

        private void SureButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes at once rather than through the dispatcher, because the close comes straight
            // from a click and not from inside a property change.
            this.IsSuccess = true;
            Window.Close();
        }
    }
}
