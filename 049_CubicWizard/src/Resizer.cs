/*
 * A content control that the user resizes by dragging a rectangle named RightBottom in its
 * template, with each new size reported through SizeChanged. Mouse down records the start point
 * and captures the mouse. Each move changes Width and Height by the distance moved since the last
 * event, and mouse up releases the capture.
 */
namespace Cubic.Wizard
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Shapes;
    using System.Windows.Controls;

    public class Resizer : ContentControl
    {
        private System.Windows.Point StartPoint = new Point();
        private bool StartResize;
        private Rectangle RightBottom;

        static Resizer()
        {
            // Sets the default style key to Resizer, so its template comes from a theme style, and
            // that template must contain RightBottom.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Resizer), new FrameworkPropertyMetadata(typeof(Resizer)));
        }

        public Resizer() 
        {
            this.StartPoint = new Point(-1, -1);
            this.MinHeight = 1;
            this.MinWidth = 1;
        }

        protected void RaiseSizeChanged()
        {
            if (SizeChanged != null)
            {
                // Reports the Margin's left and top as the position, together with the explicit
                // Width and Height.
                SizeChanged(new Point(this.Margin.Left, this.Margin.Top), new Size(this.Width, this.Height));
            }
        }

        public event SizeChangedHandler SizeChanged;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            RightBottom = this.GetTemplateChild("RightBottom") as Rectangle;
            RightBottom.MouseDown += RightBottom_MouseDown;
            RightBottom.MouseMove += RightBottom_MouseMove;
            RightBottom.MouseUp += RightBottom_MouseUp;
        }

        private void RightBottom_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StartPoint = e.GetPosition(this);
            StartResize = true;
            // The capture keeps move and up events coming to the rectangle when the pointer leaves
            // it during a fast drag.
            Mouse.Capture(RightBottom, CaptureMode.Element);
        }

        private void RightBottom_MouseMove(object sender, MouseEventArgs e)
        {
            if (StartResize)
            {
                Point newPoint = e.GetPosition(this);

                // An auto-sized control has a NaN Width or Height, so both are first set from the
                // rendered size before the delta is added.
                if (Double.IsNaN(this.Width) || Double.IsNaN(this.Height))
                {
                    this.Width = this.ActualWidth;
                    this.Height = this.ActualHeight;
                }

                // With Width 100, start X 50 and the pointer at X 70, the new width is 120.
                // StartPoint then moves to 70, so the next delta is measured from there.
                double newWidth = this.Width + (newPoint.X - StartPoint.X);
                double newHeight = this.Height + (newPoint.Y - StartPoint.Y);

                //非法值处理
                this.Width = newWidth > 0 ? newWidth : 1;
                this.Height = newHeight > 0 ? newHeight : 1;

                RaiseSizeChanged();
                StartPoint = newPoint;
            }
        }

        private void RightBottom_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (StartResize)
            {
                Mouse.Capture(null);
            }
            StartResize = false;
        }
    }
}
