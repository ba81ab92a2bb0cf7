/*
 * Copies a ScrollViewer's scroll range, viewport and offset onto this scroll bar along the bar's
 * own Orientation, and scrolls that viewer when the user moves the bar. Setting BoundScrollViewer
 * unhooks the previous viewer, hooks ScrollChanged on the new one and copies its state at once.
 * After that, ScrollChanged keeps the bar in step, and the bar's Scroll event writes Value back as
 * the viewer's offset.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// A scroll bar that follows the ScrollViewer bound to BoundScrollViewer, in the bar's
    /// orientation, and scrolls it when the user moves the bar.
    /// </summary>
    public class BindableScrollBar : ScrollBar
    {
        public static readonly DependencyProperty BoundScrollViewerProperty = DependencyProperty.Register("BoundScrollViewer", typeof(ScrollViewer), typeof(BindableScrollBar), new PropertyMetadata(null, OnBoundScrollViewerChanged));

        public ScrollViewer BoundScrollViewer
        {
            get { return (ScrollViewer)GetValue(BoundScrollViewerProperty); }
            set { SetValue(BoundScrollViewerProperty, value); }
        }

        private ScrollViewer scrollViewer;

        public BindableScrollBar()
        {
            Scroll += BindableScrollBar_Scroll;
        }

        private static void OnBoundScrollViewerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindableScrollBar bar = (BindableScrollBar)d;
            // Unhooks the old viewer first so a replaced viewer no longer drives this bar.
            bar.Detach();
            bar.scrollViewer = e.NewValue as ScrollViewer;
            if (bar.scrollViewer != null)
            {
                bar.scrollViewer.ScrollChanged += bar.ScrollViewer_ScrollChanged;
                bar.UpdateFromScrollViewer();
            }
        }

        /// <summary>
        /// Stops following the scroll viewer.
        /// </summary>
        protected virtual void UnLoad()
        {
            Detach();
        }

        private void Detach()
        {
            if (scrollViewer != null)
            {
                scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
                scrollViewer = null;
            }
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateFromScrollViewer();
        }

        /// <summary>
        /// Needs scrollViewer to be set; it is called only after the null check in the change
        /// callback or from that viewer's own event. Example: content 1000 high in a 300 viewport
        /// gives Maximum 700 and ViewportSize 300.
        /// </summary>
        private void UpdateFromScrollViewer()
        {
            bool vertical = Orientation == Orientation.Vertical;
            Minimum = 0;
            Maximum = vertical ? scrollViewer.ScrollableHeight : scrollViewer.ScrollableWidth;
            ViewportSize = vertical ? scrollViewer.ViewportHeight : scrollViewer.ViewportWidth;
            Value = vertical ? scrollViewer.VerticalOffset : scrollViewer.HorizontalOffset;
        }

        private void BindableScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // With no bound viewer, moving the bar affects nothing else.
            if (scrollViewer == null)
            {
                return;
            }
            if (Orientation == Orientation.Vertical)
            {
                scrollViewer.ScrollToVerticalOffset(Value);
            }
            else
            {
                scrollViewer.ScrollToHorizontalOffset(Value);
            }
        }
    }
}
