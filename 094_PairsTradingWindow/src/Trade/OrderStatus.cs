/*
 * Internal order states with explicit numeric values from 49 to 53.
 */
namespace PairsTradingWindow.Trade
{
    internal enum OrderStatus
    {
        Execute = 49,
        FullFill = 50,
        OrderFail = 51,
        OrderFinished = 52,
        WithDrawFinished = 53
    }
}
