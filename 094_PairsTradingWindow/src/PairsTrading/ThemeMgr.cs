/*
 * Finds theme assemblies next to the executing assembly and serves their icon and theme resource
 * dictionaries by theme name. A static constructor builds a name-to-assembly map once per process,
 * and both lookup methods read that map to find a XAML file inside the matching assembly.
 */
using QuadeRia.Common.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;

namespace PairsTrading
{
    public class ThemeMgr : Cubic.Wizard.IProductTheme
    {
        /// <summary>
        /// Keyed by ThemeNameAttribute.Name with the default case-sensitive comparer, and filled
        /// only by the static constructor.
        /// </summary>
        static readonly Dictionary<string, Assembly> ResourceMap;
        static ThemeMgr()
        {
            ResourceMap = new Dictionary<string, Assembly>();

            Type pattern = typeof(ThemeNameAttribute);
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            DirectoryInfo dir = new DirectoryInfo(directory);
            // Only DLLs in the same directory whose file names match this pattern are scanned, and
            // only once, so files added later are not seen.
            foreach (FileInfo file in dir.GetFiles("PairsTrading.Themes.*.dll"))
            {
                // A file that fails to load or to yield attributes is skipped silently, so one bad
                // file does not stop the rest from registering.
                try
                {
                    Assembly asm = Assembly.LoadFile(file.FullName);
                    object[] atts = asm.GetCustomAttributes(pattern, true);
                    // An assembly needs exactly one ThemeNameAttribute; if two files declare the
                    // same name, the one enumerated last wins because the indexer overwrites.
                    if (atts != null && atts.Length == 1)
                    {
                        ResourceMap[(atts[0] as ThemeNameAttribute).Name] = asm;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Blank names and unknown themes return null; otherwise Icon.xaml is loaded from the theme
        /// assembly, and the as-cast gives null if its root is not a ResourceDictionary.
        /// </summary>
        public ResourceDictionary GetIconResourceDictionary(string themename)
        {
            if (string.IsNullOrWhiteSpace(themename))
            {
                return null;
            }

            Assembly asm;
            if (ResourceMap.TryGetValue(themename, out asm))
            {
                Uri uri = XamlHelper.GetRelativeUri(asm, "Icon.xaml", UriKind.Relative);
                return Application.LoadComponent(uri) as ResourceDictionary;
            }

            return null;
        }
        /// <summary>
        /// Same lookup as GetIconResourceDictionary, reading Theme.xaml instead.
        /// </summary>
        public ResourceDictionary GetThemeResourceDictionary(string themename)
        {
            if (string.IsNullOrWhiteSpace(themename))
            {
                return null;
            }

            Assembly asm;
            if (ResourceMap.TryGetValue(themename, out asm))
            {
                Uri uri = XamlHelper.GetRelativeUri(asm, "Theme.xaml", UriKind.Relative);
                return Application.LoadComponent(uri) as ResourceDictionary;
            }

            return null;
        }
    }
}
