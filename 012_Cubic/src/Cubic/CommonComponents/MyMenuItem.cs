using System.Windows.Controls;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// Menu entry of HandyToolBar's drop-down for a tile that does not fit; Tag holds the tile.
    /// </summary>
    public class MyMenuItem : MenuItem
    {
        public string MenuName
        {
            get { return Header as string; }
            set { Header = value; }
        }

        public HandyToolBar MyHandyToolBarItem { get; set; }
    }
}
