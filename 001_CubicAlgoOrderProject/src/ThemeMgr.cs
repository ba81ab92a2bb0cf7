/*
 * Supplies icon and theme resource dictionaries for a theme name by formatting a relative path,
 * loading that XAML and casting the result.
 */
namespace Cubic.AlgoOrderProject
{
using QuadeRia.Common.Helpers;
    using Cubic.Wizard;
    using System;
    using System.Windows;

    public class ThemeMgr : IProductTheme
    {
        public ResourceDictionary GetIconResourceDictionary(string themename)
        {
            // For a theme name Dark the path becomes Theme\Dark_Icon.xaml; because of the as cast,
            // the result is null if the loaded root is not a ResourceDictionary.
            Uri resourceLocater = XamlHelper.GetRelativeUri(string.Format("Theme\\{0}_Icon.xaml", themename), UriKind.Relative);
            return Application.LoadComponent(resourceLocater) as ResourceDictionary;
        }

        public ResourceDictionary GetThemeResourceDictionary(string themename)
        {
            // Same pattern as the icon lookup, with a _Theme suffix, for example
            // Theme\Dark_Theme.xaml.
            Uri resourceLocater = XamlHelper.GetRelativeUri(string.Format("Theme\\{0}_Theme.xaml", themename), UriKind.Relative);
            return Application.LoadComponent(resourceLocater) as ResourceDictionary;
        }
    }
}
