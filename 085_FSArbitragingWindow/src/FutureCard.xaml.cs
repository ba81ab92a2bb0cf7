/*
 * Keeps SymbolBasic equal to the price gap between a working symbol and a target symbol looked up
 * by ID. Updates for the working symbol come through the subscription proxy, and updates for the
 * target come through its own Update event. Both routes go to SP_Update, and from there to
 * SymbolCallback, which recomputes the gap on the dispatcher thread. OnDispose detaches the target
 * handler and disposes the proxy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cubic.Wizard;
using Cubic.Quotation;
using Cubic.Business;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace FSArbitragingWindow
{
    /// <summary>
    /// FutureCard.xaml 的交互逻辑
    /// </summary>
    public class FutureCard : WindowBase
    {
        /// <summary>
        /// 当前行情
        /// </summary>
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(FutureCard), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 当前行情
        /// </summary>
        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }
        public event PropertyChangedHandler SymbolChanged;
        /// <summary>
        /// 当前基差
        /// </summary>
        public static readonly DependencyProperty SymbolBasicProperty = DependencyProperty.Register("SymbolBasic", typeof(double), typeof(FutureCard), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 当前基差
        /// </summary>
        public double SymbolBasic
        {
            get { return (double)GetValue(SymbolBasicProperty); }
            set { SetValue(SymbolBasicProperty, value); }
        }

        /// <summary>
        /// 目标行情的ID
        /// </summary>
        public static readonly DependencyProperty TargetSymbolIDProperty = DependencyProperty.Register("TargetSymbolID", typeof(string), typeof(FutureCard), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 目标行情的ID
        /// </summary>

        public string TargetSymbolID
        {
            get { return (string)GetValue(TargetSymbolIDProperty); }
            set { SetValue(TargetSymbolIDProperty, value); }
        }
        public event PropertyChangedHandler TargetSymbolIDChanged;
        /// <summary>
        /// 目标行情
        /// </summary>
        public static readonly DependencyProperty TargetSymbolProperty = DependencyProperty.Register("TargetSymbol", typeof(SymbolBase), typeof(FutureCard), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 目标行情
        /// </summary>
        public SymbolBase TargetSymbol
        {
            get { return (SymbolBase)GetValue(TargetSymbolProperty); }
            set { SetValue(TargetSymbolProperty, value); }
        }

        public FutureCard()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Components\\FutureCard.xaml", UriKind.Relative));
            // Ticks from the proxy and ticks from the target symbol both go to this one handler,
            // so either side moving recomputes the basis.
            SP.Update = SP_Update;

            this.TargetSymbolIDChanged += FutureCard_TargetSymbolIDChanged;
            this.SymbolChanged += FutureCard_SymbolChanged;
            
        }
        void FutureCard_SymbolChanged()
        {
            // A null Symbol leaves the current subscription in place. A new symbol drops every
            // earlier subscription before subscribing, so only one working symbol feeds the card.
            if (Symbol != null)
            {
                SP.UnSubscribeAll();
                SP.SubscribeAsync(Symbol);
                // Computes right away, so the basis shows before the first asynchronous update
                // arrives.
                SymbolCallback(Symbol); 
            }
        }
        void FutureCard_TargetSymbolIDChanged()
        {
            if (string.IsNullOrWhiteSpace(TargetSymbolID))
                return;
            // If the ID does not resolve, GetSymbol's result is null and the current target stays
            // unchanged.
            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(TargetSymbolID);
            // Skipping the same instance stops SP_Update from being attached twice, which would
            // make it run twice per tick.
            if (symbol != null && symbol != TargetSymbol)
            {
                // Detaches from the old target first, so its later updates no longer overwrite the
                // basis taken against the new one.
                if (TargetSymbol != null)
                    TargetSymbol.Update -= SP_Update;
                TargetSymbol = symbol;
                TargetSymbol.Update += SP_Update;
                SymbolCallback(TargetSymbol);
            }
        }

        #region  行情事件

        void SP_Update(object sender, UpdateEventArgs e)
        {
            // The sender is not used in the calculation. SymbolCallback always reads both Symbol
            // and TargetSymbol again.
            SymbolCallback(sender as SymbolBase);
        }

        /// <summary>
        /// 当前工作行情数据变更的回调方法。价格为-1 处理 20140321
        /// </summary>
        /// <param name="symb"></param>
        private void SymbolCallback(SymbolBase symb)
        {
            // Invoke runs the work synchronously on the shared dispatcher, because SymbolBasic is
            // a dependency property and must be set on that thread.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
               
                if (Symbol != null && TargetSymbol != null)
                {
                        // Prices of 0 or less count as missing. For example, 3650.4 minus 3600.25
                        // gives a basis of 50.15.
                        if (TargetSymbol.GetLastPrice() > 0 && Symbol.GetLastPrice() > 0)
                        {
                            SymbolBasic = Math.Round(Symbol.GetLastPrice() - TargetSymbol.GetLastPrice(), 2);
                        }
                        else
                        {
                            // A missing futures last price falls back to the futures close as well.
                            double futurePrice = Symbol.GetLastPrice() > 0 ? Symbol.GetLastPrice() : Symbol.ClosePrice;
                            // In this branch the target always uses its close price, even if its
                            // last price is valid. For example, a futures last of 3650 and a
                            // target close of 3598 give 52.
                            SymbolBasic = Math.Round(futurePrice - TargetSymbol.ClosePrice, 2);
                        }
                }
              
            }));

        }

        

        /// <summary>
        /// 需要订阅的行情数据类型的集合
        /// </summary>
        private static SymbolField[] SubscribeFields = new SymbolField[]
        {
            SymbolField.KnockPrice,
            SymbolField.SettlementPrice,
            SymbolField.ClosePrice
        };

        /// <summary>
        /// Both SubscribeFields and SP are field initialisers, so they are set before the
        /// constructor body reads SP.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        #endregion

        #region 控件生命周期
        public override void OnDispose()
        {
            base.OnDispose();
            if (TargetSymbol != null)
                TargetSymbol.Update -= SP_Update;
            // The IsDisposed check and setting SP to null make a second OnDispose call skip
            // disposal.
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }
        }
        #endregion
    }
}
