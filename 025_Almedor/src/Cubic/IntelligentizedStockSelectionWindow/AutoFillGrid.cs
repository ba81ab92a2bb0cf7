/*
 * Grid that asks for the whole finite constraint regardless of its children, and for a fixed 1000
 * by 1000 when either dimension is infinite.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    public class AutoFillGrid : Grid
    {
        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);
            if (!double.IsPositiveInfinity(constraint.Height) && !double.IsPositiveInfinity(constraint.Width))
                return constraint;

            return new Size(1000, 1000);
        }
    }
}
