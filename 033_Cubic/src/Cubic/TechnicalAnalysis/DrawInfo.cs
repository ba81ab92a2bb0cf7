using System.Windows;
using System.Windows.Media;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// One drawing call recorded by DrawingContextProxy, replayed scaled by DrawCache.
    /// </summary>
    public class DrawInfo
    {
        public DrawType DrawType { get; set; }
        public Brush Brush { get; set; }
        public Pen Pen { get; set; }
        public Geometry Geometry { get; set; }
        public Rect Rect { get; set; }
        public FormattedText FormattedText { get; set; }
        public Point Point { get; set; }
    }
}
