/*
 * A floating popup that edits a pair's buy and sell price strategy codes. The opener sets
 * BuyPriceStrategy, SellPriceStrategy and Stock, shows the popup, and reads them back when it
 * unloads. IsSure tells the opener whether to apply them; only SureButtonCommand sets it before
 * closing, so any other way of closing leaves it false.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;

namespace PairsTradingWindow.Control
{
    /// <summary>
    /// PairTradingPriceStrategy.xaml 的交互逻辑
    /// </summary>
    public class PairTradingPriceStrategy : FloatingWindow
    {
        public bool IsSure = false;
        /// <summary>
        /// Stock is neither read nor changed here; it carries the opener's order object through to
        /// the unload handler.
        /// </summary>
        public object Stock;
        /// <summary>
        /// Two-way by default, so editors bound in the markup write their selection straight into
        /// this property, where the opener reads it after closing.
        /// </summary>
        public static readonly DependencyProperty BuyPriceStrategyProperty = DependencyProperty.Register(
       "BuyPriceStrategy",
       typeof (string),
       typeof (PairTradingPriceStrategy),
       new FrameworkPropertyMetadata(null,
           FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
           ControlBase.DefaultPropertyChangedCallback));

        public string BuyPriceStrategy
        {
            get { return (string) GetValue(BuyPriceStrategyProperty); }
            set { SetValue(BuyPriceStrategyProperty, value); }
        }

        public event PropertyChangedHandler BuyPriceStrategyChanged;

        public static readonly DependencyProperty SellPriceStrategyProperty = DependencyProperty.Register(
     "SellPriceStrategy",
     typeof(string),
     typeof(PairTradingPriceStrategy),
     new FrameworkPropertyMetadata(null,
         FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
         ControlBase.DefaultPropertyChangedCallback));

        public string SellPriceStrategy
        {
            get { return (string)GetValue(SellPriceStrategyProperty); }
            set{SetValue(SellPriceStrategyProperty, value); }
        }

        public event PropertyChangedHandler SellPriceStrategyChanged;
        public PairTradingPriceStrategy()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Control\\PairTradingPriceStrategy.xaml", UriKind.Relative));
        }

        #region 确定

        public ICommand SureButtonCommand
        {
            get
            {
                // A new command is built on each read; IsSure is set before Close, so the flag is
                // already true when the opener checks it after the popup closes.
                return new DelegateCommand(() =>
                {
                    IsSure = true;
                    Close();
                });
            }
        }

        #endregion
    }
}
