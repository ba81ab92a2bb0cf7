using System;
using System.Collections.ObjectModel;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.StockGroupOrderWindow
{
    /// <summary>
    /// 股票组合下单 (menu GroupOrder): the saved group templates, sent by button or by their
    /// Ctrl+digit hotkey through GroupManager, and the running groups.
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        private GroupManager manager;

        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
        }

        public ObservableCollection<OrderGroupTemplate> Templates { get { return manager == null ? null : manager.GroupTemplateItems; } }

        public ObservableCollection<GroupOrderProxyInfo> Proxies { get { return manager == null ? null : manager.GroupOrderProxyInfoItems; } }

        public OrderGroupTemplate SelectedTemplate { get; set; }

        public GroupOrderProxyInfo SelectedProxy { get; set; }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            manager = new GroupManager(this);
            manager.GroupTemplateItems = DataManage.GetGroupTemplateData();
            manager.GroupOrderProxyInfoItems = DataManage.GetGroupProxyData();
            OnPropertyChanged("Templates");
            OnPropertyChanged("Proxies");
        }

        public override void OnDispose()
        {
            base.OnDispose();
            if (manager == null)
                return;
            manager.UnregisterGroupOrderHotkey();
            DataManage.SaveData(manager.GroupTemplateItems);
        }

        public IControlCommand OrderCommand
        {
            get { return new ControlCommand(x => { if (SelectedTemplate != null) manager.GroupOrder(SelectedTemplate, this); }); }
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
            get { return new ControlCommand(x => { if (SelectedProxy != null) SelectedProxy.WithdrawOrder(); }); }
        }

        public IControlCommand AutoFillSettingCommand
        {
            get { return new ControlCommand(x => GroupOrderProxyInfo.AutoFillSetting(this)); }
        }
    }
}
