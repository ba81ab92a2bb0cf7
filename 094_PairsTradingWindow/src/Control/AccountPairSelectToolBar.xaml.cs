/*
 * Toolbar that lists account pairs and holds the selected one, selecting the first pair when it is
 * first activated. Both properties bind two-way by default, so the list and the selection flow
 * back to bound sources.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using PairsTradingWindow.Entity;

namespace PairsTradingWindow.Control
{
    public class AccountPairSelectToolBar : WindowBase
    {
        public static readonly DependencyProperty SelectedAccountPairProperty =
            DependencyProperty.Register("SelectedAccountPair", typeof(AccountPair), typeof(AccountPairSelectToolBar), new FrameworkPropertyMetadata(default(AccountPair), FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public AccountPair SelectedAccountPair
        {
            get { return (AccountPair)GetValue(SelectedAccountPairProperty); }
            set { SetValue(SelectedAccountPairProperty, value); }
        }

        public event PropertyChangedHandler SelectedAccountPairChanged;

        public static readonly DependencyProperty AccountPairsProperty =
            DependencyProperty.Register("AccountPairs", typeof(ObservableCollection<AccountPair>), typeof(AccountPairSelectToolBar), new FrameworkPropertyMetadata(default(ObservableCollection<AccountPair>), FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public ObservableCollection<AccountPair> AccountPairs
        {
            get { return (ObservableCollection<AccountPair>)GetValue(AccountPairsProperty); }
            set { SetValue(AccountPairsProperty, value); }
        }

        public event PropertyChangedHandler AccountPairsChanged;

        public AccountPairSelectToolBar()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Control\\AccountPairSelectToolBar.xaml", UriKind.Relative));
            // Copies the current AccountPair.AccountPairs entries into a new collection; later
            // changes to that source are not mirrored here.
            this.AccountPairs = new ObservableCollection<AccountPair>(AccountPair.AccountPairs);
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // With an empty list the selection is left as it was. Otherwise the first pair becomes
            // selected, and because the property binds two-way by default, that choice is pushed
            // to any bound source.
            if (this.AccountPairs.Any())
            {
                this.SelectedAccountPair = this.AccountPairs.FirstOrDefault();
            }
        }
    }
}
