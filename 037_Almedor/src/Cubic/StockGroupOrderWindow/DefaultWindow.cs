/*
 * Group-order window. On first activation it creates a GroupManager for itself and loads the saved
 * templates and running groups from DataManage. It then raises change notices so that Templates
 * and Proxies reach the bindings. The commands build templates and their orders from the bound
 * fields and send the selected template. They pass pause and resume to the manager and withdraw to
 * the selected running group. On dispose the hotkeys are unregistered and the templates are saved
 * back. Most commands call manager without a null check, so they rely on OnFirstActived having
 * run.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Cubic.Account;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.StockGroupOrderWindow
{
    /// <summary>
    /// 股票组合下单 (menu GroupOrder): the saved group templates, sent by button or by their
    /// Ctrl+digit hotkey through GroupManager, and the running groups. 新建 and 添加 make a template
    /// (GroupManager.GetNewGroupName / GroupNameCheck, OrderGroupItem.CreateOrderGroupItem); it is
    /// saved with the others when the window closes.
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        /// <summary>
        /// Null until OnFirstActived runs, so Templates and Proxies return null before the first
        /// activation.
        /// </summary>
        private GroupManager manager;

        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
            // Defaults for new items are BSType 'B', OCFlag 'O' and price strategy AT; the user
            // can change them before adding.
            BSType = 'B';
            OCFlag = 'O';
            PriceStrategy = "AT";
        }

        /// <summary>
        /// Both lists are read-only views with no setter, so OnFirstActived must raise their change
        /// notices by hand after loading.
        /// </summary>
        public ObservableCollection<OrderGroupTemplate> Templates { get { return manager == null ? null : manager.GroupTemplateItems; } }

        public ObservableCollection<GroupOrderProxyInfo> Proxies { get { return manager == null ? null : manager.GroupOrderProxyInfoItems; } }

        private OrderGroupTemplate selectedTemplate;

        public OrderGroupTemplate SelectedTemplate
        {
            get { return selectedTemplate; }
            set { selectedTemplate = value; OnPropertyChanged("SelectedTemplate"); }
        }

        private string newGroupName;

        /// <summary>
        /// The name of the next template; GroupManager offers a free one.
        /// </summary>
        public string NewGroupName
        {
            get { return newGroupName; }
            set { newGroupName = value; OnPropertyChanged("NewGroupName"); }
        }

        /// <summary>
        /// The order added to the selected template: account, symbol (server code), side,
        /// open/close flag, price strategy and quantity, as OrderGroupItem holds them.
        /// </summary>
        public AccountInfo AcctID { get; set; }

        public string SymbolID { get; set; }

        public char BSType { get; set; }

        public char OCFlag { get; set; }

        public string PriceStrategy { get; set; }

        public long OrderQty { get; set; }

        public GroupOrderProxyInfo SelectedProxy { get; set; }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The manager is built only here, on the first activation, so each window loads its
            // data once.
            manager = new GroupManager(this);
            manager.GroupTemplateItems = DataManage.GetGroupTemplateData();
            manager.GroupOrderProxyInfoItems = DataManage.GetGroupProxyData();
            OnPropertyChanged("Templates");
            OnPropertyChanged("Proxies");
            NewGroupName = manager.GetNewGroupName();
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // A window disposed before its first activation has no manager and nothing to
            // unregister or save.
            if (manager == null)
                return;
            manager.UnregisterGroupOrderHotkey();
            DataManage.SaveData(manager.GroupTemplateItems);
        }

        public IControlCommand OrderCommand
        {
            // Each read of the property builds a new command; with no template selected the click
            // does nothing.
            get { return new ControlCommand(x => { if (SelectedTemplate != null) manager.GroupOrderAndReport(SelectedTemplate, this); }); }
        }

        /// <summary>
        /// A new template under NewGroupName; a blank name or one another template has is refused.
        /// </summary>
        public IControlCommand NewTemplateCommand
        {
            get
            {
                return new ControlCommand(x =>
                {
                    var template = new OrderGroupTemplate(NewGroupName);
                    // The name check runs with the new template already in the list. A refused
                    // template is removed again before the message, so the list ends as it was.
                    manager.GroupTemplateItems.Add(template);
                    if (!manager.GroupNameCheck(template.GroupName))
                    {
                        manager.GroupTemplateItems.Remove(template);
                        MessageBox.Show("群组名称为空或已存在", "提示", MessageBoxButton.OK);
                        return;
                    }
                    SelectedTemplate = template;
                    // A fresh name is offered only after a template was accepted.
                    NewGroupName = manager.GetNewGroupName();
                });
            }
        }

        /// <summary>
        /// Adds one order to the selected template; an unknown symbol is refused.
        /// </summary>
        public IControlCommand AddItemCommand
        {
            get
            {
                return new ControlCommand(x =>
                {
                    // Nothing happens without both a selected template and an account.
                    if (SelectedTemplate == null || AcctID == null)
                        return;
                    try
                    {
                        var item = OrderGroupItem.CreateOrderGroupItem(AcctID.InternalAcctId, SymbolID, BSType, OCFlag);
                        // Null comes back when either the account or the symbol is not found.
                        if (item == null)
                        {
                            MessageBox.Show("代码不存在", "提示", MessageBoxButton.OK);
                            return;
                        }
                        // Price strategy and quantity are set after creation because the factory
                        // takes only account, symbol, side and flag. An item with quantity 0 stays
                        // in the template, but GetOrderInput leaves it out of the orders sent.
                        item.PriceStrategy = PriceStrategy;
                        item.OrderQty = OrderQty;
                        SelectedTemplate.GroupItems.Add(item);
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the lookup or the adding is shown in a box and not
                        // thrown further.
                        MessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                });
            }
        }

        public IControlCommand HotKeyCommand
        {
            get
            {
                return new ControlCommand(x =>
                {
                    if (SelectedTemplate == null)
                        return;
                    var dlg = new AddShortCut();
                    dlg.ShowDialog(this);
                    // The hotkey changes only when the dialog was confirmed; otherwise the
                    // template keeps its old key.
                    if (dlg.IsSureToUpdate)
                        SelectedTemplate.HotKey = dlg.ShortCutKey2;
                });
            }
        }

        public IControlCommand PauseCommand
        {
            get { return new ControlCommand(x => manager.Pause()); }
        }

        public IControlCommand ResumeCommand
        {
            get { return new ControlCommand(x => manager.Resume()); }
        }

        public IControlCommand WithdrawCommand
        {
            // Withdraw acts on the selected running group, not on a template.
            get { return new ControlCommand(x => { if (SelectedProxy != null) SelectedProxy.WithdrawOrder(); }); }
        }

        public IControlCommand AutoFillSettingCommand
        {
            get { return new ControlCommand(x => GroupOrderProxyInfo.AutoFillSetting(this)); }
        }
    }
}
