/*
 * A dialog that shows one fund and lets the user set a price and an amount before confirming.
 * SymbolID arrives one way from the SymbolID trigger, and its changes go through ControlBase's
 * default callback. Price and Amount start at 0 and bind two-way by default, so the editors in the
 * XAML write straight back to them. The caller reads Price, Amount and IsResultOK after the dialog
 * closes.
 */
using System;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;

namespace Cubic.ETFPurchaseRedemptionWindow
{
    /// <summary>
    /// 基金委托确认: shows the fund given by the SymbolID trigger with an editable price and amount;
    /// IsResultOK is true once the user confirms (WindowBase.SureCommand).
    /// </summary>
    public class FundOrderConfirmWindow : WindowBase
    {
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(FundOrderConfirmWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        [AutoTrigger("SymbolID", AutoTriggerMode.OneWay)]
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        public static readonly DependencyProperty PriceProperty = DependencyProperty.Register("Price", typeof(double), typeof(FundOrderConfirmWindow),
            new FrameworkPropertyMetadata(0.0D, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public double Price
        {
            get { return (double)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }
        public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(long), typeof(FundOrderConfirmWindow),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public long Amount
        {
            get { return (long)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }
        /// <summary>
        /// DialogResult is a nullable bool. Both false and null, meaning closed without a result,
        /// read as not confirmed.
        /// </summary>
        public bool IsResultOK { get { return DialogResult == true; } }

        public FundOrderConfirmWindow()
        {
            // Layout and bindings come from FundOrderConfirmWindow.xaml.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FundOrderConfirmWindow.xaml", UriKind.Relative));
        }
    }
}
