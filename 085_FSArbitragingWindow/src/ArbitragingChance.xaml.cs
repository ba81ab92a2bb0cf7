/*
 * Shows one arbitrage chance for a pairing of a future symbol and a combo symbol, and builds an
 * ArbitragingInfo for that pair on the first activation. Four two-way dependency properties hold
 * the two symbols, the built info and the selected info. Both commands copy the built info into
 * SelectedArbitraging, and the double-click command also bubbles a routed event that carries it.
 * When the selection-changed event runs, its handler sets the built info's flag by comparing
 * server codes with the selection. Disposal releases the built info.
 */
using Cubic.CombinQuotationWindow.Models;
using System;
using System.Windows;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace FSArbitragingWindow
{
    public class ArbitragingChance : WindowBase
    {
        /// <summary>
        /// All four properties share the same metadata: a null default, two-way binding by default,
        /// journaling, and DefaultPropertyChangedCallback as the change callback.
        /// </summary>
        public static readonly DependencyProperty FutureSymbolProperty =
            DependencyProperty.Register("FutureSymbol", typeof(SymbolBase), typeof(ArbitragingChance),
                new FrameworkPropertyMetadata(null,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty ComboSymbolProperty =
            DependencyProperty.Register("ComboSymbol", typeof(Combo), typeof(ArbitragingChance),
                new FrameworkPropertyMetadata(null,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty ArbitragingProperty =
            DependencyProperty.Register("Arbitraging", typeof(ArbitragingInfo), typeof(ArbitragingChance),
                new FrameworkPropertyMetadata(null,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SelectedArbitragingProperty =
            DependencyProperty.Register("SelectedArbitraging", typeof(ArbitragingInfo), typeof(ArbitragingChance),
                new FrameworkPropertyMetadata(null,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// The event is registered under the name DoubleClicked rather than the field's name and
        /// bubbles up the element tree. The DoubleClicked event below is its CLR wrapper.
        /// </summary>
        public static readonly RoutedEvent ClickChangedEvent = EventManager.RegisterRoutedEvent(
            "DoubleClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
            typeof(ArbitragingChance));

        public SymbolBase FutureSymbol
        {
            get { return (SymbolBase)GetValue(FutureSymbolProperty); }
            set { SetValue(FutureSymbolProperty, value); }
        }

        public Combo ComboSymbol
        {
            get { return (Combo)GetValue(ComboSymbolProperty); }
            set { SetValue(ComboSymbolProperty, value); }
        }

        public ArbitragingInfo Arbitraging
        {
            get { return (ArbitragingInfo)GetValue(ArbitragingProperty); }
            set { SetValue(ArbitragingProperty, value); }
        }

        public ArbitragingInfo SelectedArbitraging
        {
            get { return (ArbitragingInfo)GetValue(SelectedArbitragingProperty); }
            set { SetValue(SelectedArbitragingProperty, value); }
        }

        /// <summary>
        /// The new modifier hides an inherited member of the same name. The constructor subscribes
        /// to this event, so raising it runs the flag check.
        /// </summary>
        public new event PropertyChangedHandler SelectedArbitragingChanged;

        public ArbitragingChance()
        {
            // Loads the markup from its relative component path before the handler is attached.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Components\\ArbitragingChance.xaml", UriKind.Relative));
            SelectedArbitragingChanged += ArbitragingChance_SelectedArbitragingChanged;
        }

        /// <summary>
        /// Does nothing unless the future symbol, the selection and the built info are all set, so
        /// the flag keeps its previous value. For example, if the selection has the same future
        /// server code and the same combo server code as this control, the flag becomes true. A
        /// match on only one of the two codes sets it false.
        /// </summary>
        private void ArbitragingChance_SelectedArbitragingChanged()
        {
            if (FutureSymbol != null && SelectedArbitraging != null && Arbitraging != null)
            {
                if (FutureSymbol.ServerCode == SelectedArbitraging.FutureSymbol.ServerCode &&
                    ComboSymbol.Symbol.ServerCode == SelectedArbitraging.ComboSymbol.Symbol.ServerCode)
                {
                    Arbitraging.ArbitragingFlag = true;
                }
                else
                {
                    Arbitraging.ArbitragingFlag = false;
                }
            }
        }

        public event RoutedEventHandler DoubleClicked
        {
            add { AddHandler(ClickChangedEvent, value); }
            remove { RemoveHandler(ClickChangedEvent, value); }
        }

        /// <summary>
        /// Arbitraging stays null until the first activation, and stays null after it if either
        /// symbol is unset. The commands, the flag check and disposal all read it.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            if (FutureSymbol != null && ComboSymbol != null)
            {
                Arbitraging = new ArbitragingInfo(ComboSymbol, FutureSymbol);
            }
        }

        public IControlCommand ChanceDoubleClickCommand
        {
            get
            {
                // Each read of this property builds a new command object.
                return new ControlCommand(cc =>
                    {
                        SelectedArbitraging = Arbitraging;
                        // The old value is passed as null. The new value is the selection just
                        // assigned, so handlers receive the built info.
                        base.RaiseEvent(new RoutedPropertyChangedEventArgs<ArbitragingInfo>(null, SelectedArbitraging)
                        {
                            RoutedEvent = ClickChangedEvent
                        });
                    }, null, false, "");
            }
        }

        public IControlCommand SelectedCommand
        {
            get
            {
                return new ControlCommand(cc =>
                    {
                        // Same selection step as the double-click command, but no routed event is
                        // raised.
                        SelectedArbitraging = Arbitraging;
                    }, null, false, "");
            }
        }

        public override void OnDispose()
        {
            // The built info is null when the window was never activated or a symbol was missing.
            // It is disposed before the base teardown runs.
            if (Arbitraging != null)
            {
                Arbitraging.Dispose();
            }
            base.OnDispose();
        }
    }
}
