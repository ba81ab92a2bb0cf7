/*
 * An option pricing window. Its XAML binds to an OptionPricingInput, and a command runs the
 * calculation and shows Input.Result.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.OptionQuotationWindow
{
    /// <summary>
    /// 期权定价计算（菜单 MKTOptionCalcu）：输入 097 OptionPriceCalc.Calculate 所取的各项，显示价格与希腊值。
    /// </summary>
    public class OptionPricingCalculation : WindowBase
    {
        public OptionPricingCalculation()
        {
            // Input is created before the XAML loads, so bindings to it resolve at load time.
            Input = new OptionPricingInput();
            // 利率的缺省值取行情中心的期权设置，与 CNOSymbol 计算希腊值所用的相同。
            if (QuotationCenter.QuotCenter != null && QuotationCenter.QuotCenter.OptionSetting != null)
            {
                // The rate is only prefilled when the quotation center and its option settings
                // exist; otherwise it stays 0.
                Input.RiskFreeRate = QuotationCenter.QuotCenter.OptionSetting.RiskFreeRate;
            }
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionPricingCalculation.xaml", UriKind.Relative));
        }

        public OptionPricingInput Input { get; private set; }

        public ICommand CalculateCommand
        {
            // Each read builds a new command. The result reaches the view through Input's Result
            // change notification.
            get { return new ControlCommand(cc => Input.Calculate(), null, false, ""); }
        }
    }
}
