using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.Wizard;
using NorraBex;
using Protocol;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// Fund-account login after the user's logon: one row per account of the logon's account list
    /// (QRYLoginInfoANS.LoginMultiAccountGroup) with its trade password, sent together as
    /// CubicAccountLoginREQ on the trade line. Accounts the server accepts are kept in the
    /// connection's account-login list; an account whose answer asks for signing opens its page.
    /// IsContinue tells the logon to go on.
    /// </summary>
    public class AccountLoginWindow : WindowBase
    {
        public AccountLoginWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AccountLoginWindow.xaml", UriKind.Relative));
        }

        public QRYLoginInfoANS LoginInfoANS { get; set; }

        public ObservableCollection<AccountLoginItem> Items { get; } = new ObservableCollection<AccountLoginItem>();

        public bool IsContinue { get; private set; }

        /// <summary>
        /// Lists the accounts. With inputPassword false each keeps the trade password of the logon
        /// answer (logon without the dialog), else the user types it.
        /// </summary>
        public void LoadData(bool inputPassword = true)
        {
            Items.Clear();
            foreach (var item in LoginInfoANS.LoginMultiAccountGroup.Items)
            {
                Items.Add(new AccountLoginItem
                {
                    InternalAcctId = item.InternalAcctId,
                    AcctID = item.AcctID,
                    AcctName = item.AcctName,
                    TradePwd = inputPassword ? string.Empty : (string)item.TradePwd
                });
            }
        }

        /// <summary>
        /// Logs the listed accounts in; throws with the server's messages when any is refused.
        /// clientType is the logon's client type; the request has no field that takes it.
        /// </summary>
        public void AccountLogin(short clientType)
        {
            var req = new CubicAccountLoginREQ { AccountLoginGroupGroup = new CubicAccountLoginREQ.AccountLoginGroup() };
            foreach (var item in Items)
            {
                req.AccountLoginGroupGroup.Items.Add(new CubicAccountLoginREQ.AccountLoginGroup.AccountLoginGroupItem
                {
                    InternalAcctId = item.InternalAcctId,
                    TradePwd = item.TradePwd
                });
            }
            var ans = ConnectionCenter.ConnCenter.Request<CubicAccountLoginANS>(Service.ConstService.Trade_CNS, req, Timeout.Long);
            var errors = new StringBuilder();
            foreach (var result in ans.AccountLoginANSGroupGroup.Items)
            {
                if ((char)result.ValidFlag == 'Y')
                {
                    ConnectionCenter.ConnCenter.AddAccountLoginGroupItem(req.AccountLoginGroupGroup.Items.First(x => (long)x.InternalAcctId == (long)result.InternalAcctId));
                }
                else
                {
                    errors.AppendLine(string.Format("{0}: {1}", Items.First(x => x.InternalAcctId == (long)result.InternalAcctId).AcctID, (string)result.ErrMsg));
                }
                if ((char)result.SignFlag == 'Y' && !string.IsNullOrEmpty(result.ForwardURL))
                {
                    new WebBrowserWindow(result.ForwardURL).Show();
                }
            }
            IsContinue = true;
            if (errors.Length > 0)
            {
                throw new Exception(errors.ToString());
            }
        }

        public ICommand LoginCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    try
                    {
                        AccountLogin(LoginInfoANS.ClientType);
                        Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "资金账号登录", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                });
            }
        }

        public class AccountLoginItem
        {
            public long InternalAcctId { get; set; }
            public string AcctID { get; set; }
            public string AcctName { get; set; }
            public string TradePwd { get; set; }
        }
    }
}
