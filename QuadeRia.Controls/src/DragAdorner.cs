/*
 * Paints a rectangle filled with the given brush over the adorned element. It moves the rectangle
 * by the offsets from SetOffsets, added after the adorner layer's own transform. It is invisible
 * to hit testing, so drop targets under the mouse still receive events.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace QuadeRia.Controls
{
    /// <summary>
    /// Adorner that paints a brush (a picture of the dragged element) and follows the mouse by
    /// offsets from where the drag began (029 MyApp2Item).
    /// </summary>
    public class DragAdorner : Adorner
    {
        private readonly Rectangle _child;
        private double _offsetLeft;
        private double _offsetTop;

        public DragAdorner(UIElement adornedElement, Size size, Brush brush)
            : base(adornedElement)
        {
            _child = new Rectangle { Width = size.Width, Height = size.Height, Fill = brush, IsHitTestVisible = false };
            IsHitTestVisible = false;
        }

        public void SetOffsets(double left, double top)
        {
            _offsetLeft = left;
            _offsetTop = top;
            var layer = Parent as AdornerLayer;
            if (layer != null)
            {
                // Update makes the layer ask GetDesiredTransform again, so the picture moves;
                // before the adorner is in a layer, only the offsets are stored.
                layer.Update(AdornedElement);
            }
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(_offsetLeft, _offsetTop));
            return result;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>
        /// The rectangle is the only visual child, so the index is not checked.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }
    }
}
