/*
 * Shows a busy overlay on a ControlBase element. While active, a half-transparent light-gray grid
 * holding a ProgressBar covers the element, a thin black border is drawn around it, and key
 * presses on the element are swallowed. The IsActived setter drives all of this by switching hit
 * testing, opacity and the visual child count.
 */
using System.Windows.Documents;
using System.Windows;

using System.Windows.Media;
using System.Windows.Controls;


namespace Cubic.Wizard
{
    public class ControlBaseBusyAdorner : System.Windows.Documents.Adorner
    {
        bool _IsActived;
        public bool IsActived
        {
            get { return _IsActived; }
            set
            {
                _IsActived = value;
                // With hit testing off while inactive, mouse input reaches the adorned element.
                this.IsHitTestVisible = value;
                this.Opacity = value ? 1 : 0;
                this.InvalidateVisual();
            }
        }

        VisualCollection _vc;
        Grid _grid;
       
        public ControlBaseBusyAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            IsActived = false;
            // Key events are marked handled while the overlay is active, which blocks keyboard
            // input to the adorned element.
            adornedElement.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(adornedElement_PreviewKeyDown);
            SolidColorBrush sb = new SolidColorBrush(Colors.LightGray);

            _vc = new VisualCollection(this);

            _grid = new Grid();
            _grid.Background = sb;
            _grid.Opacity =0.5;
            // Resolves to Cubic.Wizard.ProgressBar, whose namespace takes precedence over the
            // System.Windows.Controls type of the same name.
            ProgressBar p = new ProgressBar();

            _grid.Children.Add(p);
            _vc.Add(_grid);
        }

        void adornedElement_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            e.Handled = IsActived;
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            // Claims the whole available size so the overlay spans the space it is given.
            return constraint;
        }
        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            _grid.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _vc[index];
        }

        protected override int VisualChildrenCount
        {
            get
            {
                // The grid is exposed as a child only when active and adorning a ControlBase;
                // otherwise the count is 0 and the overlay adds no visuals.
                if (AdornedElement is ControlBase && IsActived)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (AdornedElement is ControlBase)
            {
                if (IsActived)
                {
                    // Outlines the element's full render size with a 1-pixel black pen and a
                    // transparent fill.
                    Size adornerSize = AdornedElement.RenderSize;
                    Rect rct = new Rect(adornerSize);
                    SolidColorBrush sb = new SolidColorBrush(Colors.Transparent);
                    Pen pen = new Pen(Brushes.Black, 1);
                    drawingContext.DrawRectangle(sb, pen, rct);
                }

            }
        }
    }
}
