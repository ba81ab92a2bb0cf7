using System;
using System.Windows;
using System.Windows.Threading;

namespace QuadeRia.Common
{
    /// <summary>
    /// Base of the program's Application: tells windows when the theme changes.
    /// </summary>
    public class WPFApplication : Application
    {
        public static new WPFApplication Current
        {
            get { return Application.Current as WPFApplication; }
        }

        public event EventHandler<ThemeChangedArgs> ThemesChanged;

        /// <summary>
        /// Runs the waiting work of the given priority and above before returning.
        /// </summary>
        public static void DoEvents(DispatcherPriority priority)
        {
            ApplicaionHelper.DoEvents(priority);
        }

        public void OnThemesChanged(string themeName)
        {
            var handler = ThemesChanged;
            if (handler != null)
            {
                handler(this, new ThemeChangedArgs(themeName));
            }
        }
    }

    public class ThemeChangedArgs : EventArgs
    {
        public ThemeChangedArgs(string themeName)
        {
            ThemeName = themeName;
        }

        public string ThemeName { get; private set; }
    }
}
