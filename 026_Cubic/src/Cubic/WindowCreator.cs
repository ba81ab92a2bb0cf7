using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Cubic.GlobalInfo;
using Cubic.Wizard;

namespace Cubic
{
    /// <summary>
    /// Opens plug-in windows: a menu key is looked up in 088 Menu.cs (DLL and class; no class
    /// means "&lt;dll name&gt;.DefaultWindow"), else in the server menu item's own FilePath and
    /// Class (an extension app), and opens only when the server menu lists it.
    /// </summary>
    public class WindowCreator : IWindowCreator
    {
        public WindowBase CreateWindowByKey(string name, string parameters = null, bool repeatCreate = false)
        {
            string binary, className;
            if (!WindowResolver.Resolve(name, out binary, out className))
            {
                return null;
            }
            if (!repeatCreate && WindowManager.ActivedWindows != null)
            {
                var opened = WindowManager.ActivedWindows.FirstOrDefault(x => x.WindowKey == name);
                if (opened != null)
                {
                    opened.Activate();
                    return null;
                }
            }
            var window = CreateWindow(binary, className);
            window.WindowKey = name;
            window.Parameters = parameters ?? GlobalContext.Menus.Where(x => x.Name == name).Select(x => x.Parameters).FirstOrDefault();
            return window;
        }

        public WindowBase CreateWindow(string path, string clsWindow)
        {
            return (WindowBase)Activator.CreateInstance(WindowResolver.LoadType(path, clsWindow));
        }
    }

    /// <summary>
    /// WindowCreator's lookups, apart from the window types.
    /// </summary>
    internal static class WindowResolver
    {
        /// <summary>
        /// The DLL and class of a menu key; false when the key is unknown or the server menu does not list it.
        /// A key that 088 does not hold takes the FilePath and Class that 010 ExtAppHelper set on the server menu item.
        /// </summary>
        internal static bool Resolve(string name, out string binary, out string className)
        {
            binary = className = null;
            var menu = GlobalContext.Menus.FirstOrDefault(x => x.Name == name);
            var info = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == name);
            if (info == null)
            {
                return false;
            }
            if (menu == null)
            {
                binary = info.FilePath;
                className = info.Class;
                return !string.IsNullOrEmpty(binary) && !string.IsNullOrEmpty(className);
            }
            binary = menu.Binary;
            className = string.IsNullOrEmpty(menu.Class) ? Path.GetFileNameWithoutExtension(menu.Binary) + ".DefaultWindow" : menu.Class;
            return true;
        }

        /// <summary>
        /// The class from the plug-in DLL beside the program.
        /// </summary>
        internal static Type LoadType(string path, string className)
        {
            return Assembly.LoadFrom(Path.Combine(GlobalContext.ExecutionPath, path)).GetType(className, true);
        }
    }
}
