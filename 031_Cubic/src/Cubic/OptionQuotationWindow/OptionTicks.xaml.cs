/*
 * Drives a TimeSlider for one symbol, setting its range and clear state from the symbol's exchange
 * and trading day. On first activation, SymbolID comes from Parameters or
 * GlobalContext.DefaultOptionCode. The SymbolIDChanged handler then looks the symbol up and
 * reconfigures the slider, after which the slider is moved to its last usable point. A
 * market-status subscription taken in the constructor re-clears the slider when this symbol's
 * market opens; it is released in OnDispose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using Cubic.Business;
using Cubic.Quotation;
using QuadeRia.Common.Helpers;
using Cubic.QuotationComponents;
using QuadeRia.Common;

namespace Cubic.OptionQuotationWindow
{
    public class OptionTicks : Cubic.Wizard.WindowBase
    {
        #region Private Fileds

        /// <summary>
        /// Looked up by name from the loaded XAML; the activation and market-status handlers check
        /// it for null.
        /// </summary>
        private TimeSlider timeSlider = null;
        /// <summary>
        /// Last symbol resolved by the SymbolIDChanged handler; the market-status handler reads it
        /// to match events to this window's market.
        /// </summary>
        private SymbolBase Symbol;

        #endregion
        #region Constructor
        public OptionTicks()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionTicks.xaml", UriKind.Relative));
            SymbolIDChanged += new PropertyChangedHandler(OptionTicks_SymbolIDChanged);
            timeSlider = this.GetElementByName<TimeSlider>("timeSlider");
            // The subscription on the shared QuotCenter holds a reference to this window until
            // OnDispose removes it.
            QuotationCenter.QuotCenter.MarketStatusChangedEvent += Market_MarketStatusChangedEvent;
        }
        public static readonly DependencyProperty TickTypeProperty =
           DependencyProperty.Register("TickType",
                                       typeof(char),
                                       typeof(OptionTicks),
                                       new FrameworkPropertyMetadata(' ',
                                           FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                           ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 市场类型
        /// </summary>
        public char TickType
        {
            get { return (char)GetValue(TickTypeProperty); }
            set { SetValue(TickTypeProperty, value); }
        }
        public event PropertyChangedHandler TickTypeChanged;
        private void OptionTicks_SymbolIDChanged()
        {
            // Empty ids, and ids GetSymbol cannot resolve, return early and keep the previous
            // Symbol and slider setup.
            if (string.IsNullOrWhiteSpace(SymbolID)) return;
            Symbol = QuotationCenter.QuotCenter.GetSymbol(SymbolID);
            if (Symbol == null) return;
            // TickType mirrors the exchange id whatever it is, while the slider itself only ever
            // gets 'F' or 'S'.
            TickType = Symbol.ExchID;
            // Exchange 'F' gets a slider range of 1..271 and type 'F'; every other exchange gets
            // 1..241 and type 'S'.
            if (Symbol.ExchID == 'F')
            {
                timeSlider.Maximum = 271;
                timeSlider.Minimum = 1;
                timeSlider.TickType = 'F';
            }
            else
            {
                timeSlider.Maximum = 241;
                timeSlider.Minimum = 1;
                timeSlider.TickType = 'S';
            }
            DateTime serverTime = Symbol.Market.Now;
            DateTime tradeDay = Symbol.Market.TradeDay;
            // Only the day-of-month fields are compared. When they match, the slider is cleared
            // and usable time applied; otherwise it is pinned to the trade day. For example, Now
            // on day 12 and TradeDay on day 11 gives IsClear false with TradeDay set.
            if (serverTime.Day == tradeDay.Day)
            {
                timeSlider.IsClear = true;
                timeSlider.ApplyUsableTime();
            }
            else
            {
                timeSlider.IsClear = false;
                timeSlider.TradeDay = tradeDay;
            }
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // A non-blank Parameters value overrides the default option code, and slider
            // positioning follows this symbol assignment.
            SymbolID = string.IsNullOrWhiteSpace(Parameters) ? GlobalContext.DefaultOptionCode : Parameters;
            if (timeSlider != null) timeSlider.SetToLastUsable();
        }
        #endregion
        public override void OnDispose()
        {
            // Unsubscribing stops the shared market-status event from reaching this disposed
            // window.
            base.OnDispose();
            QuotationCenter.QuotCenter.MarketStatusChangedEvent -= Market_MarketStatusChangedEvent;
        }
        #region Property

        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID",
                                        typeof(string),
                                        typeof(OptionTicks),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));

        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        #endregion

        private void Market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // The check runs later via BeginInvoke on CommonDispatcher, so it sees Symbol and
            // timeSlider as they are at that moment.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Only an Open status on the same Market instance as this window's symbol resets
                // the slider; other markets and statuses are ignored.
                if (timeSlider != null && Symbol != null && Symbol.Market == e.Market &&
                    e.Market.Status == MarketStatus.Open)
                {
                    timeSlider.IsClear = true;
                    timeSlider.ApplyUsableTime();
                }
            }));
        }
    }
}
