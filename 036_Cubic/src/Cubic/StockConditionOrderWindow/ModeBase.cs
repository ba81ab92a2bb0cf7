namespace Cubic.StockConditionOrderWindow
{
    /// <summary>
    /// A comparison or relation of a condition: its symbol (Code, e.g. "&gt;=") and the name it
    /// is stored under (Name, e.g. "GradeOrEqual").
    /// </summary>
    public class ModeBase
    {
        public ModeBase(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public string Code { get; private set; }

        public string Name { get; private set; }
    }
}
