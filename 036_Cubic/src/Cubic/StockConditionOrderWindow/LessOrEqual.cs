
/*
 * Passes the strings "<=" and "LessOrEqual" to the ModeBase constructor.
 */
namespace Cubic.StockConditionOrderWindow
{
    public class LessOrEqual : ModeBase
    {
        public LessOrEqual() : base("<=", "LessOrEqual")
        {
        }
    }
}
