/*
 * A dialog that asks the server to resynchronise one account, whose id comes from the window's
 * Parameters string. The sync command sends a SyncAccountInfoREQ with a short timeout and shows an
 * error box if there is no reply or the reply reports failure. On success it clears the local
 * account's HasUnValid flag, lets MessageBoss reprocess account messages, confirms the sync and
 * closes the window. Cancel just closes it.
 */
#region

using System;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.OnLineMessServer;
using Cubic.Wizard;

#endregion

namespace Cubic.CommonComponents
{
    public class SyncAccountMessage : WindowBase
    {
        #region Constructors
        public SyncAccountMessage()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SyncAccountMessage.xaml", UriKind.Relative));
            if (!ViewHelper.IsInDesignMode)
            {
                var isInMainThread = ApplicaionHelper.IsInMainThread;
            }
        }
        #endregion


        /// <summary>
        /// Each read of this property builds a new ControlCommand.
        /// </summary>
        public IControlCommand SyncAcountCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Parameters must hold the account id as a decimal number. A blank value does
                    // nothing, and a non-numeric value makes long.Parse throw.
                    if (string.IsNullOrWhiteSpace(Parameters)) return;
                    long acctId = 0;
                    if (!string.IsNullOrWhiteSpace(Parameters))
                    {
                        acctId = long.Parse(Parameters);
                    }

                    var reqMsg = new Protocol.SyncAccountInfoREQ();
                    reqMsg.InternalAcctId = acctId;

                    Protocol.SyncAccountInfoANS ansMsg = null;
                    // The `as` cast turns any reply of another type into null as well, so that
                    // case is also reported as a failure.
                    ansMsg = RequestCenter.ReqCenter.Request(reqMsg, Timeout.Short) as Protocol.SyncAccountInfoANS;

                    if (ansMsg == null)
                    {
                        MessageBox.Show("同步失败", "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // A reply that arrived but signals failure shows the server's error code and
                    // message. On either failure the window stays open so the sync can be retried.
                    if (ConnectionHelper.ResponseFailed(ansMsg))
                    {
                        MessageBox.Show($@"同步失败:{ansMsg.ErrorMessage.ErrCode}-{ansMsg.ErrorMessage.ErrMsg}", "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // If the account is not known locally, the flag step is skipped, but the
                    // notification and the success message still follow.
                    AccountInfo account = AccountCenter.Instance.GetAccount(acctId);
                    if (account != null)
                    {
                        account.HasUnValid = false;
                    }
                    MessageBoss.Instance.OnProcessAccountMessage();
                    MessageBox.Show("同步成功", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    Close();

                });
            }
        }

        public IControlCommand CancelCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    Close();

                });
            }
        }
    }
}
