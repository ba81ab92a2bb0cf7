using System;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;

namespace Cubic.CreditOrderWindow
{
    /// <summary>
    /// 信用普通委托 (menu key CreditSimpleOrder, also opened by 010 SellPositionOrderWindow): a window
    /// hosting the credit order component of Cubic.TradeComponents (CreditSimpleOrder.xaml), as 039's
    /// DefaultWindow hosts StockSimpleOrder; its Parameters ("symbol|area^...") go on to the component.
    /// </summary>
    public class CreditSimpleOrder : WindowBase
    {
        public static readonly DependencyProperty ParaProperty = DependencyProperty.Register("Para", typeof(string), typeof(CreditSimpleOrder));
        public string Para
        {
            get { return (string)GetValue(ParaProperty); }
            set { SetValue(ParaProperty, value); }
        }

        public CreditSimpleOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CreditSimpleOrder.xaml", UriKind.Relative));
        }

        protected override void OnInitializeData()
        {
            ParametersChanged += new PropertyChangedHandler(CreditSimpleOrder_ParametersChanged);
            // WindowCreator sets Parameters before this runs: apply what is already there.
            CreditSimpleOrder_ParametersChanged();
            base.OnInitializeData();
        }

        private void CreditSimpleOrder_ParametersChanged()
        {
            if (!string.IsNullOrWhiteSpace(Parameters))
            {
                Para = Parameters;
                Parameters = null;
            }
        }
    }
}
