/*
 * An exercise agreement window. Add appends an editable row for the current account. Submit sends
 * the selected row to the Trade service using the window's ActionFlag. A successful request ends
 * editing on that row, and a failure shows its message while the row stays editable.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Cubic.Account;
using Cubic.Connection;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 期权行权指引: the user lists exercise agreements (AgreementItem) for an account and signs or
    /// abandons each selected one on the Trade service (SetOptionExeAgreementREQ, its ActionFlag as
    /// entered).
    /// </summary>
    public class OptionExeAgreement : WindowBase
    {
        public OptionExeAgreement()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionExeAgreement.xaml", UriKind.Relative));
            Items = new ObservableCollection<AgreementItem>();
        }

        /// <summary>
        /// The account given to new rows. Changing it later does not change rows that were already
        /// added.
        /// </summary>
        private AccountInfo acctID;
        public AccountInfo AcctID
        {
            get { return acctID; }
            set { acctID = value; OnPropertyChanged("AcctID"); }
        }
        public ObservableCollection<AgreementItem> Items { get; private set; }

        private AgreementItem selectedItem;
        public AgreementItem SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; OnPropertyChanged("SelectedItem"); }
        }

        private char actionFlag;
        /// <summary>
        /// One flag applies to whichever row is submitted next. It is not stored on the row.
        /// </summary>
        public char ActionFlag
        {
            get { return actionFlag; }
            set { actionFlag = value; OnPropertyChanged("ActionFlag"); }
        }

        public IControlCommand AddCommand
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc)
                {
                    // The account is captured into the row now, so Submit sends the account the
                    // row was created with.
                    var item = new AgreementItem { AccountInfo = AcctID, IsEditing = true };
                    Items.Add(item);
                    SelectedItem = item;
                });
            }
        }

        public IControlCommand SubmitCommand
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc)
                {
                    var item = SelectedItem;
                    // Does nothing without a selection or when the row has no account.
                    if (item == null || item.AccountInfo == null)
                        return;
                    var req = new Protocol.SetOptionExeAgreementREQ
                    {
                        ActionFlag = ActionFlag,
                        InternalAcctId = item.AccountInfo.InternalAcctId,
                        AppointNo = item.AppointNo,
                        ExchID = item.ExchID,
                        StkID = item.StkID,
                        StrategyId = item.StrategyId,
                        ParValue = item.ParValue,
                        OrderQty = item.OrderQty
                    };
                    try
                    {
                        // A blocking call whose answer is not read. Only the absence of an
                        // exception counts as success.
                        ConnectionHelper.Request<Protocol.SetOptionExeAgreementANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, req);
                        item.IsEditing = false;
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the request is shown here, and the row keeps
                        // IsEditing true so it can be resubmitted.
                        MessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                });
            }
        }
    }
}
