/*
 * Grid that measures its children, then requests the whole offered size rather than their desired
 * size.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cubic.StrategyTradeWindow
{
  public class AutoFillGrid : Grid
  {
    protected override Size MeasureOverride(Size constraint)
    {
      base.MeasureOverride(constraint);

      // An infinite size can't be returned from measuring, so unbounded space gets a fixed 1000 by
      // 1000.
      if (
        double.IsPositiveInfinity(constraint.Height) ||
        double.IsPositiveInfinity(constraint.Width)
      )
        return new Size(1000, 1000);

      return constraint;
    }
  }
}
