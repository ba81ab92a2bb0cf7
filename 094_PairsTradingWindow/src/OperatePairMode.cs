/*
 * Int-backed mode for pair operations: normal, adding or updating.
 */
namespace PairsTradingWindow
{
    public enum OperatePairMode : int
    {
        Normal = 0,
        Add = 1,
        Update = 2,
    }
}
