using System;
using System.IO;
using System.Linq;
using Cubic.Config;
using Cubic.Config.System;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.GlobalInfo.EntityClass;
using Cubic.Wizard;
using Encryption;
using QuadeRia.Common;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using System.Windows;

namespace Cubic
{
    /// <summary>
    /// The program's Application: InitialApp sets the globals the logon and the windows read
    /// (paths, system DB, settings, login servers, 088 tables, window creator, the logon
    /// window's storyboards, theme).
    /// </summary>
    public class App : WPFApplication
    {
        public void InitialApp()
        {
            AppSetting.Load(AppDomain.CurrentDomain.BaseDirectory);
            WindowManager.WindowCreator = new WindowCreator();
            Resources.MergedDictionaries.Add((ResourceDictionary)LoadComponent(XamlHelper.GetRelativeUri("Themes\\LogonWindow.xaml")));
            var theme = ThemeManager.AllThemeInfo.FirstOrDefault();
            if (theme != null)
            {
                ThemeManager.SetCurrentTheme(theme);
            }
        }
    }

    /// <summary>
    /// The part of InitialApp that needs no UI: paths, system DB, settings, login servers, 088 tables,
    /// the quote centre's database and trade days.
    /// </summary>
    internal static class AppSetting
    {
        internal static void Load(string executionPath)
        {
            GlobalContext.ExecutionPath = executionPath;
            GlobalContext.AppDataPath = GlobalContext.ExecutionPath;
            GlobalContext.SystemDB = DBHelper.CreateDBConnectionPool<SystemDBUpdater>(Path.Combine(GlobalContext.AppDataPath, "System.db"));

            ConfigTool.CreateCommonConfig(Path.Combine(GlobalContext.ExecutionPath, "SystemConfig.xml"));
            ConfigTool.CreateGlobalParaConfig(Path.Combine(GlobalContext.ExecutionPath, "GlobalParaConfig.xml"));
            LoadServerSetting();

            ConnectionCenter.Version = typeof(AppSetting).Assembly.GetName().Version.ToString();
            LoadGlobalData();
            Quotation.QuotationCenter.Initialize();
        }

        /// <summary>
        /// The window, component and trade-day tables of 088 into GlobalContext.
        /// </summary>
        internal static void LoadGlobalData()
        {
            GlobalContext.Menus.AddRange(GlobalData.Menu.Items.Select(x => new MenuCfg { Name = x.Name, Binary = x.Binary, Class = x.Class, FilePath = x.FilePath, Parameters = x.Parameters }));
            GlobalContext.Components.AddRange(GlobalData.Component.Items.Select(x => new Component { Name = x.Name, Binary = x.Binary, Class = x.Class, OperateType = x.OperateType, SymbolType = x.SymbolType }));
            GlobalContext.TradeDays.AddRange(GlobalData.TradeDay.Items.Select(x => new Cubic.GlobalInfo.TradeDay { ExchID = x.ExchID, FilePath = x.FilePath }));
        }

        /// <summary>
        /// After logon: the user's hotkeys (UserConfig's Hotkeys) into HotkeyCenter.
        /// </summary>
        internal static void LoadHotkeys()
        {
            Config.User.Hotkeys hotkeys;
            ConfigTool.GetNodeInUserConfig(out hotkeys);
            foreach (var hotkey in hotkeys.items ?? Enumerable.Empty<Config.User.Hotkey>())
            {
                HotkeyCenter.AddHotkeyItem(hotkey.Keys, hotkey.Menu, hotkey.LoadFirst, hotkey.Action, hotkey.NotShowWindow);
            }
        }

        /// <summary>
        /// Login servers from the System config's server list (YellowPages), proxy from its ProxySetting.
        /// </summary>
        internal static void LoadServerSetting()
        {
            YellowPages pages;
            ConfigTool.GetNodeInCommonConfig(out pages);
            ConnectionCenter.ConnCenter.LoginServerInfos.Clear();
            foreach (var page in pages.Items ?? Enumerable.Empty<YellowPage>())
            {
                ConnectionCenter.ConnCenter.LoginServerInfos.Add(new LoginServerInfo { IP = page.IP, DNS = page.DNS, Port = page.Port, IsIntranet = page.IsIntranet });
            }

            ProxySetting proxy;
            ConfigTool.GetNodeInCommonConfig(out proxy);
            if (proxy.IsUsingProxy)
            {
                ConnectionCenter.ProxyServerIP = proxy.ProxyServerIP;
                ConnectionCenter.ProxyServerPort = (ushort)proxy.Port;
                ConnectionCenter.ProxyUser = proxy.UserName;
                ConnectionCenter.ProxyPassword = string.IsNullOrEmpty(proxy.Password) ? string.Empty
                    : EncryptManager.GetEncryptUtil(EncryptAlgorithms.DES).Decrypt(proxy.Password);
            }
        }
    }
}
