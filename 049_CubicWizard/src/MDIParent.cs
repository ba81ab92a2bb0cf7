/*
 * Limits how an MDI child window is maximised and looks up named resource dictionaries. MDIParent
 * is a WPF Window that attaches a Win32 message hook once its handle exists. When maximised, the
 * hook caps the window's maximum and track size to the MDIClient's actual size in device pixels,
 * and ArrangeOverride lays the content out at that same size in logical units.
 * NamedResourceDictionary adds a Key and a list of attached dictionaries, and searches depth-first
 * through merged and attached dictionaries for one with a matching Key.
 */
namespace Cubic.Wizard
{
    using QuadeRia.Common.Helpers;
    using QuadeRia.Common.Utils;
    using System;
    using System.Collections.Generic;
    using System.Windows;

    public class MDIParent : Window
    {
        private const int WM_SIZE = 0x0005;

        #region Property
        public Window ParentWindow { get; set; }

        public MDIClient MDIClient { get; set; }
        #endregion

        #region Ctor.
        /// <summary>
        /// The hook later reads MDIClient and ParentWindow without null checks, so both should be
        /// set for sizing messages to be handled.
        /// </summary>
        public MDIParent(MDIClient client, Window parent)
            : base()
        {
            this.MDIClient = client;
            ParentWindow = parent;
        }

        /// <summary>
        /// Static hook shared by every instance; it maps hwnd back to its MDIParent and returns
        /// IntPtr.Zero for every message, marking only the min/max and position-changing cases as
        /// handled.
        /// </summary>
        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_SIZE:
                    {
                        MDIParent wnd = ViewHelper.TransHwndToWindow(hwnd) as MDIParent;

                        if (wnd == null)
                            return IntPtr.Zero;

                        // Blocks the UI thread for 20 ms on each size message; handled stays
                        // false, so default processing continues.
                        System.Threading.Thread.Sleep(20);
                    }
                    break;
                case API.WM_GETMINMAXINFO:
                    {
                        MDIParent wnd = ViewHelper.TransHwndToWindow(hwnd) as MDIParent;

                        if (wnd == null)
                            return IntPtr.Zero;

                        API.MINMAXINFO info = (API.MINMAXINFO)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(API.MINMAXINFO));

                        // M11 and M22 scale logical units to device pixels, e.g. an 800-unit-wide
                        // MDIClient at 144 DPI gives M11 = 1.5 and ptMaxSize.x = 1200.
                        System.Windows.Media.Matrix matrix = PresentationSource.FromVisual(wnd).CompositionTarget.TransformToDevice;

                        info.ptMaxPosition.x = 0;
                        info.ptMaxPosition.y = 0;
                        info.ptMaxSize.x = (int)System.Math.Round(wnd.MDIClient.ActualWidth * matrix.M11, 0);
                        info.ptMaxSize.y = (int)System.Math.Round(wnd.MDIClient.ActualHeight * matrix.M22, 0);
                        // Matching the track size to the maximised size keeps drag-resizing from
                        // growing the window past the client area.
                        info.ptMaxTrackSize.x = info.ptMaxSize.x;
                        info.ptMaxTrackSize.y = info.ptMaxSize.y;

                        // Writes the edited struct back into the caller's buffer; without it the
                        // changes above would be lost.
                        System.Runtime.InteropServices.Marshal.StructureToPtr(info, lParam, true);

                        handled = true;
                    }
                    break;
                case API.WM_WINDOWPOSCHANGING:
                    {
                        MDIParent wnd = ViewHelper.TransHwndToWindow(hwnd) as MDIParent;

                        if (wnd == null)
                            return IntPtr.Zero;

                        API.WINDOWPOS pos = (API.WINDOWPOS)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(API.WINDOWPOS));
                        // Position is adjusted only while the parent window is maximised, yet
                        // handled is set either way.
                        if (wnd.ParentWindow.WindowState == WindowState.Maximized)
                        {
                            pos.x = -1;
                            System.Runtime.InteropServices.Marshal.StructureToPtr(pos, lParam, true);
                        }

                        handled = true;
                    }
                    break;
            }

            return IntPtr.Zero;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            Size size = arrangeBounds;
            // When maximised, the arrange size is replaced by the MDIClient size in logical
            // units, so the content matches the size set by the min/max handling.
            if (this.WindowState == WindowState.Maximized)
            {
                size = new Size(this.MDIClient.ActualWidth, this.MDIClient.ActualHeight);

                // Measuring at the replacement size first keeps the desired size consistent with
                // the arrange pass that follows.
                this.Measure(size);
            }

            return base.ArrangeOverride(size);
        }

        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);

            ViewHelper.RemoveSysMenu(this);
            System.Windows.Interop.HwndSource source = System.Windows.PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            if (source != null)
            {
                // The hook can only be added here, after base initialisation has created the
                // HwndSource.
                System.Windows.Interop.HwndSource.FromHwnd(source.Handle).AddHook(new System.Windows.Interop.HwndSourceHook(WindowProc));
            }
        }
        #endregion
    }

    public class NamedResourceDictionary : ResourceDictionary
    {
        public string Key { get; set; }

        public List<ResourceDictionary> AttachedResourceDictionaries { get; set; }

        public NamedResourceDictionary()
            : base()
        {
            this.AttachedResourceDictionaries = new List<ResourceDictionary>();
        }

        /// <summary>
        /// Merged dictionaries are checked in order: a named one is compared by Key but not
        /// searched inside, while an unnamed one is searched recursively. The dictionary passed in
        /// is never compared itself, and null is returned when nothing matches.
        /// </summary>
        public virtual NamedResourceDictionary FindResourceDictionary(ResourceDictionary resource, string key)
        {
            NamedResourceDictionary ndictionary = null;

            foreach (ResourceDictionary item in resource.MergedDictionaries)
            {
                if (item is NamedResourceDictionary)
                {
                    if ((item as NamedResourceDictionary).Key == key)
                        return item as NamedResourceDictionary;
                }
                else
                {
                    ndictionary = this.FindResourceDictionary(item, key);

                    if (ndictionary != null)
                        return ndictionary;
                }
            }

            if (resource is NamedResourceDictionary)
            {
                // Attached dictionaries are searched only after all merged ones, so a merged match
                // takes precedence.
                foreach (ResourceDictionary d in (resource as NamedResourceDictionary).AttachedResourceDictionaries)
                {
                    ndictionary = this.FindResourceDictionary(d, key);

                    if (ndictionary != null)
                        return ndictionary;
                }
            }

            return null;
        }

        public virtual NamedResourceDictionary FindResourceDictionary(string key)
        {
            // Starts the search from this instance, so a match can only be one of its merged or
            // attached dictionaries, never this dictionary itself.
            return this.FindResourceDictionary(this, key);
        }
    }
}
