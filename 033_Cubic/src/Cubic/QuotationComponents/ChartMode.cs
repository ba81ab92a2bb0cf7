/*
 * Chart display modes: a time view, minute intervals, and calendar periods.
 */
namespace Cubic.QuotationComponents
{
    public enum ChartMode
    {
        Time,
        Onemin,
        Fivemin,
        Fifteenmin,
        Thirtymin,
        Sixtymin,
        Day,
        Week,
        Month,
        Year
    }
}
