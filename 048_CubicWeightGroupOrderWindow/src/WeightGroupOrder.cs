/*
 * Shows the saved weight order groups and acts on the selected one. The constructor loads the
 * groups from WeightOrderManager, selects the first, then loads the XAML. Group, template and
 * order commands act on SelectedGroup. Trade commands act only when the group's selected item is a
 * WeightOrderTradeItem, reached through SelectedTradeItem. Groups are saved by SaveCommand and
 * again in OnDispose, which then disposes every group. Each command getter builds a new
 * DelegateCommand on every read.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cubic.Account;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// 权重组合下单 (menu StockRateGroupOrder): the saved weight groups, each with its template,
    /// order and trade tabs; groups are saved when the window closes.
    /// </summary>
    public class WeightGroupOrder : WindowBase
    {
        private WeightOrderGroup selectedGroup;

        public WeightGroupOrder()
        {
            Groups = new ObservableCollection<WeightOrderGroup>(WeightOrderManager.GetWeightGroup());
            // The selection is set before the XAML loads, so the bindings find the first group at
            // load time. It is null when no groups are stored.
            SelectedGroup = Groups.FirstOrDefault();
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("WeightGroupOrder.xaml", UriKind.Relative));
        }

        public ObservableCollection<WeightOrderGroup> Groups { get; private set; }

        public System.Collections.Generic.List<AccountInfo> Accounts
        {
            get { return AccountCenter.Instance == null ? null : AccountCenter.Instance.AccountInfos; }
        }

        public WeightOrderGroup SelectedGroup
        {
            get { return selectedGroup; }
            set { selectedGroup = value; OnPropertyChanged("SelectedGroup"); }
        }

        public string NewGroupName { get; set; }

        public ICommand AddGroupCommand
        {
            get
            {
                return new DelegateCommand(delegate
                {
                    // Blank names and names already in use are ignored without notice. The
                    // comparison is exact and case-sensitive, so "A" and "a" can both exist.
                    if (string.IsNullOrWhiteSpace(NewGroupName) || Groups.Any(x => x.GroupName == NewGroupName))
                        return;
                    var group = new WeightOrderGroup(NewGroupName);
                    Groups.Add(group);
                    SelectedGroup = group;
                });
            }
        }

        public ICommand RemoveGroupCommand
        {
            get
            {
                return new DelegateCommand(delegate
                {
                    if (SelectedGroup == null)
                        return;
                    // The group is disposed before it leaves the list. The selection then falls to
                    // the first remaining group, or null when none is left.
                    SelectedGroup.Dispose();
                    Groups.Remove(SelectedGroup);
                    SelectedGroup = Groups.FirstOrDefault();
                });
            }
        }

        public ICommand SaveCommand
        {
            // Saves a snapshot list of the groups as they are now, including any not yet saved
            // since the window opened.
            get { return new DelegateCommand(delegate { WeightOrderManager.SaveWeightGroup(Groups.ToList()); }); }
        }

        public ICommand AddTemplateItemCommand
        {
            // The new template row is given the selected group's account.
            get { return new DelegateCommand(delegate { SelectedGroup?.WeightOrderTemplateItem.AddItem(SelectedGroup.MyAccount); }); }
        }

        public ICommand RemoveTemplateItemCommand
        {
            // The XAML passes the row to remove as the command parameter; a null row does nothing.
            get { return new DelegateCommand<WeightOrderTemplateDetail>(x => { if (x != null) SelectedGroup?.WeightOrderTemplateItem.RemoveItem(x); }); }
        }

        public ICommand AddOrderCommand
        {
            get { return new DelegateCommand(delegate { SelectedGroup?.AddWeightOrderItems(); }); }
        }

        public ICommand SendOrderCommand
        {
            // Sends only when the group's current item is an order item. The manager gets the
            // group and this window.
            get { return new DelegateCommand(delegate { if (SelectedGroup != null && SelectedGroup.SelectedItem is WeightOrderItem) WeightOrderManager.CreateWeightOrderTradeItem(SelectedGroup, this); }); }
        }

        public ICommand FillOrderCommand
        {
            get { return new DelegateCommand(delegate { SelectedTradeItem?.FillOrder(this, false); }); }
        }

        public ICommand WithdrawOrderCommand
        {
            get { return new DelegateCommand(delegate { SelectedTradeItem?.WithdrawOrder(); }); }
        }

        public ICommand AutoWithdrawFillCommand
        {
            // The parameter is a seconds count as text, e.g. "30" gives 30. Text that is not a
            // number is ignored, as is a selection that is not a trade item.
            get { return new DelegateCommand<string>(x => { int seconds; if (SelectedTradeItem != null && int.TryParse(x, out seconds)) SelectedTradeItem.AutoFillWithdrawOrder(seconds); }); }
        }

        public ICommand StopAutoWithdrawFillCommand
        {
            get { return new DelegateCommand(delegate { SelectedTradeItem?.StopFillWithdrawOrder(); }); }
        }

        public ICommand AutoFillSettingCommand
        {
            // Unlike the other trade commands this one is always called; SelectedTradeItem may be
            // null here.
            get { return new DelegateCommand(delegate { WeightOrderManager.AutoFillSetting(this, SelectedTradeItem); }); }
        }

        /// <summary>
        /// Null when no group is selected or the group's selected item is not a
        /// WeightOrderTradeItem. Every trade-tab command goes through it.
        /// </summary>
        private WeightOrderTradeItem SelectedTradeItem
        {
            get { return SelectedGroup == null ? null : SelectedGroup.SelectedItem as WeightOrderTradeItem; }
        }

        public override void OnDispose()
        {
            // The groups are saved before they are disposed, so their state is still intact when
            // written.
            WeightOrderManager.SaveWeightGroup(Groups.ToList());
            foreach (var group in Groups)
            {
                group.Dispose();
            }
            base.OnDispose();
        }
    }
}
