/*
 * Config node for the main window's position, size and window state, with the state kept as a
 * string.
 */
using QuadeRia.Common.Utils;

namespace Cubic.Config.User
{
    public class MianWindowLocation : ConfigNode
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string WindowState { get; set; }
    }
}
