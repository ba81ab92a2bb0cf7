/*
 * A Thumb subclass whose look comes from a theme style keyed to its own type; every other override
 * only calls the base.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace ETFArbitragingWindow.Chart
{
    public class ExecutionButton : Thumb
    {
        public ExecutionButton()
        {
        }

        static ExecutionButton()
        {
            // Makes WPF look up a default style keyed to ExecutionButton instead of inheriting
            // Thumb's style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ExecutionButton), new FrameworkPropertyMetadata(typeof(ExecutionButton)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
        }
    }
    
}
