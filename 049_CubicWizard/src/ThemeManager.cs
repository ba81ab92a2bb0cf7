/*
 * Keeps the application's skin state in static fields and merges theme resource dictionaries into
 * Application.Current.Resources. The static constructor scans the executable folder for theme
 * assemblies and collects the ThemeInfo each reports. SetCurrentTheme then swaps in that theme's
 * StaticResources.xaml and reloads every product dictionary already merged. LoadBasicTheme merges
 * a base pair of static and named dictionaries tracked apart from the switched theme, and
 * FindResourceDictionaryByKey searches the named one. The two product loaders lazily create one
 * ProductThemeItem per product assembly, fetch dictionaries for the current ThemeName and record
 * them, so a later switch can replace them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using QuadeRia.Common.Helpers;
using System.Reflection;
using System.Windows.Threading;
using Cubic.GlobalInfo;
using QuadeRia.Common;
using QuadeRia.Common.Utils;

namespace Cubic.Wizard
{
    /// <summary>
    /// 皮肤和主题管理器
    /// </summary>
    public static class ThemeManager
    {
        /// <summary>
        /// Runs once, before the first use of any ThemeManager member, so the set of available
        /// themes is fixed then; theme DLLs added afterwards are not found.
        /// </summary>
        static ThemeManager()
        {
            _AllThemeInfo = new HashSet<ThemeInfo>();

            // GlobalContext.ExecutionPath must name an existing directory: GetFiles runs outside
            // the per-file try, and a throw here surfaces as TypeInitializationException on every
            // later use of ThemeManager.
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(GlobalContext.ExecutionPath);
            // Each matching file is tried on its own, so one bad DLL does not stop the rest.
            foreach (System.IO.FileInfo fi in di.GetFiles("Cubic.Themes.*.dll"))
            {
                try
                {
                    // Loads by full path; a file that is not a managed assembly throws here and
                    // the catch below skips it.
                    Assembly ass = Assembly.LoadFile(fi.FullName);
                    // Both lookups are by exact name; a missing type makes GetType return null and
                    // GetMethod throw NullReferenceException, caught below. GetMethod(name) finds
                    // only public methods.
                    System.Reflection.MethodInfo mi = ass.GetType("Cubic.Themes.SkinManager").GetMethod("GetThemeInfo");
                    if (mi != null)
                    {
                        // Invoked with a null target and no arguments, so GetThemeInfo must be
                        // static and parameterless; a result of any other type becomes null
                        // through the as cast.
                        ThemeInfo ti = mi.Invoke(null, null) as ThemeInfo;
                        if (ti != null)
                        {
                            // ThemeInfo does not override Equals, so the set drops only repeats of
                            // the same instance; two DLLs reporting the same name give two
                            // entries.
                            _AllThemeInfo.Add(ti);
                        }
                    }
                }
                catch (Exception)
                {
                    //对于一些非封包DLL 不必关注
                }
            }
        }

        #region 当前的主题

        /// <summary>
        /// 当前主题的名字
        /// </summary>
        public static String ThemeName { get; private set; }

        /// <summary>
        /// Filled only by the static constructor; no later code adds or removes entries.
        /// </summary>
        private static HashSet<ThemeInfo> _AllThemeInfo;

        /// <summary>
        /// 所有可用的皮肤信息
        /// </summary>
        public static IList<ThemeInfo> AllThemeInfo
        {
            get
            {
                // Builds a new list on each call, so callers can change it without touching the
                // set; order follows set enumeration.
                return _AllThemeInfo.ToList();
            }
        }


        /// <summary>
        /// 设置当前使用的皮肤
        /// </summary>
        /// <param name="themeinfo"></param>
        public static void SetCurrentTheme(ThemeInfo themeinfo)
        {
            // ThemeName starts null, so the first call with any valid theme passes; a later call
            // naming the current theme returns at once. The == comparison is ordinal and
            // case-sensitive.
            if (themeinfo == null || themeinfo.ThemeAssembly == null || ThemeName == themeinfo.ThemeName)
            {
                return;
            }
            // The work is handed to CommonDispatcher at Render priority; ThemeName changes only
            // inside that work, and only after both resource steps succeed.
            CommonDispatcher.Dispatcher.BeginInvoke(() =>
            {
                try
                {
                    // A theme assembly without LoadDevExpressSkin is accepted, but one without the
                    // SkinManager type makes GetMethod throw, which the catch turns into
                    // FileLoadException.
                    System.Reflection.MethodInfo mi = themeinfo.ThemeAssembly.GetType("Cubic.Themes.SkinManager").GetMethod("LoadDevExpressSkin");
                    if (mi != null)
                    {
                        mi.Invoke(null, null);
                    }
                }
                catch (Exception ex)
                {
                    // This throw is outside the next try, so it ends the queued work before any
                    // dictionary or ThemeName changes.
                    throw new System.IO.FileLoadException("加载DevExpress的皮肤失败", ex);
                }

                try
                {
                    // LoadComponent throws if the theme assembly has no such resource; the outer
                    // catch then logs it.
                    Uri resourceLocater = XamlHelper.GetRelativeUri(themeinfo.ThemeAssembly, "component/Skins/StaticResources.xaml", UriKind.Relative);
                    ResourceDictionary rd = System.Windows.Application.LoadComponent(resourceLocater) as ResourceDictionary;
                    // A resource that is not a ResourceDictionary is skipped, leaving the old
                    // ThemeResource merged, but product dictionaries are still reloaded below.
                    if (rd != null)
                    {
                        using (ProcessTime pt = new ProcessTime("用Init更新主题皮肤"))
                        {
                            // BeginInit and EndInit bracket the remove and add so the
                            // application's resources change once instead of twice.
                            System.Windows.Application.Current.Resources.BeginInit();
                            // Removes the dictionary from the previous successful switch
                            // (ThemeResource is null before the first). The dictionaries merged by
                            // LoadBasicTheme are tracked separately and stay merged.
                            System.Windows.Application.Current.Resources.MergedDictionaries.Remove(ThemeResource);
                            System.Windows.Application.Current.Resources.MergedDictionaries.Add(rd);
                            System.Windows.Application.Current.Resources.EndInit();
                        }
                        // Recorded after the swap so the next switch removes exactly this
                        // instance.
                        ThemeResource = rd;
                    }

                    using (ProcessTime pt = new ProcessTime("用Init更新产品的主题皮肤"))
                    {
                        // Same SyncRoot lock the two product loaders take before adding items, so
                        // no item is added while this loop enumerates.
                        lock (((System.Collections.ICollection)ProductThemeResource).SyncRoot)
                        {
                            System.Windows.Application.Current.Resources.BeginInit();
                            try
                            {
                            // Only dictionaries already merged are replaced; a product whose icon
                            // or theme dictionary was never loaded stays unloaded until its Load
                            // method is called.
                            foreach (ProductThemeItem pt2 in ProductThemeResource.Values)
                            {
                                if (pt2.IconResourceDictionary != null)
                                {
                                    System.Windows.Application.Current.Resources.MergedDictionaries.Remove(pt2.IconResourceDictionary);
                                    // If the product gives null for the new theme, nothing is
                                    // merged and the field becomes null, so a later
                                    // LoadProductIconResource fetches it again.
                                    pt2.IconResourceDictionary = pt2.ProductTheme.GetIconResourceDictionary(themeinfo.ThemeName);
                                    AddInApplicationResources(pt2.IconResourceDictionary);
                                }
                                if (pt2.ThemeResourceDictionary != null)
                                {
                                    System.Windows.Application.Current.Resources.MergedDictionaries.Remove(pt2.ThemeResourceDictionary);
                                    pt2.ThemeResourceDictionary = pt2.ProductTheme.GetThemeResourceDictionary(themeinfo.ThemeName);
                                    AddInApplicationResources(pt2.ThemeResourceDictionary);
                                }
                            }
                            }
                            finally
                            {
                                // Keeps EndInit paired with BeginInit even when a product provider
                                // throws; that exception then reaches the outer catch and
                                // ThemeName keeps its old value.
                                System.Windows.Application.Current.Resources.EndInit();
                            }
                        }
                    }
                    ThemeName = themeinfo.ThemeName;

                    WPFApplication wpfapp = System.Windows.Application.Current as WPFApplication;
                    if (wpfapp != null)
                    {
                        // Only an application of type WPFApplication is told about the change.
                        wpfapp.OnThemesChanged(themeinfo.ThemeName);
                    }
                }
                catch (Exception ex)
                {
                    // Failures after the DevExpress step are logged with the message only;
                    // resources changed before the failure stay changed.
                    QuadeRia.Common.Helpers.LogHelper.LogDebugMsg("加载皮肤框架失败：{0}", ex.Message);
                }
            }, DispatcherPriority.Render);
        }

        /// <summary>
        /// 载入基础主题
        /// </summary>
        /// <param name="assembly"></param>
        public static void LoadBasicTheme(Assembly assembly)
        {
            // A null assembly leaves the current base dictionaries in place.
            if (assembly == null)
            {
                return;
            }

            // Removes the pair merged by the previous call so repeated calls do not stack
            // dictionaries.
            if (CurrentThemeNamedResources != null)
            {
                System.Windows.Application.Current.Resources.MergedDictionaries.Remove(CurrentThemeNamedResources);
                System.Windows.Application.Current.Resources.MergedDictionaries.Remove(CurrentThemeStaticResources);
                // Cleared first so that, if loading below fails, the fields do not refer to
                // dictionaries that are no longer merged.
                CurrentThemeNamedResources = null;
                CurrentThemeStaticResources = null;
            }

            try
            {
                // StaticResources.xaml is loaded first; if it throws, NamedResources.xaml is not
                // tried.
                Uri resourceLocater = XamlHelper.GetRelativeUri(assembly, "component/Skins/StaticResources.xaml", UriKind.Relative);
                CurrentThemeStaticResources = System.Windows.Application.LoadComponent(resourceLocater) as ResourceDictionary;
                if (CurrentThemeStaticResources != null)
                {
                    System.Windows.Application.Current.Resources.MergedDictionaries.Add(CurrentThemeStaticResources);
                }

                resourceLocater = XamlHelper.GetRelativeUri(assembly, "component/Skins/NamedResources.xaml", UriKind.Relative);
                CurrentThemeNamedResources = System.Windows.Application.LoadComponent(resourceLocater) as ResourceDictionary;
                if (CurrentThemeNamedResources != null)
                {
                    // Merged after the static dictionary, so on a key present in both, lookups
                    // find the named dictionary's entry.
                    System.Windows.Application.Current.Resources.MergedDictionaries.Add(CurrentThemeNamedResources);
                }
            }
            catch (Exception ex)
            {
                QuadeRia.Common.Helpers.LogHelper.LogDebugMsg("加载皮肤失败：{0}", ex.Message);
            }
        }

        /// <summary>
        /// 查找命名资源对应的资源字典，DDS的程序会用到
        /// </summary>
        /// <param name="resourceKey"></param>
        /// <returns></returns>
        public static ResourceDictionary FindResourceDictionaryByKey(String resourceKey)
        {
            // Returns null when no named dictionary is loaded or it is a plain ResourceDictionary;
            // is on null is false, so one test covers both.
            if ((CurrentThemeNamedResources is NamedResourceDictionary) == false)
            {
                return null;
            }
            NamedResourceDictionary nrd = CurrentThemeNamedResources as NamedResourceDictionary;
            return nrd.FindResourceDictionary(resourceKey);
        }




        /// <summary>
        /// Base dictionaries merged by LoadBasicTheme; added, removed and cleared together there.
        /// </summary>
        private static ResourceDictionary CurrentThemeNamedResources;
        private static ResourceDictionary CurrentThemeStaticResources;
        /// <summary>
        /// StaticResources.xaml dictionary merged by the last successful SetCurrentTheme; null
        /// until then.
        /// </summary>
        private static ResourceDictionary ThemeResource;
        #endregion

        #region 产品相关皮肤资源
        /// <summary>
        /// 载入产品的图标资源
        /// </summary>
        /// <param name="ass"></param>
        public static void LoadProductIconResource(Assembly ass)
        {
            if (ass == null)
            {
                return;
            }
            // Runs the lookup, creation and merge on CommonDispatcher.Dispatcher, the same
            // dispatcher SetCurrentTheme posts its work to.
            CommonDispatcher.Dispatcher.Invoke(() =>
            {
                ProductThemeItem pti = null;
                // First lookup without the lock; on a miss the lock is taken and the lookup
                // repeated, so two callers racing on a new assembly create only one item.
                if (ProductThemeResource.TryGetValue(ass, out pti) == false)
                {
                    lock (((System.Collections.ICollection)ProductThemeResource).SyncRoot)
                    {
                        if (ProductThemeResource.TryGetValue(ass, out pti))
                        {
                            // The found branch fills only a missing icon dictionary, so a repeated
                            // call never merges a second copy.
                            lock (pti)
                            {
                                if (pti.IconResourceDictionary == null)
                                {
                                    // Uses the current ThemeName, which is null until
                                    // SetCurrentTheme has succeeded once.
                                    pti.IconResourceDictionary = pti.ProductTheme.GetIconResourceDictionary(ThemeName);
                                    AddInApplicationResources(pti.IconResourceDictionary);
                                }
                            }
                            return;
                        }

                        IProductTheme pt = null;
                        try
                        {
                            // Takes the first exported type that implements IProductTheme and has
                            // a public parameterless constructor. An exception from any type, such
                            // as an abstract class, ends the whole scan with pt null, and the
                            // empty catch hides it.
                            foreach (Type t in ass.GetExportedTypes())
                            {
                                if (typeof(IProductTheme).IsAssignableFrom(t))
                                {
                                    pt = Activator.CreateInstance(t) as IProductTheme;
                                    if (pt != null)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // No provider means nothing is cached, so each later call for this
                        // assembly scans its types again.
                        if (pt == null)
                        {
                            return;
                        }

                        pti = new ProductThemeItem(pt);
                        pti.IconResourceDictionary = pti.ProductTheme.GetIconResourceDictionary(ThemeName);
                        AddInApplicationResources(pti.IconResourceDictionary);
                        // Cached even when the icon dictionary came back null; the next call then
                        // retries it because the field is still null.
                        ProductThemeResource[ass] = pti;
                    }
                }
                else
                {
                    lock (pti)
                    {
                        if (pti.IconResourceDictionary == null)
                        {
                            pti.IconResourceDictionary = pti.ProductTheme.GetIconResourceDictionary(ThemeName);
                            AddInApplicationResources(pti.IconResourceDictionary);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 载入产品的主题资源
        /// </summary>
        /// <param name="ass"></param>
        public static void LoadProductThemeResource(Assembly ass)
        {
            if (ass == null)
            {
                return;
            }
            // Same flow as LoadProductIconResource, but it fills ThemeResourceDictionary.
            CommonDispatcher.Dispatcher.Invoke(() =>
            {
                ProductThemeItem pti = null;
                if (ProductThemeResource.TryGetValue(ass, out pti) == false)
                {
                    lock (((System.Collections.ICollection)ProductThemeResource).SyncRoot)
                    {
                        if (ProductThemeResource.TryGetValue(ass, out pti))
                        {
                            lock (pti)
                            {
                                if (pti.ThemeResourceDictionary == null)
                                {
                                    pti.ThemeResourceDictionary = pti.ProductTheme.GetThemeResourceDictionary(ThemeName);
                                    AddInApplicationResources(pti.ThemeResourceDictionary);
                                }
                            }
                            return;
                        }

                        IProductTheme pt = null;
                        // The scan matches the icon loader's but has no catch, so an exception
                        // from GetExportedTypes or CreateInstance leaves this delegate instead of
                        // being ignored.
                        foreach (Type t in ass.GetExportedTypes())
                        {
                            if (typeof(IProductTheme).IsAssignableFrom(t))
                            {
                                pt = Activator.CreateInstance(t) as IProductTheme;
                                if (pt != null)
                                {
                                    break;
                                }
                            }
                        }
                        if (pt == null)
                        {
                            return;
                        }

                        pti = new ProductThemeItem(pt);
                        pti.ThemeResourceDictionary = pti.ProductTheme.GetThemeResourceDictionary(ThemeName);
                        AddInApplicationResources(pti.ThemeResourceDictionary);
                        // The item is shared with LoadProductIconResource, which later adds this
                        // assembly's icon dictionary through its found-item branch.
                        ProductThemeResource[ass] = pti;
                    }
                }
                else
                {
                    lock (pti)
                    {
                        if (pti.ThemeResourceDictionary == null)
                        {
                            pti.ThemeResourceDictionary = pti.ProductTheme.GetThemeResourceDictionary(ThemeName);
                            AddInApplicationResources(pti.ThemeResourceDictionary);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// One entry per product assembly; read without a lock on the fast path, written only under
        /// its SyncRoot lock.
        /// </summary>
        private static Dictionary<Assembly, ProductThemeItem> ProductThemeResource = new Dictionary<Assembly, ProductThemeItem>();

        /// <summary>
        /// Appends rd to MergedDictionaries, so its keys take precedence over dictionaries merged
        /// earlier; a null rd is skipped and reported as false.
        /// </summary>
        private static Boolean AddInApplicationResources(ResourceDictionary rd)
        {
            if (rd == null)
            {
                return false;
            }
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(rd);
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Per-assembly record of a product theme provider and the two dictionaries it currently has
    /// merged; a null dictionary means not loaded yet, or the provider gave none.
    /// </summary>
    class ProductThemeItem
    {
        internal IProductTheme ProductTheme { get; set; }
        internal ResourceDictionary IconResourceDictionary { get; set; }
        internal ResourceDictionary ThemeResourceDictionary { get; set; }

        internal ProductThemeItem(IProductTheme producttheme)
        {
            if (producttheme == null)
            {
                throw new ArgumentNullException("producttheme");
            }
            this.ProductTheme = producttheme;
        }

    }
}
