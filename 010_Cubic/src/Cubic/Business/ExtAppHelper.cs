/*
 * Static helpers that find extension applications in the UpgradeProxy list by ID, load resources
 * from their entry assemblies, update their menu entries and run their upgrades. The string-ID
 * overloads resolve an AppInfo through tryGetAppById and throw when no app matches; the AppInfo
 * overloads do the actual work. Icon and theme loading open the entry DLL with Assembly.LoadFile
 * and pass it to ThemeManager. Upgrading opens an UpgradeProgressWindow when the installed version
 * is not the latest, then hands the result to confirmToPreceed, which asks the user whether to
 * continue when the upgrade did not finish.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using UpgradeUtilities;

namespace Cubic.Business
{
    /// <summary>
    /// 扩展业务帮助类
    /// </summary>
    public class ExtAppHelper
    {
        /// <summary>
        /// 测试指定ID的应用程序是否已经安装
        /// </summary>
        /// <param name="appId">扩展应用ID</param>
        /// <returns></returns>
        public static bool ExtAppInstalled(string appId)
        {
            // Returns true for every appId; the argument is not read.
            return true;
        }

        /// <summary>
        /// 将指定ID的应用的图标资源载入到当前应用程序中
        /// </summary>
        /// <param name="appId"></param>
        public static void LoadIcon(string appId)
        {
            // A null extension list and an ID with no match both yield null here and lead to the
            // exception below.
            AppInfo app = tryGetAppById(appId);
            if (app != null)
            {
                LoadIcon(app);
            }
            else
            {
                throw new Exception(string.Format("无法取得ID为{0}的扩展应用信息。", appId));
            }
        }

        /// <summary>
        /// 将指定扩展应用程序的图标资源载入到当前应用程序中
        /// </summary>
        /// <param name="app"></param>
        public static void LoadIcon(AppInfo app)
        {
            string extAppAssemblyName = app.EntryDllFullName;
            // If the entry DLL path does not exist, the method returns without loading anything
            // and gives the caller no signal.
            if (File.Exists(extAppAssemblyName))
            {
                Assembly extAppAssembly = Assembly.LoadFile(extAppAssemblyName);
                ThemeManager.LoadProductIconResource(extAppAssembly);
            }
        }

        /// <summary>
        /// 确保指定的扩展应用的菜单项已经注册
        /// </summary>
        /// <param name="app"></param>
        public static void MakeSureMenuItemRegistered(AppInfo app)
        {
            // Both EntryDll and StartupWindow must be non-empty because both feed SetMenuInfo;
            // otherwise the app is skipped.
            if (app == null) return;
            if (string.IsNullOrEmpty(app.EntryDll) || string.IsNullOrEmpty(app.StartupWindow)) return;
            // Only the first menu whose CubicRelation equals the app ID is updated; if none
            // matches, no menu entry is created.
            var menu = GlobalContext.UserContext.MenuInfos.FirstOrDefault(m => m.CubicRelation == app.ID);
            if (menu != null)
            {
                menu.SetMenuInfo(app.Name, app.EntryDllFullName, app.StartupWindow);
            }
        }

        /// <summary>
        /// 将所有已安装的扩展应用程序的菜单和图标资源加载到应用程序中
        /// </summary>
        public static void MakeSureAllExtAppMenuItemRegisteredAndIconLoaded()
        {
            //to load all ext app
            var proxy = UpgradeProxy.GetInstance();
            var apps = proxy.GetExtensionAppList();
            // A null list registers nothing; apps that do not qualify are filtered inside
            // MakeSureMenuItemRegistered.
            if (apps != null)
            {
                foreach (var app in apps)
                {
                    MakeSureMenuItemRegistered(app);
                }
            }
        }



        /// <summary>
        /// 进行扩展应用的升级动作
        /// </summary>
        /// <param name="app"></param>
        /// <param name="owner"></param>
        public static bool UpgradeApp(AppInfo app, ControlBase owner = null)
        {
            var proxy = UpgradeProxy.GetInstance();
            // Unlike the Window overload, this one ignores AutoUpgradeEnabled and upgrades
            // whenever the installed version is not the latest.
            bool needUpgrade = !proxy.IsAppLatestVersionInstalled(app);
            if (needUpgrade)
            {
                var window = new UpgradeProgressWindow();
                var result = window.UpgradeApp(app, owner);
                // True when the upgrade finished or the user chose to continue anyway; false means
                // the user declined.
                return confirmToPreceed(result);
            }
            return true;
        }

        /// <summary>
        /// 进行扩展应用的升级动作
        /// </summary>
        /// <param name="app"></param>
        /// <param name="owner"></param>
        public static bool UpgradeApp(AppInfo app, Window owner = null)
        {
            var proxy = UpgradeProxy.GetInstance();
            // When AutoUpgradeEnabled is false, the version check is skipped by short-circuit and
            // the method returns true without upgrading.
            bool needUpgrade = proxy.AutoUpgradeEnabled && !proxy.IsAppLatestVersionInstalled(app);
            if (needUpgrade)
            {
                var window = new UpgradeProgressWindow();
                var result = window.UpgradeApp(app, owner);
                return confirmToPreceed(result);
            }
            return true;
        }

        /// <summary>
        /// 将指定ID的应用的主题资源载入到当前应用程序中
        /// </summary>
        /// <param name="app"></param>
        public static void LoadAppTheme(AppInfo app)
        {
            string extAppAssemblyName = app.EntryDllFullName;
            // As with icons, a missing entry DLL leaves the theme unloaded with no error.
            if (File.Exists(extAppAssemblyName))
            {
                Assembly extAppAssembly = Assembly.LoadFile(extAppAssemblyName);
                ThemeManager.LoadProductThemeResource(extAppAssembly);
            }
        }

        /// <summary>
        /// Maps an UpgradeResult to a go-ahead: Accomplished returns true at once; Canceled and
        /// every other result show a Yes/No question, and only Yes returns true.
        /// </summary>
        private static bool confirmToPreceed(UpgradeResult result)
        {
            if (result == UpgradeResult.Accomplished)
            {
                return true;
            }
            else
            {
                string msg = "";
                // Only the wording differs between a cancelled and a failed upgrade; both ask the
                // same question.
                if (result == UpgradeResult.Canceled)
                {
                    msg = "升级已取消，继续打开应用有可能产生未知错误，是否继续？";
                }
                else
                {
                    msg = "升级失败，继续打开应用有可能产生未知错误，是否继续？";
                }
                return System.Windows.MessageBox.Show(msg, "升级未完成", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes;
            }
        }

        /// <summary>
        /// 进行扩展应用的升级动作
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="owner"></param>
        public static bool UpgradeApp(string appId, ControlBase owner = null)
        {
            // A ControlBase owner selects the ControlBase overload of UpgradeApp, so
            // AutoUpgradeEnabled is not checked on this path.
            AppInfo app = tryGetAppById(appId);
            if (app != null)
            {
                return UpgradeApp(app, owner);
            }
            else
            {
                throw new Exception(string.Format("无法取得ID为{0}的扩展应用信息。", appId));
            }
        }

        /// <summary>
        /// 进行扩展应用的升级动作
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="owner"></param>
        public static bool UpgradeApp(string appId, Window owner = null)
        {
            // A Window owner selects the Window overload, so here the upgrade runs only when
            // AutoUpgradeEnabled is true.
            AppInfo app = tryGetAppById(appId);
            if (app != null)
            {
                return UpgradeApp(app, owner);
            }
            else
            {
                throw new Exception(string.Format("无法取得ID为{0}的扩展应用信息。", appId));
            }
        }


        /// <summary>
        /// 将指定ID的应用的主题资源载入到当前应用程序中
        /// </summary>
        /// <param name="app"></param>
        public static void LoadAppTheme(string appId)
        {
            // Throws rather than returning silently when the ID has no match, unlike the AppInfo
            // overload's handling of a missing file.
            AppInfo app = tryGetAppById(appId);
            if (app != null)
            {
                LoadAppTheme(app);
            }
            else
            {
                throw new Exception(string.Format("无法取得ID为{0}的扩展应用信息。", appId));
            }
        }

        /// <summary>
        /// 尝试根据应用ID获取扩展应用信息
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        private static AppInfo tryGetAppById(string appId)
        {
            //to load all ext app
            var proxy = UpgradeProxy.GetInstance();
            // The extension list is fetched again on every lookup, so each string-ID call queries
            // the proxy once more.
            var apps = proxy.GetExtensionAppList();
            if (apps != null)
            {
                // String equality here is ordinal and case-sensitive; the first app with a
                // matching ID wins, and no match gives null.
                return apps.Where(app => app.ID == appId).FirstOrDefault();
            }
            return null;
        }
    }
}
