/*
 * Lists the accounts that pass a filter chosen by DisplayMode and keeps the list's selection
 * (SelectItem) and the bindable SelectedAccount dependency property in step with each other. A
 * change of mode reaches AcctIDSelectToolBar_DisplayModeChanged, which calls RefreshItemsSource.
 * That method rebuilds the list from BusinessCenter.AccountCenter.AccountInfos in SequenceNo
 * order, flags duplicate AcctIDs and then re-selects SelectedAccount if it is listed. The
 * _isCanOutput flag blocks SelectItem from being copied into SelectedAccount until the first
 * activation and while a rebuild runs. After activation, account status changes insert newly
 * matching accounts at the place their SequenceNo calls for.
 */
using Cubic.Account;
using Cubic.Wizard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;
using System.Collections.ObjectModel;
using Cubic.Business;

namespace PairsTradingWindow.Control
{
    /// <summary>
    /// Interaction logic for AcctIDSelectToolBar.xaml
    /// </summary>
    public class AcctIDSelectToolBar : WindowBase
    {
        /// <summary>
        /// Maps each display mode to a test that decides whether an account is listed.
        /// IsAccountConform looks this up by the current DisplayMode, so a mode with no entry here
        /// would throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<AcctIDDisplayMode, Func<AccountInfo, bool>> AcctIDDisplayModeFilteringRules;

        /// <summary>
        /// 资金账号控件的显示模式
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty =
            DependencyProperty.Register("DisplayMode", typeof(AcctIDDisplayMode), typeof(AcctIDSelectToolBar),
                new FrameworkPropertyMetadata(AcctIDDisplayMode.StockMode,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    DefaultPropertyChangedCallback));

        public AcctIDDisplayMode DisplayMode
        {
            get { return (AcctIDDisplayMode)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }

        /// <summary>
        /// 资金账号控件显示模式改变事件
        /// </summary>
        public event PropertyChangedHandler DisplayModeChanged;

        private ObservableCollection<AccountInfo> _itemsSource;
        /// <summary>
        /// RefreshItemsSource replaces the whole collection rather than editing it, so the setter
        /// raises a change notice to let bindings pick up the new instance.
        /// </summary>
        public ObservableCollection<AccountInfo> ItemsSource
        {
            get { return _itemsSource; }
            private set
            {
                _itemsSource = value;
                OnPropertyChanged("ItemsSource");
            }
        }

        private AccountInfo selectItem;
        /// <summary>
        /// Setting this also pushes the value into SelectedAccount through OutputSelectItem, unless
        /// output is suspended.
        /// </summary>
        public AccountInfo SelectItem
        {
            get { return selectItem; }
            set
            {
                selectItem = value;
                OnPropertyChanged("SelectItem");
                OutputSelectItem();
            }
        }

        /// <summary>
        /// 已经输出的账户
        /// </summary>
        public static readonly DependencyProperty SelectedAccountProperty =
            DependencyProperty.Register("SelectedAccount", typeof(AccountInfo), typeof(AcctIDSelectToolBar),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    DefaultPropertyChangedCallback));
        public AccountInfo SelectedAccount
        {
            get { return (AccountInfo)GetValue(SelectedAccountProperty); }
            set { SetValue(SelectedAccountProperty, value); }
        }

        public event PropertyChangedHandler SelectedAccountChanged;

        private bool isHasRepeat;
        /// <summary>
        /// True when two or more listed accounts share an AcctID. For example, IDs A, A and B give
        /// 2 distinct IDs against a count of 3.
        /// </summary>
        public bool IsHasRepeat
        {
            get
            {
                return this.isHasRepeat;
            }
            private set
            {
                this.isHasRepeat = value;
                this.OnPropertyChanged("IsHasRepeat");
            }
        }

        /// <summary>
        /// Holds the mode the list was last built for. It is null until the first build, so the
        /// first call always rebuilds.
        /// </summary>
        private AcctIDDisplayMode? _currentMode;
        /// <summary>
        /// Stays false until OnFirstActived and is cleared during RefreshItemsSource, so that
        /// SelectItem writes made then do not overwrite SelectedAccount.
        /// </summary>
        private bool _isCanOutput;

