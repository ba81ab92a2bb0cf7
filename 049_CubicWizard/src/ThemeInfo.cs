using System;
using System.Reflection;
using QuadeRia.Common.Helpers;
using System.Windows.Media;

namespace Cubic.Wizard
{
    /// <summary>
    /// 一套皮肤的信息
    /// </summary>
    public class ThemeInfo
    {
        /// <summary>
        /// 皮肤的名字
        /// </summary>
        public string ThemeName { get; private set; }

        /// <summary>
        /// 皮肤的程序集
        /// </summary>
        public Assembly ThemeAssembly { get; private set; }

        /// <summary>
        /// 皮肤的Logo
        /// </summary>
        public Uri IconUri { get; private set; }

        /// <summary>
        /// 皮肤的Logo
        /// </summary>
        public ImageSource Icon { get; private set; }



        /// <summary>
        /// imagesource must 5 px * 15 px  --->> ImageSource 等比例 5：15--分配 5px*15px===size
        /// </summary>
        /// <param name="themename"></param>
        /// <param name="themeassembly"></param>
        /// <param name="iconuri"></param>
        public ThemeInfo(String themename, Assembly themeassembly, Uri iconuri)
        {
            // Whitespace-only names are rejected as well as null, because ThemeManager compares
            // themes by name.
            if (String.IsNullOrWhiteSpace(themename))
            {
                throw new ArgumentNullException("themename");
            }
            if (themeassembly == null)
            {
                throw new ArgumentNullException("themeassembly");
            }
            if (iconuri == null)
            {
                throw new ArgumentNullException("iconuri");
            }
            ThemeName = themename;
            ThemeAssembly = themeassembly;
            IconUri = iconuri;

            // The icon is resolved once at construction from a path relative to the theme
            // assembly.
            Icon = XamlHelper.GetRelativeImageFromUri(ThemeAssembly, IconUri.ToString());
        }

    }
}
