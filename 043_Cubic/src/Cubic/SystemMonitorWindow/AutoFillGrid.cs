/*
 * A Grid whose desired size is the space offered, not its children's size.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cubic.SystemMonitorWindow
{
    public class AutoFillGrid : Grid
    {
        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);
            // WPF rejects an infinite desired size, so unbounded space gets a fixed 1000 by 1000.
            if (double.IsPositiveInfinity(constraint.Height) || double.IsPositiveInfinity(constraint.Width))
                return new Size(1000, 1000);
            else
                return constraint;
        }
    }
}
