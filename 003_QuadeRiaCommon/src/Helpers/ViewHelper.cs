using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using QuadeRia.Common.Utils;
using WF = System.Windows.Forms;

namespace QuadeRia.Common.Helpers
{
    /// <summary>
    /// Helpers for WPF element trees and for windows through their native handles. Rectangles and
    /// points are in device-independent units on the screen.
    /// </summary>
    public static class ViewHelper
    {
        private const int GWL_STYLE = -16;
        private const int WS_CHILD = 0x40000000;
        private const int WS_POPUP = unchecked((int)0x80000000);
        private const int WS_SYSMENU = 0x00080000;
        private const uint GW_HWNDFIRST = 0, GW_HWNDNEXT = 2, GW_HWNDPREV = 3;
        private const uint RDW_INVALIDATE = 0x1, RDW_ERASE = 0x4, RDW_ALLCHILDREN = 0x80, RDW_UPDATENOW = 0x100, RDW_FRAME = 0x400;
        private const uint ES_CONTINUOUS = 0x80000000, ES_SYSTEM_REQUIRED = 0x1, ES_DISPLAY_REQUIRED = 0x2;

        public static bool IsInDesignMode
        {
            get { return DesignerProperties.GetIsInDesignMode(new DependencyObject()); }
        }

        #region Element trees

