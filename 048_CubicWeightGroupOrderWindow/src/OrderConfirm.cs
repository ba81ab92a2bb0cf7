using System;
using System.Windows;
using System.Windows.Input;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// 委托确认: lists the orders of Input; IsSuccess is true only when the user confirms.
    /// </summary>
    public class OrderConfirm : WindowBase
    {
        public OrderConfirm(bool fillOrder)
        {
            FillOrder = fillOrder;
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OrderConfirm.xaml", UriKind.Relative));
        }

        /// <summary>补单确认 (true) or a first order (false).</summary>
        public bool FillOrder { get; private set; }

        public OrderInput Input { get; set; }

        public bool IsSuccess { get; private set; }

        public ICommand SureCommand
        {
            get { return new DelegateCommand(delegate { IsSuccess = true; Close(); }); }
        }

        public ICommand CancelCommand
        {
            get { return new DelegateCommand(delegate { Close(); }); }
        }
    }
}
