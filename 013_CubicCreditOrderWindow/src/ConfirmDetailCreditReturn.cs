using System;
using System.Collections.ObjectModel;
using System.Windows;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.CreditOrderWindow
{
    /// <summary>确认直接还券: lists the return orders of Input; IsSuccess once the user confirms.</summary>
    public class ConfirmDetailCreditReturnShare : WindowBase
    {
        public ConfirmDetailCreditReturnShare()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ConfirmDetailCreditReturnShare.xaml", UriKind.Relative));
        }

        public OrderInput Input { get; set; }
        public bool IsSuccess { get; private set; }

        public IControlCommand OKCommand
        {
            get { return new ControlCommand(cc => { IsSuccess = true; Close(); }); }
        }

        public IControlCommand CancelCommand
        {
            get { return new ControlCommand(cc => Close()); }
        }
    }

    /// <summary>确认直接还款: lists the repayments; IsSuccess once the user confirms.</summary>
    public class ConfirmDetailCreditReturnCash : WindowBase
    {
        public ConfirmDetailCreditReturnCash()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ConfirmDetailCreditReturnCash.xaml", UriKind.Relative));
        }

        public ObservableCollection<DetailCreditReturnCashItem> OrderList { get; } = new ObservableCollection<DetailCreditReturnCashItem>();
        public bool IsSuccess { get; private set; }

        public IControlCommand OKCommand
        {
            get { return new ControlCommand(cc => { IsSuccess = true; Close(); }); }
        }

        public IControlCommand CancelCommand
        {
            get { return new ControlCommand(cc => Close()); }
        }
    }
}