        /// <summary>
        /// Each rule needs both the concrete account type and the matching AcctAttribute character.
        /// LegalCreditMode and LegalStockOption also need AttachInternalAcctId to have a value, and
        /// ALL accepts any non-null account.
        /// </summary>
        static AcctIDSelectToolBar()
        {
            AcctIDDisplayModeFilteringRules = new Dictionary<AcctIDDisplayMode, Func<AccountInfo, bool>>();
            AcctIDDisplayModeFilteringRules.Add(AcctIDDisplayMode.StockMode, x => x as SAccountInfo != null && x.AcctAttribute == 'S');
            AcctIDDisplayModeFilteringRules.Add(AcctIDDisplayMode.FutureMode, x => x as FAccountInfo != null && x.AcctAttribute == 'F');
            AcctIDDisplayModeFilteringRules.Add(AcctIDDisplayMode.CreditMode, x => x as CAccountInfo != null && x.AcctAttribute == 'C');
            AcctIDDisplayModeFilteringRules.Add(AcctIDDisplayMode.LegalCreditMode, x => x as CAccountInfo != null && x.AcctAttribute == 'C' && ((CAccountInfo)x).AttachInternalAcctId.HasValue);
            AcctIDDisplayModeFilteringRules.Add(AcctIDDisplayMode.StockOption, x => x as OAccountInfo != null && x.AcctAttribute == 'O');
            AcctIDDisplayModeFilteringRules.Add(AcctIDDisplayMode.StockIndexOption, x => x as FAccountInfo != null && x.AcctAttribute == 'F');
            // Accepts option accounts marked 'O' and futures accounts marked 'F', and rejects
            // every other account type.
            AcctIDDisplayModeFilteringRules.Add(AcctIDDisplayMode.AllOption, x =>
            {
                if (x is OAccountInfo)
                {
                    return ((OAccountInfo)x) != null && ((OAccountInfo)x).AcctAttribute == 'O';
                }
                else if (x is FAccountInfo)
                {
                    return ((FAccountInfo)x) != null && ((FAccountInfo)x).AcctAttribute == 'F';
                }
                return false;
            });
            AcctIDDisplayModeFilteringRules.Add(AcctIDDisplayMode.LegalStockOption, x => x as OAccountInfo != null && x.AcctAttribute == 'O' && ((OAccountInfo)x).AttachInternalAcctId.HasValue);
            AcctIDDisplayModeFilteringRules.Add(AcctIDDisplayMode.ALL, x => x != null);
        }

        public AcctIDSelectToolBar()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Control\\AcctIDSelectToolBar.xaml", UriKind.Relative));
            // In the designer or off the main thread, construction stops after loading the XAML.
            // ItemsSource then stays null and neither handler is subscribed.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            _isCanOutput = false;
            ItemsSource = new ObservableCollection<AccountInfo>();
            DisplayModeChanged += AcctIDSelectToolBar_DisplayModeChanged;
            SelectedAccountChanged += AcctIDSelectToolBar_SelectedAccountChanged;
        }

        protected override void OnFirstActived()
        {
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            base.OnFirstActived();
            // This must be set before the call below, because that handler returns at once while
            // _isCanOutput is false; the first build of the list happens here.
            _isCanOutput = true;
            AcctIDSelectToolBar_DisplayModeChanged();
            AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // Removes the handler so the AccountCenter instance no longer calls into a disposed
            // control.
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;
        }

        /// <summary>
        /// Runs on the dispatcher because ItemsSource is bound to the UI. A new matching account
        /// goes in after the last listed account with a smaller SequenceNo, or at index 0 if there
        /// is none. For example, listed numbers 1, 3, 7 and a new 5 give before = 3 at index 1, so
        /// it is inserted at 2. Accounts already listed are left as they are.
        /// </summary>
        private void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (IsAccountConform(e.NewAccount))
                {
                    if (!ItemsSource.Contains(e.NewAccount))
                    {
                        AccountInfo before;
                        int insertSite;

                        before = ItemsSource.LastOrDefault(x => x.SequenceNo < e.NewAccount.SequenceNo);
                        insertSite = 0;

                        if (before != null)
                        {
                            insertSite = ItemsSource.IndexOf(before) + 1;
                        }

                        ItemsSource.Insert(insertSite, e.NewAccount);
                    }
                }
            }));
        }

        private void AcctIDSelectToolBar_DisplayModeChanged()
        {
            if (!_isCanOutput)
            {
                return;
            }
            // The same mode as the last build needs no rebuild.
            if (_currentMode.HasValue && _currentMode == DisplayMode)
            {
                return;
            }
            _currentMode = DisplayMode;
            RefreshItemsSource();
        }

        private void RefreshItemsSource()
        {
            // Any SelectItem write made while the collection is being replaced is kept out of
            // SelectedAccount.
            _isCanOutput = false;
            //此时BusinessCenter.AccountCenter.AccountInfos必定已经获取
            ItemsSource = new ObservableCollection<AccountInfo>(BusinessCenter.AccountCenter.AccountInfos.Where(IsAccountConform).OrderBy(x => x.SequenceNo));
            IsHasRepeat = ItemsSource.Select(x => x.AcctID).Distinct().Count() != ItemsSource.Count;
            _isCanOutput = true;
            // Restores the selection from SelectedAccount now that the new list exists and output
            // is enabled again.
            AcctIDSelectToolBar_SelectedAccountChanged();
        }

        private void OutputSelectItem()
        {
            if (_isCanOutput)
            {
                SelectedAccount = SelectItem;
            }
        }

        private void AcctIDSelectToolBar_SelectedAccountChanged()
        {
            // This acts only when SelectedAccount differs from the selection and is in the list;
            // otherwise SelectItem is kept. Setting SelectItem writes the same value back to
            // SelectedAccount through OutputSelectItem.
            if (SelectedAccount != SelectItem && ItemsSource.Contains(SelectedAccount))
            {
                SelectItem = SelectedAccount;
            }
        }

        private bool IsAccountConform(AccountInfo account)
        {
            // A null account is rejected without consulting the rules.
            return account != null && AcctIDDisplayModeFilteringRules[this.DisplayMode](account);
        }
    }
}
