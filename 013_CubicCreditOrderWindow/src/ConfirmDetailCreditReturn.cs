/*
 * Two confirmation dialogs, one for direct share return and one for direct cash repayment, each
 * loading its own XAML by relative URI in its constructor. Both derive IsSuccess from
 * DialogResult, which stays null until the dialog closes, so only an explicit true counts as
 * confirmed.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.CreditOrderWindow
{
    /// <summary>确认直接还券: lists the return orders of Input; IsSuccess once the user confirms (WindowBase.SureCommand).</summary>
    public class ConfirmDetailCreditReturnShare : WindowBase
    {
        public ConfirmDetailCreditReturnShare()
        {
            // The relative URI must name a XAML resource that is built into this assembly, or
            // LoadComponent fails when the constructor runs.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ConfirmDetailCreditReturnShare.xaml", UriKind.Relative));
        }

        /// <summary>
        /// A plain auto-property that the constructor never sets, so it stays null unless the
        /// caller assigns it.
        /// </summary>
        public OrderInput Input { get; set; }
        public bool IsSuccess { get { return DialogResult == true; } }
    }

    /// <summary>确认直接还款: lists the repayments; IsSuccess once the user confirms (WindowBase.SureCommand).</summary>
    public class ConfirmDetailCreditReturnCash : WindowBase
    {
        public ConfirmDetailCreditReturnCash()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ConfirmDetailCreditReturnCash.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Get-only and created once, so bindings keep the same instance and callers add rows
        /// rather than replace the list.
        /// </summary>
        public ObservableCollection<DetailCreditReturnCashItem> OrderList { get; } = new ObservableCollection<DetailCreditReturnCashItem>();
        public bool IsSuccess { get { return DialogResult == true; } }
    }
}
