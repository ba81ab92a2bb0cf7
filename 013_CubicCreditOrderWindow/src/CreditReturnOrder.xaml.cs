using System;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;

namespace Cubic.CreditOrderWindow
{
    /// <summary>
    /// 信用直接还款 (menu key CreditReturnOrder): opens the part's contract screens, which query the
    /// open contracts (QRYCreditOrderDetailREQ) of the chosen account themselves: 直接还券 on the
    /// share contracts (credit flag 1), 直接还款 on the cash contracts (flag 0).
    /// </summary>
    public class CreditReturnOrder : WindowBase
    {
        public CreditReturnOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CreditReturnOrder.xaml", UriKind.Relative));
        }

        /// <summary>直接还券</summary>
        public IControlCommand ReturnShare
        {
            get { return new ControlCommand(cc => new DetailCreditReturnShareWindow(1).Show(this)); }
        }

        /// <summary>直接还款</summary>
        public IControlCommand ReturnCash
        {
            get { return new ControlCommand(cc => new DetailCreditReturnShareWindow(0).Show(this)); }
        }
    }
}
