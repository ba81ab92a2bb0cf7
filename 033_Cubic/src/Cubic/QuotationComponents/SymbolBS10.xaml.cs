/*
 * Shows a ten-level bid/ask book for one stock and tracks its inner/outer volume ratio as a star
 * width. The symbol is resolved from SymbolId once the window is first activated and again on each
 * SymbolId change; the subscription proxy is then pointed at it. Every quote update and every
 * simulated update is marshalled onto the UI thread, and there the ratio is recomputed from the
 * Symbol property. The width is reset to 1* when the market closes. Order windows are opened by
 * commands at a given price, and outgoing SymbolID triggers are dropped for non-stock symbols.
 */
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Quotation;
using Cubic.Wizard;
using System;
using System.Windows;
using System.Windows.Input;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// 10挡买卖盘
    /// </summary>
    public class SymbolBS10 : WindowBase
    {
        /// <summary>
        /// Filled from the user configuration in the constructor, and only when the constructor
        /// runs on the main thread outside design mode.
        /// </summary>
        private SaleCategory MyConfig;

        /// <summary>
        /// WidthRateProperty
        /// </summary>
        public static readonly DependencyProperty WidthRateProperty
                    = DependencyProperty.Register("WidthRate", typeof(GridLength), typeof(SymbolBS10),
                                                  new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star),
                                                  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                                  | FrameworkPropertyMetadataOptions.Journal,
                                                  ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// WidthRate
        /// </summary>
        public GridLength WidthRate
        {
            // Star width built from InnerVolume/OuterVolume. Its visible effect depends on the
            // other star columns it is laid out against.
            get { return (GridLength)GetValue(WidthRateProperty); }
            set { SetValue(WidthRateProperty, value); }
        }
        public event PropertyChangedHandler WidthRateChanged;


        /// <summary>
        /// 订阅信息
        /// </summary>
        private static SymbolField[] SubscribeFields = new SymbolField[] 
    { 
        SymbolField.ClosePrice, 
        SymbolField.SuspendedFlag,
        SymbolField.TradeStatus, 
        SymbolField.KnockPrice,
        SymbolField.TotalKnockQty,
        SymbolField.InnerVolume,
        SymbolField.OuterVolume,
        SymbolField.BuyPrice1,
        SymbolField.BuyPrice2,
        SymbolField.BuyPrice3,
        SymbolField.BuyPrice4,
        SymbolField.BuyPrice5,
        SymbolField.BuyPrice6,
        SymbolField.BuyPrice7,
        SymbolField.BuyPrice8,
        SymbolField.BuyPrice9,
        SymbolField.BuyPrice10,
        SymbolField.SellPrice1,
        SymbolField.SellPrice2,
        SymbolField.SellPrice3,
        SymbolField.SellPrice4,
        SymbolField.SellPrice5,
        SymbolField.SellPrice6,
        SymbolField.SellPrice7,
        SymbolField.SellPrice8,
        SymbolField.SellPrice9,
        SymbolField.SellPrice10,
        SymbolField.BuyQty1,
        SymbolField.BuyQty2,
        SymbolField.BuyQty3,
        SymbolField.BuyQty4,
        SymbolField.BuyQty5,
        SymbolField.BuyQty6,
        SymbolField.BuyQty7,
        SymbolField.BuyQty8,
        SymbolField.BuyQty9,
        SymbolField.BuyQty10,
        SymbolField.SellQty1,
        SymbolField.SellQty2,
        SymbolField.SellQty3,
        SymbolField.SellQty4,
        SymbolField.SellQty5,
        SymbolField.SellQty6,
        SymbolField.SellQty7,
        SymbolField.SellQty8,
        SymbolField.SellQty9,
        SymbolField.SellQty10
    };

        /// <summary>
        /// 当前合约的订阅对象
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        /// <summary>
        /// Loads the XAML first so the visual tree exists even in the designer. Config and event
        /// wiring are skipped in design mode and off the main thread.
        /// </summary>
        public SymbolBS10()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SymbolBS10.xaml", System.UriKind.Relative));
            if (ViewHelper.IsInDesignMode) return;
            if (!ApplicaionHelper.IsInMainThread) return;
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            // Needs the matching removal in OnDispose, because the quotation center keeps this
            // window reachable through the handler.
            QuotationCenter.QuotCenter.MarketStatusChangedEvent += new EventHandler<MarketStatusChangedArgs>(Market_MarketStatusChangedEvent);
        }

        /// <summary>
        /// Symbol resolution is deferred until first activation. It then runs once directly, so a
        /// SymbolId set before activation is still applied.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            SymbolIdChanged += SymbolBS10_SymbolIdChanged;
            SymbolBS10_SymbolIdChanged();
        }

        /// <summary>
        /// Disposes the proxy once and nulls it, so a repeated OnDispose does not dispose it again.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in the constructor.
            QuotationCenter.QuotCenter.MarketStatusChangedEvent -= new EventHandler<MarketStatusChangedArgs>(Market_MarketStatusChangedEvent);
        }

        /// <summary>
        /// Does nothing when the id is unknown or resolves to the symbol already shown, which
        /// avoids resubscribing to the same feed.
        /// </summary>
        private void SymbolBS10_SymbolIdChanged()
        {
            var symb = BusinessCenter.QuotationCenter.GetSymbol(SymbolId);
            if (symb != null && symb != Symbol)
            {
                // Old subscriptions are dropped before Symbol changes, so updates for the previous
                // symbol stop arriving.
                SP.UnSubscribeAll();
                Symbol = symb;
                // Resets the ratio to 1* until the first update for the new symbol arrives.
                WidthRate = new GridLength(1, GridUnitType.Star);
                // Init and SimulateUpdate share one handler, so initial data and simulated data
                // follow the same path as live updates.
                SP.Init = SP_Update;
                SP.SimulateUpdate = SP_Update;
                SP.SubscribeAsync(Symbol);
            }
        }

        private void Market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // The market event may be raised on another thread, so the dependency properties are
            // touched only through the dispatcher.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                if (Symbol != null && Symbol.Market == e.Market)
                {
                    // Only a close on this symbol's own market resets the width. Other status
                    // changes, and changes on other markets, leave it as it is.
                    if (e.Market.Status == MarketStatus.Closed)
                    {
                        WidthRate = new GridLength(1, GridUnitType.Star);
                    }
                }
            }));
        }

        /// <summary>
        /// A SymbolID trigger for a resolved non-stock symbol returns before the base call, so it
        /// is not forwarded. A null value, an unknown id or a stock passes through.
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            switch (name)
            {
                case "SymbolID":
                    //指数不能触发
                    if (value != null)
                    {
                        var symb = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                        if (symb != null && symb.SymbolType != SymbolType.Stock)
                        {
                            return;
                        }
                    }
                    break;
            }
            base.OnTrigger(source, name, value);
        }

        /// <summary>
        /// Raised automatically when the window is being deactivated, and filtered by OnTrigger
        /// above.
        /// </summary>
        [AutoTrigger("SymbolID", AutoTriggerMode.OnWindowDeactiving)]
        public string SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty); }
            set { SetValue(SymbolIdProperty, value); }
        }
        public static readonly DependencyProperty SymbolIdProperty
            = DependencyProperty.Register("SymbolId", typeof(string), typeof(SymbolBS10),
                                          new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                                                              | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SymbolIdChanged;

        /// <summary>
        /// 证券结构数据
        /// </summary>
        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }
        public static readonly DependencyProperty SymbolProperty
            = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(SymbolBS10),
                                          new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                                                              | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SymbolChanged;

        /// <summary>
        /// Reads the Symbol property rather than the argument. For example, InnerVolume 300 and
        /// OuterVolume 200 give 300.0/200 = 1.5*. The +0.0 forces floating-point division, so 1/3
        /// gives about 0.33 instead of 0.
        /// </summary>
        private void SymbolCallback(SymbolBase symb)
        {
            if (Symbol.OuterVolume != 0)
            {
                WidthRate = new GridLength((Symbol.InnerVolume + 0.0) / Symbol.OuterVolume, GridUnitType.Star);
            }
            else
            {
                // With zero outer volume the ratio is undefined, so the largest double is used as
                // the star value.
                WidthRate = new GridLength(Double.MaxValue, GridUnitType.Star);
            }
        }

        /// <summary>
        /// The proxy may call back off the UI thread, so the width update is invoked synchronously
        /// on the window's dispatcher.
        /// </summary>
        private void SP_Update(object sender, UpdateEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                SymbolCallback(sender as SymbolBase);
            }));
        }

        /// <summary>
        /// Each read builds a new command. Its double parameter is passed to the order window as
        /// the second argument, and the order window opens in the buy area for the current symbol.
        /// </summary>
        public ICommand BuyOrder
        {
            get
            {
                var cmd = new DelegateCommand<double>(cc =>
                {
                    // Nothing happens before a symbol has been resolved.
                    if (Symbol != null)
                    {
                        OrderWindow.Show(Symbol.ServerCode, cc, false, BSArea.BuyArea, this);
                    }
                });
                return cmd;
            }
        }

        /// <summary>
        /// Same as BuyOrder, but the order window opens in the sell area.
        /// </summary>
        public ICommand SellOrder
        {
            get
            {
                var cmd = new DelegateCommand<double>(cc =>
                {
                    if (Symbol != null)
                    {
                        OrderWindow.Show(Symbol.ServerCode, cc, false, BSArea.SellArea, this);
                    }
                });
                return cmd;
            }
        }

        /// <summary>
        /// Same as BuyOrder, but the order window opens in the knock area.
        /// </summary>
        public ICommand KnockOrder
        {
            get
            {
                var cmd = new DelegateCommand<double>(cc =>
                {
                    if (Symbol != null)
                    {
                        OrderWindow.Show(Symbol.ServerCode, cc, false, BSArea.KnockArea, this);
                    }
                });
                return cmd;
            }
        }

        public string DisplayMode
        {
            get { return (string)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }
        /// <summary>
        /// Defaults to the string "1". Like the other properties here, it binds two-way by default
        /// and is journaled.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty
            = DependencyProperty.Register("DisplayMode", typeof(string), typeof(SymbolBS10),
                                          new FrameworkPropertyMetadata("1", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                                                              | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));
    }
}
