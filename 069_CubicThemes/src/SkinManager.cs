/*
 * Exposes a single shared theme descriptor and installs a DevExpress skin loaded from a library
 * beside the entry executable.
 */
namespace Cubic.Themes
{
    using Cubic.Wizard;
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using System;
    using System.IO;
    using System.Reflection;

    public static class SkinManager
    {
        /// <summary>
        /// Created once on first use of the class, so every GetThemeInfo call returns this same
        /// instance.
        /// </summary>
        private static Cubic.Wizard.ThemeInfo ThemeInfo = new Cubic.Wizard.ThemeInfo("黑色梦幻", Assembly.GetExecutingAssembly(), new Uri("/icon.png", UriKind.Relative));

        public static Cubic.Wizard.ThemeInfo GetThemeInfo()
        {
            return ThemeInfo;
        }

        public static void LoadDevExpressSkin()
        {
            // Resolved against the entry assembly's folder rather than the working directory.
            string fileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "DevExpress.Themes.Night.dll");
            Assembly devExpressSkins = Assembly.LoadFile(fileName);
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(devExpressSkins);
            // Set only after the skin assembly is registered, so the name can match a skin it
            // provides.
            UserLookAndFeel.Default.SkinName = "DefaultTheme";
        }
    }
}
