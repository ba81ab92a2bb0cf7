namespace Cubic.StockConditionOrderWindow
{
    /// <summary>
    /// Pairs the "&amp;&amp;" symbol with the "AND" name; ModeFactory keeps one shared instance.
    /// </summary>
    public class And : ModeBase
    {
        public And() : base("&&", "AND")
        {
        }
    }
}
