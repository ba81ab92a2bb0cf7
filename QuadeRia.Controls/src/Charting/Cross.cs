using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace QuadeRia.Controls.Charting
{
    /// <summary>
    /// Cross hair laid over the charts: a vertical and a horizontal line through the mouse while it
    /// is over the area. Position is the mouse point, or null when the mouse is outside.
    /// </summary>
    public class Cross : FrameworkElement
    {
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(Point?), typeof(Cross),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(Cross),
                new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender));

        public Point? Position
        {
            get { return (Point?)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Position = e.GetPosition(this);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            Position = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            // A transparent fill makes the whole area receive the mouse.
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            Point? position = Position;
            if (position.HasValue)
            {
                var pen = new Pen(Stroke, 1);
                dc.DrawLine(pen, new Point(position.Value.X, 0), new Point(position.Value.X, ActualHeight));
                dc.DrawLine(pen, new Point(0, position.Value.Y), new Point(ActualWidth, position.Value.Y));
            }
        }
    }
}
