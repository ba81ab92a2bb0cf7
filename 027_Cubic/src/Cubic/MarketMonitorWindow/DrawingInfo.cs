/*
 * Plain data holder for one drawn block: its type, owning plate, symbol, caption, tooltip text,
 * fill and border styling, and a Right value used for ordering.
 */
using System.Windows.Media;


namespace Cubic.MarketMonitorWindow
{
    internal class DrawingInfo : IDrawingInfo
    {
        public DrawingType DrawingType { get; set; }
        public int PlateId { get; set; }
        public string SymbolId { get; set; }
        public string Caption { get; set; }
        public string ToolTipString { get; set; }
        public int Right { get; set; }
        public Color FillColor { get; set; }
        public int BorderThickness { get; set; }
        public Color BorderColor { get; set; }
    }
}
