// Stand-in for the network view of the TWaver diagram library (not served): draws the nodes and
// links of its ElementBox, lets the user drag nodes, finds the element under the mouse and reports
// double clicks through the Interaction event (043 Topology).
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TWaver.Network.Interaction;

namespace TWaver.Network
{
    public delegate void InteractionHandler(InteractionEvent e);

    public class Network : Control
    {
        private Node _dragged;
        private Vector _dragOffset;

        public Network()
        {
            ElementBox = new ElementBox();
            ElementBox.Changed += (s, e) => InvalidateVisual();
        }

        public ElementBox ElementBox { get; private set; }

        public event InteractionHandler Interaction;

        /// <summary>The element under the mouse: the topmost node, else a link within 3 pixels.</summary>
        public Element GetElement(MouseEventArgs e)
        {
            Point p = e.GetPosition(this);
            Element node = ElementBox.Elements.OfType<Node>().LastOrDefault(n => n.Bounds.Contains(p));
            return node ?? ElementBox.Elements.OfType<Link>().LastOrDefault(l => DistanceToLink(l, p) <= 3);
        }

        private static Point Center(Node node)
        {
            Rect r = node.Bounds;
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        private static double DistanceToLink(Link link, Point p)
        {
            if (link.From == null || link.To == null)
            {
                return double.MaxValue;
            }
            Point a = Center(link.From), b = Center(link.To);
            Vector ab = b - a;
            double t = ab.LengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((p - a) * ab) / ab.LengthSquared));
            return (p - (a + t * ab)).Length;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Element element = GetElement(e);
            if (e.ClickCount == 2)
            {
                var handler = Interaction;
                if (element != null && handler != null)
                {
                    handler(new InteractionEvent("doubleClickElement", element));
                }
                return;
            }
            _dragged = element as Node;
            if (_dragged != null)
            {
                _dragOffset = e.GetPosition(this) - _dragged.Location;
                CaptureMouse();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragged != null && e.LeftButton == MouseButtonState.Pressed)
            {
                _dragged.Location = e.GetPosition(this) - _dragOffset;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            _dragged = null;
            ReleaseMouseCapture();
        }

        private static Brush AlarmBrush(Element element, Brush normal)
        {
            AlarmSeverity severity = element.AlarmState.HighestNewAlarmSeverity;
            return severity == null ? normal : new SolidColorBrush(severity.Color);
        }

        protected override void OnRender(DrawingContext dc)
        {
            dc.DrawRectangle(Background ?? Brushes.Transparent, null, new Rect(RenderSize));
            foreach (Link link in ElementBox.Elements.OfType<Link>().Where(l => l.From != null && l.To != null))
            {
                dc.DrawLine(new Pen(AlarmBrush(link, Brushes.Gray), 2), Center(link.From), Center(link.To));
            }
            foreach (Node node in ElementBox.Elements.OfType<Node>())
            {
                Rect bounds = node.Bounds;
                var image = Utils.GetImage(node.Image);
                if (image != null && image.Item1 != null)
                {
                    dc.DrawImage(image.Item1, bounds);
                }
                else
                {
                    dc.DrawRectangle(Brushes.LightGray, null, bounds);
                }
                if (node.AlarmState.HighestNewAlarmSeverity != null)
                {
                    dc.DrawRectangle(null, new Pen(AlarmBrush(node, null), 2), bounds);
                }
                if (!string.IsNullOrEmpty(node.Name))
                {
                    object color = node.GetStyle("label.color");
                    Brush brush = color is Color ? new SolidColorBrush((Color)color) : Foreground;
                    var text = new FormattedText(node.Name, System.Globalization.CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight, new Typeface("Arial"), 12, brush);
                    dc.DrawText(text, new Point(bounds.X + (bounds.Width - text.Width) / 2, bounds.Bottom + 2));
                }
            }
        }
    }
}

namespace TWaver.Network.Interaction
{
    /// <summary>What the user did on the network (Kind, e.g. "doubleClickElement") and to which element.</summary>
    public class InteractionEvent
    {
        public InteractionEvent(string kind, Element element)
        {
            Kind = kind;
            Element = element;
        }

        public string Kind { get; private set; }

        public Element Element { get; private set; }
    }
}
