/*
 * Shows the basic information of a combo symbol and keeps that Combo's ComboFlag in line with the
 * current selection. On first activation with no arbitrage selected, the flag is set by comparing
 * server codes with the first custom combo symbol. After that, the SelectedArbitragingChanged
 * handler sets it by comparing names with the selected arbitrage's combo symbol. Commands expose a
 * bubbling DoubleClicked routed event that carries the selection and copy the symbol's server code
 * into ComboSymbolId. Mouse handlers capture and release the mouse on a grid.
 */
using Cubic.CombinQuotationWindow.Models;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace FSArbitragingWindow
{
    /// <summary>
    /// CombineBasicInfo.xaml 的交互逻辑
    /// </summary>
    public partial class CombineBasicInfo : WindowBase
    {
        /// <summary>
        /// The Combo being shown. Both the activation logic and the selection handler set ComboFlag
        /// on it directly.
        /// </summary>
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(Combo), typeof(CombineBasicInfo), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public Combo Symbol
        {
            get { return (Combo)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }
        public static readonly DependencyProperty SelectedArbitragingProperty = DependencyProperty.Register("SelectedArbitraging", typeof(ArbitragingInfo), typeof(CombineBasicInfo), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ArbitragingInfo SelectedArbitraging
        {
            get { return (ArbitragingInfo)GetValue(SelectedArbitragingProperty); }
            set { SetValue(SelectedArbitragingProperty, value); }
        }
        /// <summary>
        /// Subscribed in the constructor to CombineBasicInfo_SelectedArbitragingChanged. That
        /// handler recomputes ComboFlag for the new selection.
        /// </summary>
        public event PropertyChangedHandler SelectedArbitragingChanged;
        public static readonly DependencyProperty ComboSymbolIdProperty = DependencyProperty.Register("ComboSymbolId", typeof(string), typeof(CombineBasicInfo), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public string ComboSymbolId
        {
            get { return (string)GetValue(ComboSymbolIdProperty); }
            set { SetValue(ComboSymbolIdProperty, value); }
        }
        /// <summary>
        /// Registered under the name "DoubleClicked" and exposed through the DoubleClicked event
        /// accessor below. It bubbles up the element tree.
        /// </summary>
        public static readonly RoutedEvent ClickChangedEvent = EventManager.RegisterRoutedEvent("DoubleClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CombineBasicInfo));
        public CombineBasicInfo()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Components\\CombineBasicInfo.xaml", UriKind.Relative));
            SelectedArbitragingChanged += new PropertyChangedHandler(CombineBasicInfo_SelectedArbitragingChanged);
        }
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // The server-code check runs only when nothing is selected yet. With a selection in
            // place, ComboFlag is left to the selection handler.
            if (SelectedArbitraging == null)
            {
                ReadOnlyCollection<CustomComboSymbol> comboSymbols = CustomComboSymbol.CustomComboSymbols;
                if (comboSymbols != null && comboSymbols.Count > 0)
                {
                    if (Symbol != null && Symbol.Symbol != null)
                    {
                        // Only the first custom combo symbol is compared. For example, with custom
                        // symbols whose server codes are A and B, a Symbol with code B gets
                        // ComboFlag false.
                        if (comboSymbols.First().ServerCode == Symbol.Symbol.ServerCode)
                        {
                            this.Symbol.ComboFlag = true;
                        }
                        else
                        {
                            Symbol.ComboFlag = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Nothing changes unless Symbol, its inner Symbol and SelectedArbitraging are all
        /// non-null. The match is by Name, not by the ServerCode used on activation.
        /// </summary>
        private void CombineBasicInfo_SelectedArbitragingChanged()
        {
            if (this.Symbol != null && this.Symbol.Symbol != null && SelectedArbitraging != null)
            {
                if (this.Symbol.Symbol.Name == SelectedArbitraging.ComboSymbol.Name)
                {
                    Symbol.ComboFlag = true;
                }
                else
                {
                    Symbol.ComboFlag = false;
                }
            }
        }
        public IControlCommand DoubleClickCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // The old value is always null and the new value is the current selection.
                    // Handlers of DoubleClicked read the chosen arbitrage from NewValue.
                    RoutedPropertyChangedEventArgs<ArbitragingInfo> newArgs = new RoutedPropertyChangedEventArgs<ArbitragingInfo>(null, SelectedArbitraging);
                    newArgs.RoutedEvent = ClickChangedEvent;
                    RaiseEvent(newArgs);
                });
            }
        }
        /// <summary>
        /// Copies the server code of the shown symbol into the two-way bindable ComboSymbolId.
        /// </summary>
        public IControlCommand SelectedCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (this.Symbol != null)
                    {
                        this.ComboSymbolId = this.Symbol.Symbol.ServerCode;
                    }
                });
            }
        }
        public event RoutedEventHandler DoubleClicked
        {
            add { base.AddHandler(ClickChangedEvent, value); }
            remove { base.RemoveHandler(ClickChangedEvent, value); }
        }

        #region 拖动窗体
        /// <summary>
        /// Set while the left button is held down on the grid. It lets mouse-up release the capture
        /// only if this control took it.
        /// </summary>
        private bool isDragDropInEffect;
        private Point pos = new Point();
        /// <summary>
        /// Records the press point relative to the window root and captures the mouse to the grid.
        /// Capturing means the matching button-up reaches this handler even if the pointer has left
        /// the grid.
        /// </summary>
        private void gird_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            this.isDragDropInEffect = true;
            this.pos = e.GetPosition(null);
            fe.CaptureMouse();
        }

        /// <summary>
        /// Clears the drag flag before releasing the capture. A button-up without an earlier
        /// captured press does nothing.
        /// </summary>
        private void gird_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isDragDropInEffect)
            {
                FrameworkElement fe = sender as FrameworkElement;
                this.isDragDropInEffect = false;
                fe.ReleaseMouseCapture();
            }
        }
        #endregion
    }
}
