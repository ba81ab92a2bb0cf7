/*
 * This FrameworkElement hosts Visual objects drawn in code. Its count and indexer overrides let
 * WPF layout, rendering and hit testing walk those visuals.
 */
namespace Cubic.TrendAnalysis
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    public class VisualHost : FrameworkElement
    {
        private VisualCollection _children;

        public VisualHost()
        {
            // Passing this element as parent means each added visual is attached as its visual
            // child and rendered. A visual that already has another parent cannot be added.
            this._children = new VisualCollection(this);
        }

        public void AddVisual(System.Windows.Media.Visual visual)
        {
            this._children.Add(visual);
        }

        public void RemoveAll()
        {
            this._children.Clear();
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return this._children.Count;
            }
        }

        protected override System.Windows.Media.Visual GetVisualChild(int index)
        {
            // Valid indexes match the count reported by VisualChildrenCount.
            if ((index < 0) || (index >= this._children.Count))
            {
                throw new ArgumentOutOfRangeException();
            }
            return this._children[index];
        }
    }
}
