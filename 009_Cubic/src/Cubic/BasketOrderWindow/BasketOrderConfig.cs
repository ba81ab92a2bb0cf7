using QuadeRia.Common.Utils;

namespace Cubic.BasketOrderWindow
{
    /// <summary>
    /// The basket window's node in the user config: whether only uncompleted baskets are shown.
    /// </summary>
    public class BasketOrderConfig : ConfigNode
    {
        public bool IsUnCompleted { get; set; }
    }
}
