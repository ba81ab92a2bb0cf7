using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace QuadeRia.Controls
{
    /// <summary>
    /// Mouse position read from the system cursor, which stays right during DragDrop.DoDragDrop when
    /// Mouse.GetPosition does not (029 MyApp2Item).
    /// </summary>
    public static class MouseHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(ref Win32Point pt);

        public static Point GetMousePosition(Visual relativeTo)
        {
            var point = new Win32Point();
            GetCursorPos(ref point);
            return relativeTo.PointFromScreen(new Point(point.X, point.Y));
        }
    }
}
