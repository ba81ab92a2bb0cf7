
/*
 * Passes the strings ">=" and "GradeOrEqual" to the ModeBase constructor.
 */
namespace Cubic.StockConditionOrderWindow
{
    public class GradeOrEqual : ModeBase
    {
        public GradeOrEqual() : base(">=", "GradeOrEqual")
        {
        }
    }
}
