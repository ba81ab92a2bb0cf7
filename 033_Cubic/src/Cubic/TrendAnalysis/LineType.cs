/*
 * Three line kinds: Main, Summ and Avg, numbered 0 to 2.
 */
namespace Cubic.TrendAnalysis
{
    public enum LineType
    {
        Main,
        Summ,
        Avg,
    }
}
