/*
 * Window for creating, changing and deleting account pairs, listing them from
 * AccountPair.AccountPairs and editing one at a time through an AccountPairEditor held in a
 * dependency property. Selecting a pair swaps in that pair's own editor and clearing the selection
 * swaps in a blank one, all through the SelectedPair change callback. Commit and Remove act
 * through the editor or the selected pair, then reload the list and move the selection so the
 * editor follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cubic.Account;
using Cubic.Wizard;
using PairsTradingWindow.Entity;
using QuadeRia.Common.Helpers;

namespace PairsTradingWindow
{
    /// <summary>
    /// 交易帐户对编辑：新增、修改、删除，提交到服务器
    /// </summary>
    public class AccountPairEditingWindow : WindowBase
    {
        public AccountPairEditingWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AccountPairEditingWindow.xaml", UriKind.Relative));
            Caption = "交易帐户对设置";
            // OfType keeps only accounts of each kind and ToList copies them, so both lists stay
            // as they were when the window was built.
            StockAccounts = AccountCenter.Instance.AccountInfos.OfType<SAccountInfo>().ToList();
            CreditAccounts = AccountCenter.Instance.AccountInfos.OfType<CAccountInfo>().ToList();
            Refresh();
            // Editor is set by hand because SelectedPair starts null and its change callback has
            // not run, so without this line there would be no editor.
            Editor = new AccountPairEditor();
        }

        public List<SAccountInfo> StockAccounts { get; private set; }

        public List<CAccountInfo> CreditAccounts { get; private set; }

        public static readonly DependencyProperty AccountPairsProperty = DependencyProperty.Register("AccountPairs",
            typeof(IList<AccountPair>), typeof(AccountPairEditingWindow));

        public IList<AccountPair> AccountPairs
        {
            get { return (IList<AccountPair>)GetValue(AccountPairsProperty); }
            set { SetValue(AccountPairsProperty, value); }
        }

        /// <summary>
        /// The callback runs only when SelectedPair actually changes, replacing Editor with the
        /// pair's editor, or with a blank one when the selection clears.
        /// </summary>
        public static readonly DependencyProperty SelectedPairProperty = DependencyProperty.Register("SelectedPair",
            typeof(AccountPair), typeof(AccountPairEditingWindow),
            new PropertyMetadata(null, (d, e) => ((AccountPairEditingWindow)d).Editor = e.NewValue == null ? new AccountPairEditor() : ((AccountPair)e.NewValue).GetEditor()));

        /// <summary>
        /// 选中的帐户对；选中时编辑它，未选中时编辑一个新帐户对
        /// </summary>
        public AccountPair SelectedPair
        {
            get { return (AccountPair)GetValue(SelectedPairProperty); }
            set { SetValue(SelectedPairProperty, value); }
        }

        public static readonly DependencyProperty EditorProperty = DependencyProperty.Register("Editor",
            typeof(AccountPairEditor), typeof(AccountPairEditingWindow));

        public AccountPairEditor Editor
        {
            get { return (AccountPairEditor)GetValue(EditorProperty); }
            set { SetValue(EditorProperty, value); }
        }

        public ICommand NewCommand
        {
            // When nothing is selected, setting null is no change, so the callback does not run
            // and the current blank editor, with whatever was typed into it, is kept.
            get { return new ControlCommand(cc => SelectedPair = null); }
        }

        public ICommand CommitCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Item1 is success, Item2 the pair to select afterwards and Item3 the text
                    // shown in either case.
                    Tuple<bool, AccountPair, string> result = Editor.Commit();
                    if (result.Item1)
                    {
                        // Reloads first, then selects the returned pair, which swaps in that
                        // pair's editor unless it was already the selected one.
                        Refresh();
                        SelectedPair = result.Item2;
                    }
                    MessageBox.Show(Window, result.Item3, Caption, MessageBoxButton.OK,
                                    result.Item1 ? MessageBoxImage.Information : MessageBoxImage.Error);
                });
            }
        }

        public ICommand RemoveCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // With no selection the command does nothing and shows no message.
                    if (SelectedPair == null)
                        return;
                    if (SelectedPair.Remove())
                    {
                        // Clearing the selection after a delete brings up a blank editor through
                        // the SelectedPair callback.
                        Refresh();
                        SelectedPair = null;
                    }
                    else
                    {
                        MessageBox.Show(Window, "删除失败。", Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                });
            }
        }

        private void Refresh()
        {
            // If AccountPair.AccountPairs hands back the same list instance as before, the
            // dependency property sees no change and raises no change notification.
            AccountPairs = AccountPair.AccountPairs;
        }
    }
}
