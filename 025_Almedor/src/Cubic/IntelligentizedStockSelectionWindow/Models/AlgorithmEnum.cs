/*
 * Lists the kinds of algorithm, with Unknown as the zero default.
 */
namespace Cubic.IntelligentizedStockSelectionWindow.Models
{
    public enum AlgorithmEnum
    {
        Unknown,
        
        Daily,

        Minute,

        Today,

        KLine,
    }
}
