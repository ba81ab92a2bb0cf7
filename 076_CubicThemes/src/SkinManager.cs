/*
 * Holds one static theme description, built once when the class is first used and handed to
 * callers, and registers the DevExpress skin assembly found beside the entry assembly before
 * selecting the default skin.
 */
using System;
using System.Reflection;
using System.IO;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using Cubic.Wizard;

namespace Cubic.Themes
{
    /// <summary>
    /// 皮肤管理器
    /// </summary>
    public static class SkinManager
    {
        /// <summary>
        /// 皮肤信息
        /// </summary>
        private static ThemeInfo ThemeInfo = new ThemeInfo("白玉无瑕", Assembly.GetExecutingAssembly(), new Uri("/icon.png", UriKind.Relative));

        /// <summary>
        /// 获取皮肤信息
        /// </summary>
        /// <returns></returns>
        public static ThemeInfo GetThemeInfo()
        {
            // Each call returns the same shared instance.
            return ThemeInfo;
        }

        /// <summary>
        /// 载入DevExpress皮肤
        /// </summary>
        public static void LoadDevExpressSkin()
        {
            // DevExpress处理
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(Assembly.LoadFile(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "DevExpress.Themes.Day.dll")));
            // The skin name is set only after the assembly's skins are registered.
            UserLookAndFeel.Default.SkinName = "FormTheme";
        }
    }
}
