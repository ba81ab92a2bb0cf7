/*
 * Lists the logged-in user's trading accounts ordered by SequenceNo and keeps the list current.
 * The constructor loads the list and subscribes to AccountCenter's status-change event. Each event
 * reloads the whole array on the window's dispatcher, and OnDispose unsubscribes.
 */
using System;
using System.Linq;
using System.Windows;
using Cubic.Account;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.AccountManage
{
    /// <summary>
    /// 显示账户 (menu key ShowAccount): the logged-in user's trading accounts in their saved order,
    /// refreshed when an account's status changes.
    /// </summary>
    public class ShowAccount : WindowBase
    {
        /// <summary>
        /// The array is replaced as a whole on each reload rather than edited, so the binding sees
        /// one property change per reload.
        /// </summary>
        public static readonly DependencyProperty AccountInfosProperty = DependencyProperty.Register("AccountInfos", typeof(Cubic.Account.AccountInfo[]), typeof(ShowAccount));
        public Cubic.Account.AccountInfo[] AccountInfos
        {
            get { return (Cubic.Account.AccountInfo[])GetValue(AccountInfosProperty); }
            set { SetValue(AccountInfosProperty, value); }
        }

        public ShowAccount()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ShowAccount.xaml", UriKind.Relative));
            LoadAccounts();
            AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;
        }

        private void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            // BeginInvoke queues the reload on the window's dispatcher without waiting.
            // AccountInfos is therefore set only on the window's thread, whichever thread raised
            // the event.
            Dispatcher.BeginInvoke(new Action(LoadAccounts));
        }

        private void LoadAccounts()
        {
            AccountInfos = AccountCenter.Instance.AccountInfos.OrderBy(x => x.SequenceNo).ToArray();
        }

        public override void OnDispose()
        {
            // AccountCenter.Instance holds this window through the handler until it is removed
            // here. Without this, the closed window would be kept and reloaded on every status
            // change.
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;
            base.OnDispose();
        }
    }
}
