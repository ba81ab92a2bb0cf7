
/*
 * Passes the strings "||" and "OR" to the ModeBase constructor.
 */
namespace Cubic.StockConditionOrderWindow
{
    public class Or : ModeBase
    {
        public Or() : base("||", "OR")
        {
        }
    }
}
