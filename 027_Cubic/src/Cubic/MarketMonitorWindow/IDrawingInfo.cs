/*
 * Defines the contract for one drawable monitor entry. DrawingType marks the entry as a Plate or a
 * Stock, and the interface carries the caption, tooltip, colours, border width and Right value
 * used to draw it.
 */
using System.Windows.Media;

namespace Cubic.MarketMonitorWindow
{
    internal enum DrawingType
    {
        Plate,
        Stock
    }

    internal interface IDrawingInfo
    {
        DrawingType DrawingType { get; set; }

        int PlateId { get; set; }

        string SymbolId { get; set; }

        string Caption { get; set; }

        string ToolTipString { get; set; }

        int Right { get; set; }

        Color FillColor { get; set; }

        int BorderThickness { get; set; }

        Color BorderColor { get; set; }
    }
}
