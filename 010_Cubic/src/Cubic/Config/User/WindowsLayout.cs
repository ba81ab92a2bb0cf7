/*
 * Config nodes for a saved window layout as a list of entries. Each entry holds a window key and
 * parameters, a left and top position, a working area and size as strings, a window state, and an
 * MDI flag.
 */
using System.Collections.Generic;
using QuadeRia.Common.Utils;

namespace Cubic.Config.User
{
    public class WindowsLayout : ConfigNode
    {
        public List<WindowInfo> items { get; set; }
    }

    public class WindowInfo : ConfigNode
    { 
        public string WindowKey { get; set; }

        public string Parameters { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public string WorkingArea { get; set; }

        public string Size { get; set; }

        public string WindowState { get; set; }

        public bool IsMDI { get; set; }
    }
}
