/*
 * A live VIX window. The user picks an underlying, the window subscribes to level-one bid and ask
 * on that underlying's options, and a timer recomputes the index. Each tick passes the options to
 * VIXMonthLists.ComputeVIX, stores positive results in VIXDataManager under the underlying's
 * server code, and redraws the chart from the stored history. Changing the underlying swaps the
 * subscription, clears the chart and resets VIXValue. The timer starts only at first activation,
 * once the chart element can be found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.OptionQuotationWindow
{
    /// <summary>
    /// 实时VIX指数（菜单 MKTOptionVIX）：选标的，每 VIXParameter.VIXSnapInterval 毫秒由
    /// VIXMonthLists.ComputeVIX 按其期权的两个到期月算一次，存入 VIXDataManager 并由 VIXChart 画出。
    /// </summary>
    public class OptionRealtimeVIXIndex : WindowBase
    {
        /// <summary>
        /// Binds two-way by default, so a bound selector both sets the underlying and follows
        /// changes to it.
        /// </summary>
        public static readonly DependencyProperty UnderlyingSymbolProperty = DependencyProperty.Register("UnderlyingSymbol", typeof(SymbolBase), typeof(OptionRealtimeVIXIndex),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty VIXValueProperty = DependencyProperty.Register("VIXValue", typeof(double), typeof(OptionRealtimeVIXIndex),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// The interval is read once, when the window is constructed.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(VIXParameter.VIXSnapInterval) };
        /// <summary>
        /// Only the best bid and best ask are subscribed, since these are the fields kept live for
        /// the options.
        /// </summary>
        private readonly SubscribeProxy _optionsSubscribeProxy = new SubscribeProxy(new[] { SymbolField.SellPrice1, SymbolField.BuyPrice1 });
        private List<CNOSymbol> _options = new List<CNOSymbol>();
        private VIXChart _vixChart;

        public OptionRealtimeVIXIndex()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionRealtimeVIXIndex.xaml", UriKind.Relative));
            // In the designer or off the main thread, construction stops after loading the XAML,
            // so no underlyings, handler or timer are set up.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            // Sets the shared session times to today's open and close points, which the chart
            // indexes through status.
            VIXParameter.MarketTimes = VIXMonthLists.MarketTimes(DateTime.Now);
            // The underlying list holds each distinct non-null BasicStk of all CNOSymbols.
            Underlyings = QuotationCenter.QuotCenter.AllSymbols.OfType<CNOSymbol>().Select(x => x.BasicStk)
                                         .Where(x => x != null).Distinct().ToList();
            UnderlyingSymbolChanged += OnUnderlyingSymbolChanged;
            _timer.Tick += (s, e) => Recompute();
        }

        public List<SymbolBase> Underlyings { get; private set; }

        public SymbolBase UnderlyingSymbol
        {
            get { return (SymbolBase)GetValue(UnderlyingSymbolProperty); }
            set { SetValue(UnderlyingSymbolProperty, value); }
        }

        public event PropertyChangedHandler UnderlyingSymbolChanged;

        public double VIXValue
        {
            get { return (double)GetValue(VIXValueProperty); }
            set { SetValue(VIXValueProperty, value); }
        }

        public event PropertyChangedHandler VIXValueChanged;

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The chart is looked up here rather than in the constructor, and Recompute does
            // nothing until it is set.
            _vixChart = GetElementByName<VIXChart>("vixChart");
            // Picks the first underlying, or null when no options exist, and then starts the
            // periodic recompute.
            UnderlyingSymbol = Underlyings.FirstOrDefault();
            _timer.Start();
        }

        private void OnUnderlyingSymbolChanged()
        {
            // Old subscriptions are dropped first so that options of the previous underlying stop
            // updating.
            _optionsSubscribeProxy.UnSubscribeAll();
            _options = UnderlyingSymbol == null ? new List<CNOSymbol>() :
                QuotationCenter.QuotCenter.AllSymbols.OfType<CNOSymbol>().Where(x => ReferenceEquals(x.BasicStk, UnderlyingSymbol)).ToList();
            if (_options.Count > 0)
            {
                _optionsSubscribeProxy.SubscribeAsync(_options.ToArray());
            }
            if (_vixChart != null)
            {
                _vixChart.Clear();
            }
            // The previous underlying's value is cleared, and an immediate Recompute fills the
            // display without waiting a full tick.
            VIXValue = 0;
            Recompute();
        }

        private void Recompute()
        {
            if (UnderlyingSymbol == null || _vixChart == null)
            {
                return;
            }
            var now = DateTime.Now;
            var vix = VIXMonthLists.ComputeVIX(_options, now);
            // Zero means no value from ComputeVIX. Only positive, non-NaN results update VIXValue
            // and the history, so VIXValue keeps the last good value.
            if (vix > 0 && !double.IsNaN(vix))
            {
                VIXValue = vix;
                VIXDataManager.Append(UnderlyingSymbol.ServerCode, new List<VIXData> { new VIXData { OccurTime = now, VIXValue = vix } });
            }
            // The chart is redrawn every tick from the whole stored history, even when this tick
            // added nothing.
            _vixChart.DrawVIX(VIXDataManager.Get(UnderlyingSymbol.ServerCode));
        }

        public override void OnDispose()
        {
            // Stops the timer before unsubscribing, so no tick runs against dropped subscriptions.
            _timer.Stop();
            _optionsSubscribeProxy.UnSubscribeAll();
            UnderlyingSymbolChanged -= OnUnderlyingSymbolChanged;
            base.OnDispose();
        }
    }
}
