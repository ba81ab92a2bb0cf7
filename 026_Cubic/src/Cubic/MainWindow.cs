using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Cubic.GlobalInfo;
using Cubic.Logon.NoticeInfo;
using Cubic.Wizard;

namespace Cubic
{
    /// <summary>
    /// The main window: the server's menu (UserContext.MenuInfos, by product) and the system menu
    /// (theme, connections, trade feed, lock screen) over the MDI area that plug-in windows open
    /// in, the unverified-account button below; the logon notices, risk reminders and statement
    /// confirmations show once it is loaded. A menu entry opens its window by key through
    /// WindowCreator. The user's hotkeys and the local API server start with it.
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow()
        {
            Title = "Cubic";
            var menu = new Menu();
            foreach (var product in GlobalContext.UserContext.MenuInfos.Where(x => x.IsDisplay != 'N').GroupBy(x => x.ProductName))
            {
                var productItem = new MenuItem { Header = product.Key };
                foreach (var info in product)
                {
                    var item = new MenuItem { Header = info.FuncName, Tag = info.CubicRelation };
                    item.Click += (s, e) => OpenWindow((string)((MenuItem)s).Tag);
                    productItem.Items.Add(item);
                }
                menu.Items.Add(productItem);
            }
            var system = new MenuItem { Header = "系统" };
            AddItem(system, "主题", () => new ThemePopupWindow { OwnerWindow = this, OpenButton = system }.Show(this));
            AddItem(system, "连接信息", () => ConnectInfoWindow.GetConnectInfoWindow().Show(this));
            AddItem(system, "成交动态", () => new DynamicTrade().Show(this));
            AddItem(system, "锁屏", () =>
            {
                WindowManager.LockScreen();
                new LockScreenWindow().ShowDialog();
                WindowManager.UnLockScreen();
            });
            menu.Items.Add(system);
            var status = new StatusBar();
            status.Items.Add(new AccountErrorButton());
            DockPanel.SetDock(status, Dock.Bottom);

            WindowManager.MDIClient = new MDIClient();
            var panel = new DockPanel();
            DockPanel.SetDock(menu, Dock.Top);
            panel.Children.Add(menu);
            panel.Children.Add(status);
            panel.Children.Add(WindowManager.MDIClient);
            Content = panel;
            WindowManager.MainWindow = this;
            AppSetting.LoadHotkeys();
            Server.ServerContext.Start();
            Loaded += (s, e) => NoticeInfoManager.ShowLogonNoticeInfo();
            Loaded += (s, e) => StartRiskPrompts();
        }

        /// <summary>
        /// Risk reminders now and on every account status change, and the prior-day statement
        /// confirmation of the option accounts; both show over this window.
        /// </summary>
        private static void StartRiskPrompts()
        {
            new Cubic.CommonComponents.RiskPrompt.RiskPromptBoss();
            Cubic.CommonComponents.RiskPrompt.RiskPromptBoss.ShowRiskPrompt();
            Cubic.CommonComponents.CheckSettleInfoBoss.CheckSettleInfo();
        }

        private static void AddItem(MenuItem parent, string header, Action open)
        {
            var item = new MenuItem { Header = header };
            item.Click += (s, e) => open();
            parent.Items.Add(item);
        }

        private static void OpenWindow(string key)
        {
            WindowBase window = WindowManager.WindowCreator.CreateWindowByKey(key);
            if (window != null)
            {
                window.ShowMDI(WindowManager.MDIClient);
            }
        }
    }
}
