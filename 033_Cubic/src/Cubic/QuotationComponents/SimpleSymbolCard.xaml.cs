/*
 * Shows a small card for one quotation symbol chosen by its ID string, and keeps a live
 * subscription to that symbol's close price, name and change rate. The first time the window is
 * activated, it hooks SymbolIDChanged and resolves the current ID once. Each later ID change swaps
 * the subscription over to the new symbol. Incoming triggers that carry a blank ID or the ID of a
 * group symbol are dropped before they reach the base class, and disposing the window releases the
 * subscription.
 */
using Cubic.Business;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Protocol;
using System;
using System.Windows;
using System.Windows.Controls;
using Cubic.Quotation;

namespace Cubic.QuotationComponents
{
    public class SimpleSymbolCard : WindowBase
    {
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(SimpleSymbolCard), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(SimpleSymbolCard), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }

        public event PropertyChangedHandler SymbolChanged;

        /// <summary>
        /// SubscribeFields is static, so it is set before this instance initializer reads it, even
        /// though it is declared further down.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        private static SymbolField[] SubscribeFields = new SymbolField[] { 
            SymbolField.ClosePrice, SymbolField.Name, SymbolField.DiffRate
        };

        public SimpleSymbolCard()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SimpleSymbolCard.xaml", UriKind.Relative));
            if (!ViewHelper.IsInDesignMode)
            {
                // Outside the designer the card must be created on the main thread.
                ApplicaionHelper.IsInMainThread.DebugAssert();
            }
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            SymbolIDChanged += SimpleSymbolCard_SymbolIDChanged;
            // The direct call handles an ID that was set before the handler was hooked.
            SimpleSymbolCard_SymbolIDChanged();
        }

        private void SimpleSymbolCard_SymbolIDChanged()
        {
            // A blank ID clears the shown symbol.
            if (String.IsNullOrWhiteSpace(SymbolID))
            {
                Symbol = null;
                return;
            }
            SymbolBase sb = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            // An unknown ID or the same symbol leaves the current subscription in place; only a
            // real change unsubscribes the old symbol before subscribing the new one.
            if (sb != null && sb != Symbol)
            {
                SP.UnSubscribeAll();
                Symbol = sb;
                SP.SubscribeAsync(sb);
            }
        }

        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            if (name == "SymbolID" && String.IsNullOrWhiteSpace(value as string))
            { return; }
            if (name == "SymbolID" && value != null)
            {
                SymbolBase sb = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                // Group symbols are not shown on this card, so such a trigger is not passed on.
                if (sb != null && sb.SymbolType == SymbolType.IGroup) { return; }
            }
            base.OnTrigger(source, name, value);
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // SP is set to null after disposal, so a second OnDispose does nothing.
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }
        }
    }
}