        /// <summary>
        /// The logical parent of an element, else its visual parent.
        /// </summary>
        public static DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null)
                return null;
            var contentElement = child as ContentElement;
            if (contentElement != null)
            {
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if (parent != null)
                    return parent;
                var fce = contentElement as FrameworkContentElement;
                return fce != null ? fce.Parent : null;
            }
            var frameworkElement = child as FrameworkElement;
            if (frameworkElement != null && frameworkElement.Parent != null)
                return frameworkElement.Parent;
            return child is Visual || child is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(child) : null;
        }

        /// <summary>
        /// The nearest ancestor of child that is a T, or null.
        /// </summary>
        public static T TryFindParentWPF<T>(this DependencyObject child) where T : class
        {
            for (DependencyObject parent = GetParentObject(child); parent != null; parent = GetParentObject(parent))
            {
                T found = parent as T;
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The descendants of parent that are a T, depth first. isFindInResult: search on below an
        /// element that was found; isRecursive: search below the direct children. The visual tree is
        /// followed, the logical tree where an element has no visual children yet.
        /// </summary>
        public static IEnumerable<T> EnumWPFChildObject<T>(this DependencyObject parent, bool isFindInResult = false, bool isRecursive = true) where T : class
        {
            if (parent == null)
                yield break;
            foreach (DependencyObject child in GetChildren(parent))
            {
                T found = child as T;
                if (found != null)
                    yield return found;
                if (isRecursive && (found == null || isFindInResult))
                {
                    foreach (T item in EnumWPFChildObject<T>(child, isFindInResult, true))
                        yield return item;
                }
            }
        }

        private static IEnumerable<DependencyObject> GetChildren(DependencyObject parent)
        {
            int count = parent is Visual || parent is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            if (count > 0)
                return Enumerable.Range(0, count).Select(i => VisualTreeHelper.GetChild(parent, i)).ToList();
            return LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>().ToList();
        }

        public static T GetFrameworkElementByName<T>(DependencyObject parent, string name) where T : FrameworkElement
        {
            return EnumWPFChildObject<T>(parent, true, true).FirstOrDefault(x => x.Name == name);
        }

        public static T TryFindParentForm<T>(WF.Control child) where T : class
        {
            for (WF.Control parent = child == null ? null : child.Parent; parent != null; parent = parent.Parent)
            {
                T found = parent as T;
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The WinForms counterpart of EnumWPFChildObject.
        /// </summary>
        public static IEnumerable<T> EnumFormChildObject<T>(WF.Control parent, bool isFindInResult, bool isRecursive) where T : class
        {
            if (parent == null)
                yield break;
            foreach (WF.Control child in parent.Controls)
            {
                T found = child as T;
                if (found != null)
                    yield return found;
                if (isRecursive && (found == null || isFindInResult))
                {
                    foreach (T item in EnumFormChildObject<T>(child, isFindInResult, true))
                        yield return item;
                }
            }
        }

        #endregion

        #region Windows

        private static IntPtr Handle(Window window)
        {
            return window == null ? IntPtr.Zero : new WindowInteropHelper(window).Handle;
        }

        /// <summary>
        /// Device pixels per device-independent unit for the window of hwnd.
        /// </summary>
        private static Vector Scale(IntPtr hwnd)
        {
            HwndSource source = HwndSource.FromHwnd(hwnd);
            if (source != null && source.CompositionTarget != null)
            {
                Matrix m = source.CompositionTarget.TransformToDevice;
                return new Vector(m.M11, m.M22);
            }
            using (var g = System.Drawing.Graphics.FromHwnd(hwnd))
            {
                return new Vector(g.DpiX / 96.0, g.DpiY / 96.0);
            }
        }

        /// <summary>
        /// The window whose native handle is hwnd, or null.
        /// </summary>
        public static Window TransHwndToWindow(this IntPtr hwnd)
        {
            HwndSource source = HwndSource.FromHwnd(hwnd);
            return source == null ? null : source.RootVisual as Window;
        }

        public static Rect GetWindowRect(this Window window)
        {
            return GetWindowRect(Handle(window));
        }

        public static Rect GetWindowRect(IntPtr hwnd)
        {
            API.RECT r;
            if (!API.GetWindowRect(hwnd, out r))
                return Rect.Empty;
            Vector s = Scale(hwnd);
            return new Rect(r.left / s.X, r.top / s.Y, (r.right - r.left) / s.X, (r.bottom - r.top) / s.Y);
        }

        public static void MoveWindow(Window window, Rect rect)
        {
            MoveWindow(Handle(window), rect);
        }

        public static void MoveWindow(IntPtr hwnd, Rect rect, bool repaint = true)
        {
            Vector s = Scale(hwnd);
            API.MoveWindow(hwnd, (int)Math.Round(rect.X * s.X), (int)Math.Round(rect.Y * s.Y),
                (int)Math.Round(rect.Width * s.X), (int)Math.Round(rect.Height * s.Y), repaint);
        }

        /// <summary>
        /// Moves the window to location, keeping its size.
        /// </summary>
        public static void MoveWindow(this Window window, Point location)
        {
            Rect rect = GetWindowRect(window);
            MoveWindow(window, new Rect(location, rect.Size));
        }

        public static void RedrawWindow(this Window window, bool allChildren = false)
        {
            RedrawWindow(Handle(window), allChildren);
        }

        public static void RedrawWindow(IntPtr hwnd, bool allChildren = false)
        {
            if (hwnd == IntPtr.Zero)
                return;
            API.RedrawWindow(hwnd, IntPtr.Zero, IntPtr.Zero,
                RDW_INVALIDATE | RDW_ERASE | RDW_FRAME | RDW_UPDATENOW | (allChildren ? RDW_ALLCHILDREN : 0));
        }

        /// <summary>
        /// The screen rectangle that holds all the elements of window.
        /// </summary>
        public static Rect GetBoundingRect(this Window window, List<FrameworkElement> elements)
        {
            Rect bounds = Rect.Empty;
            PresentationSource source = PresentationSource.FromVisual(window);
            if (source == null || source.CompositionTarget == null)
                return bounds;
            Matrix fromDevice = source.CompositionTarget.TransformFromDevice;
            foreach (FrameworkElement element in elements)
            {
                if (PresentationSource.FromVisual(element) == null)
                    continue;
                Point topLeft = fromDevice.Transform(element.PointToScreen(new Point(0, 0)));
                Point bottomRight = fromDevice.Transform(element.PointToScreen(new Point(element.ActualWidth, element.ActualHeight)));
                bounds.Union(new Rect(topLeft, bottomRight));
            }
            return bounds;
        }

        /// <summary>
        /// Centres the window on the primary screen's working area.
        /// </summary>
        public static void CenterWindow(Window window)
        {
            Rect area = SystemParameters.WorkArea;
            Rect rect = GetWindowRect(window);
            MoveWindow(window, new Point(area.Left + (area.Width - rect.Width) / 2, area.Top + (area.Height - rect.Height) / 2));
        }

        /// <summary>
        /// Centres the window on the window of owner.
        /// </summary>
        public static void CenterWindow(this Window window, HwndSource owner)
        {
            if (owner == null)
            {
                CenterWindow(window);
                return;
            }
            Rect area = GetWindowRect(owner.Handle);
            Rect rect = GetWindowRect(window);
            MoveWindow(window, new Point(area.Left + (area.Width - rect.Width) / 2, area.Top + (area.Height - rect.Height) / 2));
        }

        /// <summary>
        /// Makes parent (null: the desktop) the native parent of child.
        /// </summary>
        public static void SetParent(Window child, Window parent)
        {
            API.SetParent(Handle(child), Handle(parent));
        }

        public static void SetParent(WF.Control child, Window parent)
        {
            API.SetParent(child.Handle, Handle(parent));
        }

        /// <summary>
        /// Gives the window the child style, so that it lives inside its native parent.
        /// </summary>
        public static void SetWindowChildStyle(Window window)
        {
            IntPtr hwnd = Handle(window);
            int style = API.GetWindowLong(hwnd, GWL_STYLE);
            API.SetWindowLong(hwnd, GWL_STYLE, (style & ~WS_POPUP) | WS_CHILD);
        }

        public static void RemoveSysMenu(Window window)
        {
            IntPtr hwnd = Handle(window);
            API.SetWindowLong(hwnd, GWL_STYLE, API.GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
        }

        public static void RestoreWindow(this Window window)
        {
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
        }

        public static void SetForegroundWindow(this Window window)
        {
            if (window != null)
                API.SetForegroundWindow(Handle(window));
        }

        /// <summary>
        /// The nearest WPF window of this program above window in the Z order, or null.
        /// </summary>
        public static Window GetPrevWindow(this Window window)
        {
            return NextWindowInZOrder(Handle(window), GW_HWNDPREV);
        }

        /// <summary>
        /// The nearest WPF window of this program behind window in the Z order, or null.
        /// </summary>
        public static Window GetBehindWindow(this Window window)
        {
            return NextWindowInZOrder(Handle(window), GW_HWNDNEXT);
        }

        private static Window NextWindowInZOrder(IntPtr hwnd, uint direction)
        {
            if (hwnd == IntPtr.Zero)
                return null;
            for (IntPtr h = API.GetWindow(hwnd, direction); h != IntPtr.Zero; h = API.GetWindow(h, direction))
            {
                Window found = TransHwndToWindow(h);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The window owned by window that is highest in the Z order, or null.
        /// </summary>
        public static Window GetTopChildWindow(this Window window)
        {
            IntPtr hwnd = Handle(window);
            if (hwnd == IntPtr.Zero)
                return null;
            for (IntPtr h = API.GetWindow(hwnd, GW_HWNDFIRST); h != IntPtr.Zero; h = API.GetWindow(h, GW_HWNDNEXT))
            {
                Window found = TransHwndToWindow(h);
                if (found != null && found.Owner == window)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// True when the window has no native window (closed, or never shown).
        /// </summary>
        public static bool IsClosed(Window window)
        {
            return window == null || Handle(window) == IntPtr.Zero;
        }

        /// <summary>
        /// Puts the mouse cursor on point of relativeTo.
        /// </summary>
        public static void SetCursorPosition(Point point, Visual relativeTo)
        {
            Point screen = relativeTo.PointToScreen(point);
            API.SetCursorPos((int)Math.Round(screen.X), (int)Math.Round(screen.Y));
        }

        /// <summary>
        /// Keeps the system (and, with keepDisplayOn, the display) from sleeping until
        /// AllowSystemSleep.
        /// </summary>
        public static void PreventSystemSleep(bool keepDisplayOn)
        {
            API.SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | (keepDisplayOn ? ES_DISPLAY_REQUIRED : 0));
        }

        public static void AllowSystemSleep()
        {
            API.SetThreadExecutionState(ES_CONTINUOUS);
        }

        public static bool IsRemoteDesktopSession()
        {
            return WF.SystemInformation.TerminalServerSession;
        }

        #endregion
    }
}
