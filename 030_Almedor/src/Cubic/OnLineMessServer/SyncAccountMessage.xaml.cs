/*
 * Asks the server to resynchronize one account, identified by InternalAcctId, and reports the
 * outcome in a message box. The sync command sends a request built from the bound id through the
 * shared request center and waits for the answer. On success it clears the invalid flag on the
 * locally cached account. The cancel command closes the window.
 */
using System;
using Cubic.Wizard;
using System.Windows;
using QuadeRia.Common.Helpers;

using QUABETRO;
using Cubic.Account;
namespace Cubic.OnLineMessServer
{
    public class SyncAccountMessage : WindowBase
    {
        #region DependencyProperty

        /// <summary>
        /// The property binds two-way by default, so a binding can read or set the id; it is 0
        /// until something sets it.
        /// </summary>
        public static readonly DependencyProperty InternalAcctIdProperty =
            DependencyProperty.Register("InternalAcctId", typeof(long), typeof(SyncAccountMessage),
                                        new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));

        public long InternalAcctId
        {
            get { return (long)GetValue(InternalAcctIdProperty); }
            set { SetValue(InternalAcctIdProperty, value); }
        }

        
        #endregion
        #region ICommand
        /// <summary>
        /// 同步
        /// </summary>
        public IControlCommand SyncAcountCommand
        {
            // Each read of this property creates a new command object that wraps the same action.
            get
            {
                return new ControlCommand((value) =>
                {
                    Protocol.SyncAccountInfoREQ req = new Protocol.SyncAccountInfoREQ();
                    req.InternalAcctId = InternalAcctId;
                    Protocol.SyncAccountInfoANS ans = null;
                    // The call waits for an answer or the 15000 timeout; an answer of any other
                    // type becomes null through the as cast.
                    ans = GlobalInfo.RequestCenter.ReqCenter.Request(req, (Cubic.Connection.Timeout)15000) as Protocol.SyncAccountInfoANS;
                    // A null answer, a missing error block or any code other than SUCCESS all
                    // count as failure.
                    if (ans == null || ans.ErrorMessage == null || ans.ErrorMessage.ErrCode != Protocol.ErrorMessages.SUCCESS)
                    {
                        MessageBox.Show("同步失败");
                    }
                    else
                    {
                        // If the account is not in the local center, no flag changes, but success
                        // is still shown.
                        var account = AccountCenter.Instance.GetAccount(this.InternalAcctId);
                        if (account != null)
                            account.HasUnValid = false;
                        MessageBox.Show("同步成功");
                    }

                });
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        public IControlCommand CancelCommand
        {
            get
            {
                return new ControlCommand((value) =>
                {
                    Close();
                });
            }
        }
        #endregion
        public SyncAccountMessage()
        {
            // Loads the view markup into this instance so that its bindings resolve against this
            // window's properties and commands.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("\\View\\SyncAccountMessage.xaml", UriKind.Relative));
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
        }



        protected override void OnFirstActived()
        {
            base.OnFirstActived();
        }

        /// <summary>
        /// Adds nothing to the base disposal.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
        }
    }
}
