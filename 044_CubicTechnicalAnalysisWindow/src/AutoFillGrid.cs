/*
 * Grid that, during measure, asks to take all of a finite constraint rather than its content size.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cubic.TechnicalAnalysisWindow
{
    public class AutoFillGrid : Grid
    {
        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);
            if (double.IsPositiveInfinity(constraint.Height) ||
                double.IsPositiveInfinity(constraint.Width))
            {
                // An infinite desired size is not allowed from measure, so unbounded space gets a
                // fixed 1000 by 1000.
                return new Size(1000, 1000);
            }
            return constraint;
        }
    }
}
